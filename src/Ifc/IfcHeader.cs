/*
 * Wraps a native IFC file header so managed code can read and replace its fields as IfcString
 * values. Every getter follows one sequence: it requests an 8-byte native block with @new(8),
 * passes it to the matching read_* function, and wraps the pointer that function returns in a new
 * IfcString created with autoDelete true. If the read throws, the finally block frees the block
 * before the exception leaves the getter. Setters pass the native pointer of the given IfcString
 * straight to the matching write_* function. Instances come only from CreateIfcHeader, and every
 * call goes through the pointer from GetImpObj.
 */
using Ice.IfcApi;
using Teigha.Runtime;

namespace Seltevel.Ifc
{
  public sealed class IfcHeader : DisposableWrapper
  {
    /// <summary>
    /// Runs the native destructor first and only then frees the 8-byte block, so the destructor
    /// never works on memory that was already released. A null pointer skips both calls.
    /// </summary>
    protected unsafe sealed override  void DeleteUnmanagedObject()
    {
      global::Ice.IfcApi.Header*  native = this.GetImpObj();
      if (native != null)
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.Header_destruct(native);
        global::Ice.IfcApi.RenmeFenCLIIfcApi.delete(native, 8ul);
      }
    }
    /// <summary>
    /// Reinterprets the wrapper's UnmanagedObject handle as a Header pointer without any check, so
    /// it yields null when the handle is zero. Every read and write below passes this pointer as
    /// the header argument.
    /// </summary>
    internal unsafe global::Ice.IfcApi.Header* GetImpObj()
    {
     global::System.IntPtr __unmanagedPtr = this.UnmanagedObject;
     return (global::Ice.IfcApi.Header*)__unmanagedPtr.ToPointer();
    }
    /// <summary>
    /// Private, so code outside this class can get instances only through CreateIfcHeader.
    /// </summary>
    private IfcHeader(System.IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
    /// <summary>
    /// autoDelete decides whether disposing this wrapper runs DeleteUnmanagedObject on the native
    /// header.
    /// </summary>
    internal static IfcHeader CreateIfcHeader(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      return new IfcHeader(unmanagedPointer, autoDelete);
    }
    
    /// <summary>
    /// Read-only: unlike every other header field in this class, it has no setter and no write_*
    /// call.
    /// </summary>
    public unsafe IfcString ImplementationLevel
    {
      get
      {
        // The result block is allocated before the read. If @new returns null, the else branch
        // keeps result null and still marks success, so the wrapper below is built around a zero
        // pointer.
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        // Stays false only if read_implementation_level throws. That is the one case where the
        // finally block frees the block.
        bool callSuccess = false;
        try
        {
          if (result != null) {
            // The pointer returned by the read call replaces result, and it is that returned
            // pointer which gets wrapped.
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_implementation_level(this.GetImpObj(), result);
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
       // Each call builds a new wrapper around a fresh native string with autoDelete true, rather
       // than returning a cached instance.
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
    }

    /// <summary>
    /// Same allocate, read and wrap sequence as ImplementationLevel, backed here by
    /// read_file_description and write_file_description.
    /// </summary>
    public unsafe IfcString FileDescription
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_file_description(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        // GetImpObj is called on the argument, so a null value throws NullReferenceException
        // before the native write runs.
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_file_description(this.GetImpObj(), value.GetImpObj());
      }
    }

    /// <summary>
    /// Backed by read_name and write_name, even though the property is called FileName.
    /// </summary>
    public unsafe IfcString FileName
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            // The read_name call is the only step that can leave callSuccess false, which makes
            // the finally block delete the block.
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_name(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        // Same rule as the other setters: value must be non-null, because its GetImpObj is
        // dereferenced before the native call.
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_name(this.GetImpObj(), value.GetImpObj());
      }
    }

    /// <summary>
    /// Getter and setter follow the shared sequence, using read_file_schema and write_file_schema.
    /// </summary>
    public unsafe IfcString FileSchema
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_file_schema(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_file_schema(this.GetImpObj(), value.GetImpObj());
      }
    }

    /// <summary>
    /// TimeStamp is passed as an IfcString in both directions. This class does no date parsing or
    /// formatting of its own.
    /// </summary>
    public unsafe IfcString TimeStamp
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            // If read_time_stamp throws, the block from @new is deleted with size 8 in the finally
            // block, and the exception propagates without a wrapper being created.
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_time_stamp(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_time_stamp(this.GetImpObj(), value.GetImpObj());
      }
    }

    /// <summary>
    /// Author, Organization, PreprocessorVersion, OriginatingSystem and Authorization each pair one
    /// read_* call with one write_* call of the same suffix.
    /// </summary>
    public unsafe IfcString Author
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_author(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        // The setter takes no copy on the managed side. It only hands the argument's native
        // pointer to write_author.
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_author(this.GetImpObj(), value.GetImpObj());
      }
    }

    public unsafe IfcString Organization
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_organization(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_organization(this.GetImpObj(), value.GetImpObj());
      }
    }

    /// <summary>
    /// Reading this property twice yields two separate IfcString wrappers, each owning its own
    /// 8-byte block.
    /// </summary>
    public unsafe IfcString PreprocessorVersion
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_preprocessor_version(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_preprocessor_version(this.GetImpObj(), value.GetImpObj());
      }
    }

    public unsafe IfcString OriginatingSystem
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_originating_system(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_originating_system(this.GetImpObj(), value.GetImpObj());
      }
    }

    public unsafe IfcString Authorization
    {
      get
      {
        global::Ice.IfcApi.String*  result = (global::Ice.IfcApi.String*)global::Ice.IfcApi.RenmeFenCLIIfcApi.@new(8);
        bool callSuccess = false;
        try
        {
          if (result != null) {
            result = global::Ice.IfcApi.RenmeFenCLIIfcApi.read_authorization(this.GetImpObj(), result);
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
       return IfcString.CreateIfcString(new global::System.IntPtr(result), true);
      }
      set
      {
        global::Ice.IfcApi.RenmeFenCLIIfcApi.write_authorization(this.GetImpObj(), value.GetImpObj());
      }
    }
  }
}
