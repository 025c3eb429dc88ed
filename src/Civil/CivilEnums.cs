namespace Seltevel.Civil
{
  /// <summary>
  /// How a slope is written; each value matches the native slope format it is cast to.
  /// </summary>
  public enum GradingFormat
  {
    NoFormat = 0,
    Percent = 1,
    Degrees = 2
  }

  public enum TinBoundaryType
  {
    Outer = 0,
    Hide = 1
  }

  public enum TinBreaklineType
  {
    Standard = 0,
    NonDestructive = 1
  }

  /// <summary>
  /// Matches the native intersection elevation values.
  /// </summary>
  public enum TinIntersectionElevation
  {
    None = 0,
    Average = 1
  }

  public enum TinConstraintType
  {
    Boundary = 0,
    Breakline = 1,
    Wall = 2
  }

  public enum TinWallType
  {
    Normal = 0,
    Projected = 1
  }

  /// <summary>
  /// Matches the native wall side values.
  /// </summary>
  public enum TinWallSide
  {
    Left = 0,
    Right = 1
  }

  public enum Civil3DConversionOptions
  {
    DefaultConversionOption = 0
  }
}
