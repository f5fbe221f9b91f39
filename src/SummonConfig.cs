/*
 * A summon pool, a row of res/config/GameConfigSummon.json: {id, summonType (SummonLookType),
 * eidolonList, eidolonList2, extendLevelLimit}. The two lists are JSON text of an object keyed by
 * star "1".."4", each an array of ids: the pool's eidolons and its extension; extendLevelLimit is
 * the hero level the extension needs (-1: the pool has no extend mode).
 */
public class SummonConfig
{
	readonly JsonValue json_;

	public SummonConfig(JsonValue json)
	{
		json_ = json;
	}

	public int GetSummonType()
	{
		return json_.Get("summonType").GetInt();
	}

	public JsonValue GetEidlonListJson()
	{
		return json_.Get("eidolonList");
	}

	public JsonValue GetEidolonJsonArray2()
	{
		return json_.Get("eidolonList2");
	}

	public int GetExtendLevelLimit()
	{
		return json_.Get("extendLevelLimit").GetInt();
	}
}
