/*
 * A serializable record of an action type with five integer arguments.
 */
using UnityEngine;

[System.Serializable]
public class GameAction {
	
	public GameActionType type;
	public int arg1;
	public int arg2;
	public int arg3;
	public int arg4;
	public int arg5;
}
