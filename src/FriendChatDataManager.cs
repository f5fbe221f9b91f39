/*
 * The player's friends and their chats, from the login reply's "friends" part (a list of FriendData
 * JSON): a friend whose isRed is set has sent a chat message the player hasn't read.
 */
using System.Collections.Generic;
using Base;

public class FriendChatDataManager
{
	static FriendChatDataManager instance_;
	readonly List<FriendData> friends_ = new List<FriendData>();

	public static FriendChatDataManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new FriendChatDataManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		friends_.Clear();
		for (int i = 0; i < json.GetLength(); i++)
			friends_.Add(new FriendData(json.Get(i)));
	}

	/// <summary>Whether the Base panel shows the unread-chat hint: a friend has an unread message.</summary>
	public bool BasePanelIsNeedRed()
	{
		return friends_.Exists(f => f.isRed);
	}
}
