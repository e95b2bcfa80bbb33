using UnityEngine;

/// <summary>
/// Logs pool spawn and despawn messages for the "Skill" prefab.
/// </summary>
public class TestSkill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnSpawned() {
		Debug.Log("Skill Spawned");
	}
	
	void OnDespawned() {
		Debug.Log("Skill Despawned");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
