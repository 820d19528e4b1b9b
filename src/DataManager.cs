using System.Collections.Generic;

/// <summary>
/// The game's named DataBases. An unknown name reads null.
/// </summary>
public class DataManager
{
    public static DataManager Instance;

    private Dictionary<string, DataBase> dataDic = new Dictionary<string, DataBase>();

    public static void Init()
    {
        Instance = new DataManager();
    }

    /// <summary>
    /// A name already there hands back the DataBase it holds.
    /// </summary>
    public DataBase addData(string name, DataBase data = null)
    {
        DataBase old;
        if (dataDic.TryGetValue(name, out old))
        {
            return old;
        }
        dataDic[name] = data ?? new DataBase();
        return dataDic[name];
    }

    public DataBase getData(string name)
    {
        return dataDic.GetValueOrDefault(name);
    }

    /// <summary>
    /// The first key names a DataBase, each further key a data value inside the last one.
    /// </summary>
    public DataBase getData(string[] keys)
    {
        DataBase data = getData(keys[0]);
        for (int i = 1; i < keys.Length && data != null; i++)
        {
            data = data.GetDataValue(keys[i]);
        }
        return data;
    }
}
