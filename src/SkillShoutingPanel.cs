/*
 * Shows a skill's name in a popup when it fires. The popup is made visible and its tween replayed,
 * the text is sized by damage, and the text is coloured by damage type.
 */
using UnityEngine;

public class SkillShoutingPanel : MonoBehaviour
{
	private UILabel shoutingLabel;
	private UITweenAnimator tweenAnimator;
	private UIWidget panel;
	/// <summary>
	/// Indexed by the damage type's integer value; the first two entries are white.
	/// </summary>
	private Color[] colors = new Color[] {
		Color.white,
		Color.white,
		new Color(0.854f, 0.313f, 0.345f),
		new Color(0.137f, 0.498f, 0.713f),
		new Color(0.59f, 0.71f, 0.13f),
		new Color(0.87f, 0.75f, 0.06f),
		new Color(0.77f, 0.54f, 0.8f),
	};
	
	void Start()
	{
		panel = GetComponent<UIWidget>();
		// The label is found by its child path under this panel, so the hierarchy must keep that
		// path.
		shoutingLabel = transform.FindChild("main/ShoutingLabel").GetComponent<UILabel>();
		tweenAnimator = GetComponentInChildren<UITweenAnimator>();
	}
	
	public void OnSkillShouting(Skill skill)
	{
		panel.alpha = 1;
		tweenAnimator.Play();
		float v = Mathf.InverseLerp(1, 600, skill.damageInfo.damageAmount);
		// Damage maps linearly from 1 to 600 onto font sizes 38 to 72, clamped at both ends: 300
		// damage gives about 0.5 and size 54.
		shoutingLabel.fontSize = (int)Mathf.Lerp(38, 72, v);
		// Chaos and the types after it leave the label color unchanged.
		if (skill.BaseData.damageType < DamageType.Chaos)
		{
			shoutingLabel.color = colors[(int)skill.BaseData.damageType];
		}
		shoutingLabel.text = UnitySingletonPersistent<GameDatabase>.Instance.GetText(skill.BaseData.Name);
	}
}
