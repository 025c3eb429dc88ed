using System.Collections.Generic;

using Teigha.DatabaseServices;

namespace Seltevel.Civil
{
  public partial class Civil3DConverter
  {
    /// <summary>
    /// Lists the civil objects of the sources (all of those in a drawing's model space), each with
    /// its relatives; null when the sources hold none.
    /// </summary>
    public IEnumerable<Civil3DObject> GetCivil3DObjects()
    {
      List<Civil3DObject> list = null;
      unsafe
      {
        for (int i = 0; i < m_sourceEnts.Count; i++)
        {
          int count;
          CyvivikCivil3dEntityInfo** infos = CivApi.GetCivil3dEntitiesInfo(m_sourceEnts[i], &count);
          for (int j = 0; j < count; j++)
            AddEntInfo(ref list, infos[j]);
          CivApi.DeleteCivil3dEntitiesInfo(infos);
        }
      }
      return list;
    }

    /// <summary>
    /// Converts each civil object of the sources into plain entities under ConversionOptions; empty
    /// when there is none.
    /// </summary>
    public IEnumerable<Civil3DConversion> Convert()
    {
      List<Civil3DConversion> conversions = new List<Civil3DConversion>();
      IEnumerable<Civil3DObject> sources = GetCivil3DObjects();
      if (sources == null)
        return conversions;
      foreach (Civil3DObject source in sources)
      {
        ObjectIdCollection result = new ObjectIdCollection();
        unsafe
        {
          int count;
          ObjectId* ids = CivApi.ConvertCivil3dEntity(source.Id, (int)m_conversionOptions, &count);
          for (int i = 0; i < count; i++)
            result.Add(ids[i]);
          RenmeFen.RenmeFenRx.Delete(ids, (ulong)(count * sizeof(ObjectId)));
        }
        conversions.Add(new Civil3DConversion(source, result));
      }
      return conversions;
    }

    /// <summary>
    /// The managed object of a native entity info with its relatives; made holds the objects made so
    /// far by id (null starts afresh), so a relative met again is the same object and mutual
    /// relatives end.
    /// </summary>
    unsafe private static Civil3DObject ToMgd(CyvivikCivil3dEntityInfo* info, Dictionary<ObjectId, Civil3DObject> made)
    {
      if (made == null)
        made = new Dictionary<ObjectId, Civil3DObject>();
      ObjectId id = CivApi.GetEntityInfoId(info);
      Civil3DObject obj;
      if (made.TryGetValue(id, out obj))
        return obj;
      List<Civil3DObject> relatives = new List<Civil3DObject>();
      obj = new Civil3DObject(id, new string(CivApi.GetEntityInfoName(info)), new string(CivApi.GetEntityInfoDescription(info)), relatives);
      made.Add(id, obj);
      int count = CivApi.GetEntityInfoRelativeCount(info);
      for (int i = 0; i < count; i++)
        relatives.Add(ToMgd(CivApi.GetEntityInfoRelative(info, i), made));
      return obj;
    }
  }
}
