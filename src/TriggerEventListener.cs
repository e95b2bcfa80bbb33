using UnityEngine;

/// <summary>
/// The listener for trigger events on an object.
/// </summary>
public class TriggerEventListener : MonoBehaviour
{
	/// <summary>
	/// The listener on the object, added when missing.
	/// </summary>
	public static TriggerEventListener Get(GameObject go)
	{
		TriggerEventListener listener = go.GetComponent<TriggerEventListener>();
		if (listener == null)
			listener = go.AddComponent<TriggerEventListener>();
		return listener;
	}
}
