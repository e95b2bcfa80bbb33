using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends each posted notification, by name, to the observers of that name; the message carries the
/// Notification and needs no receiver. Destroyed observers are dropped.
/// </summary>
public class NotificationCenter : MonoBehaviour
{
	private static NotificationCenter defaultCenter;

	private Dictionary<string, List<GameObject>> observers = new Dictionary<string, List<GameObject>>();

	/// <summary>
	/// The one shared center, made on first use in the current scene.
	/// </summary>
	public static NotificationCenter DefaultCenter()
	{
		if (defaultCenter == null)
		{
			GameObject go = new GameObject("Default Notification Center");
			defaultCenter = go.AddComponent<NotificationCenter>();
		}
		return defaultCenter;
	}

	public void AddObserver(GameObject observer, string name)
	{
		if (!observers.ContainsKey(name))
			observers[name] = new List<GameObject>();
		if (!observers[name].Contains(observer))
			observers[name].Add(observer);
	}

	public void RemoveObserver(GameObject observer, string name)
	{
		if (observers.ContainsKey(name))
			observers[name].Remove(observer);
	}

	// Pool callback: a pooled object's own center starts its next life with no observers.
	void OnDespawned()
	{
		observers.Clear();
	}

	public void PostNotification(GameObject aSender, string aName)
	{
		PostNotification(new Notification(aSender, aName));
	}

	public void PostNotification(GameObject aSender, string aName, object aData)
	{
		PostNotification(new Notification(aSender, aName, aData));
	}

	public void PostNotification(Notification notification)
	{
		List<GameObject> list;
		if (!observers.TryGetValue(notification.name, out list))
			return;
		list.RemoveAll(o => o == null);
		foreach (GameObject observer in list.ToArray())
		{
			if (observer != null)
				observer.SendMessage(notification.name, notification, SendMessageOptions.DontRequireReceiver);
		}
	}
}
