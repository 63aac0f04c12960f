using System.Collections;
using UnityEngine;

/// <summary>
/// Logging help for the SDK callbacks.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Logs an SDK result: a dictionary entry by entry, anything else as its text.
	/// </summary>
	public static void logObject(object obj)
	{
		IDictionary dict = obj as IDictionary;
		if (dict == null)
		{
			Debug.Log(obj);
			return;
		}
		foreach (DictionaryEntry entry in dict)
		{
			Debug.Log(entry.Key + ": " + entry.Value);
		}
	}
}
