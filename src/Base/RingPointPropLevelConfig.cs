/*
 * The battle props that a ring-point type (id) gives at one level, a row {id, level, battleProp:{key:value}}
 * of res/config/GameConfigRingPointProp.json; the wedding ring's rows in GameConfigMarriageRing.json have
 * the same form without an id.
 */
using System.Collections.Generic;

namespace Base
{
    public class RingPointPropLevelConfig
    {
        public int id_;
        public int level_;
        public Dictionary<string, string> battlePorpDic_ = new Dictionary<string, string>();

        public RingPointPropLevelConfig(JsonValue json)
        {
            id_ = json.Get("id").GetInt();
            level_ = json.Get("level").GetInt();
            JsonValue props = json.Get("battleProp");
            foreach (string key in props.GetKeys())
                battlePorpDic_[key] = props.Get(key).GetString();
        }
    }
}
