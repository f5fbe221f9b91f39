/*
 * The game's event bus: listeners by event name and argument types; a broadcast calls each listener
 * of that name whose types match. Removing a listener that was never added does nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Listeners of every argument shape share one list per event name; a broadcast goes over that list
/// and calls only the delegates whose type is the one it asks for. So a listener added with
/// AddListener&lt;int, bool&gt; is reached by Broadcast&lt;int, bool&gt;, and a broadcast of the
/// same name with other argument types passes it by without an error.
/// </summary>
public class EventNotificationCenter
{
	static EventNotificationCenter instance_;
	readonly Dictionary<string, List<Delegate>> listeners_ = new Dictionary<string, List<Delegate>>();

	public static EventNotificationCenter GetInstance()
	{
		if (instance_ == null)
			instance_ = new EventNotificationCenter();
		return instance_;
	}

	void Add(string name, Delegate handler)
	{
		// The first listener of a name creates that name's list.
		if (!listeners_.TryGetValue(name, out List<Delegate> list))
			listeners_[name] = list = new List<Delegate>();
		// Adding the same handler twice stores it twice, so each broadcast calls it twice.
		list.Add(handler);
	}

	void Remove(string name, Delegate handler)
	{
		if (listeners_.TryGetValue(name, out List<Delegate> list))
			list.Remove(handler);
	}

	IEnumerable<T> Get<T>(string name) where T : Delegate
	{
		if (!listeners_.TryGetValue(name, out List<Delegate> list))
			yield break;
		// The loop runs over a copy, so a listener may add or remove listeners while it is called.
		// A listener added during a broadcast is first called by the next one.
		foreach (Delegate d in list.ToArray())
			if (d is T t)
				yield return t;
	}

	public void AddListener(string name, Action handler) { Add(name, handler); }
	public void AddListener<T>(string name, Action<T> handler) { Add(name, handler); }
	public void AddListener<T, U>(string name, Action<T, U> handler) { Add(name, handler); }
	public void RemoveListener(string name, Action handler) { Remove(name, handler); }
	public void RemoveListener<T>(string name, Action<T> handler) { Remove(name, handler); }
	public void RemoveListener<T, U>(string name, Action<T, U> handler) { Remove(name, handler); }

	public void Broadcast(string name)
	{
		foreach (Action a in Get<Action>(name))
			a();
	}

	public void Broadcast<T>(string name, T arg)
	{
		foreach (Action<T> a in Get<Action<T>>(name))
			a(arg);
	}

	public void Broadcast<T, U>(string name, T arg1, U arg2)
	{
		foreach (Action<T, U> a in Get<Action<T, U>>(name))
			a(arg1, arg2);
	}
}
