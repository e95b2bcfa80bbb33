/*
 * Drives the battle HUD. Once the level assets are ready it binds the player and monster health
 * panels, subscribes to battle notifications, fills the gold and stage labels, and sets ready. The
 * notification handlers refresh gold and spawn floating damage and heal numbers. After a battle
 * ends they show the result view, or the congratulations view when the final stage is cleared.
 * Characters get their own floating health bar through OnCharacterSpawned, and ball selection
 * moves a counter panel over the last ball.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class BattleUIManager : UnitySingletonPersistent<BattleUIManager>
{
    public bool ready = false;

    public Transform fieldHealthBarPrefab;
    public Transform playerDamagePoint;
    
    public GUIText logText;

    public ComboDisplay comboDisplay;

    public UIWidget connectionDispayPanel;

    public UIWidget pauseView;
    
    public GameObject pauseButton;

    public UILabel goldLabel;
    public UILabel levelLabel;

    public StageResultView resultView;

    public CongratulationsView congView;

    public UIWidget quitView;

    private PlayerStatusPanel playerStatusPanel;
    private UIBattleHealthBar playerHealthBar;
    private UIBattleHealthBar enemyHealthBar;

    private IEnumerator Start()
    {
        LevelAssetLoader assetLoader = GameObject.FindObjectOfType( typeof(LevelAssetLoader)) as LevelAssetLoader;            
        // Polls one frame at a time until the level asset loader reports ready, so the panels and
        // database lookups below run only after loading.
        while (true)
        {
            if(assetLoader.ready == true)
                break;
            yield return null;
        }

        this.connectionDispayPanel.alpha = 0;
        
        this.enemyHealthBar = this.transform.Find("MonsterHealthPanel").GetComponent<UIBattleHealthBar>();
        // The fixed panels receive OnDie from every character bound to them in OnCharacterSpawned,
        // so they are flagged dontDestroyOnDie.
        this.enemyHealthBar.dontDestroyOnDie = true;
        
        this.playerHealthBar = this.transform.Find("PlayerHealthPanel").GetComponent<UIBattleHealthBar>();
        this.playerHealthBar.dontDestroyOnDie = true;
        
        // Each registration uses a message name, and this class has a handler of the same name
        // that takes a Notification.
        NotificationCenter.DefaultCenter().AddObserver(this.gameObject, GameMonoMessage.OnBattleStarted.ToString());
        NotificationCenter.DefaultCenter().AddObserver(this.gameObject, GameMonoMessage.OnBattleEnded.ToString());
        NotificationCenter.DefaultCenter().AddObserver(this.gameObject, GameMonoMessage.OnGoldChanged.ToString());
        NotificationCenter.DefaultCenter().AddObserver(this.gameObject, GameMonoMessage.OnTakeDamage.ToString());
        NotificationCenter.DefaultCenter().AddObserver(this.gameObject, GameMonoMessage.OnHealthRecovered.ToString());

        this.goldLabel.text = PlayerInfoManager.Instance.gold.ToString();
        var stageData = GameDatabase.Instance.GetData<StageBaseData>(PlayerInfoManager.Instance.selectedLevel);
        // Steps below 5 show the stage name and step number, so step 3 gives the name followed by
        // 3. Step 5 and above show the name followed by Boss.
        if (stageData.step < 5)
        {
            this.levelLabel.text = string.Format( "{0} {1}", 
                GameDatabase.Instance.GetText(stageData.Name),
                stageData.step.ToString()
            );
        }
        else
        {
            this.levelLabel.text = string.Format( "{0} Boss", 
                GameDatabase.Instance.GetText(stageData.Name)
            );
        }
        
        // ready gates the Escape handling in Update.
        this.ready = true;
        yield return null;
    } 

    private void Update()
    {
        // Escape asks to quit the battle; ShowQuitView ignores it while the view is open.
        if (this.ready && Input.GetKey(KeyCode.Escape))
        {
            this.ShowQuitView();
        }
    }

    //Notifications
    private void OnBattleStarted(Notification notificaiton)
    {
    }
    
    private void OnBattleEnded(Notification notificaiton)
    {
        var levels = GameDatabase.Instance.stages.Entries;
        // Congratulations need both a selected level at least the Id of the last stages entry and
        // a completed level. A loss on that stage still goes to ShowResult.
        if (PlayerInfoManager.Instance.selectedLevel >= levels[levels.Count-1].Id && BattleManager.Instance.levelCompleted == true)
        {
            // Invoke calls the method by name after two seconds, so ShowCongratulations and
            // ShowResult must keep these exact names.
            this.Invoke("ShowCongratulations", 2.0f);
            // Clearing the last stage opens the VeryHard mode.
            PlayerInfoManager.Instance.UnlockHardMode();
            PlayerInfoManager.Instance.SaveData();
            // PlayerPrefs.Save writes stored preferences to disk right away, before the delayed
            // view appears.
            PlayerPrefs.Save();
        }
        else
        {
            this.Invoke("ShowResult", 2.0f);
        }
    }

    public void OnGoldChanged(Notification notification)
    {
        this.goldLabel.text = PlayerInfoManager.Instance.gold.ToString();
    }
    
    /// <summary>
    /// Converts a world object's position into this UI layer. It goes from world to viewport
    /// through the camera for the target's layer, then from viewport back to world through the
    /// camera for this object's layer, with z flattened to 0. Returns false and a zero position
    /// when either camera is not found.
    /// </summary>
    public bool GetUICameraPosition(GameObject targetObject, out Vector3 pos)
    {
        var targetCamera = NGUITools.FindCameraForLayer(targetObject.layer);
        var myCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
        if (targetCamera == null || myCamera == null)
        {
            pos = Vector3.zero;
            return false;
        }
    
        pos = myCamera.ViewportToWorldPoint(targetCamera.WorldToViewportPoint(targetObject.transform.position));
        pos.z = 0;
        return true;
    }

    public void OnCharacterSpawned(GameCharacter character)
    {
        // Each spawned character gets a pooled floating health bar under this object, scaled back
        // to one and set to follow the character's health attach point.
        Transform trm = UnitySingletonPersistent<Pools>.Instance.Spawn("FieldHealthBar", "[local]Prefabs/BattleUIs", this.transform);
        trm.localScale = Vector3.one;
        CDebug.Assert(null != trm);
        UIBattleHealthBar healthBar = trm.GetComponent<UIBattleHealthBar>();
        CDebug.Assert(null != healthBar);
        UIFollowTarget followTaget = trm.GetComponent<UIFollowTarget>();
        Transform hpPoint = character.attachedPoints.GetPoint(AttachPoint.health_point);
        followTaget.SetTarget(hpPoint.gameObject);
        
        //add observer to take care of health of the bar
        character.notifier.AddObserver(healthBar.gameObject, GameMonoMessage.OnHealthChanged.ToString());
        character.notifier.AddObserver(healthBar.gameObject, GameMonoMessage.OnDie.ToString());
        
        // Besides its own floating bar, a player also feeds the fixed player panel. Every
        // non-player character feeds the same monster panel.
        if (character.isPlayer)
        {
            //add observer to take care of health of the bar
            character.notifier.AddObserver(this.playerHealthBar.gameObject, GameMonoMessage.OnHealthChanged.ToString());
            character.notifier.AddObserver(this.playerHealthBar.gameObject, GameMonoMessage.OnDie.ToString());
        }
        else
        {
            //add observer to take care of health of the bar
            character.notifier.AddObserver(this.enemyHealthBar.gameObject, GameMonoMessage.OnHealthChanged.ToString());
            character.notifier.AddObserver(this.enemyHealthBar.gameObject, GameMonoMessage.OnDie.ToString());
        }    
    }

    public void OnBallSelected(BallSelection ballSelection)
    {
        Ball ball = ballSelection.tailBall;
        // A missing tail ball or a tab-style ball hides the counter instead of showing it.
        if (ball == null || ball.tabStyle == true)
        {
            this.connectionDispayPanel.alpha = 0;
            return;
        }
        
        this.connectionDispayPanel.alpha = 1;
        
        var ballCamera = NGUITools.FindCameraForLayer(ball.gameObject.layer);
        var myCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);

        // If a camera is missing, the panel is already visible but keeps its old position, count
        // and animation state.
        if (ballCamera == null || myCamera == null)
        {
            return;
        }
        
        // Uses the same world-to-UI conversion as GetUICameraPosition, applied to the tail ball.
        // The label then shows how many balls are selected.
        var uiPos = myCamera.ViewportToWorldPoint(ballCamera.WorldToViewportPoint(ball.transform.position));
        uiPos.z = 0;
        this.connectionDispayPanel.transform.position = uiPos;
        
        var label = this.connectionDispayPanel.GetComponentInChildren<UILabel>();
        label.text = ballSelection.balls.Count.ToString();
        var animator = this.connectionDispayPanel.GetComponentInChildren<UITweenAnimator>();
        animator.Play();
    }
    
    public void OnTakeDamage(Notification notification)
    {
        // The notification carries the hit's BattleShootInfo, and its sender is the damaged
        // character. The number appears at that character's health point.
        BattleShootInfo skillcast = notification.data as BattleShootInfo;
        GameCharacter my = notification.sender.GetComponent<GameCharacter>();
        Transform hpPoint = my.attachedPoints.GetPoint(AttachPoint.health_point);
        Transform trm = UnitySingletonPersistent<Pools>.Instance.Spawn("DamageDisplay", "[local]Prefabs/BattleUIs", this.transform);
        trm.localScale = Vector3.one;
        DamageDisplay display = trm.GetComponent<DamageDisplay>();
        display.SetDamage(hpPoint.gameObject, skillcast);
        // The pooled display is scheduled to return to the pool after two seconds.
        UnitySingletonPersistent<Pools>.Instance.Despawn(display.transform, 2.0f);
    }

    public void OnHealthRecovered(Notification notification)
    {
        // Works like OnTakeDamage but uses the heal display prefab.
        BattleShootInfo skillcast = notification.data as BattleShootInfo;
        GameCharacter my = notification.sender.GetComponent<GameCharacter>();
        Transform hpPoint = my.attachedPoints.GetPoint(AttachPoint.health_point);
        Transform trm = UnitySingletonPersistent<Pools>.Instance.Spawn("HealDisplay", "[local]Prefabs/BattleUIs", this.transform);
        trm.localScale = Vector3.one;    
        DamageDisplay display = trm.GetComponent<DamageDisplay>();
        display.SetDamage(hpPoint.gameObject, skillcast);
        UnitySingletonPersistent<Pools>.Instance.Despawn(display.transform, 2.0f);
    }

    void OnClickActionSlot(long itemId)
    {
        return;
    }

    void ShowCongratulations()
    {
        this.congView.gameObject.SetActive(true);
        this.congView.GetComponent<UITweenAnimator>().Play();
    }

    void ShowResult()
    {
        this.resultView.gameObject.SetActive(true);
        this.resultView.GetComponent<UITweenAnimator>().Play();
        // SetResult receives BattleManager's levelCompleted flag.
        this.resultView.SetResult(BattleManager.Instance.levelCompleted);
    }

    public void ShowPauseView()
    {
        this.pauseView.gameObject.SetActive(true);
        this.pauseView.GetComponent<UITweenAnimator>().Play();
    }

    public void ShowQuitView()
    {
        // The activeSelf check keeps the tween from restarting on every frame that Escape is held.
        if (this.quitView.gameObject.activeSelf == false)
        {
            this.quitView.gameObject.SetActive(true);
            this.quitView.GetComponent<UITweenAnimator>().Play();
        }
    }

    //Callbacks
    public void OnResumeButtonClick()
    {
        this.pauseView.gameObject.SetActive(false);
        BattleManager.Instance.ResumeGame();
    }
    public void OnPauseButtonClick()
    {
        // Pausing goes through BattleManager first, then the pause view opens. OnResumeButtonClick
        // reverses both steps.
        BattleManager.Instance.PauseGame();
        this.ShowPauseView();
    }
    public void OnQuit_Yes()
    {
        BattleManager.Instance.QuitGame();
    }
    public void OnQuit_No()
    {
        this.quitView.gameObject.SetActive(false);
    }
}
