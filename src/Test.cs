/*
 * Points a's TestObject target at b, destroys b after three seconds, and logs that target every
 * frame, showing how the reference reads after destruction.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {

	public GameObject a, b;

	IEnumerator Start () {
		
		a.GetComponent<TestObject>().target = b;
		
		yield return new WaitForSeconds(3f);
		
		Debug.Log("Destroy b");
		
		Destroy(b);
		
	}
	
	// Update is called once per frame
	void Update () {
	
		Debug.Log (a.GetComponent<TestObject>().target);
		
	}
}
