// A plain stand-in for the GameAnalytics service, written from the game's callers: design events
// are kept in GA.Events and logged; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public static List<KeyValuePair<string, object>> Events = new List<KeyValuePair<string, object>>();

	public static class API
	{
		public static class Design
		{
			public static void NewEvent (string eventName, Vector3 position)
			{
				Add(eventName, position);
			}

			public static void NewEvent (string eventName, float value)
			{
				Add(eventName, value);
			}

			static void Add (string eventName, object value)
			{
				Events.Add(new KeyValuePair<string, object>(eventName, value));
				Debug.Log("GA event: " + eventName + " = " + value);
			}
		}
	}
}
