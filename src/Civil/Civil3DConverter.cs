/*
 * Holds the inputs and results of converting Civil3D entities. Civil3DObject is a read-only record
 * of an object id, a name, a description and its related objects. Civil3DConversion pairs one
 * source object with the ids produced from it. Civil3DConverter gathers its source ids when it is
 * built: a single entity, a caller's collection, or the model space block of a database. It starts
 * with the default conversion options, which ConversionOptions can replace before the conversion
 * runs.
 */
using System.Collections.Generic;

using Teigha.DatabaseServices;
using Teigha.Runtime;


namespace Seltevel.Civil
{
  public class Civil3DObject
  {
    internal Civil3DObject(ObjectId id, string name, string description, IEnumerable<Civil3DObject> relatives)
    {
      m_id = id;
      m_name = name;
      m_description = description;
      // Relatives is kept as the given sequence, so whatever the caller passed, including null, is
      // what the property returns.
      m_relatives = relatives;
    }

    public ObjectId Id
    {
      get { return m_id; }
    }

    public string Name
    {
      get { return m_name; }
    }

    public string Description
    {
      get { return m_description; }
    }

    public IEnumerable<Civil3DObject> Relatives
    {
      get { return m_relatives; }
    }

    private ObjectId m_id;
    private string m_name;
    private string m_description;
    private IEnumerable<Civil3DObject> m_relatives;
  }

  public class Civil3DConversion
  {
    internal Civil3DConversion(Civil3DObject source, ObjectIdCollection result)
    {
      m_source = source;
      m_result = result;
    }
    public Civil3DObject Source
    {
      get { return m_source; }
    }
    public ObjectIdCollection Result
    {
      get { return m_result; }
    }
    private Civil3DObject m_source;
    private ObjectIdCollection m_result;
  }

  public partial class Civil3DConverter
  {
    public Civil3DConverter(ObjectId sourceEntity)
    {
      m_conversionOptions = Civil3DConversionOptions.DefaultConversionOption;
      m_sourceEnts = new ObjectIdCollection();
      m_sourceEnts.Add(sourceEntity);
    }
    public Civil3DConverter(ObjectIdCollection sourceEntities)
    {
      m_conversionOptions = Civil3DConversionOptions.DefaultConversionOption;
      // The caller's collection is stored by reference, so later changes to it also change what
      // this converter sees.
      m_sourceEnts = sourceEntities;
    }
    public Civil3DConverter(Database sourceDb)
    {
      m_conversionOptions = Civil3DConversionOptions.DefaultConversionOption;
      m_sourceEnts = new ObjectIdCollection();
      // Only the model space block id is added here, not the ids of the entities inside it.
      ObjectId modelSpaceId = SymbolUtilityServices.GetBlockModelSpaceId(sourceDb);
      m_sourceEnts.Add(modelSpaceId);
    }


    public Civil3DConversionOptions ConversionOptions
    {
      get { return m_conversionOptions; }
      set { m_conversionOptions = value; }
    }

    unsafe private static void AddEntInfo(ref List<Civil3DObject> list,CyvivikCivil3dEntityInfo* info)
    {
      // The list is created only when needed, with room for one item, and the ref parameter lets
      // the caller see the new list.
      if(list == null)
        list = new List<Civil3DObject>(1);
      list.Add(ToMgd(info, null));
    }

    private Civil3DConversionOptions m_conversionOptions;
    private ObjectIdCollection m_sourceEnts;
  }
}
