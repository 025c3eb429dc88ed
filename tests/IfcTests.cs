/*
 * Tests the IFC wrappers over the native objects that IfcHost makes, and the reactors that IfcHost
 * calls on import and export. Native values are created through IfcHost and wrapped by the Create
 * factories, mostly with autoDelete true, so the using blocks free them. The tests cover GUID
 * equality, entity access by index, header fields, value types, the static descriptor tables,
 * schema support, and the order of reactor callbacks.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Ice;
using Seltevel.Ifc;
using Teigha.DatabaseServices;
using Xunit;

namespace Seltevel.Tests
{
  public class IfcTests
  {
    [Fact]
    public void NewGuidsHaveBothFormsAndCompareByTheNativeValue()
    {
      // same wraps a's native GUID with autoDelete false, so disposing it leaves a's object alone.
      // The base-64 form has the 22 characters of an IFC GlobalId, and the text form parses as a
      // Guid.
      using (var a = IfcGuid.Create())
      using (var b = IfcGuid.Create())
      using (var same = IfcGuid.CreateIfcGuid(a.UnmanagedObject, false))
      {
        Assert.Equal(22, a.GetBase64().Length);
        Assert.NotEqual(a.GetBase64(), b.GetBase64());
        Assert.NotEqual(Guid.Parse(a.GetText()), Guid.Parse(b.GetText()));
        // == compares native values, so two wrapper objects over one pointer are equal.
        Assert.True(a == same);
        Assert.False(a != same);
        Assert.True(a != b);
        Assert.False(a == b);
      }
    }

    [Fact]
    public void GuidEqualityWithNulls()
    {
      // == and != take null on either side without throwing.
      using (var a = IfcGuid.Create())
      {
        IfcGuid none = null;
        Assert.True(none == null);
        Assert.False(none != null);
        Assert.False(a == none);
        Assert.False(none == a);
        Assert.True(a != none);
      }
    }

    [Fact]
    public void ModelHoldsItsSchemaAndEntitiesOfTheirTypes()
    {
      using (var model = IfcModel.CreateModel(IfcSchemaId.IFC2X3))
      {
        Assert.Equal(IfcSchemaId.IFC2X3, model.SchemaId);
        Assert.Equal(0, model.NumEntities);
        // AddEntity returns the new entity's id, and its optional last argument is the parent's
        // id.
        int storey = IfcHost.AddEntity(model.UnmanagedObject, "IfcBuildingStorey");
        int wall = IfcHost.AddEntity(model.UnmanagedObject, "IfcWall", storey);
        Assert.Equal(2, model.NumEntities);
        // Indices 2 and -1 are out of range and are expected to give wrappers whose IsNull is true
        // and whose IsA is null, not an exception.
        using (var first = model.GetEntity(0))
        using (var second = model.GetEntity(1))
        using (var past = model.GetEntity(2))
        using (var negative = model.GetEntity(-1))
        {
          Assert.Equal(storey, first.IfcId);
          Assert.Equal(wall, second.IfcId);
          Assert.False(second.IsNull);
          Assert.True(past.IsNull);
          Assert.True(negative.IsNull);
          Assert.Null(past.IsA);
          Assert.True(second.IsKindOf(second.IsA));
          Assert.False(second.IsKindOf(first.IsA));
          Assert.False(first.IsKindOf(second.IsA));
        }
      }
      using (var model = IfcModel.CreateModel(IfcSchemaId.IFC4))
        Assert.Equal(IfcSchemaId.IFC4, model.SchemaId);
    }

    [Fact]
    public void HeaderFieldsAreReadAndWrittenEachUnderItsOwnName()
    {
      using (var model = IfcModel.CreateModel(IfcSchemaId.IFC4))
      {
        using (var header = model.Header)
        {
          // A fresh IFC4 model already names its schema and an implementation level, but its
          // author is empty.
          Assert.Equal("IFC4", header.FileSchema.GetString());
          Assert.True(header.Author.IsEmpty());
          Assert.False(header.ImplementationLevel.IsEmpty());
          header.FileDescription = Text("description");
          header.FileName = Text("name");
          header.FileSchema = Text("schema");
          header.TimeStamp = Text("time");
          header.Author = Text("author");
          header.Organization = Text("organization");
          header.PreprocessorVersion = Text("preprocessor");
          header.OriginatingSystem = Text("system");
          header.Authorization = Text("authorization");
        }
        // A second Header wrapper reads the values back, so each field is kept in the model under
        // its own name.
        using (var header = model.Header)
        {
          Assert.Equal("description", header.FileDescription.GetString());
          Assert.Equal("name", header.FileName.GetString());
          Assert.Equal("schema", header.FileSchema.GetString());
          Assert.Equal("time", header.TimeStamp.GetString());
          Assert.Equal("author", header.Author.GetString());
          Assert.Equal("organization", header.Organization.GetString());
          Assert.Equal("preprocessor", header.PreprocessorVersion.GetString());
          Assert.Equal("system", header.OriginatingSystem.GetString());
          Assert.Equal("authorization", header.Authorization.GetString());
        }
      }
    }

    [Fact]
    public void ValuesAsTheNativeSideHandsThem()
    {
      using (var text = Text("wall"))
      {
        Assert.Equal("wall", text.GetString());
        text.SetEmpty();
        Assert.True(text.IsEmpty());
      }
      // Bit 2 is the third value given, true, and bit 4 the fifth, false. Resize(2) keeps 2 bits
      // and changes the encoded form.
      using (var binary = IfcBinary.CreateIfcBinary(IfcHost.NewBinary(true, false, true, true, false), true))
      {
        Assert.Equal("316", binary.GetEncodedString());
        Assert.True(binary.GetBit(2));
        Assert.False(binary.GetBit(4));
        binary.Resize(2);
        Assert.Equal(2u, binary.NumBits);
        Assert.Equal("22", binary.GetEncodedString());
        binary.Clear();
        Assert.True(binary.IsEmpty);
      }
      using (var known = IfcLogical.CreateIfcLogical(IfcHost.NewLogical(true), true))
      using (var unknown = IfcLogical.CreateIfcLogical(IfcHost.NewLogical(null), true))
      {
        Assert.True(known.IsKnown && !known.IsUnknown && known.Value);
        Assert.True(!unknown.IsKnown && unknown.IsUnknown && !unknown.Value);
      }
      using (var vector = IfcVectorValue.CreateIfcVectorValue(IfcHost.NewVectorValue(1, 2, 3), true))
      using (var nullVector = IfcVectorValue.CreateIfcVectorValue(IfcHost.NewVectorValue(null), true))
      {
        // Remove acts on an index: (1, 2, 3) loses index 1 and keeps 2 items, so index 2 is past
        // the end and gives false. A cleared vector is empty but not null.
        Assert.True(vector.Remove(1));
        Assert.False(vector.Remove(2));
        Assert.Equal(2u, vector.Size);
        vector.Clear();
        Assert.Equal(0u, vector.Size);
        Assert.False(vector.IsNull);
        Assert.True(nullVector.IsNull);
      }
      using (var select = IfcSelectValue.CreateIfcSelectValue(IfcHost.NewSelectValue("IfcLabel"), true))
      using (var nullSelect = IfcSelectValue.CreateIfcSelectValue(IfcHost.NewSelectValue(null), true))
      {
        Assert.Equal("IfcLabel", select.Tag);
        Assert.False(select.IsNull);
        Assert.True(nullSelect.IsNull);
      }
    }

    [Fact]
    public void EveryDescriptorFieldIsTheSchemasDescriptorOfItsName()
    {
      // Each selector field holds the descriptor named like the field. The vector fields are
      // distinct non-zero pointers, and reading one field twice gives the same instance.
      Assert.Equal("IfcActorSelect", IfcSelectorDesc.IfcActorSelect.Name);
      foreach (var field in typeof(IfcSelectorDesc).GetFields(BindingFlags.Public | BindingFlags.Static))
        Assert.Equal(field.Name, ((IfcSelectorDesc)field.GetValue(null)).Name);
      var vectors = new HashSet<IntPtr>();
      foreach (var field in typeof(IfcVectorDesc).GetFields(BindingFlags.Public | BindingFlags.Static))
        Assert.True(vectors.Add(((IfcVectorDesc)field.GetValue(null)).UnmanagedObject));
      Assert.DoesNotContain(IntPtr.Zero, vectors);
      Assert.Same(IfcVectorDesc.List_1_IfcLabel, IfcVectorDesc.List_1_IfcLabel);
    }

    [Fact]
    public void FullSupportFollowsTheSchemaMapping()
    {
      using (var model = IfcModel.CreateModel(IfcSchemaId.IFC4))
      {
        IfcHost.AddEntity(model.UnmanagedObject, "IfcChimney");
        IfcHost.AddEntity(model.UnmanagedObject, "IfcElectricalElement");
        using (var chimney = model.GetEntity(0))
        using (var electrical = model.GetEntity(1))
        {
          // IfcChimney is fully supported only under IFC4 and IfcElectricalElement only under
          // IFC2X3; a cast value of 7 and a null descriptor give false.
          Assert.True(IFCImportReactor.IsFullySupported(chimney.IsA, IfcSchemaId.IFC4));
          Assert.False(IFCImportReactor.IsFullySupported(chimney.IsA, IfcSchemaId.IFC2X3));
          Assert.True(IFCImportReactor.IsFullySupported(electrical.IsA, IfcSchemaId.IFC2X3));
          Assert.False(IFCImportReactor.IsFullySupported(electrical.IsA, IfcSchemaId.IFC4));
          Assert.False(IFCImportReactor.IsFullySupported(chimney.IsA, (IfcSchemaId)7));
          Assert.False(IFCImportReactor.IsFullySupported(null, IfcSchemaId.IFC4));
        }
      }
    }

    [Fact]
    public void ExportCallsAnAttachedReactorInOrderAndTakesItsEntities()
    {
      using (var source = IfcModel.CreateModel(IfcSchemaId.IFC4))
      using (var reactor = new ExportRecorder())
      {
        int wall = IfcHost.AddEntity(source.UnmanagedObject, "IfcWall");
        reactor.Handed = source.GetEntity(0);
        Assert.True(reactor.AttachReactor());
        Assert.False(reactor.AttachReactor());
        // With 2 as the last argument, the reactor sees one entity call per exported entity
        // between begin and end. The entity returned by OnEntity lands at index 1.
        using (var exported = IfcModel.CreateModel(IfcHost.Export(EIfcSchemaId.IfcSchemaId_Ifc4, 2), true))
        {
          Assert.Equal("begin project entity entity end", string.Join(" ", reactor.Calls));
          Assert.Equal(2, exported.NumEntities);
          Assert.Equal(wall, exported.GetEntity(1).IfcId);
        }
        // Once detached, the reactor misses the next export, so the count stays 5.
        Assert.True(reactor.DetachReactor());
        IfcModel.CreateModel(IfcHost.Export(EIfcSchemaId.IfcSchemaId_Ifc4, 1), true).Dispose();
        Assert.Equal(5, reactor.Calls.Count);
        // Left attached: disposing the reactor is expected to empty IfcHost.ExportReactors.
        reactor.AttachReactor();
      }
      Assert.Empty(IfcHost.ExportReactors);
    }

    [Fact]
    public void ImportCallsOnlyReactorsThatEnableTheModelsSchema()
    {
      using (var model = IfcModel.CreateModel(IfcSchemaId.IFC4))
      using (var reactor = new ImportRecorder())
      {
        int project = IfcHost.AddEntity(model.UnmanagedObject, "IfcProject");
        int storey = IfcHost.AddEntity(model.UnmanagedObject, "IfcBuildingStorey", project);
        int wall = IfcHost.AddEntity(model.UnmanagedObject, "IfcWall", storey);
        // With only IFC 2x3 enabled, importing this IFC4 model calls nothing and returns 0.
        Assert.True(reactor.AttachReactor());
        reactor.Ifc2x3Enabled = true;
        Assert.Equal(0, IfcHost.Import(model.UnmanagedObject));
        Assert.Empty(reactor.Calls);
        reactor.Ifc4Enabled = true;
        Assert.Equal(1, IfcHost.Import(model.UnmanagedObject));
        // Products come parent first: the storey in the project with isParent true, then the wall
        // in the storey with false.
        Assert.Equal($"start {project}, product {storey} parent True in {project}, product {wall} parent False in {storey}, done True",
          string.Join(", ", reactor.Calls));
        Assert.True(reactor.DetachReactor());
        IfcHost.Import(model.UnmanagedObject);
        Assert.Equal(4, reactor.Calls.Count);
      }
    }

    /// <summary>
    /// Wraps a new native string with autoDelete true, so disposing the wrapper frees it.
    /// </summary>
    private static IfcString Text(string text)
    {
      return IfcString.CreateIfcString(IfcHost.NewString(text), true);
    }

    /// <summary>
    /// Records each export callback by name and returns Handed as the entity to export.
    /// </summary>
    private sealed class ExportRecorder : IFCExportReactor
    {
      public readonly List<string> Calls = new List<string>();
      public IfcEntity Handed;

      public override void OnBeginIfcModelSetup() { Calls.Add("begin"); }
      public override void AdjustProjectData(IfcProjectData projectData) { Calls.Add(projectData != null ? "project" : "no project"); }
      public override IfcEntity OnEntity(Entity entity) { Calls.Add(entity != null ? "entity" : "no entity"); return Handed; }
      public override void OnEndIfcModelSetup() { Calls.Add("end"); }
    }

    /// <summary>
    /// Records each import callback with entity ids and returns isParent unchanged from
    /// OnIfcProduct.
    /// </summary>
    private sealed class ImportRecorder : IFCImportReactor
    {
      public readonly List<string> Calls = new List<string>();

      public override void OnStart(IfcEntity project) { Calls.Add("start " + project.IfcId); }
      public override bool OnIfcProduct(IfcEntity product, bool isParent, IfcEntity parentProduct)
      {
        Calls.Add($"product {product.IfcId} parent {isParent} in {parentProduct.IfcId}");
        return isParent;
      }
      public override void BeforeCompletion(bool success) { Calls.Add("done " + success); }
    }
  }
}
