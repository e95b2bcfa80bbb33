/*
 * State machine behaviour that stores an integer team flag for ITeamable and holds shape and
 * attachment-point references. Shape returns null regardless of charShape or vehicleShape.
 */
using UnityEngine;

namespace ZalroRio
{
	public class WorldObject : StateMachineBehaviourEx, ITeamable
	{
		/// ---------------------------------------------------------------------------
		/// ITeamable
		/// ---------------------------------------------------------------------------

		[HideInInspector] public Transform charShape;
		[HideInInspector] public Transform vehicleShape;
		[HideInInspector] public GameObjectPoints attachedPoints;

		private int teamFlag;
		public int GetTeamFlag() { return teamFlag; }
		public void SetTeamFlag(int teamFlag) { this.teamFlag = teamFlag; }

		public Transform Shape { get { return null; } }
	}
}
