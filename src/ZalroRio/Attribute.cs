/*
 * A named BaseStat that starts with 50 experience per level and grows it by 1.05 per level, so one
 * LevelUp makes it 52 after truncation.
 */
using UnityEngine;

namespace ZalroRio
{
	public class Attribute : BaseStat
	{
		public const int STARTING_EXP_COST = 50;
		private string _name;
		
		public Attribute()
		{
			_name = string.Empty;
			ExpToLevel = STARTING_EXP_COST;
			LevelModifier = 1.05f;
		}
		
		public string Name {
			get {
				return this._name;
			}
			set {
				this._name = value;
			}
		}
	}
}
