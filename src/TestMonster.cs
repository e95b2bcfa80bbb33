using UnityEngine;

/// <summary>
/// Logs pool spawn and despawn messages for the "Monster" prefab.
/// </summary>
public class TestMonster : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnSpawned() {
		Debug.Log("Monster Spawned");
	}
	
	void OnDespawned() {
		Debug.Log("Monster Despawned");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
