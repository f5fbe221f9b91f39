/*
 * Holds battle formulas as a string-to-string map filled once from a JSON array of {key, value}
 * objects, behind a singleton. The first GetInstance call must pass the JSON; later arguments are
 * ignored.
 */
using System.Collections.Generic;

public class TBBattleFromulaManager
{ 
    protected const string KEY_NAME = "key";
    protected const string VALUE_NAME = "value";
    protected static TBBattleFromulaManager instance_;
    protected Dictionary<string, string> allBattleFromulas = new Dictionary<string, string>();

    public static TBBattleFromulaManager GetInstance(JsonValue json)
    {
        if(instance_ == null)
        {
            instance_ = new TBBattleFromulaManager();
            // If the first call passes null, Init logs an error and returns, and the instance
            // stays empty for good because instance_ is already set.
            instance_.Init(json);
        }

        return instance_;
    }

    public static TBBattleFromulaManager GetInstance()
    {
        return GetInstance(null);
    }

    public string GetFromulaByKey(string key)
    {
        // An unknown key throws KeyNotFoundException instead of returning null.
        return allBattleFromulas[key];
    }

    protected void Init(JsonValue json)
    {
        if(json == null)
        {
            UnityEngine.Debug.LogError("you should send json for init TBBattleFromulaManager at first time");
            return;
        }

        JsonValue obj_json = null;
        for (int i = 0; i < json.GetLength(); i++)
        {
            obj_json = json.Get(i);
            if (obj_json != null)
            {
                // Null entries are skipped, and a repeated key overwrites the earlier value.
                allBattleFromulas[obj_json.Get(KEY_NAME).ToString()] = obj_json.Get(VALUE_NAME).ToString();
            }
        }

    }

    

}
