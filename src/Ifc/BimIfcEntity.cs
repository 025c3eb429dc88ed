/*
 * Wraps native IFC values and reactor objects used for IFC import and export. IfcVectorValue and
 * IfcSelectValue either own or borrow a native value, depending on the autodelete flag passed to
 * their factory methods. When an owned value is deleted, it is destroyed before its memory is
 * released. The abstract export and import reactors allocate a native reactor and give it a
 * managed state object built around themselves. They must be attached with AttachReactor to take
 * part in an export or import, and they are detached before their memory is released. Subclasses
 * override the empty virtual methods to act on each stage.
 */
using System;

using Teigha;
using Teigha.Core;
using Teigha.Runtime;
using Teigha.Geometry;
using Teigha.DatabaseServices;

using RenmeFen;

using IfcIndexValue = System.UInt32;
namespace Seltevel.Ifc
{
  /// <summary>
  /// IfcVectorValue class
  /// </summary>
  ///
  public sealed class IfcVectorValue : DisposableWrapper
  {
    protected sealed override unsafe void DeleteUnmanagedObject()
    {
      var impObj = GetImpObj();
      // A null pointer is skipped, so deleting an empty wrapper does nothing.
      if(impObj != null)
      {
        // The value is destroyed before its memory is released. Reversing the two calls would
        // destroy an object whose memory is already freed.
        RenmeFenRx.DestroyVectorValue(impObj);
        RenmeFenRx.Delete(impObj, 8);
      }
    }

    protected IfcVectorValue(IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
    internal unsafe Ice.IfcApi.VectorValue* GetImpObj()
    {
      var ptr = UnmanagedObject;
      return (Ice.IfcApi.VectorValue*)ptr.ToPointer();
    }
    internal static IfcVectorValue CreateIfcVectorValue(IntPtr unmanagedPointer, bool autodelete)
    {
      // When autodelete is false, the wrapper only borrows the native value and leaves freeing it
      // to whoever owns it.
      return new IfcVectorValue(unmanagedPointer, autodelete);
    }
    public  unsafe bool Remove(IfcIndexValue index)
    {
      var impObj = GetImpObj();
      // The result is the native call's report of whether an item at that index was removed.
      return RenmeFenRx.RemoveVectorValueItem(impObj, index);
    }
    public  unsafe void Clear()
    {
      var impObj = GetImpObj();
      RenmeFenRx.ClearVectorValue(impObj);
    }
    public  unsafe IfcIndexValue Size
    {
      get {
        var impObj = GetImpObj();
        return RenmeFenRx.GetVectorValueSize(impObj);
      }
    }
    public  unsafe bool IsNull
    {
      get {
        var impObj = GetImpObj();
        return RenmeFenRx.IsVectorValueNull(impObj);
      }
    }
  };


  /// <summary>
  /// IfcSelectValue class
  /// </summary>
  ///
  public sealed class IfcSelectValue : DisposableWrapper
  {
    protected sealed override unsafe void DeleteUnmanagedObject()
    {
      var impObj = GetImpObj();
      // Same order as the vector value: skip null, then destroy the value, then free its memory.
      if(impObj != null)
      {
        RenmeFenRx.DestroySelectValue(impObj);
        RenmeFenRx.Delete(impObj, 8);
      }
    }

    protected IfcSelectValue(IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
    internal unsafe Ice.IfcApi.SelectValue* GetImpObj()
    {
      var ptr = UnmanagedObject;
      return (Ice.IfcApi.SelectValue*)ptr.ToPointer();
    }
    internal static IfcSelectValue CreateIfcSelectValue(IntPtr unmanagedPointer, bool autodelete)
    {
      return new IfcSelectValue(unmanagedPointer, autodelete);
    }
    public  unsafe bool IsNull
    {
      get {
        var impObj = GetImpObj();
        return RenmeFenRx.IsSelectValueNull(impObj);
      }
    }
    public  unsafe string Tag
    {
      get {
        var impObj = GetImpObj();
        // Building a string from a char pointer copies the native characters up to the first null
        // character into a new managed string.
        return new string(RenmeFenRx.GetSelectValueTag(impObj));
      }
    }
  };


  /// <summary>
  /// IFCExportReactor class
  /// </summary>
  public abstract class IFCExportReactor : DisposableWrapper
  {
    /// <summary>
    /// Makes the native reactor, which forwards the host's callbacks to this reactor's virtuals.
    /// </summary>
    protected unsafe IFCExportReactor()
      : base(new IntPtr(RenmeFenRx.New(8)), true)
    {
      // The state object must be set here, before any attachment, so that callbacks reaching the
      // native reactor have a managed reactor to call.
      NativeHeap.SetState(GetImpObj(), new MgdBimIfcExportReactorImp(this));
    }
    /// <summary>
    /// The native reactor is detached before it is freed.
    /// </summary>
    protected sealed override unsafe void DeleteUnmanagedObject()
    {
      var impObj = GetImpObj();
      RenmeFenRx.DetachExportReactor((BimIfcExportReactor*)impObj);
      RenmeFenRx.Delete(impObj, 8);
    }
    internal unsafe MgdBimIfcExportReactor* GetImpObj()
    {
      var ptr = UnmanagedObject;
      return (MgdBimIfcExportReactor*)ptr.ToPointer();
    }

    public  unsafe bool AttachReactor()
    {
      var impObj = GetImpObj();
      // The native reactor is registered so its callbacks start arriving, and the native success
      // flag is returned.
      return RenmeFenRx.AttachExportReactor((BimIfcExportReactor*)impObj);
    }
    public  unsafe bool DetachReactor()
    {
      var impObj = GetImpObj();
      // Calling this before disposing is optional, because disposal also detaches the reactor.
      return RenmeFenRx.DetachExportReactor((BimIfcExportReactor*)impObj);
    }
    public virtual void OnBeginIfcModelSetup()
    {
    }
    public virtual void OnEndIfcModelSetup()
    {
    }
    public virtual IfcEntity OnEntity(Entity entity)
    {
      // The base version returns null for every entity.
      return null;
    }
    public virtual void AdjustProjectData(IfcProjectData projectData)
    {
    }
  };


  /// <summary>
  /// IFCImportReactor class
  /// </summary>
  public abstract class IFCImportReactor : DisposableWrapper
  {
    /// <summary>
    /// Makes the native reactor, which forwards the host's callbacks to this reactor's virtuals.
    /// </summary>
    protected unsafe IFCImportReactor()
      : base(new IntPtr(RenmeFenRx.New(8)), true)
    {
      // The state object must be set here, before any attachment, so that callbacks reaching the
      // native reactor have a managed reactor to call.
      NativeHeap.SetState(GetImpObj(), new MgdBimIfcImportReactorImp(this));
    }
    protected sealed override unsafe void DeleteUnmanagedObject()
    {
      var impObj = GetImpObj();
      // The reactor is detached before its memory is freed, so it is no longer registered when
      // that memory goes.
      RenmeFenRx.DetachImportReactor((BimIfcImportReactor*)impObj);
      RenmeFenRx.Delete(impObj, 8);
    }
    internal unsafe MgdBimIfcImportReactor* GetImpObj()
    {
      var ptr = UnmanagedObject;
      return (MgdBimIfcImportReactor*)ptr.ToPointer();
    }

    public  unsafe bool AttachReactor()
    {
      var impObj = GetImpObj();
      return RenmeFenRx.AttachImportReactor((BimIfcImportReactor*)impObj);
    }
    public  unsafe bool DetachReactor()
    {
      var impObj = GetImpObj();
      return RenmeFenRx.DetachImportReactor((BimIfcImportReactor*)impObj);
    }

    public static unsafe bool IsFullySupported(IfcEntityDesc desc, IfcSchemaId schema)
    {
      // Only IFC4 and IFC2X3 map to native schema ids, and any other value becomes IfcNoSchema.
      Ice.EIfcSchemaId nativeSchema =
        schema == IfcSchemaId.IFC4 ? Ice.EIfcSchemaId.IfcSchemaId_Ifc4 :
      schema == IfcSchemaId.IFC2X3  ? Ice.EIfcSchemaId.IfcSchemaId_Ifc2x3 :
      Ice.EIfcSchemaId.IfcNoSchema;

      // A null description returns false without a native call.
      return desc != null ? RenmeFenRx.IsFullySupported(desc.GetImpObj(), nativeSchema) : false;
    }
    /// <summary>
    /// Both schema flags start false and are stored as plain values behind their properties.
    /// </summary>
    private bool m_ifc2x3Enabled = false;
    public  bool Ifc2x3Enabled
    {
      get { return m_ifc2x3Enabled; }
      set { m_ifc2x3Enabled = value; }
    }
    private bool m_ifc4Enabled = false;
    public  bool Ifc4Enabled
    {
      get { return m_ifc4Enabled; }
      set { m_ifc4Enabled = value; }
    }

    public virtual void OnStart(IfcEntity project)
    {
    }
    public virtual void BeforeCompletion(bool success)
    {
    }
    public virtual bool OnIfcProduct(IfcEntity product, bool isParent, IfcEntity parentProduct)
    {
      // The base version returns false for every product.
      return false;
    }
  };
}
