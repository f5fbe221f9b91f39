/*
 * The game's callback shapes.
 */
using UnityEngine;

namespace SystemDelegate
{
	public delegate void VoidDelegate();
	public delegate void BoolDelegate(bool value);
	public delegate void IntDelegate(int value);
	public delegate int IntIntDelegate(int value);
	public delegate void FloatDelegate(float value);
	public delegate void GoDelegate(GameObject go);
	/// <summary>
	/// The shape of SocketNetCommand's ok and fail callbacks, which get the whole parsed server
	/// reply, its status code included.
	/// </summary>
	public delegate void NetDelegate(JsonValue json);
}
