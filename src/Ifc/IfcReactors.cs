using System;

using Ice;
using Teigha.Runtime;

/// <summary>
/// Native half of an IFCExportReactor: the reactor that the host's export calls.
/// </summary>
internal struct MgdBimIfcExportReactor
{
}

/// <summary>
/// Native half of an IFCImportReactor: the reactor that the host's import calls.
/// </summary>
internal struct MgdBimIfcImportReactor
{
}

namespace Seltevel.Ifc
{
  /// <summary>
  /// Forwards the host's export callbacks to the managed reactor's virtuals, and hands the IFC
  /// entity that OnEntity returns back to the host.
  /// </summary>
  internal sealed unsafe class MgdBimIfcExportReactorImp : BimIfcExportReactorImp
  {
    private readonly IFCExportReactor m_reactor;

    internal MgdBimIfcExportReactorImp(IFCExportReactor reactor)
    {
      m_reactor = reactor;
    }
    internal override void onBeginIfcModelSetup()
    {
      m_reactor.OnBeginIfcModelSetup();
    }
    internal override void adjustProjectData(BimIfcProjectData* data)
    {
      m_reactor.AdjustProjectData(new IfcProjectData(new IntPtr(data), false));
    }
    internal override Ice.IfcApi.Entity* onEntity(DbEntity* entity)
    {
      var drawingEntity = (Teigha.DatabaseServices.Entity)DisposableWrapper.Create(typeof(Teigha.DatabaseServices.Entity), new IntPtr(entity), false);
      IfcEntity result = m_reactor.OnEntity(drawingEntity);
      return result == null ? null : result.GetImpObj();
    }
    internal override void onEndIfcModelSetup()
    {
      m_reactor.OnEndIfcModelSetup();
    }
  }

  /// <summary>
  /// Forwards the host's import callbacks to the managed reactor's virtuals, for the schemas that
  /// the reactor enables.
  /// </summary>
  internal sealed unsafe class MgdBimIfcImportReactorImp : BimIfcImportReactorImp
  {
    private readonly IFCImportReactor m_reactor;

    internal MgdBimIfcImportReactorImp(IFCImportReactor reactor)
    {
      m_reactor = reactor;
    }
    internal override bool isEnabled(EIfcSchemaId schema)
    {
      return schema == EIfcSchemaId.IfcSchemaId_Ifc4 ? m_reactor.Ifc4Enabled : schema == EIfcSchemaId.IfcSchemaId_Ifc2x3 && m_reactor.Ifc2x3Enabled;
    }
    internal override void onStart(Ice.IfcApi.Entity* project)
    {
      m_reactor.OnStart(IfcEntity.CreateIfcEntity(new IntPtr(project), false));
    }
    internal override bool onIfcProduct(Ice.IfcApi.Entity* product, bool isParent, Ice.IfcApi.Entity* parentProduct)
    {
      return m_reactor.OnIfcProduct(IfcEntity.CreateIfcEntity(new IntPtr(product), false), isParent, IfcEntity.CreateIfcEntity(new IntPtr(parentProduct), false));
    }
    internal override void beforeCompletion(bool success)
    {
      m_reactor.BeforeCompletion(success);
    }
  }
}
