// Plays Unity's part for the game: builds the scenes' objects and the prefabs in code, as the
// editor's scene and prefab files would hold them. Art is a blank placeholder: each object has
// only what the scripts look up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class GameScenes
	{
		/// <summary>
		/// Layer numbers used both as object layers and, shifted, as camera culling masks. 1
		/// &lt;&lt; UILayer is 32 for the UI camera and 1 &lt;&lt; BallLayer is 256 for the stack
		/// camera, so each camera draws only its own layer.
		/// </summary>
		public const int UILayer = 5, BallLayer = 8;

		/// <summary>
		/// Registers every scene builder and prefab factory with UnityHost under the names the game
		/// loads them by. Program calls this once before loading Home, so the prefabs are
		/// registered before any builder calls Resources.Load on them.
		/// </summary>
		public static void Register()
		{
			UnityHost.RegisterScene("Home", BuildHome);
			UnityHost.RegisterScene("LoadingLevel", BuildLoadingLevel);
			UnityHost.RegisterScene("Stage", BuildStage);
			UnityHost.RegisterScene("Forest", BuildForest);
			RegisterPrefabs();
		}

		// ---- helpers ----
		public static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			// A child takes its parent's layer only here, at creation, so everything built under
			// the UI root lands on UILayer. Setting transform.parent afterwards, as UIRoot does
			// with its camera, copies no layer.
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent;
				go.layer = parent.gameObject.layer;
			}
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		static GameObject At(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = Obj(name, parent);
			go.transform.position = position;
			return go;
		}

		static UILabel Label(string name, Transform parent, string text = "")
		{
			UILabel label = Add<UILabel>(name, parent);
			label.text = text;
			return label;
		}

		static UIButton Button(string name, Transform parent, MonoBehaviour target, string method)
		{
			UIButton button = Add<UIButton>(name, parent);
			// Each button carries a child label showing its own name. That name is also what
			// Session's paths, such as "TitlePanel/Start", look up.
			Label("Label", button.transform, name);
			// The handler is named only by this string, so the compiler does not check it against
			// the target's methods.
			button.onClick.Add(new EventDelegate(target, method));
			return button;
		}

		/// <summary>
		/// Builds a panel object with a widget and a tween animator, then the requested component.
		/// The panel is hidden by default so its owner can show it later.
		/// </summary>
		static T Panel<T>(string name, Transform parent, bool active = false) where T : Component
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<UIWidget>();
			go.AddComponent<UITweenAnimator>();
			// When T is UIWidget, the widget added just above is returned instead of adding a
			// second one; any other T is added fresh.
			T panel = go.GetComponent<T>() ?? go.AddComponent<T>();
			go.SetActive(active);
			return panel;
		}

		static Camera NewCamera(string name, Vector3 position, int mask, float size, string tag = "Untagged")
		{
			// At is called with no parent, so every camera sits at the scene root. The mask picks
			// the layers it draws, and size is the orthographic half-height.
			Camera cam = At(name, position).AddComponent<Camera>();
			cam.cullingMask = mask;
			cam.orthographicSize = size;
			cam.gameObject.tag = tag;
			return cam;
		}

		static Transform UIRoot()
		{
			// The root is created without a parent and then set to UILayer, so every object later
			// made under it through Obj inherits that layer.
			GameObject root = Obj("UI Root");
			root.layer = UILayer;
			// The UI camera draws only UILayer and is placed under the root, where the Stage scene
			// later finds it with GetComponentInChildren.
			NewCamera("UI Camera", Vector3.zero, 1 << UILayer, 1f).transform.parent = root.transform;
			return root.transform;
		}

		// ---- scenes ----
		static void BuildHome()
		{
			Obj("AssetDownloading").AddComponent<AssetDownloading>();
			Obj("AssetManager").AddComponent<AssetManager>();
			Obj("MainAssetLoader").AddComponent<MainAssetLoader>();
			BuildSoundManager();
			BannerManager banners = Obj("BannerManager").AddComponent<BannerManager>();
			banners.bottomBannerUnitId = "home-bottom-banner";
			banners.mediumBannerUnitId = "medium-banner";
			Obj("PlayServiceManager").AddComponent<PlayServiceManager>();
			// The main camera's mask 1 draws only default layer 0. It gets an Animator that
			// HomeSceneManager receives as cameraAnim.
			Camera main = NewCamera("Main Camera", new Vector3(0, 0, -10), 1, 5f, "MainCamera");
			main.gameObject.AddComponent<Animator>();

			Transform ui = UIRoot();
			GameObject managerObject = Obj("HomeSceneManager", ui);
			HomeSceneManager home = managerObject.AddComponent<HomeSceneManager>();
			managerObject.AddComponent<Chapters>();
			home.cameraAnim = main.GetComponent<Animator>();
			// Only the loading panel starts visible; the other Home panels start hidden, and
			// Session waits for the title panel to turn active.
			home.loadingPanel = Panel<UIWidget>("LoadingPanel", ui, true);
			Label("Label", home.loadingPanel.transform, "Loading...");
			home.titlePanel = Panel<UIWidget>("TitlePanel", ui);
			Label("Title", home.titlePanel.transform, "Link the balls, defend the knight");
			Button("Start", home.titlePanel.transform, home, "GoDifficultySelection");
			Button("Settings", home.titlePanel.transform, home, "OnSettingsClick");
			Button("Achievements", home.titlePanel.transform, home, "ShowAchievements");
			home.difficultySelectionPanel = Panel<UIWidget>("DifficultySelectionPanel", ui);
			Label("Title", home.difficultySelectionPanel.transform, "Select Difficulty");
			// One button per DifficultyMode value, named by the value so Session can click
			// "DifficultySelectionPanel/" + mode. Its first delegate's first parameter is set to
			// that mode, so SetDifficultyMode receives the mode of the button pressed.
			foreach (DifficultyMode mode in Enum.GetValues(typeof(DifficultyMode)))
				Button(mode.ToString(), home.difficultySelectionPanel.transform, home, "SetDifficultyMode").onClick[0].parameters[0].value = mode;
			Button("Back", home.difficultySelectionPanel.transform, home, "OnBack");

			home.levelSelectionPanel = Panel<UIWidget>("LevelSelectionPanel", ui);
			LevelSelectionView view = home.levelSelectionPanel.gameObject.AddComponent<LevelSelectionView>();
			view.titleLabel = Label("Title", view.transform);
			view.chapterContainer = Add<UIGrid>("Chapters", Add<UIScrollView>("ScrollView", view.transform).transform);
			view.chapterContainer.cellWidth = 0;
			view.chapterContainer.maxPerLine = 1;
			// Resources.Load finds the Chapter Item prefab because Register registers prefabs
			// before any scene is built. An unregistered path would give null and throw at
			// GetComponent.
			view.itemPrefab = ((GameObject)Resources.Load("Prefabs/GUI/Chapter Item")).GetComponent<ChapterItem>();
			Button("Back", view.transform, home, "OnBack");

			home.settingsView = Panel<SettingsView>("SettingsView", ui);
			Button("Music", home.settingsView.transform, home.settingsView, "OnMusicSwitch");
			Button("Sound", home.settingsView.transform, home.settingsView, "OnSoundSwitch");
			Button("Back", home.settingsView.transform, home, "OnBack");

			home.quitView = Panel<UIPanel>("QuitView", ui);
			Label("Question", home.quitView.transform, "Quit the game?");
			Button("Yes", home.quitView.transform, home, "OnQuit_Yes");
			Button("No", home.quitView.transform, home, "OnQuit_No");
		}

		static void BuildSoundManager()
		{
			GameObject go = Obj("SoundManager");
			SoundManager sound = go.AddComponent<SoundManager>();
			Func<string, AudioSource> source = name => Add<AudioSource>(name, go.transform);
			sound.bgHome = source("Home Music");
			sound.bgLevel = source("Level Music");
			sound.ballTab = source("Ball Tab");
			sound.ballExplosion = source("Ball Explosion");
			sound.missionSucc = source("Mission Success");
			sound.missionFail = source("Mission Fail");
			sound.gameOver = source("Game Over");
			sound.heal = source("Heal");
			sound.damage = new AudioSource[7];
			// Seven damage sources, one per index. Each name comes from casting the index to
			// DamageType, so index 0 is named after the member whose value is 0, or after the bare
			// number if no member has that value.
			for (int i = 0; i < sound.damage.Length; i++) sound.damage[i] = source("Damage " + (DamageType)i);
		}

		static void BuildLoadingLevel()
		{
			Obj("LevelAssetLoader").AddComponent<LevelAssetLoader>();
			Obj("LevelStarter").AddComponent<LevelStarter>();
			Label("Loading", UIRoot(), "Loading...");
		}

		static void BuildStage()
		{
			// Stage builds its own LevelAssetLoader, and BattleManager.Start waits until it
			// reports ready.
			Obj("LevelAssetLoader").AddComponent<LevelAssetLoader>();
			Obj("StageManager").AddComponent<StageManager>();
			Obj("CharacterManager").AddComponent<CharacterManager>();

			// The battle camera draws the default layer, and Stack Camera draws only BallLayer, so
			// the ball board and the battle never appear in each other's view.
			Camera main = NewCamera("Main Camera", new Vector3(8, 2, -10), 1, 9f, "MainCamera");
			main.gameObject.AddComponent<Animator>();
			main.gameObject.AddComponent<CameraController>();
			// With no rotation, Stack Camera looks along +z from z 10 at the stack at z 20. It is
			// the camera BattlePlayer uses to turn ball positions into screen points.
			NewCamera("Stack Camera", new Vector3(0, -45, 10), 1 << BallLayer, 7f);
			GameObject stack = At("Stack", new Vector3(0, -45, 20));
			stack.tag = Tags.Stack;
			stack.layer = BallLayer;
			At("Ball Spawn Point", new Vector3(0, -45, 20));
			At("Ball Shaker", new Vector3(0, -55.36679f, 19.08862f));
			GameObject balls = Obj("BallController");
			balls.AddComponent<BallController>();
			balls.AddComponent<ComboManager>();
			// Without physics the balls lie in one row of eleven places from x = -3.5 to 3.15, where
			// only the top ball of each place can be seen; a link reaches the whole row.
			balls.AddComponent<BallSelection>().linkDistance = 7f;

			Transform ui = UIRoot();
			HUDManager hud = Obj("HUDManager").AddComponent<HUDManager>();
			hud.hudTransform = Obj("HUD", ui).transform;
			// The only camera under the UI root is the UI Camera, so this returns it.
			hud.camera = ui.GetComponentInChildren<Camera>();

			BattleManager battle = Obj("BattleManager").AddComponent<BattleManager>();
			// The heroes stand at x 0 and 2.5. The monster point at x 18 is turned -90 degrees
			// about y, so its forward axis points along -x, toward them.
			battle.playerSpawnPoint = At("PlayerSpawnPoint", new Vector3(0, 0, 0)).transform;
			battle.playerSpawnPoint.tag = Tags.PlayerSpawnPoint;
			battle.knightSpawnPoint = At("KnightSpawnPoint", new Vector3(2.5f, 0, 0)).transform;
			battle.monsterSpawnPoint = At("MonsterSpawnPoint", new Vector3(18, 0, 0)).transform;
			battle.monsterSpawnPoint.tag = Tags.EnemySpawnPoint;
			battle.monsterSpawnPoint.rotation = Quaternion.Euler(0, -90, 0);
			battle.screenFXPoint = Obj("ScreenFX", ui).transform;

			BattleUIManager manager = Obj("BattleUI", ui).AddComponent<BattleUIManager>();
			Transform b = manager.transform;
			// The two panels differ only by name; nothing here sets dontDestroyOnDie, which
			// Session.Show filters on.
			HealthPanel("MonsterHealthPanel", b);
			HealthPanel("PlayerHealthPanel", b);
			manager.connectionDispayPanel = Add<UIWidget>("ConnectionDisplay", b);
			Label("Count", manager.connectionDispayPanel.transform).gameObject.AddComponent<UITweenAnimator>();

			manager.comboDisplay = Panel<ComboDisplay>("ComboDisplay", b, true);
			Label("ComboLabel", manager.comboDisplay.transform);
			Label("CriticalLabel", manager.comboDisplay.transform);
			GameObject shout = Obj("SkillShoutingPanel", b);
			shout.AddComponent<UIWidget>();
			shout.AddComponent<SkillShoutingPanel>();
			GameObject shoutMain = Obj("main", shout.transform);
			shoutMain.AddComponent<UITweenAnimator>();
			Label("ShoutingLabel", shoutMain.transform);

			manager.goldLabel = Label("GoldLabel", b);
			manager.levelLabel = Label("LevelLabel", b);
			// The manager keeps the pause button's GameObject, not the UIButton; BattlePlayer gets
			// the button back with GetComponent.
			manager.pauseButton = Button("PauseButton", b, manager, "OnPauseButtonClick").gameObject;
			manager.pauseView = Panel<UIWidget>("PauseView", b);
			Button("Resume", manager.pauseView.transform, manager, "OnResumeButtonClick");
			manager.quitView = Panel<UIWidget>("QuitView", b);
			Label("Question", manager.quitView.transform, "Quit the battle?");
			Button("Yes", manager.quitView.transform, manager, "OnQuit_Yes");
			Button("No", manager.quitView.transform, manager, "OnQuit_No");

			// The result buttons call BattleManager, not BattleUIManager: Next, Home and Restart
			// map to NextLevel, QuitGame and RestartLevel.
			StageResultView result = Panel<StageResultView>("ResultView", b);
			Transform r = result.transform;
			result.title = Label("Title", r);
			result.reward = Label("Reward", r);
			result.timeReward = Label("TimeReward", r);
			result.time = Label("Time", r);
			// Three star panels named Star1 to Star3; Session counts the active ones as the stars
			// shown.
			result.stars = new UIPanel[3];
			for (int i = 0; i < 3; i++) result.stars[i] = Add<UIPanel>("Star" + (i + 1), r);
			result.nextLevelButton = Button("Next", r, battle, "NextLevel");
			result.homeButton = Button("Home", r, battle, "QuitGame");
			result.restartButton = Button("Restart", r, battle, "RestartLevel");
			manager.resultView = result;
			// Session clicks this view's Home button, found by name, whenever the result view is
			// not active.
			manager.congView = Panel<CongratulationsView>("CongratulationsView", b);
			Label("Message", manager.congView.transform, "Congratulations! Every stage is cleared.");
			Button("Home", manager.congView.transform, battle, "QuitGame");
		}

		static UIBattleHealthBar HealthPanel(string name, Transform parent)
		{
			UIBattleHealthBar panel = Add<UIBattleHealthBar>(name, parent);
			UIHealthBar bar = Add<UIHealthBar>("HealthBar", panel.transform);
			Add<UISlider>("Bar", bar.transform);
			Add<UISlider>("AnimationBar", bar.transform);
			return panel;
		}

		static void BuildForest()
		{
			// The ground box is one unit tall and centred at y -0.5, so it spans y -1 to 0 and its
			// top face is at y 0, the height the Stage spawn points use. It runs from -50 to 50 in
			// x and z.
			GameObject ground = At("Ground", Vector3.zero);
			ground.tag = Tags.Ground;
			BoxCollider box = ground.AddComponent<BoxCollider>();
			box.center = new Vector3(0, -0.5f, 0);
			box.size = new Vector3(100, 1, 100);
		}

		// ---- prefabs, registered at the Resources paths that the code and the data name ----
		static void Prefab(string path, Func<GameObject> build) { UnityHost.RegisterAsset(path, build); }

		static void RegisterPrefabs()
		{
			Prefab("Prefabs/GameDatabase", () =>
			{
				GameDatabase db = Obj("GameDatabase").AddComponent<GameDatabase>();
				db.dontDestroyOnLoad = true;
				db.items = Resources.Load<ItemDataTable>("ItemDataTable");
				db.characters = Resources.Load<CharacterBaseDataTable>("CharacterDataTable");
				db.magics = Resources.Load<MagicDataTable>("MagicDataTable");
				db.skills = Resources.Load<SkillDataTable>("SkillDataTable");
				db.stages = Resources.Load<StageDataTable>("StageDataTable");
				db.languages = Resources.Load<LanguageDataTable>("LanguageDataTable");
				return db.gameObject;
			});
			Prefab("Prefabs/Home Background", () => Obj("Home Background"));
			Prefab("Prefabs/GUI/Chapter Item", () =>
			{
				ChapterItem item = Add<ChapterItem>("Chapter Item");
				// With no parent, the prefab root gets UILayer explicitly; children made
				// afterwards through Obj inherit it.
				item.gameObject.layer = UILayer;
				item.titleLabel = Label("Title", item.transform);
				item.container = Add<UIGrid>("Levels", item.transform);
				return item.gameObject;
			});
			foreach (string name in new[] { "Level Item", "Level Item(Locked)", "Level Item(Here)" })
			{
				string itemName = name;
				Prefab("Prefabs/GUI/" + name, () =>
				{
					LevelItem item = Add<LevelItem>(itemName);
					item.gameObject.layer = UILayer;
					Label("Title", item.transform);
					item.stars = new GameObject[3];
					for (int i = 0; i < 3; i++) item.stars[i] = Obj("Star" + (i + 1), item.transform, false);
					item.gameObject.AddComponent<UIButton>();
					item.gameObject.AddComponent<UIDragScrollView>();
					return item.gameObject;
				});
			}

			Prefab("Prefabs/Containers/Skill", () => Add<Skill>("Skill").gameObject);
			Prefab("Prefabs/Containers/MagicianContainer", () => Container<PlayerController, PlayerMotor>("MagicianContainer"));
			Prefab("Prefabs/Containers/KnightContainer", () => Container<PlayerController, PlayerMotor>("KnightContainer"));
			Prefab("Prefabs/Containers/OtherPlayerContainer", () => Container<NPCController, MonsterMotor>("OtherPlayerContainer"));
			foreach (string shape in new[] { "MagicianShape", "KnightShape", "MonsterShape" })
			{
				string shapeName = shape;
				Prefab("Prefabs/Characters/" + shape, () => Shape(shapeName));
			}

			string[] balls = { "Fire Ball", "Ice Ball", "Lightning Ball", "Poison Ball", "Dark Ball", "Healing Ball", "Frenzy Ball", "MortalStrike Ball" };
			Ball.Type[] types = { Ball.Type.Fire, Ball.Type.Ice, Ball.Type.Lightning, Ball.Type.Poison, Ball.Type.Dark, Ball.Type.Meteor, Ball.Type.Frenzy, Ball.Type.MortalStrike };
			for (int i = 0; i < balls.Length; i++)
			{
				// The loop variable i is shared by all iterations, so each factory copies its name
				// and type now. Reading balls[i] when a factory runs later would see i equal to 8
				// and go out of range.
				string ballName = balls[i];
				Ball.Type type = types[i];
				Prefab("Prefabs/Balls/" + ballName, () =>
				{
					Ball ball = Add<Ball>(ballName);
					ball.type = type;
					ball.gameObject.tag = Tags.Ball;
					ball.gameObject.layer = BallLayer;
					// This 2D collider is what Physics2D.OverlapPoint hits when BattlePlayer looks
					// for the ball seen at a place.
					ball.gameObject.AddComponent<CircleCollider2D>().radius = 0.17f;
					return ball.gameObject;
				});
			}

			Prefab("Prefabs/BattleUIs/DamageDisplay", () => DamageDisplayPrefab("DamageDisplay"));
			Prefab("Prefabs/BattleUIs/HealDisplay", () => DamageDisplayPrefab("HealDisplay"));
			Prefab("Prefabs/BattleUIs/FieldHealthBar", () =>
			{
				// HealthPanel with no parent leaves everything on the default layer, so this loop
				// moves the whole bar to UILayer, inactive children included.
				UIBattleHealthBar bar = HealthPanel("FieldHealthBar", null);
				bar.gameObject.AddComponent<UIFollowTarget>();
				foreach (Transform t in bar.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = UILayer;
				return bar.gameObject;
			});

			Prefab("Prefabs/BattleFXs/Physics/ExplosionBall", () =>
			{
				Effect fx = Add<Effect>("ExplosionBall");
				EffectMotion burst = Add<EffectMotion>("Burst", fx.transform);
				EffectMotion fade = Add<EffectMotion>("Fade", fx.transform);
				// Burst is the first motion and chains to Fade: 0.2 s, then 0.3 s.
				burst.firstMotion = true;
				burst.duration = 0.2f;
				burst.nextMotion = fade;
				fade.duration = 0.3f;
				return fx.gameObject;
			});
			Prefab("Prefabs/BattleFXs/Physics/FrenzyScreenFX", () => Add<Effect>("FrenzyScreenFX").gameObject);
			Prefab("Prefabs/BattleFXs/Skills/CastEffect", () =>
			{
				Effect fx = Add<Effect>("CastEffect");
				fx.duration = 0.5f;
				return fx.gameObject;
			});
			Prefab("Prefabs/BattleFXs/Skills/HitEffect", () =>
			{
				Effect fx = Add<Effect>("HitEffect");
				fx.syncParticleLife = true;
				Add<ParticleSystem>("Sparks", fx.transform).duration = 0.6f;
				return fx.gameObject;
			});
			Prefab("Prefabs/BattleFXs/Magics/BuffEffect", () => Add<Effect>("BuffEffect").gameObject);
			Prefab("Prefabs/Bullets/FireBolt", () => BulletPrefab("FireBolt"));
			Prefab("Prefabs/Bullets/IceShard", () => BulletPrefab("IceShard"));
			Prefab("Prefabs/Magics/DamageBuff", () => Add<DamageBuff>("DamageBuff").gameObject);
			Prefab("Prefabs/Magics/FrenzyBuff", () => Add<FrenzyBuff>("FrenzyBuff").gameObject);
			Prefab("Prefabs/Magics/SlowBuff", () => Add<SlowBuff>("SlowBuff").gameObject);
			Prefab("Prefabs/Magics/HealingBuff", () => Add<HealingBuff>("HealingBuff").gameObject);
			Prefab("Prefabs/Magics/PlagueBuff", () => Add<PlagueBuff>("PlagueBuff").gameObject);
		}

		/// <summary>
		/// Builds a character container: a controller and a motor chosen by the type arguments,
		/// skill and magic holders, a Rigidbody, and an Animation child holding the Animator and
		/// AnimationController.
		/// </summary>
		static GameObject Container<TController, TMotor>(string name) where TController : GameCharacterController where TMotor : CMotor
		{
			GameObject go = Obj(name);
			go.AddComponent<TController>();
			go.AddComponent<TMotor>();
			go.AddComponent<Skills>();
			go.AddComponent<Magics>();
			go.AddComponent<Rigidbody>();
			GameObject anim = Obj("Animation", go.transform);
			anim.AddComponent<Animator>();
			anim.AddComponent<AnimationController>();
			return go;
		}

		static GameObject Shape(string name)
		{
			GameObject go = Obj(name);
			// The box is 2 units tall and centred at y 1, so it spans y 0 to 2 from the
			// character's origin. The health point at 2.5 sits half a unit above its top.
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 1, 0);
			box.size = new Vector3(2, 2, 2);
			Point(go, AttachPoint.health_point, new Vector3(0, 2.5f, 0));
			Point(go, AttachPoint.chest, new Vector3(0, 1, 0));
			Point(go, AttachPoint.head, new Vector3(0, 1.8f, 0));
			Point(go, AttachPoint.arrow, new Vector3(0.6f, 1.4f, 0));
			return go;
		}

		static void Point(GameObject shape, string pointName, Vector3 position)
		{
			AttachPoint point = Add<AttachPoint>(pointName, shape.transform);
			point.pointName = pointName;
			point.transform.localPosition = position;
		}

		static GameObject DamageDisplayPrefab(string name)
		{
			GameObject go = Obj(name);
			go.layer = UILayer;
			DamageDisplay display = go.AddComponent<DamageDisplay>();
			go.AddComponent<UITweenAnimator>();
			go.AddComponent<UIFollowTarget>();
			display.panel = go.AddComponent<UIWidget>();
			display.damage = Label("Damage", go.transform);
			display.criticalDamage = Label("CriticalDamage", go.transform);
			return go;
		}

		static GameObject BulletPrefab(string name)
		{
			GameObject go = Obj(name);
			go.AddComponent<Bullet>();
			BulletMotor motor = go.AddComponent<BulletMotor>();
			// X and Z share one flat curve instance, so the offset stays 0 on those axes. Y rises
			// to 2 at the halfway key and falls back to 0, and scale stays 1 throughout.
			AnimationCurve flat = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
			motor.flyCurveX = flat;
			motor.flyCurveZ = flat;
			motor.flyCurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 2f), new Keyframe(1, 0));
			motor.flyScaleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = 0.3f;
			return go;
		}
	}
}
