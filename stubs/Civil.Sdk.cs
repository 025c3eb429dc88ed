// Stand-in for the CAD program's managed SDK, drawing part (Teigha.DatabaseServices): object ids,
// id collections, drawings whose model space holds entities, and the model space lookup.
using System.Collections.Generic;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Id of an object of a drawing; a number unique across drawings.
  /// </summary>
  public struct ObjectId
  {
    internal ObjectId(long handle)
    {
      m_handle = handle;
    }
    private long m_handle;
  }

  public class ObjectIdCollection
  {
    public int Count
    {
      get { return m_ids.Count; }
    }
    public ObjectId this[int index]
    {
      get { return m_ids[index]; }
    }
    public int Add(ObjectId id)
    {
      m_ids.Add(id);
      return m_ids.Count - 1;
    }
    private readonly List<ObjectId> m_ids = new List<ObjectId>();
  }

  /// <summary>
  /// A drawing: a model space block holding entities, some of them civil objects.
  /// </summary>
  public class Database
  {
    /// <summary>
    /// One object of a drawing; Block lists the entities of a block, null for an entity.
    /// </summary>
    internal sealed class Entry
    {
      internal ObjectId Id;
      internal Database Database;
      internal bool IsCivil;
      internal string Name;
      internal string Description;
      internal int Pieces;
      internal List<Entry> Relatives = new List<Entry>();
      internal List<Entry> Block;
    }

    internal Database()
    {
      m_modelSpace = New();
      m_modelSpace.Block = new List<Entry>();
    }

    /// <summary>
    /// Hook: the user draws a civil object in model space; the host's conversion turns it into
    /// the given number of plain entities.
    /// </summary>
    internal ObjectId AddCivil3dEntity(string name, string description, int pieces)
    {
      Entry entry = AddEntity();
      entry.IsCivil = true;
      entry.Name = name;
      entry.Description = description;
      entry.Pieces = pieces;
      return entry.Id;
    }

    /// <summary>
    /// Hook: the user relates a civil object to another (e.g. a profile to its alignment).
    /// </summary>
    internal static void Relate(ObjectId id, ObjectId relative)
    {
      Find(id).Relatives.Add(Find(relative));
    }

    /// <summary>
    /// A new plain entity in model space.
    /// </summary>
    internal Entry AddEntity()
    {
      Entry entry = New();
      m_modelSpace.Block.Add(entry);
      return entry;
    }

    internal ObjectId ModelSpaceId
    {
      get { return m_modelSpace.Id; }
    }

    internal static Entry Find(ObjectId id)
    {
      lock (s_entries)
        return s_entries[id];
    }

    private Entry New()
    {
      lock (s_entries)
      {
        Entry entry = new Entry { Id = new ObjectId(s_entries.Count + 1), Database = this };
        s_entries.Add(entry.Id, entry);
        return entry;
      }
    }

    private Entry m_modelSpace;
    private static readonly Dictionary<ObjectId, Entry> s_entries = new Dictionary<ObjectId, Entry>();
  }

  public static class SymbolUtilityServices
  {
    public static ObjectId GetBlockModelSpaceId(Database database)
    {
      return database.ModelSpaceId;
    }
  }
}
