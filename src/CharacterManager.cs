/*
 * Keeps a list of registered characters, filled through Add and Remove, and answers target queries
 * over it. A query runs in three stages. FindCharacters(owner, validTarget) filters by team and
 * target flags. FilterChacters then drops characters outside a radius, and optionally outside a
 * cone, writing each distance into the character's tempDistance. Finally the result is optionally
 * sorted by that tempDistance and cut to a count. The list is created in Start, so Add before
 * Start fails on a null list. OnBattleEnded zeroes every registered character's mana.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class CharacterManager : UnitySingletonPersistent<CharacterManager> {

	[HideInInspector]
	public List<GameCharacter> characters;

	[HideInInspector]
	public GameCharacter player;

	[HideInInspector]
	public GameCharacter knight;

	/// <summary>
	/// Set true in Start, right after the character list exists.
	/// </summary>
	public bool ready = false;
	
	/// <summary>
	/// Needs player to be assigned; matches on stats.userIndex.
	/// </summary>
	public bool IsPlayer (int userIndex)
	{
		return player.stats.userIndex == userIndex;
	}
	
	void Start()
	{	
		characters = new List<GameCharacter>();
		ready = true;
		NotificationCenter.DefaultCenter().AddObserver(gameObject, GameMonoMessage.OnBattleEnded.ToString());
	}

	/// <summary>
	/// Prefers the knight while it exists and is alive; otherwise falls back to player, which may
	/// be null.
	/// </summary>
	public GameCharacter GetFocusHero()
	{
		if(knight != null && knight.IsAlive ())
			return knight;
		return player;
	}
	
	public void Add(GameCharacter character)
	{
		characters.Add(character);        
	}
	
	public void Remove(GameCharacter character)
	{
		characters.Remove(character);
	}
	

	/// <summary>
	/// Resets both max and current mana to 0 for every registered character, dead ones included.
	/// </summary>
	void OnBattleEnded(Notification notification)
	{
		foreach (GameCharacter currCharacter in characters) {
			currCharacter.stats.maxMana = 0;
			currCharacter.stats.curMana = 0;
		}
	}

	/// <summary>
	/// Returns the first registered character with the given userIndex, or null when none matches.
	/// </summary>
	public GameCharacter Find(int userIndex)
	{
		return characters.Find((GameCharacter character)=>{
			return (character.stats.userIndex == userIndex);
		});
	}
	
	/// <summary>
	/// float.MaxValue as radius means no distance limit.
	/// </summary>
	public GameCharacter FindNearestCharacter (GameCharacter owner, TargetType validTarget)
	{
		return FindNearestCharacter (owner, validTarget, float.MaxValue);
	}

	public GameCharacter FindNearestCharacter (GameCharacter owner, TargetType validTarget, float radius)
	{	
		// The search is centred on the owner, sorted, with amount 1, so the single closest match
		// comes back.
		List<GameCharacter> filterd = FindCharacters (owner, validTarget, owner.transform.position, radius, true, 1);		
		return (filterd.Count > 0) ? filterd [0] : null;
	}

	/// <summary>
	/// An amount of -1 returns every match; otherwise at most amount. For example, 5 matches with
	/// amount 3 gives the 3 nearest when sorted.
	/// </summary>
	public List<GameCharacter> FindCharacters (GameCharacter owner, TargetType validTarget, Vector3 pos, float radius, bool sorted, int amount) 
	{		
		List<GameCharacter> filtered = FindCharacters (owner, validTarget);
		filtered = FilterChacters (filtered, pos, radius);
		if (sorted) {
			// Sorts ascending by the tempDistance just written by FilterChacters, so the nearest
			// comes first.
			filtered.Sort(delegate(GameCharacter x, GameCharacter y)
			              {
				if( x.tempDistance > y.tempDistance )
					return 1;
				else if ( x.tempDistance < y.tempDistance)
					return -1;
				return 0;
			});
			
		}
		// Mathf.Min keeps GetRange inside the list when fewer than amount characters matched.
		return (amount == -1) ? filtered : filtered.GetRange (0, Mathf.Min (amount, filtered.Count));
		
	}

	public List<GameCharacter> FindCharacters (GameCharacter owner, TargetType validTarget, Vector3 pos, float radius, Vector3 forward, float eulerAngle, bool sorted, int amount) 
	{		
		List<GameCharacter> filtered = FindCharacters (owner, validTarget);
		filtered = FilterChacters (filtered, forward, pos, radius, eulerAngle);
		
		if (sorted) {
			filtered.Sort (delegate(GameCharacter x, GameCharacter y) {
				if (x.tempDistance > y.tempDistance) {
					return 1;
				} else if (x.tempDistance < y.tempDistance) {
					return -1;
				}
				return 0;
			});
			
		}
		
		return (amount == -1) ? filtered : filtered.GetRange (0, Mathf.Min (amount, filtered.Count));
		
	}

	/// <summary>
	/// Filters the given list in place and returns that same list. i only advances when a target is
	/// kept, because Remove shifts the later items down into slot i.
	/// </summary>
	public List<GameCharacter> FilterChacters (List<GameCharacter> targets, Vector3 forward, Vector3 pos, float radius, float eulerAngle)
	{		
		int i = 0;
		while (i < targets.Count) {
			GameCharacter target = targets[i];
			
			target.tempDistance = Vector3.Distance(pos, target.transform.position); 
					
			Vector3 targetDir = target.transform.position - pos;
			targetDir.Normalize();						
			// Signed angle between forward and the target direction, measured around world up.
			float angle = MathUtil.AngleAroundAxis (forward, targetDir, Vector3.up);
			
			if (target.tempDistance > radius) {
				targets.Remove (target);
			}
			else if (eulerAngle > 0 && Mathf.Abs (angle) > eulerAngle) {	
				targets.Remove (target);
			} else {		
				i++;
			}
		}
		return targets;
	}

	/// <summary>
	/// Same in-place radius filter without the cone; tempDistance is recorded for every target
	/// checked.
	/// </summary>
	public List<GameCharacter> FilterChacters (List<GameCharacter> targets, Vector3 pos, float radius)
	{
	
		int i = 0;
		while (i < targets.Count) {
			GameCharacter target = targets[i];
			if(target == null)
			{
				Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
			target.tempDistance = Vector3.Distance(pos, target.transform.position); 
			if (target.tempDistance > radius) {			
				targets.Remove (target);			
			} else {
				i++;
			}
		}
		return targets;
	}

	/// <summary>
	/// Dead characters are skipped. Enemy is checked before Alliance. The Self and Player checks run
	/// only when neither team test matched; owner is added once.
	/// </summary>
	public List<GameCharacter> FindCharacters (GameCharacter owner, TargetType validTarget)
	{
		List<GameCharacter> targets = new List<GameCharacter>();
				
		foreach (GameCharacter currCharacter in characters) {			
			if (currCharacter.IsDead()) {
				continue;
			}

			//Monster
			if ((validTarget & TargetType.Enemy) > 0 && 
			    currCharacter.GetTeamFlag() != owner.GetTeamFlag()) {           
				targets.Add(currCharacter);
			}
				//Alliance
			else if ((validTarget & TargetType.Alliance) > 0 && 
			         currCharacter.GetTeamFlag () == owner.GetTeamFlag ()) {
				targets.Add (currCharacter);
			}
			else {
				//HeroOnly
				if ((validTarget & TargetType.Self) > 0 && !targets.Contains(owner)) {
					targets.Add (owner);
				}
				//PlayernHero
				if ((validTarget & TargetType.Player) > 0 && 
				    currCharacter.isPlayer) {
					targets.Add (currCharacter);
				}
			}
			
		}
		
		return targets;
	}

}
