// Stand-in for the Messenger event helper, not the helper itself: only what the game's scripts call.
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

public static class Messenger<T>
{
	static Dictionary<string, Callback<T>> table = new Dictionary<string, Callback<T>>();
	public static void AddListener(string eventType, Callback<T> handler)
	{
		Callback<T> d; table.TryGetValue(eventType, out d); table[eventType] = d + handler;
	}
	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		Callback<T> d;
		if (table.TryGetValue(eventType, out d)) { d -= handler; if (d == null) table.Remove(eventType); else table[eventType] = d; }
	}
	public static void Broadcast(string eventType, T arg1)
	{
		Callback<T> d;
		if (table.TryGetValue(eventType, out d)) d(arg1);
	}
}

public static class Messenger<T, U>
{
	static Dictionary<string, Callback<T, U>> table = new Dictionary<string, Callback<T, U>>();
	public static void AddListener(string eventType, Callback<T, U> handler)
	{
		Callback<T, U> d; table.TryGetValue(eventType, out d); table[eventType] = d + handler;
	}
	public static void RemoveListener(string eventType, Callback<T, U> handler)
	{
		Callback<T, U> d;
		if (table.TryGetValue(eventType, out d)) { d -= handler; if (d == null) table.Remove(eventType); else table[eventType] = d; }
	}
	public static void Broadcast(string eventType, T arg1, U arg2)
	{
		Callback<T, U> d;
		if (table.TryGetValue(eventType, out d)) d(arg1, arg2);
	}
}
