namespace Seltevel.Licensing
{
  /// <summary>
  /// Features behind the licence check; each value matches the native license mode it is cast to.
  /// </summary>
  public enum LicensedFeature
  {
    Civil = 0
  }
}
