/*
 * After spawning, it despawns its object half a second past its particle system's duration, and it
 * cancels that timer on despawn.
 */
using UnityEngine;

public class EffectDestroyByParticle : MonoBehaviour
{
	private ParticleSystem ps;

	void OnSpawned()
	{
		ps = GetComponent<ParticleSystem>();

		if (ps)
			Invoke("Despawn", ps.duration + 0.5f);
	}

	void OnDespawned()
	{
		CancelInvoke();
	}

	void Despawn()
	{
		Effect.Despawn(transform);
	}
}
