using Newtonsoft.Json;

public class JsonManager
{
    public static string ObjectToString(object pObject)
    {
        return JsonConvert.SerializeObject(pObject);
    }

    public static T StringToObject<T>(string pJson)
    {
        return JsonConvert.DeserializeObject<T>(pJson);
    }

    /// <summary>
    /// A JSON array to its items; empty for a null or empty string.
    /// </summary>
    public static T[] StringToObjects<T>(string pJson)
    {
        if (string.IsNullOrEmpty(pJson))
        {
            return new T[0];
        }
        return JsonConvert.DeserializeObject<T[]>(pJson);
    }

    /// <summary>
    /// Sets the fields named in the JSON on an existing object; lists already made get the items
    /// added.
    /// </summary>
    public static void PopulateObject(string pJson, object pTarget)
    {
        JsonConvert.PopulateObject(pJson, pTarget);
    }
}
