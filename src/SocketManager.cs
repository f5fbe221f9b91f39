/*
 * The connection to the game's server: Send hands a command to the server and its reply to the
 * command when it comes.
 */
public class SocketManager
{
	static SocketManager instance_;

	public static SocketManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new SocketManager();
		return instance_;
	}

	public void Send(SocketNetCommand cmd)
	{
		GameServer.Request(cmd.GetId(), cmd.GetBody().ToString(), reply => cmd.OnReply(JsonValue.Parse(reply)));
	}
}
