namespace Seltevel.Ifc
{
  /// <summary>
  /// Schemas of a model; each value matches the native schema id it is cast to and from.
  /// </summary>
  public enum IfcSchemaId
  {
    IFC2X3 = 0,
    IFC4 = 1
  }
}
