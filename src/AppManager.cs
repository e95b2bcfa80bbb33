/*
 * Persistent singleton that holds the most recent error message, which starts empty.
 */
using UnityEngine;

public class AppManager : UnitySingletonPersistent<AppManager>
{
	public string lastError = string.Empty;
}
