/*
 * Holds trigger data and actions; its pool spawn and despawn hooks are empty.
 */
using UnityEngine;
using PathologicalGames;

public class GameTrigger : MonoBehaviour {

	GameTriggerData baseData;
	ITriggerAction[] actions;
	
	void OnSpawned() {
		
	}
	
	void OnDespawned() {
		
	}
	
}
