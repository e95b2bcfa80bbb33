/*
 * A serializable record of an event type with three integer arguments.
 */
using UnityEngine;

[System.Serializable]
public class GameEvent {
	
	public GameEventType type;
	public int arg1;
	public int arg2;
	public int arg3;
}
