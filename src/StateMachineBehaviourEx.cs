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
	public T  activeState{ get { return (T)currentState; } set { currentState =  (object)value; } }
}
