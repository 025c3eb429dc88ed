using Ice.IfcApi;
using Teigha.Runtime;

namespace Seltevel.Ifc
{
  public sealed partial class IfcModel : DisposableWrapper
  {
    /// <summary>
    /// A new native model of the schema, owned by this wrapper.
    /// </summary>
    private unsafe IfcModel(IfcSchemaId setSchema)
      : base(new System.IntPtr(global::Ice.IfcApi.RenmeFenCLIIfcApi.Model_new((global::Ice.EIfcSchemaId)setSchema)), true)
    {
    }

    /// <summary>
    /// The model's header; same allocate, fill and wrap pattern as GetEntity. The returned header
    /// owns its block, and writes through it change this model's header.
    /// </summary>
    public unsafe IfcHeader Header
    {
      get
      {
        global::Ice.IfcApi.Header*  result = (global::Ice.IfcApi.Header*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        try
        {
          if (result != null)
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.Model_getHeader(this.GetImpObj(), result);
        }
        catch
        {
          global::Ice.IfcApi.RenmeFenCLIIfcApi.delete(result, 8ul);
          throw;
        }
        return IfcHeader.CreateIfcHeader(new System.IntPtr(result), true);
      }
    }
  }
}
