// Test helpers: a fresh engine world with the example's scenes, frames to wait, and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Shared helpers that reset the engine host, wait on simulated time and drive the home,
	/// difficulty and battle screens. Every test depends on this static state, which is why the
	/// assembly attribute above turns off parallel test runs.
	/// </summary>
	public static class World
	{
		/// <summary>
		/// Every engine log message is stored as "Type: message". Tests match that prefix, for
		/// example by stripping the five characters of "Log: ".
		/// </summary>
		public static readonly List<string> Log = new List<string>();
		public static string Prefs;

		public static void Fresh()
		{
			// A new file name on every call keeps saved prefs from leaking between tests. Prefs
			// keeps the path so that a test can reload the host from it or delete it.
			Prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".prefs");
			UnityHost.Reset(Prefs);
			// This static flag is reset by hand, because resetting the host does not clear it.
			AssetDownloading.ready = false;
			// A fixed seed makes random choices repeat from run to run.
			UnityHost.SetRandomSeed(2);
			Log.Clear();
			Application.logMessageReceived += (message, trace, type) => Log.Add(type + ": " + message);
			GameScenes.Register();
		}

		public static bool Until(Func<bool> condition, float seconds = 10f) { return Session.Until(condition, seconds); }
		public static void Wait(float seconds) { Session.Wait(seconds); }
		public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
		public static T[] All<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static void NoExceptions() { Assert.DoesNotContain(Log, l => l.StartsWith("Exception")); }

		public static HomeSceneManager Home(bool fresh = true)
		{
			if (fresh) Fresh();
			UnityHost.LoadScene("Home");
			HomeSceneManager home = Find<HomeSceneManager>();
			// Waits until the title panel is active, so that buttons can be clicked.
			Assert.True(Until(() => home.titlePanel.gameObject.activeSelf));
			return home;
		}

		// From the title: Start, then the mode's button on the difficulty panel.
		public static void Difficulty(DifficultyMode mode)
		{
			Session.Click(Session.Button("TitlePanel/Start"));
			Session.Click(Session.Button("DifficultySelectionPanel/" + mode));
		}

		public static LevelItem Item(int level) { return All<LevelItem>().First(i => i.levelId == level); }

		// Home, difficulty, a click on the level's item, then the battle once it has started.
		public static void Battle(int level = 1, DifficultyMode mode = DifficultyMode.Normal)
		{
			Home();
			PlayerInfoManager.Instance.difficultyMode = mode;
			// Progress is set to the level so that its item is present on the level screen.
			PlayerInfoManager.Instance.progressLevel = level;
			Difficulty(mode);
			// One frame lets the level items exist before Item looks for them.
			UnityHost.Step();
			Session.Click(Item(level).GetComponent<UIButton>());
			Assert.True(Until(() => Application.loadedLevelName == "Stage" && BattleManager.Instance.ready, 20));
			// The battle counts as ready only when the ball stack holds 40 balls.
			Assert.True(Until(() => Balls().Length == 40));
		}

		public static List<GameCharacter> Enemies()
		{
			return CharacterManager.Instance.FindCharacters(CharacterManager.Instance.player, TargetType.Enemy);
		}

		public static GameCharacter Monster(int id = 10101)
		{
			NetBattleUserData data = new NetBattleUserData();
			data.teamIndex = 1;
			GameCharacter monster = BattleManager.CreateCharacter("OtherPlayerContainer", "[local]Prefabs/Containers", id, data);
			monster.transform.position = new Vector3(4, 0, 0);
			return monster;
		}

		public static void Hit(GameCharacter target, int amount, bool critical = false)
		{
			BattleShootInfo info = new BattleShootInfo();
			info.damageAmount = amount;
			info.isCritical = critical;
			info.damageType = DamageType.Physical;
			// Delivers damage through the same message name the characters listen for, taken from
			// the enum's text.
			target.SendMessage(GameMonoMessage.TakeDamage.ToString(), info);
		}

		public static Skill Cast(int skillId, GameCharacter caster, GameCharacter target, bool critical = false)
		{
			Skill skill = Skill.Spawn(skillId);
			skill.caster = caster;
			skill.SetData(0, 0, critical, skill.BaseData.damageType);
			skill.targetInfo.target = target;
			caster.CastSkill(skill);
			return skill;
		}

		public static Ball[] Balls() { return BallController().ballStack.GetComponentsInChildren<Ball>(); }
		public static BallController BallController() { return Find<BallController>(); }

		public static void Press(bool down, Vector3 world)
		{
			Camera cam = GameObject.Find("Stack Camera").GetComponent<Camera>();
			// Converts the world point through the stack camera into a screen point, sets it as
			// the input, and runs one frame.
			UnityHost.SetInput(down, cam.WorldToScreenPoint(world));
			UnityHost.Step();
		}

		// Lays the given balls on top, at places of their own, as a player would see them.
		public static Ball[] Place(params Ball.Type[] types)
		{
			// Takes the first balls in the stack. If there are fewer balls than types, indexing
			// throws.
			Ball[] balls = Balls().Take(types.Length).ToArray();
			for (int i = 0; i < types.Length; i++)
			{
				balls[i].type = types[i];
				// Balls are spaced 0.5 apart along x at a fixed y of -40 and z of 20.
				balls[i].transform.position = new Vector3(i * 0.5f, -40f, 20f);
			}
			return balls;
		}

		public static void Drag(params Ball[] balls)
		{
			// Holds the press over each ball in turn, one frame each, then releases over the last
			// ball.
			foreach (Ball ball in balls) Press(true, ball.transform.position);
			Press(false, balls[balls.Length - 1].transform.position);
		}
	}
}
