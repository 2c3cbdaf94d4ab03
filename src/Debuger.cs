/*
 * The game's log front; writes to Debug.Log.
 */
using UnityEngine;

public static class Debuger
{
	public static void Log (object message)
	{
		Debug.Log (message);
	}
}
