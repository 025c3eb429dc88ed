// Stand-in for the CAD program's IFC toolkit (namespaces Ice and Ice.IfcApi, and its entry points in
// RenmeFenCLIIfcApi, Module1 and RenmeFenRx): models of a schema with their header and entities, the
// schema's entity, vector and selector descriptors, and the values that entity attributes hold
// (strings, GUIDs, binaries, logicals, vector and select values).
using System;
using System.Collections.Generic;
using System.Text;
using Ice;
using Ice.IfcApi;

namespace Ice
{
  /// <summary>
  /// Keeps each IFC toolkit value as a NativeHeap block carrying a managed state object that the
  /// entry points look up: a model block holds a ModelData with its schema, header fields and
  /// entity list, and Entity, Header, String, Binary, Guid, Logical, vector and select blocks hold
  /// an entity, a header dictionary, a StringBuilder, a bit list, a boxed System.Guid, a boxed
  /// bool, an item list or a tag. Entity descriptors are built once in IfcSchema's static
  /// constructor, each linked to its supertype, so IsKindOf answers by walking that chain up to the
  /// root. Vector and selector descriptors are made on their first lookup by name and then cached
  /// under a lock. A header read appends the named field to the caller's string, appending nothing
  /// for a field never written, and a write replaces the field.
  /// </summary>
  internal enum EIfcSchemaId
  {
    IfcSchemaId_Ifc2x3,
    IfcSchemaId_Ifc4,
    IfcNoSchema
  }
}

namespace Ice.IfcApi
{
  internal struct Model
  {
  }

  internal struct Header
  {
  }

  internal struct Entity
  {
  }

  internal struct EntityDesc
  {
  }

  internal struct VectorDesc
  {
  }

  internal struct SelectorDesc
  {
  }

  internal struct String
  {
  }

  internal struct Guid
  {
  }

  internal struct Binary
  {
  }

  internal struct Logical
  {
  }

  internal struct VectorValue
  {
  }

  internal struct SelectValue
  {
  }

  /// <summary>
  /// A model: its schema, its header fields by name, its entities. An Entity block holds one of
  /// these entities (none when null), a Header block the header of its model.
  /// </summary>
  internal sealed class ModelData
  {
    internal EIfcSchemaId Schema;
    internal readonly Dictionary<string, string> Header = new Dictionary<string, string>();
    internal readonly List<EntityData> Entities = new List<EntityData>();
  }

  internal sealed class EntityData
  {
    internal int Id;
    internal IntPtr Desc;
    internal EntityData Parent;
  }

  internal sealed class EntityDescData
  {
    internal IntPtr Super;
    internal EIfcSchemaId[] Schemas;
  }

  /// <summary>
  /// The schema's descriptors. Entity types are those below; vector and selector descriptors are
  /// found by name (their state). Descriptors live as long as the program.
  /// </summary>
  internal static unsafe class IfcSchema
  {
    static IfcSchema()
    {
      var both = new[] { EIfcSchemaId.IfcSchemaId_Ifc2x3, EIfcSchemaId.IfcSchemaId_Ifc4 };
      Define("IfcRoot", null, both);
      Define("IfcObjectDefinition", "IfcRoot", both);
      Define("IfcObject", "IfcObjectDefinition", both);
      Define("IfcProject", "IfcObject", both);
      Define("IfcProduct", "IfcObject", both);
      Define("IfcSpatialStructureElement", "IfcProduct", both);
      Define("IfcBuildingStorey", "IfcSpatialStructureElement", both);
      Define("IfcElement", "IfcProduct", both);
      Define("IfcElectricalElement", "IfcElement", EIfcSchemaId.IfcSchemaId_Ifc2x3);
      Define("IfcBuildingElement", "IfcElement", both);
      Define("IfcWall", "IfcBuildingElement", both);
      Define("IfcChimney", "IfcBuildingElement", EIfcSchemaId.IfcSchemaId_Ifc4);
    }

    private static void Define(string name, string super, params EIfcSchemaId[] schemas)
    {
      s_descs["entity " + name] = Block(new EntityDescData { Super = super == null ? IntPtr.Zero : EntityDesc(super), Schemas = schemas });
    }

    internal static IntPtr EntityDesc(string name)
    {
      return s_descs["entity " + name];
    }

    internal static IntPtr Desc(string kind, string name)
    {
      lock (s_descs)
      {
        IntPtr desc;
        if (!s_descs.TryGetValue(kind + " " + name, out desc))
          s_descs[kind + " " + name] = desc = Block(name);
        return desc;
      }
    }

    internal static bool IsKindOf(IntPtr desc, IntPtr of)
    {
      for (; desc != IntPtr.Zero; desc = NativeHeap.Find<EntityDescData>(desc.ToPointer()).Super)
        if (desc == of)
          return true;
      return false;
    }

    /// <summary>
    /// A new 8-byte block holding this state (none for null).
    /// </summary>
    internal static IntPtr Block(object state)
    {
      void* block = NativeHeap.Alloc(8);
      if (state != null)
        NativeHeap.SetState(block, state);
      return new IntPtr(block);
    }

    private static readonly Dictionary<string, IntPtr> s_descs = new Dictionary<string, IntPtr>();
  }

  internal static unsafe class RenmeFenCLIIfcApi
  {
    internal static void* @new(ulong size)
    {
      return NativeHeap.Alloc(size);
    }
    internal static void delete(void* block, ulong size)
    {
      NativeHeap.Free(block);
    }

    internal static Model* Model_new(EIfcSchemaId schema)
    {
      var model = (Model*)NativeHeap.Alloc(8);
      var data = NativeHeap.State<ModelData>(model);
      data.Schema = schema;
      data.Header["implementation_level"] = "2;1";
      data.Header["file_schema"] = schema == EIfcSchemaId.IfcSchemaId_Ifc4 ? "IFC4" : schema == EIfcSchemaId.IfcSchemaId_Ifc2x3 ? "IFC2X3" : "";
      return model;
    }
    internal static void Model_delete(Model* model)
    {
      NativeHeap.Free(model);
    }
    internal static ulong read_numEntities(Model* model)
    {
      return (ulong)NativeHeap.Find<ModelData>(model).Entities.Count;
    }
    internal static EIfcSchemaId read_schemaId(Model* model)
    {
      return NativeHeap.Find<ModelData>(model).Schema;
    }
    internal static Entity* Model_getEntity(Model* model, Entity* result, ulong index)
    {
      var entities = NativeHeap.Find<ModelData>(model).Entities;
      if (index < (ulong)entities.Count)
        NativeHeap.SetState(result, entities[(int)index]);
      return result;
    }
    internal static Header* Model_getHeader(Model* model, Header* result)
    {
      NativeHeap.SetState(result, NativeHeap.Find<ModelData>(model).Header);
      return result;
    }

    internal static void Header_destruct(Header* header)
    {
      NativeHeap.Destroy(header);
    }
    internal static String* read_implementation_level(Header* h, String* s) => Read(h, "implementation_level", s);
    internal static String* read_file_description(Header* h, String* s) => Read(h, "file_description", s);
    internal static String* read_name(Header* h, String* s) => Read(h, "name", s);
    internal static String* read_file_schema(Header* h, String* s) => Read(h, "file_schema", s);
    internal static String* read_time_stamp(Header* h, String* s) => Read(h, "time_stamp", s);
    internal static String* read_author(Header* h, String* s) => Read(h, "author", s);
    internal static String* read_organization(Header* h, String* s) => Read(h, "organization", s);
    internal static String* read_preprocessor_version(Header* h, String* s) => Read(h, "preprocessor_version", s);
    internal static String* read_originating_system(Header* h, String* s) => Read(h, "originating_system", s);
    internal static String* read_authorization(Header* h, String* s) => Read(h, "authorization", s);
    internal static void write_file_description(Header* h, String* s) => Write(h, "file_description", s);
    internal static void write_name(Header* h, String* s) => Write(h, "name", s);
    internal static void write_file_schema(Header* h, String* s) => Write(h, "file_schema", s);
    internal static void write_time_stamp(Header* h, String* s) => Write(h, "time_stamp", s);
    internal static void write_author(Header* h, String* s) => Write(h, "author", s);
    internal static void write_organization(Header* h, String* s) => Write(h, "organization", s);
    internal static void write_preprocessor_version(Header* h, String* s) => Write(h, "preprocessor_version", s);
    internal static void write_originating_system(Header* h, String* s) => Write(h, "originating_system", s);
    internal static void write_authorization(Header* h, String* s) => Write(h, "authorization", s);

    private static String* Read(Header* header, string field, String* result)
    {
      string value;
      NativeHeap.Find<Dictionary<string, string>>(header).TryGetValue(field, out value);
      NativeHeap.State<StringBuilder>(result).Append(value);
      return result;
    }
    private static void Write(Header* header, string field, String* value)
    {
      NativeHeap.Find<Dictionary<string, string>>(header)[field] = NativeHeap.State<StringBuilder>(value).ToString();
    }

    // A logical holds a boxed bool when known, nothing when unknown.
    internal static void Logical_destruct(Logical* logical)
    {
      NativeHeap.Destroy(logical);
    }
    internal static bool read_isKnown(Logical* logical)
    {
      return NativeHeap.Find<object>(logical) is bool;
    }
    internal static bool read_isUnknown(Logical* logical)
    {
      return !read_isKnown(logical);
    }
    internal static bool read_value(Logical* logical)
    {
      return NativeHeap.Find<object>(logical) as bool? == true;
    }
  }
}

internal static unsafe partial class Module1
{
  // Entities
  internal static void sap(Entity* entity)
  {
    NativeHeap.Destroy(entity);
  }
  internal static bool sam(Entity* entity)
  {
    return NativeHeap.Find<EntityData>(entity) == null;
  }
  internal static int san(Entity* entity)
  {
    var data = NativeHeap.Find<EntityData>(entity);
    return data == null ? 0 : data.Id;
  }
  internal static EntityDesc* sal(Entity* entity)
  {
    var data = NativeHeap.Find<EntityData>(entity);
    return data == null ? null : (EntityDesc*)data.Desc.ToPointer();
  }
  internal static bool sai(Entity* entity, EntityDesc* desc)
  {
    var data = NativeHeap.Find<EntityData>(entity);
    return data != null && IfcSchema.IsKindOf(data.Desc, new IntPtr(desc));
  }

  // GUIDs: a boxed System.Guid.
  internal static Ice.IfcApi.Guid* sad(Ice.IfcApi.Guid* guid)
  {
    NativeHeap.SetState(guid, System.Guid.NewGuid());
    return guid;
  }
  internal static void saf(Ice.IfcApi.Guid* guid)
  {
    NativeHeap.Destroy(guid);
  }
  /// <summary>
  /// The 22-character IFC form: the 128 bits in the text form's order, 2 of them in the first
  /// character and 6 in each other one.
  /// </summary>
  internal static char* saa(Ice.IfcApi.Guid* guid)
  {
    const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
    string hex = ((System.Guid)NativeHeap.Find<object>(guid)).ToString("N");
    var text = new StringBuilder();
    for (int i = 0, n = 2; i < 32; i += n, n = 6)
    {
      int value = Convert.ToInt32(hex.Substring(i, n), 16);
      for (int shift = n == 2 ? 6 : 18; shift >= 0; shift -= 6)
        text.Append(digits[(value >> shift) & 63]);
    }
    return NativeHeap.Chars(guid, text.ToString());
  }
  internal static char* rzz(Ice.IfcApi.Guid* guid)
  {
    return NativeHeap.Chars(guid, NativeHeap.Find<object>(guid).ToString());
  }
  internal static bool rzy(Ice.IfcApi.Guid* a, Ice.IfcApi.Guid* b)
  {
    return Equals(NativeHeap.Find<object>(a), NativeHeap.Find<object>(b));
  }

  // Binaries: their bits.
  internal static void rzx(Binary* binary)
  {
    NativeHeap.Destroy(binary);
  }
  /// <summary>
  /// The count of zero bits put in front to fill the first hex digit, then the hex digits.
  /// </summary>
  internal static char* rzv(Binary* binary)
  {
    var bits = NativeHeap.State<List<bool>>(binary);
    int pad = (4 - bits.Count % 4) % 4;
    var text = new StringBuilder(pad.ToString());
    for (int i = -pad; i < bits.Count; i += 4)
    {
      int digit = 0;
      for (int k = i; k < i + 4; k++)
        digit = digit << 1 | (k >= 0 && bits[k] ? 1 : 0);
      text.Append(digit.ToString("X"));
    }
    return NativeHeap.Chars(binary, text.ToString());
  }
  internal static bool rzt(Binary* binary, uint i)
  {
    return NativeHeap.State<List<bool>>(binary)[(int)i];
  }
  internal static void rzs(Binary* binary, uint nBits)
  {
    var bits = NativeHeap.State<List<bool>>(binary);
    if (nBits < bits.Count)
      bits.RemoveRange((int)nBits, bits.Count - (int)nBits);
    else
      bits.AddRange(new bool[nBits - bits.Count]);
  }
  internal static void rzr(Binary* binary)
  {
    NativeHeap.State<List<bool>>(binary).Clear();
  }
  internal static bool rzq(Binary* binary)
  {
    return NativeHeap.State<List<bool>>(binary).Count == 0;
  }
  internal static ulong rzp(Binary* binary)
  {
    return (ulong)NativeHeap.State<List<bool>>(binary).Count;
  }

  // Strings: their characters.
  internal static void sbf(Ice.IfcApi.String* s)
  {
    NativeHeap.Destroy(s);
  }
  internal static bool rzg(Ice.IfcApi.String* s)
  {
    return NativeHeap.State<StringBuilder>(s).Length == 0;
  }
  internal static void rzf(Ice.IfcApi.String* s)
  {
    NativeHeap.State<StringBuilder>(s).Clear();
  }
  internal static char* rze(Ice.IfcApi.String* s)
  {
    return NativeHeap.Chars(s, NativeHeap.State<StringBuilder>(s).ToString());
  }

  internal static char* rya(SelectorDesc* desc)
  {
    return NativeHeap.Chars(desc, NativeHeap.Find<string>(desc));
  }
}

namespace RenmeFen
{
  internal static unsafe partial class RenmeFenRx
  {
    // Vector values: their items, nothing when null.
    internal static void DestroyVectorValue(VectorValue* value)
    {
      NativeHeap.Destroy(value);
    }
    internal static bool RemoveVectorValueItem(VectorValue* value, uint index)
    {
      var items = NativeHeap.Find<List<object>>(value);
      if (items == null || index >= items.Count)
        return false;
      items.RemoveAt((int)index);
      return true;
    }
    internal static void ClearVectorValue(VectorValue* value)
    {
      NativeHeap.Find<List<object>>(value)?.Clear();
    }
    internal static uint GetVectorValueSize(VectorValue* value)
    {
      var items = NativeHeap.Find<List<object>>(value);
      return items == null ? 0u : (uint)items.Count;
    }
    internal static bool IsVectorValueNull(VectorValue* value)
    {
      return NativeHeap.Find<List<object>>(value) == null;
    }

    // Select values: the tag of the selected type, nothing when null.
    internal static void DestroySelectValue(SelectValue* value)
    {
      NativeHeap.Destroy(value);
    }
    internal static bool IsSelectValueNull(SelectValue* value)
    {
      return NativeHeap.Find<string>(value) == null;
    }
    internal static char* GetSelectValueTag(SelectValue* value)
    {
      return NativeHeap.Chars(value, NativeHeap.Find<string>(value));
    }

    /// <summary>
    /// Whether the schema defines the entity type.
    /// </summary>
    internal static bool IsFullySupported(EntityDesc* desc, EIfcSchemaId schema)
    {
      return Array.IndexOf(NativeHeap.Find<EntityDescData>(desc).Schemas, schema) >= 0;
    }
    internal static VectorDesc* GetVectorDesc(char* name)
    {
      return (VectorDesc*)IfcSchema.Desc("vector", new string(name)).ToPointer();
    }
    internal static SelectorDesc* GetSelectorDesc(char* name)
    {
      return (SelectorDesc*)IfcSchema.Desc("selector", new string(name)).ToPointer();
    }
  }
}
