// The start: plays Unity's part and one player's session, from Home through a battle and back.
// Options: --difficulty Normal|Hard|VeryHard, --level N, --seed N, --seconds N (battle time cap),
// --fresh (start without saved progress).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
	public static class Program
	{
		/// <summary>
		/// Counts log messages of type Exception, fed by the handler Main installs; any count above
		/// zero makes the exit code 1.
		/// </summary>
		static int exceptions;

		public static int Main(string[] args)
		{
			DifficultyMode mode = DifficultyMode.Normal;
			int level = 1, seed = 2;
			float seconds = 600f;
			bool fresh = false;
			// Each option's value is read with args[++i], which also skips past it, so a missing
			// value throws. Enum.Parse ignores case, so "--difficulty hard" selects Hard. Any
			// other word returns exit code 2 before anything runs.
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--difficulty": mode = (DifficultyMode)Enum.Parse(typeof(DifficultyMode), args[++i], true); break;
					case "--level": level = int.Parse(args[++i]); break;
					case "--seed": seed = int.Parse(args[++i]); break;
					case "--seconds": seconds = float.Parse(args[++i]); break;
					case "--fresh": fresh = true; break;
					default: Console.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			string prefs = Path.Combine(AppContext.BaseDirectory, "player.prefs");
			// --fresh deletes the saved prefs file beside the executable before UnityHost is reset
			// onto that path.
			if (fresh && File.Exists(prefs)) File.Delete(prefs);

			UnityHost.Reset(prefs);
			UnityHost.SetRandomSeed(seed);
			// The seed and the handler are in place before scenes are registered and played, so
			// exceptions raised while building scenes count too.
			Application.logMessageReceived += (message, trace, type) => { if (type == LogType.Exception) exceptions++; };
			GameScenes.Register();
			Session session = new Session();
			bool played = session.Play(mode, level, seconds);
			UnityHost.Quit();
			Console.WriteLine(exceptions == 0 ? "== no exception in the log" : "== exceptions in the log: " + exceptions);
			return played && exceptions == 0 ? 0 : 1;
		}
	}

	// One player at the screen: taps, drags and reads what is shown.
	public class Session
	{
		/// <summary>
		/// Prints every label with text on UILayer, prefixed by its parent's name, so empty
		/// placeholder labels and labels on other layers stay out.
		/// </summary>
		public static void Show(string step)
		{
			Console.WriteLine("== " + step + " (t=" + Time.time.ToString("F1") + "s)");
			foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>())
				if (label.text.Length > 0 && label.gameObject.layer == GameScenes.UILayer)
					Console.WriteLine("   [" + label.transform.parent.name + "/" + label.name + "] " + label.text);
			// The battle's two fixed health panels (the field bars follow single characters).
			foreach (UIBattleHealthBar panel in Object.FindObjectsOfType(typeof(UIBattleHealthBar)).Cast<UIBattleHealthBar>())
				if (panel.dontDestroyOnDie) Console.WriteLine("   [" + panel.name + "] " + panel.healthBar.healthSlider.value.ToString("F2"));
		}

		public static bool Until(Func<bool> condition, float maxSeconds)
		{
			// Advances simulated time one frame at a time and checks the condition before each
			// step. The loop ends after maxSeconds worth of FrameTime steps or when quit is
			// requested, and a last check catches a condition that turned true on the final step.
			for (float t = 0; t < maxSeconds && !UnityHost.QuitRequested; t += UnityHost.FrameTime)
			{
				if (condition()) return true;
				UnityHost.Step();
			}
			return condition();
		}

		public static void Wait(float seconds) { Until(() => false, seconds); }

		public static void Click(Component button)
		{
			// A press and a release of the same button, then one frame.
			button.SendMessage("OnPress", true);
			button.SendMessage("OnPress", false);
			UnityHost.Step();
		}

		/// <summary>
		/// Resolves a path of object names under UI Root, built from the names GameScenes gave; an
		/// unknown path throws.
		/// </summary>
		public static UIButton Button(string path) { return GameObject.Find("UI Root").transform.Find(path).GetComponent<UIButton>(); }

		public static void Key(KeyCode key)
		{
			UnityHost.SetInput(false, Vector3.zero, key);
			UnityHost.Step();
			UnityHost.SetInput(false, Vector3.zero);
			UnityHost.Step();
		}

		public bool Play(DifficultyMode mode, int level, float seconds)
		{
			UnityHost.LoadScene("Home");
			HomeSceneManager home = Object.FindObjectOfType<HomeSceneManager>();
			if (!Until(() => home.titlePanel.gameObject.activeSelf, 10)) return Fail("the title never showed");
			Show("Home: title");

			Click(Button("TitlePanel/Settings"));
			Show("Settings");
			Click(Button("SettingsView/Back"));
			Key(KeyCode.Escape);
			Show("Escape: quit view");
			Click(Button("QuitView/No"));
			Click(Button("TitlePanel/Achievements"));
			Click(Button("TitlePanel/Start"));
			Show("Difficulty selection");
			Click(Button("DifficultySelectionPanel/" + mode));
			UnityHost.Step();
			Show("Level selection (" + mode + ")");

			// Picks the level item whose levelId matches --level among those the level selection
			// created; none found means there is no such level.
			LevelItem item = Object.FindObjectsOfType(typeof(LevelItem)).Cast<LevelItem>().FirstOrDefault(i => i.levelId == level);
			if (item == null) return Fail("there is no level " + level);
			Click(item.GetComponent<UIButton>());
			UnityHost.Step();
			// A locked level leaves the Home scene loaded. The session still quits from Home but
			// reports failure through the && false.
			if (Application.loadedLevelName != "LoadingLevel")
			{
				Console.WriteLine("== level " + level + " is locked: the game ignored the click");
				return QuitFromHome() && false;
			}
			Show("Loading");
			if (!Until(() => Application.loadedLevelName == "Stage" && BattleManager.Instance.ready, 20)) return Fail("the battle never started");
			Show("Battle started");

			new BattlePlayer().Play(seconds);
			// Still being on Stage means the battle ended by itself rather than through the
			// time-cap quit. Home is clicked on the result view, or on the congratulations view
			// when the result view is hidden.
			if (Application.loadedLevelName == "Stage")
			{
				Show("Battle result");
				Console.WriteLine("   stars shown: " + BattleUIManager.Instance.resultView.stars.Count(s => s.gameObject.activeSelf));
				Click(BattleUIManager.Instance.resultView.gameObject.activeSelf
					? (Component)BattleUIManager.Instance.resultView.homeButton
					: BattleUIManager.Instance.congView.transform.Find("Home").GetComponent<UIButton>());
			}
			if (!Until(() => Application.loadedLevelName == "Home" && Object.FindObjectOfType<HomeSceneManager>().titlePanel.gameObject.activeSelf, 20))
				return Fail("Home never came back");
			Show("Back home");
			return QuitFromHome();
		}

		bool QuitFromHome()
		{
			Key(KeyCode.Escape);
			Show("Escape: quit view");
			Click(Button("QuitView/Yes"));
			Console.WriteLine(UnityHost.QuitRequested ? "== the game quit" : "== the game did not quit");
			return UnityHost.QuitRequested;
		}

		static bool Fail(string why)
		{
			Console.WriteLine("== stopped: " + why);
			return false;
		}
	}

	// Plays the ball board: drags the longest chain it sees, else taps a special ball.
	public class BattlePlayer
	{
		/// <summary>
		/// Both fields are read when the object is constructed, so a BattlePlayer must be made only
		/// after the Stage scene is loaded.
		/// </summary>
		readonly BallController controller = Object.FindObjectOfType<BallController>();
		readonly Camera stackCamera = GameObject.Find("Stack Camera").GetComponent<Camera>();
		bool paused;

		public void Play(float seconds)
		{
			float start = Time.time, lastShow = 0;
			// Each pass pauses once after 20 s and acts only while an enemy of the player is
			// alive. It then waits 1 s after a chain or tap, or 0.5 s otherwise. The board is
			// printed about every 10 s.
			while (!Ended() && Time.time - start < seconds && !UnityHost.QuitRequested)
			{
				if (!paused && Time.time - start > 20f) PauseAndResume();
				if (EnemyAlive() && (Chain() || Tap()))
					Session.Wait(1f);
				else
					Session.Wait(0.5f);
				if (Time.time - lastShow >= 10f)
				{
					lastShow = Time.time;
					Session.Show("Battle");
				}
			}
			if (!Ended())
			{
				Console.WriteLine("== the time cap ended the battle: Escape, then Yes");
				Session.Key(KeyCode.Escape);
				Session.Until(() => BattleUIManager.Instance.quitView.gameObject.activeSelf, 5);
				Session.Show("Escape: quit view");
				Session.Click(BattleUIManager.Instance.quitView.transform.Find("Yes").GetComponent<UIButton>());
				return;
			}
			Session.Until(() => BattleUIManager.Instance.resultView.gameObject.activeSelf || BattleUIManager.Instance.congView.gameObject.activeSelf, 5);
			Session.Wait(0.5f);
		}

		static bool Ended() { return BattleManager.Instance.levelCompleted || CharacterManager.Instance.player.IsDead(); }

		static bool EnemyAlive()
		{
			return CharacterManager.Instance.FindCharacters(CharacterManager.Instance.player, TargetType.Enemy).Count > 0;
		}

		void PauseAndResume()
		{
			paused = true;
			Session.Click(BattleUIManager.Instance.pauseButton.GetComponent<UIButton>());
			Session.Show("Paused (time scale " + Time.timeScale + ")");
			UnityHost.Step(10);
			Session.Click(BattleUIManager.Instance.pauseView.transform.Find("Resume").GetComponent<UIButton>());
		}

		// The balls the player can see: the top one at each place of the stack.
		List<Ball> Visible()
		{
			List<Ball> visible = new List<Ball>();
			foreach (Ball ball in controller.ballStack.GetComponentsInChildren<Ball>())
			{
				// All balls at one place share a position, so each hit names that place's visible
				// ball; duplicates are dropped.
				Collider2D top = Physics2D.OverlapPoint(ball.transform.position);
				Ball seen = top ? top.GetComponent<Ball>() : null;
				if (seen != null && !visible.Contains(seen)) visible.Add(seen);
			}
			return visible;
		}

		bool Chain()
		{
			List<Ball> visible = Visible(), best = new List<Ball>();
			float link = controller.GetComponent<BallSelection>().linkDistance;
			foreach (Ball head in visible.Where(b => !b.tabStyle))
				Longest(new List<Ball> { head }, visible, link, ref best);
			// Fewer than three balls is not worth a drag. Otherwise the pointer goes down on each
			// ball in turn, one frame each, and is released on the last.
			if (best.Count < 3) return false;
			foreach (Ball ball in best) Press(true, ball);
			Press(false, best[best.Count - 1]);
			return true;
		}

		static void Longest(List<Ball> chain, List<Ball> visible, float link, ref List<Ball> best)
		{
			// Depth-first search with backtracking. The current chain is copied whenever it beats
			// the best, and the search stops once a chain of seven is found. A next ball must be
			// new to the chain, match the head's type, not be a tap ball, and lie within link of
			// the tail, compared squared: link 7 allows a squared distance of up to 49.
			if (chain.Count > best.Count) best = new List<Ball>(chain);
			if (best.Count >= 7) return;
			Ball tail = chain[chain.Count - 1];
			foreach (Ball next in visible)
				if (!chain.Contains(next) && next.type == chain[0].type && !next.tabStyle
					&& (next.transform.position - tail.transform.position).sqrMagnitude <= link * link)
				{
					chain.Add(next);
					Longest(chain, visible, link, ref best);
					chain.RemoveAt(chain.Count - 1);
				}
		}

		bool Tap()
		{
			// Falls back to the first special ball seen, pressed and released in place.
			Ball special = Visible().FirstOrDefault(b => b.tabStyle);
			if (special == null) return false;
			Press(true, special);
			Press(false, special);
			return true;
		}

		void Press(bool down, Ball ball)
		{
			// Balls are drawn only by Stack Camera, so their world positions go through it to get
			// screen coordinates.
			UnityHost.SetInput(down, stackCamera.WorldToScreenPoint(ball.transform.position));
			UnityHost.Step();
		}
	}
}
