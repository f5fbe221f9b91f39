/*
 * One entry of the marriage gift log (reply of command 28120): {id, name, money, time, isSend};
 * isSend marks a gift the player sent rather than received.
 */
namespace Base
{
    public class RedPacketLog
    {
        public long id;
        public bool isSend;
        public string name;
        public int money;
        /// <summary>Unix seconds.</summary>
        public long time;

        public void Init(JsonValue json)
        {
            id = json.Get("id").GetLong();
            isSend = json.Get("isSend").GetBoolean();
            name = json.Get("name").GetString();
            money = json.Get("money").GetInt();
            time = json.Get("time").GetLong();
        }

        public string ToLogString()
        {
            return string.Format(LanguageManager.GetInstance().GetText("red_packet_log_item"), name, money);
        }
    }
}
