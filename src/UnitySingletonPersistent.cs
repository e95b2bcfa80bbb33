/*
 * Keeps one shared component of type T: Instance returns the cached one, else finds one in the
 * scene, else builds a GameObject named after T; Awake caches the first and destroys the
 * GameObjects of later duplicates.
 */
using UnityEngine;

public class UnitySingletonPersistent<T> : MonoBehaviour  where T : Component 
{
	public bool dontDestroyOnLoad = false;
	private static T _instance;

	public static T Instance
	{
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.name = typeof(T).Name;
                    _instance = obj.AddComponent<T>();
                }
            }

            return _instance;
        }
	}

    public virtual void Awake()
    {
		if(dontDestroyOnLoad)
		{
			DontDestroyOnLoad(gameObject);
		}

        // A duplicate loses its whole GameObject, not just this component.
        if (_instance == null)
            _instance = this as T;
        else if (_instance != this)
            Destroy(gameObject);
    }
}
