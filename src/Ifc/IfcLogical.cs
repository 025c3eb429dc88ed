/*
 * Wraps a native logical value and exposes three read-only flags, each a direct call to its own
 * read_* function on the pointer from GetImpObj. Instances come only from CreateIfcLogical.
 * DeleteUnmanagedObject destructs the native block and then frees it, and skips both steps when
 * the pointer is null.
 */
using Ice.IfcApi;
using Teigha.Runtime;
using System.Runtime.InteropServices;

namespace Seltevel.Ifc
{
  public sealed class IfcLogical : DisposableWrapper
  {
    /// <summary>
    /// Destructs before deleting, so the destructor never runs on released memory.
    /// </summary>
    protected unsafe sealed override  void DeleteUnmanagedObject()
    {
      global::Ice.IfcApi.Logical*  native = this.GetImpObj();
      if (native != null)
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.Logical_destruct(native);
        global::Ice.IfcApi.RenmeFenCLIIfcApi.delete(native, 8ul);
      }
    }
    private protected IfcLogical(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
    internal unsafe global::Ice.IfcApi.Logical* GetImpObj()
    {
     global::System.IntPtr __unmanagedPtr = this.UnmanagedObject;
     return (global::Ice.IfcApi.Logical*)__unmanagedPtr.ToPointer();
    }
    internal static IfcLogical CreateIfcLogical(System.IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autodelete)
    {
      return new IfcLogical(unmanagedPointer, autodelete);
    }
    
    public unsafe bool IsKnown
    {
      // Marks the returned bool as a one-byte value for interop marshalling.
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return global::Ice.IfcApi.RenmeFenCLIIfcApi.read_isKnown(this.GetImpObj());
      }
    }
    
    public unsafe bool IsUnknown
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return global::Ice.IfcApi.RenmeFenCLIIfcApi.read_isUnknown(this.GetImpObj());
      }
    }
    
    public unsafe bool Value
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        // No relation among IsKnown, IsUnknown and Value is enforced here. Each is read fresh from
        // native state on every access.
        return global::Ice.IfcApi.RenmeFenCLIIfcApi.read_value(this.GetImpObj());
      }
    }
  }
}
