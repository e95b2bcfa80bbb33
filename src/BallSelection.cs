using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The chain being dragged: any ball may start it; each next ball has the head's type, is not a
/// special ball and lies within linkDistance of the last one.
/// </summary>
public class BallSelection : MonoBehaviour
{
	public float linkDistance = 1.5f;

	[HideInInspector]
	public List<Ball> balls = new List<Ball>();

	public Ball headBall
	{
		get { return balls.Count > 0 ? balls[0] : null; }
	}

	public Ball tailBall
	{
		get { return balls.Count > 0 ? balls[balls.Count - 1] : null; }
	}

	public bool IsSelectable(Ball ball)
	{
		if (ball == null || balls.Contains(ball))
			return false;
		if (headBall == null)
			return true;
		return ball.type == headBall.type && !ball.tabStyle
			&& (ball.transform.position - tailBall.transform.position).sqrMagnitude <= linkDistance * linkDistance;
	}

	public bool Select(Ball ball)
	{
		if (!IsSelectable(ball))
			return false;
		balls.Add(ball);
		return true;
	}

	public void DeselectAll()
	{
		balls.Clear();
	}
}
