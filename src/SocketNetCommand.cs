/*
 * One request to the game's server: the command id, the JSON body built with AddField/SetField,
 * and the callbacks for the reply (ok, or fail when its "sc" is not 0). A command sent by an owner
 * drops its reply once the owner is destroyed.
 */
using SystemDelegate;
using UnityEngine;

public class SocketNetCommand
{
	readonly MonoBehaviour owner_;
	readonly bool hasOwner_;
	readonly int id_;
	readonly NetDelegate ok_;
	readonly NetDelegate fail_;
	readonly JsonValue body_ = new JsonValue();

	public SocketNetCommand(int id, NetDelegate ok, NetDelegate fail = null)
	{
		id_ = id;
		ok_ = ok;
		fail_ = fail;
	}

	public SocketNetCommand(MonoBehaviour owner, int id, NetDelegate ok, NetDelegate fail = null) : this(id, ok, fail)
	{
		owner_ = owner;
		hasOwner_ = owner != null;
	}

	public int GetId()
	{
		return id_;
	}

	public JsonValue GetBody()
	{
		return body_;
	}

	/// <summary>Sets a key of the body (an int, long or string value).</summary>
	public void AddField(string key, object value)
	{
		body_.Add(key, value);
	}

	/// <summary>Sets every key of json in the body; the body's other keys stay.</summary>
	public void SetField(JsonValue json)
	{
		foreach (string key in json.GetKeys())
			body_.Add(key, json.Get(key));
	}

	/// <summary>Hands the server's reply to ok, or to fail when its status code is not 0.</summary>
	public void OnReply(JsonValue reply)
	{
		if (hasOwner_ && owner_ == null)
			return;
		NetDelegate callback = NetUtility.GetStatusCode(reply) == 0 ? ok_ : fail_;
		if (callback != null)
			callback(reply);
	}
}
