/*
 * Wraps a native IFC model. The public CreateModel builds one for a schema, and the internal
 * overload wraps an existing pointer. The members read the entity count, the schema id and
 * individual entities through GetImpObj. GetEntity uses the same allocate, call, then wrap-or-free
 * sequence as the header getters, and returns an IfcEntity created with autoDelete true.
 */
using Ice.IfcApi;
using Teigha.Runtime;
using System.Runtime.InteropServices;

namespace Seltevel.Ifc
{
  public sealed partial class IfcModel : DisposableWrapper
  {
    /// <summary>
    /// Hands the pointer to Model_delete in a single call, without the null check or separate
    /// destruct step that the header and logical wrappers use.
    /// </summary>
    protected unsafe sealed override  void DeleteUnmanagedObject()
    {
      global::System.IntPtr __unmanagedPtr = this.UnmanagedObject;
      global::Ice.IfcApi.RenmeFenCLIIfcApi.Model_delete((global::Ice.IfcApi.Model*)__unmanagedPtr.ToPointer());
    }
    internal unsafe global::Ice.IfcApi.Model* GetImpObj()
    {
     global::System.IntPtr __unmanagedPtr = this.UnmanagedObject;
     return (global::Ice.IfcApi.Model*)__unmanagedPtr.ToPointer();
    }
    
    public static IfcModel CreateModel(IfcSchemaId setSchema)
    {
      return new IfcModel(setSchema);
    }
    internal static IfcModel CreateModel(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
    {
      return new IfcModel(unmanagedPointer, autoDelete);
    }
    private protected IfcModel(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
    public unsafe int NumEntities
    {
      get
      {
        return (int) global::Ice.IfcApi.RenmeFenCLIIfcApi.read_numEntities(this.GetImpObj());
      }
    }
    public unsafe IfcSchemaId SchemaId
    {
      get
      {
        // The native schema id is cast straight to IfcSchemaId, without checking that the value is
        // a defined member.
        return (IfcSchemaId) global::Ice.IfcApi.RenmeFenCLIIfcApi.read_schemaId(this.GetImpObj());
      }
    }
    public unsafe IfcEntity GetEntity(int index)
    {
        global::Ice.IfcApi.Entity*  result = (global::Ice.IfcApi.Entity*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            // The index is cast to ulong, so -1 reaches the native call as 18446744073709551615.
            // No range check against NumEntities happens here.
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.Model_getEntity(this.GetImpObj(), result, (ulong) index);
            callSuccess = true;
          } else {
            result = null;
            callSuccess = true;
          }
        }
        finally
        {
          if (!callSuccess) {
            global::Ice.IfcApi.RenmeFenCLIIfcApi.delete(result, 8ul);
          }
        }
       // Each call returns a new IfcEntity wrapper around its own native block, even for the same
       // index.
       return IfcEntity.CreateIfcEntity(new global::System.IntPtr(result), true);
    }
  }
}
