/*
 * Drives the home menu as a state machine: Loading waits for the asset loader and then moves to
 * Home, from which UI callbacks switch among difficulty selection, level selection and settings.
 * Each EnterState coroutine triggers a camera animation, shows and tweens its panel, then loops
 * forever; the matching ExitState hides that panel. Screens change only by assigning currentState.
 * Escape opens a quit dialog outside Loading, and choosing an unlocked level stores it and loads
 * the LoadingLevel scene.
 */
using System.Collections;
using UnityEngine;

public class HomeSceneManager : StateMachineBehaviourEx
{
	/// <summary>
	/// Loading is 0 and Home is pinned to 2, so the members after it take 3, 4 and 5, and no member
	/// has the value 1.
	/// </summary>
	public new enum State
    {
		Loading,
		Home = 2,
		DifficultySelection,
		LevelSelection,
		Settings,
	}

    public Animator cameraAnim;
    public UIWidget loadingPanel;
    public UIWidget titlePanel; // start button
    public UIWidget difficultySelectionPanel; // hard or easy mode
    public UIWidget levelSelectionPanel;
    public SettingsView settingsView;
    public UIPanel quitView;
    Chapters chapters;

    protected override void Init()
    {
        base.Init();
        chapters = GetComponent<Chapters>();
        currentState = State.Loading;

        // Copies the saved music and sound preferences into the sound manager before the home
        // music starts, so that track already follows them.
        UnitySingletonPersistent<SoundManager>.Instance.musicOn = UnitySingletonPersistent<PlayerInfoManager>.Instance.musicOn;
        UnitySingletonPersistent<SoundManager>.Instance.soundOn = UnitySingletonPersistent<PlayerInfoManager>.Instance.soundOn;
        UnitySingletonPersistent<SoundManager>.Instance.bgHome.Play();

        // Init google play service and signin silently
        UnitySingletonPersistent<PlayServiceManager>.Instance.Activate();
    }

	protected override void Update ()
	{
		base.Update ();
		// GetKey is true on every frame the key is held. The activeSelf check keeps the dialog
		// from being reopened and re-tweened on each of those frames.
		if((State)currentState != State.Loading && Input.GetKey(KeyCode.Escape) && !quitView.gameObject.activeSelf)
		{
			ShowQuitView();
		}
	}

	IEnumerator Loading_EnterState()
    {
        loadingPanel.gameObject.SetActive(true);

        var assetLoader = FindObjectOfType(typeof(MainAssetLoader)) as MainAssetLoader;
        // Polls every half second until the loader reports ready, so the banner and background
        // load only after the main assets.
        while (!assetLoader.ready)
        {
            yield return new WaitForSeconds(0.5f);
        }

        UnitySingletonPersistent<BannerManager>.Instance.RequestBottomBanner();
        GameObject homeBackground = UnitySingletonPersistent<AssetManager>.Instance.LoadPrefab("Home Background", "[local]Prefabs");
        Instantiate(homeBackground);

        loadingPanel.gameObject.SetActive(false);

        currentState = State.Home;
    }

	IEnumerator Home_EnterState()
    {
		UnitySingletonPersistent<PlayServiceManager>.Instance.SignIn();
        cameraAnim.SetTrigger("OnGoHome");
		titlePanel.gameObject.SetActive(true);
		UITweenAnimator animator = titlePanel.GetComponent<UITweenAnimator>();
        animator.Play();
        // Never finishes on its own, so the state's coroutine keeps running until currentState
        // changes.
        while(true)
        {
            yield return null;
        }
    }

	IEnumerator Home_ExitState()
	{
		titlePanel.gameObject.SetActive(false);
		yield return null;
	}

	IEnumerator DifficultySelection_EnterState()
    {
        cameraAnim.SetTrigger("OnGoDifficultySelection");
		difficultySelectionPanel.gameObject.SetActive(true);
        UITweenAnimator animator = difficultySelectionPanel.GetComponent<UITweenAnimator>();
        animator.Play();
        while(true)
        {
            yield return null;
        }
    }
	
	IEnumerator DifficultySelection_ExitState()
	{
		difficultySelectionPanel.gameObject.SetActive(false);
		yield return null;
	}

	IEnumerator LevelSelection_EnterState()
	{
        cameraAnim.SetTrigger("OnGoLevelSelection");
		levelSelectionPanel.gameObject.SetActive(true);
		UITweenAnimator animator = levelSelectionPanel.GetComponent<UITweenAnimator>();
		animator.Play();
		LevelSelectionView view = levelSelectionPanel.GetComponent<LevelSelectionView>();
		view.UpdateData(chapters.GetData());
        while(true)
        {
            yield return null;
        }
	}

	IEnumerator LevelSelection_ExitState()
	{
		levelSelectionPanel.gameObject.SetActive(false);
		yield return null;
	}
	
	IEnumerator Settings_EnterState()
	{
        cameraAnim.SetTrigger("OnGoSettings");
		settingsView.gameObject.SetActive(true);
		UITweenAnimator animator = settingsView.GetComponent<UITweenAnimator>();
		animator.Play();
        while(true)
        {
            yield return null;
        }
	}

	IEnumerator Settings_ExitState()
	{
		settingsView.gameObject.SetActive(false);
		yield return null;
	}

    public void GoDifficultySelection()
    {
		currentState = State.DifficultySelection;
    }

    /// <summary>
    /// Steps back one screen: level selection returns to difficulty selection, and settings and
    /// difficulty selection return to Home. In Home or Loading it does nothing.
    /// </summary>
    public void OnBack()
	{
        Debug.Log("Back Pressed");
        switch ((State)currentState)
		{
		case State.DifficultySelection:
			currentState = State.Home;
			break;
		case State.LevelSelection:
			currentState = State.DifficultySelection;
			break;
		case State.Settings:
			currentState = State.Home;
			break;
		}
	}
	
	public void OnSettingsClick()
	{
		currentState = State.Settings;
	}

	public void SetDifficultyMode(DifficultyMode mode)
	{ 
		if(mode == DifficultyMode.Hard)
		{
		}
		
		UnitySingletonPersistent<PlayerInfoManager>.Instance.difficultyMode = mode;
		currentState = State.LevelSelection;
	}
	
	public void LoadingLevel(int levelId)
	{
		// Levels beyond the saved progress are locked. For example, levelId 3 with progressLevel 2
		// is ignored.
		if(levelId <= UnitySingletonPersistent<PlayerInfoManager>.Instance.progressLevel)
		{
			UnitySingletonPersistent<PlayerInfoManager>.Instance.selectedLevel = levelId;
			// Stops the home music and removes the banner before switching scenes.
			UnitySingletonPersistent<SoundManager>.Instance.bgHome.Stop();
			UnitySingletonPersistent<BannerManager>.Instance.DestroyBottomBanner();
			Application.LoadLevel("LoadingLevel");
		}
	}

	public void ShowQuitView()
	{
		if(!quitView.gameObject.activeSelf)
		{
			quitView.gameObject.SetActive(true);
			UITweenAnimator animator = quitView.GetComponent<UITweenAnimator>();
			animator.Play();
		}		 
	}

	public void ShowAchievements()
	{
		UnitySingletonPersistent<PlayServiceManager>.Instance.ShowAchievements();
	}

	public void OnQuit_Yes()
	{
		Application.Quit();
	}

	public void OnQuit_No()
	{
		// Hides the dialog at once, without a closing tween.
		quitView.gameObject.SetActive(false);
	}
}
