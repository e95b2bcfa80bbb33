using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games sign-in and achievements through Social.
/// </summary>
public class PlayServiceManager : UnitySingletonPersistent<PlayServiceManager>
{
	public void Activate()
	{
		PlayGamesPlatform.Activate();
	}

	public void SignIn()
	{
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("PlayServiceManager: signed in = " + success);
		});
	}

	public void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}
}
