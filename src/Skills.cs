/*
 * Holds a character's skill instances. AddSkills spawns one skill per positive data id and
 * overwrites its generated uid with that data id, so Find by uid locates a skill by data id. The
 * first skill in the list serves as the main skill.
 */
using UnityEngine;

public class Skills : GameComponentList<Skill>
{
	protected override void OnSpawned()
	{
		base.OnSpawned();
		container.name = "Skills";
	}

	protected override void OnDespawned()
	{
		base.OnDespawned();
	}

	public void AddSkills(int[] skillDataIDs)
	{		
		foreach (int skillDataID in skillDataIDs) {
			if(skillDataID>0)
			{
				Skill skill = Skill.Spawn(skillDataID);
				skill.uid = skillDataID;
				Add (skill);
			}
		}
	}
	public void AddSkill(Skill skill)
	{
		base.Add(skill);
	}
	public Skill Find(long uid)
	{		
		foreach(Skill s in Components)
		{
			if(uid == s.uid)
			{
				return s;
			}
		}
		// A miss raises an assertion and then returns null.
		CDebug.Assert(false, string.Format("Skills: Can't find a skill instance: {0}",uid));
		return null;
	}
	
	public Skill GetMainSkill()
	{
		if(Components.Length>0)
		{
			return Get (0);
		}
		return null;
	}

	public Skill Get(int index)
	{
		// No bounds check: an index outside Components throws.
		return Components[index];
	}
}
