using UnityEngine;

/// <summary>
/// A ball of the stack. Its type indexes BallController's ball assets and skills; the special
/// balls from Meteor on are tapped rather than chained.
/// </summary>
public class Ball : MonoBehaviour
{
	public enum Type
	{
		Fire,
		Ice,
		Lightning,
		Poison,
		Dark,
		Meteor,
		Frenzy,
		MortalStrike,
	}

	public Type type;

	public bool tabStyle
	{
		get { return type >= Type.Meteor; }
	}

	/// <summary>
	/// Shows the explosion where the ball was.
	/// </summary>
	public void Pop()
	{
		Effect.Spawn("ExplosionBall", "[local]Prefabs/BattleFXs/Physics", transform.position, Quaternion.identity, null, 0);
	}

	public static bool IsBall(GameObject go)
	{
		return go != null && go.CompareTag(Tags.Ball) && go.GetComponent<Ball>() != null;
	}
}
