/*
 * Holds the magics on a character. Add points each magic at the owning GameCharacter and announces
 * OnMagicAdded upward. Remove announces OnMagicRemoved, despawns the magic and drops it from the
 * list. Finished magics reach Remove through OnMagicEnded.
 */
using UnityEngine;
using System.Collections.Generic;



public class Magics : GameComponentList<Magic> {

	[HideInInspector]
	public GameCharacter owner;

	protected override void OnSpawned()
	{
		base.OnSpawned();
		owner = GetComponent <GameCharacter >();
		container.name = "Magics";
		
	}
	
	public override void Add (Magic magic)
	{
		// Without an owner the magic is neither targeted nor added.
		if (owner) {
			magic.target = owner;
			base.Add (magic);
			SendMessageUpwards ("OnMagicAdded", magic, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Searches the container's children when it exists, otherwise this object's children.
	/// </summary>
	public T[] GetMagics<T>() where T : Magic
	{
		if(container)
			return container.GetComponentsInChildren<T>();
		return GetComponentsInChildren<T>();
	}
	
	public override void Remove (Magic magic)
	{
	
		if(magic != null)
		{
			SendMessageUpwards("OnMagicRemoved", magic, SendMessageOptions.DontRequireReceiver);
			Magic.Despawn(magic.transform);
			base.Remove (magic);
		}
	}

	public void OnMagicEnded(Magic magic)
	{
		Remove (magic);
	}
}
