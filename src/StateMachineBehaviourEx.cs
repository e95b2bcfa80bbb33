using UnityEngine;

/// <summary>
/// State machine behaviour ex.
/// </summary>
public  abstract class StateMachineBehaviourEx<T> : StateMachineBehaviourEx
{
	protected StateMachineBehaviourEx()
	{}
	/// <summary>
	/// Reads and writes the untyped currentState, which must hold a T.
	/// </summary>
	public T  activeState{ get { return (T)currentState; } set { currentState =  value; } }
}

/// <summary>
/// Runs one state at a time, found by name: setting currentState runs the old state's
/// &lt;State&gt;_ExitState coroutine and stops its &lt;State&gt;_EnterState, then starts the new
/// state's &lt;State&gt;_EnterState. Init and Destroy mark the object coming into use (Start for a
/// scene object, OnSpawned for a pooled one) and leaving it (OnDespawned).
/// </summary>
public abstract class StateMachineBehaviourEx : MonoBehaviour
{
	public enum State { }

	private object _currentState;
	private object lastState;
	private bool initialized;

	public object currentState
	{
		get { return _currentState; }
		set
		{
			if (_currentState != null)
			{
				StopCoroutine(_currentState + "_EnterState");
				StartCoroutine(_currentState + "_ExitState");
			}
			lastState = _currentState;
			_currentState = value;
			if (value != null)
				StartCoroutine(value + "_EnterState");
		}
	}

	/// <summary>
	/// Goes back to the state before the current one.
	/// </summary>
	public void Return()
	{
		currentState = lastState;
	}

	protected virtual void Update()
	{
	}

	protected virtual void Init()
	{
		initialized = true;
	}

	protected virtual void Destroy()
	{
		initialized = false;
		_currentState = lastState = null;
	}

	void Start()
	{
		if (!initialized)
			Init();
	}

	void OnSpawned()
	{
		if (!initialized)
			Init();
	}

	void OnDespawned()
	{
		if (initialized)
			Destroy();
	}
}
