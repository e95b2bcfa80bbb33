/*
 * Exercises the Monsters pool. It spawns a monster, then after a second detaches it and parents
 * two Skill instances to it. It despawns one skill a second later and the monster a second after
 * that.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class TestPool : MonoBehaviour {

	IEnumerator Start () {
		
		Transform monster = PoolManager.Pools["Monsters"].Spawn("Monster");
		
		yield return new WaitForSeconds(1f);
		
		monster.parent = null;
		
		Transform skill = PoolManager.Pools["Monsters"].Spawn("Skill");
		skill.parent = monster;
		
		// Because skill is reused, only this second instance is despawned directly.
		skill = PoolManager.Pools["Monsters"].Spawn("Skill");
		skill.parent = monster;
		
		yield return new WaitForSeconds(1f);
		
		PoolManager.Pools["Monsters"].Despawn(skill);
		
		yield return new WaitForSeconds(1f);
		
		PoolManager.Pools["Monsters"].Despawn(monster);
		
		yield return null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
