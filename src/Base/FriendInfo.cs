/*
 * A friend's entry as the friend lists hold it: the profile JSON, keyed as the server sends it.
 */
namespace Base
{
	public class FriendInfo
	{
		protected JsonValue json_;

		public FriendInfo(JsonValue json)
		{
			json_ = json;
		}
	}
}
