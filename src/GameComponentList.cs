using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps pooled components of one kind under a child container, in the order they were added;
/// Remove returns a component to the pool.
/// </summary>
public class GameComponentList<T> : MonoBehaviour where T : Component
{
	protected Transform container;

	private List<T> components = new List<T>();

	public T[] Components
	{
		get { return components.ToArray(); }
	}

	protected virtual void OnSpawned()
	{
		if (container == null)
		{
			container = new GameObject(typeof(T).Name).transform;
			container.parent = transform;
			container.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// The list is emptied, so a reused owner starts with none.
	/// </summary>
	protected virtual void OnDespawned()
	{
		RemoveAll();
	}

	public virtual void Add(T component)
	{
		components.Add(component);
		component.transform.parent = container;
	}

	public virtual void Remove(T component)
	{
		components.Remove(component);
		UnitySingletonPersistent<Pools>.Instance.Despawn(component.transform);
	}

	public void RemoveAll()
	{
		foreach (T component in components.ToArray())
		{
			Remove(component);
		}
	}
}
