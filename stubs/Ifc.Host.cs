// Stand-in for the CAD program's IFC export and import commands: the host's reactor bases that the
// native reactors derive from, attaching and detaching them, and internal hooks for what a user's
// session does: export a drawing, import a model, and build models with entities and the values
// that the toolkit hands out.
using System;
using System.Collections.Generic;
using System.Text;
using Ice;
using Ice.IfcApi;

internal struct BimIfcExportReactor
{
}

internal struct BimIfcImportReactor
{
}

internal struct BimIfcProjectData
{
}

/// <summary>
/// What the host's export calls on an attached export reactor (the state of its block).
/// </summary>
internal abstract unsafe class BimIfcExportReactorImp
{
  internal abstract void onBeginIfcModelSetup();
  internal abstract void adjustProjectData(BimIfcProjectData* data);
  internal abstract Entity* onEntity(DbEntity* entity);
  internal abstract void onEndIfcModelSetup();
}

/// <summary>
/// What the host's import calls on an attached import reactor (the state of its block).
/// </summary>
internal abstract unsafe class BimIfcImportReactorImp
{
  internal abstract bool isEnabled(EIfcSchemaId schema);
  internal abstract void onStart(Entity* project);
  internal abstract bool onIfcProduct(Entity* product, bool isParent, Entity* parentProduct);
  internal abstract void beforeCompletion(bool success);
}

namespace RenmeFen
{
  internal static unsafe partial class RenmeFenRx
  {
    internal static bool AttachExportReactor(BimIfcExportReactor* reactor)
    {
      return IfcHost.Attach(IfcHost.ExportReactors, reactor, NativeHeap.Find<BimIfcExportReactorImp>(reactor));
    }
    internal static bool DetachExportReactor(BimIfcExportReactor* reactor)
    {
      return IfcHost.ExportReactors.Remove(new IntPtr(reactor));
    }
    internal static bool AttachImportReactor(BimIfcImportReactor* reactor)
    {
      return IfcHost.Attach(IfcHost.ImportReactors, reactor, NativeHeap.Find<BimIfcImportReactorImp>(reactor));
    }
    internal static bool DetachImportReactor(BimIfcImportReactor* reactor)
    {
      return IfcHost.ImportReactors.Remove(new IntPtr(reactor));
    }
  }
}

internal static unsafe class IfcHost
{
  internal static readonly List<IntPtr> ExportReactors = new List<IntPtr>();
  internal static readonly List<IntPtr> ImportReactors = new List<IntPtr>();

  /// <summary>
  /// Only a reactor not yet attached is attached.
  /// </summary>
  internal static bool Attach(List<IntPtr> reactors, void* reactor, object imp)
  {
    if (imp == null || reactors.Contains(new IntPtr(reactor)))
      return false;
    reactors.Add(new IntPtr(reactor));
    return true;
  }

  /// <summary>
  /// The user exports a drawing of this many entities to a new model of the schema: every attached
  /// export reactor gets the begin of the setup, the project data, each entity (an IFC entity that
  /// it hands back goes into the model), the end of the setup. Gives the model.
  /// </summary>
  internal static IntPtr Export(EIfcSchemaId schema, int drawingEntities)
  {
    Model* model = RenmeFenCLIIfcApi.Model_new(schema);
    var reactors = Reactors<BimIfcExportReactorImp>(ExportReactors);
    var data = (BimIfcProjectData*)NativeHeap.Alloc(8);
    foreach (var reactor in reactors)
      reactor.onBeginIfcModelSetup();
    foreach (var reactor in reactors)
      reactor.adjustProjectData(data);
    for (int i = 0; i < drawingEntities; i++)
    {
      var entity = (DbEntity*)NativeHeap.Alloc(8);
      foreach (var reactor in reactors)
      {
        var handed = NativeHeap.Find<EntityData>(reactor.onEntity(entity));
        if (handed != null)
          NativeHeap.Find<ModelData>(model).Entities.Add(handed);
      }
      NativeHeap.Free(entity);
    }
    foreach (var reactor in reactors)
      reactor.onEndIfcModelSetup();
    NativeHeap.Free(data);
    return new IntPtr(model);
  }

  /// <summary>
  /// The user imports the model: every attached import reactor that enables its schema gets the
  /// start with the project, each product with whether it is a parent and its parent, and the
  /// completion. Gives how many times a reactor took a product.
  /// </summary>
  internal static int Import(IntPtr model)
  {
    var data = NativeHeap.Find<ModelData>(model.ToPointer());
    var reactors = Reactors<BimIfcImportReactorImp>(ImportReactors).FindAll(r => r.isEnabled(data.Schema));
    var handles = new List<IntPtr>();
    Entity* project = Handle(data.Entities.Find(e => IsA(e, "IfcProject")), handles);
    foreach (var reactor in reactors)
      reactor.onStart(project);
    int taken = 0;
    foreach (var product in data.Entities.FindAll(e => IsA(e, "IfcProduct")))
    {
      Entity* handle = Handle(product, handles), parent = Handle(product.Parent, handles);
      bool isParent = data.Entities.Exists(e => e.Parent == product);
      foreach (var reactor in reactors)
        if (reactor.onIfcProduct(handle, isParent, parent))
          taken++;
    }
    foreach (var reactor in reactors)
      reactor.beforeCompletion(true);
    foreach (var handle in handles)
      NativeHeap.Free(handle.ToPointer());
    return taken;
  }

  /// <summary>
  /// Adds an entity of the schema's type to the model, in the given parent (0 for none); gives its id.
  /// </summary>
  internal static int AddEntity(IntPtr model, string type, int parentId = 0)
  {
    var entities = NativeHeap.Find<ModelData>(model.ToPointer()).Entities;
    var entity = new EntityData { Id = entities.Count + 1, Desc = IfcSchema.EntityDesc(type), Parent = entities.Find(e => e.Id == parentId) };
    entities.Add(entity);
    return entity.Id;
  }

  internal static IntPtr NewString(string text)
  {
    return IfcSchema.Block(new StringBuilder(text));
  }
  internal static IntPtr NewLogical(bool? value)
  {
    return IfcSchema.Block(value);
  }
  internal static IntPtr NewBinary(params bool[] bits)
  {
    return IfcSchema.Block(new List<bool>(bits));
  }
  internal static IntPtr NewVectorValue(params object[] items)
  {
    return IfcSchema.Block(items == null ? null : new List<object>(items));
  }
  internal static IntPtr NewSelectValue(string tag)
  {
    return IfcSchema.Block(tag);
  }

  private static List<T> Reactors<T>(List<IntPtr> reactors) where T : class
  {
    return reactors.ConvertAll(r => NativeHeap.Find<T>(r.ToPointer()));
  }

  private static bool IsA(EntityData entity, string type)
  {
    return IfcSchema.IsKindOf(entity.Desc, IfcSchema.EntityDesc(type));
  }

  private static Entity* Handle(EntityData entity, List<IntPtr> handles)
  {
    IntPtr handle = IfcSchema.Block(entity);
    handles.Add(handle);
    return (Entity*)handle.ToPointer();
  }
}
