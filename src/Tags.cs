/*
 * Tag names shared by gameplay code, such as StageManager tagging spawned characters as Enemy;
 * each value must match a tag defined in the project.
 */
using UnityEngine;
using System.Collections;

public static class Tags {

	public static string Player = "Player";
	public static string Enemy = "Enemy";
	public static string Ball = "Ball";
	public static string PlayerSpawnPoint = "PlayerSpawnPoint";
	public static string EnemySpawnPoint = "EnemySpawnPoint";
	public static string Stack = "Stack";
	public static string Ground = "Ground";

}
