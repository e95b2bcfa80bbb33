using UnityEngine;

/// <summary>
/// The settings panel: its switches turn music and sound on or off, for now and as saved settings.
/// </summary>
public class SettingsView : MonoBehaviour
{
	public void OnMusicSwitch()
	{
		bool on = !UnitySingletonPersistent<PlayerInfoManager>.Instance.musicOn;
		UnitySingletonPersistent<PlayerInfoManager>.Instance.musicOn = on;
		UnitySingletonPersistent<SoundManager>.Instance.musicOn = on;
	}

	public void OnSoundSwitch()
	{
		bool on = !UnitySingletonPersistent<PlayerInfoManager>.Instance.soundOn;
		UnitySingletonPersistent<PlayerInfoManager>.Instance.soundOn = on;
		UnitySingletonPersistent<SoundManager>.Instance.soundOn = on;
	}
}
