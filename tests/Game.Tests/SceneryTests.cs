/*
 * Builds small scenes of camera, scrolling, fading, image-effect, banner and sample components,
 * then advances simulated time and checks positions, scales, log lines and render materials
 * against values worked out from each component's settings. Each test passes a build callback to
 * Scene, which resets the world and loads that callback as the scene named "Scene". The test then
 * steps frames or waits through World. Objects are found again by the names given to At or to new
 * GameObject, so those names must stay unique within a scene.
 */
using System.Linq;
using Example;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SceneryTests
	{
		/// <summary>
		/// Runs World.Fresh first, so each scene starts on a new prefs file with an empty log and
		/// seed 2. It then registers the callback under the fixed name "Scene" and loads it, which
		/// runs the callback to create the objects.
		/// </summary>
		static void Scene(System.Action build)
		{
			World.Fresh();
			UnityHost.RegisterScene("Scene", build);
			UnityHost.LoadScene("Scene");
		}

		/// <summary>
		/// Creates a named object at a world position so the test can find it later with
		/// GameObject.Find.
		/// </summary>
		static GameObject At(string name, Vector3 position)
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			return go;
		}

		[Fact]
		public void CamerasAndUIFollowTheirTargets()
		{
			Scene(() =>
			{
				// The hero sits at (10, 5, 0), to the right of the follow camera's upper x bound
				// of 6, so the bound can be seen stopping the camera.
				At("Hero", new Vector3(10, 5, 0)).tag = Tags.Player;
				CCameraFollow follow = At("Follow Camera", new Vector3(0, 0, -10)).AddComponent<CCameraFollow>();
				follow.minXAndY = new Vector2(-20, -20);
				follow.maxXAndY = new Vector2(6, 20);
				Main2DCamera twoD = At("2D Camera", new Vector3(0, 0, -10)).AddComponent<Main2DCamera>();
				twoD.Hero = GameObject.Find("Hero").transform;
				// Culling mask 1 keeps this camera on the first layer only, apart from the UI
				// camera that draws GameScenes.UILayer.
				At("World Camera", new Vector3(0, 0, -10)).AddComponent<Camera>().cullingMask = 1;
				Camera ui = At("UI Camera", Vector3.zero).AddComponent<Camera>();
				ui.cullingMask = 1 << GameScenes.UILayer;
				// With orthographic size 1 the UI camera's view is small, so the label's expected
				// place (2, 1) comes from mapping the hero's screen point through this camera.
				ui.orthographicSize = 1;
				GameObject label = new GameObject("Label");
				label.layer = GameScenes.UILayer;
				label.AddComponent<UIFollowTarget>().SetTarget(GameObject.Find("Hero"));
			});
			Transform follow = GameObject.Find("Follow Camera").transform, twoD = GameObject.Find("2D Camera").transform;
			UnityHost.Step();
			// After a single frame the 2D camera has moved only part of the way from (0, 0, -10)
			// toward the hero. The test pins that first step exactly.
			Assert.Equal(new Vector3(1f, 0.8f, -10f), twoD.position);
			World.Wait(1f);
			// One second in, the follow camera has still not moved along x.
			Assert.Equal(0f, follow.position.x);
			World.Wait(3f);
			// By four seconds the camera has reached x = 6, which is maxXAndY.x, not the hero's
			// 10. This shows the clamp, while z keeps the camera's own -10.
			Assert.Equal(6f, follow.position.x, 3);
			Assert.Equal(-10f, follow.position.z);
			Assert.InRange(follow.position.y, 4f, 5f);
			// Four seconds in, the 2D camera is within 0.1 of the hero's x of 10.
			Assert.InRange(twoD.position.x, 9.9f, 10f);
			Vector3 label = GameObject.Find("Label").transform.position;
			Assert.Equal(2f, label.x, 3);
			Assert.Equal(1f, label.y, 3);
		}

		[Fact]
		public void SceneryScrollsScalesMovesAndSetsUVs()
		{
			Scene(() =>
			{
				Done_BGScroller scroller = At("Scroller", Vector3.zero).AddComponent<Done_BGScroller>();
				scroller.scrollSpeed = 2;
				scroller.tileSizeX = 10;
				At("Pulse", Vector3.zero).AddComponent<ScaleAnimation>().startScale = Vector3.one;
				At("Mover", Vector3.zero).AddComponent<FXMover>().speed = 2;
				At("Missile", Vector3.zero).AddComponent<MissleMotor>().speed = 2;
				GameObject.Find("Mover").transform.rotation = GameObject.Find("Missile").transform.rotation = Quaternion.Euler(0, 90, 0);
				MeshUV uv = At("Mesh", Vector3.zero).AddComponent<MeshUV>();
				uv.gameObject.AddComponent<MeshFilter>();
				// Only the first assigned coordinate, (0, 1), is checked, after 0.2 seconds.
				uv.uvs = new[] { new Vector2(0, 1), new Vector2(1, 0) };
				BackgroundScroll scroll = At("Background", Vector3.zero).AddComponent<BackgroundScroll>();
				scroll.mainCamera = At("Camera", Vector3.zero).transform;
				scroll.block = new[] { At("Block A", Vector3.zero).transform, At("Block B", new Vector3(27, 0, 0)).transform };
			});
			World.Wait(0.2f);
			Assert.Equal(new Vector2(0, 1), GameObject.Find("Mesh").GetComponent<MeshFilter>().mesh.uv[0]);
			World.Wait(5.8f);
			// Speed 2 wrapped by tile size 10 gives x = -(2t mod 10). At t = 6 this is -(12 mod
			// 10) = -2.
			Assert.Equal(-(Time.time * 2 % 10), GameObject.Find("Scroller").transform.position.x, 2);
			float scale = GameObject.Find("Pulse").transform.localScale.x;
			// The pulse scale rises from startScale 1 and falls back within a 0.3 range, following
			// PingPong of the current time.
			Assert.Equal(1f + Mathf.PingPong(Time.time, 0.3f), scale, 3);
			// Rotating both objects 90 degrees about y turns their forward into +x, so at speed 2
			// their x should be 2t, checked to one decimal place.
			Assert.Equal(2f * Time.time, GameObject.Find("Mover").transform.position.x, 1);
			Assert.Equal(2f * Time.time, GameObject.Find("Missile").transform.position.x, 1);

			// The blocks start 27 apart. Moving the camera to 41 should send Block A from 0 to 54,
			// two widths ahead, while Block B stays at 27.
			GameObject.Find("Camera").transform.position = new Vector3(41, 0, 0);
			UnityHost.Step();
			Assert.Equal(54f, GameObject.Find("Block A").transform.position.x);
			Assert.Equal(27f, GameObject.Find("Block B").transform.position.x);
		}

		[Fact]
		public void ScenesFadeInAndOutAndObjectsDieByTimeOrBoundary()
		{
			Scene(() =>
			{
				GameObject fade = new GameObject("Fade");
				fade.AddComponent<GUITexture>().color = Color.black;
				fade.AddComponent<DoneSceneFadeInOut>();
				At("Short lived", Vector3.zero).AddComponent<Done_DestroyByTime>().lifetime = 1;
				BoxCollider boundary = At("Boundary", Vector3.zero).AddComponent<BoxCollider>();
				boundary.isTrigger = true;
				boundary.size = new Vector3(10, 10, 10);
				boundary.gameObject.AddComponent<Done_DestroyByBoundary>();
				At("Shot", Vector3.zero).AddComponent<SphereCollider>();
			});
			// "Home" is registered after "Scene" has loaded, because Scene resets the world, which
			// would drop an earlier registration. It is the scene the fader is expected to load
			// when it ends.
			UnityHost.RegisterScene("Home", () => new GameObject("Home marker"));
			GUITexture texture = GameObject.Find("Fade").GetComponent<GUITexture>();
			// The fader stretches its texture across the whole screen width.
			Assert.Equal(Screen.width, texture.pixelInset.width);
			GameObject lived = GameObject.Find("Short lived"), shot = GameObject.Find("Shot");
			World.Wait(0.5f);
			// Half a second in, the black overlay has started to clear but is still shown.
			Assert.True(texture.color.a < 1f && texture.enabled);
			Assert.True(lived != null);
			// Moving the shot to x = 50 takes it outside the 10-unit trigger box around the
			// origin.
			shot.transform.position = new Vector3(50, 0, 0);
			World.Wait(1f);
			// These null checks rely on Unity's overloaded equality, which treats destroyed
			// objects as null. The short-lived object is gone by 1.5 seconds, past its lifetime of
			// 1, and the shot is gone once it has left the boundary.
			Assert.True(lived == null);
			Assert.True(shot == null);
			World.Wait(3f);
			Assert.False(texture.enabled);

			DoneSceneFadeInOut fader = texture.GetComponent<DoneSceneFadeInOut>();
			// EndScene is called every frame, up to 300 frames, until the loaded level is no
			// longer "Scene". This covers a fade-out that takes several frames before loading
			// "Home".
			for (int i = 0; i < 300 && Application.loadedLevelName == "Scene"; i++)
			{
				fader.EndScene();
				UnityHost.Step();
			}
			Assert.Equal("Home", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("Home marker"));
		}

		[Fact]
		public void ImageEffectsSetTheirMaterialsAndBlitThroughTheRenderer()
		{
			Scene(() =>
			{
				Camera cam = new GameObject("Camera").AddComponent<Camera>();
				cam.targetTexture = new RenderTexture(64, 64, 0);
				cam.gameObject.AddComponent<TwirlEffect>().shader = new Shader("Twirl");
				Camera other = new GameObject("Other").AddComponent<Camera>();
				other.targetTexture = new RenderTexture(64, 64, 0);
				other.gameObject.AddComponent<SepiaToneEffect>().shader = new Shader("Sepia");
				other.gameObject.AddComponent<VortexEffect>().shader = new Shader("Vortex");
			});
			UnityHost.Step();
			Camera twirlCam = GameObject.Find("Camera").GetComponent<Camera>(), otherCam = GameObject.Find("Other").GetComponent<Camera>();
			twirlCam.Render();
			// lastMaterial holds the material used by the last blit into the camera's target
			// texture. The checks read it to see which effect ran last.
			Material twirl = twirlCam.targetTexture.lastMaterial;
			Assert.Equal("Twirl", twirl.shader.name);
			Assert.Equal(new Vector4(0.5f, 0.5f, 0.3f, 0.3f), twirl.GetVector("_CenterRadius"));
			// The twirl angle is compared in radians: 50 degrees times Deg2Rad.
			Assert.Equal(50f * Mathf.Deg2Rad, twirl.GetFloat("_Angle"), 4);
			otherCam.Render();
			// Sepia was added before Vortex, so Vortex blits last and its material is the one
			// recorded.
			Assert.Equal("Vortex", otherCam.targetTexture.lastMaterial.shader.name);
			Assert.Equal(0.4f, otherCam.targetTexture.lastMaterial.GetVector("_CenterRadius").z);
			otherCam.GetComponent<VortexEffect>().enabled = false;
			otherCam.Render();
			// With Vortex disabled, Sepia becomes the last effect to blit.
			Assert.Equal("Sepia", otherCam.targetTexture.lastMaterial.shader.name);
		}

		[Fact]
		public void TheMediumBannerIsRequestedOnStartAndHiddenWhenDisabled()
		{
			World.Home();
			BannerManager.Instance.mediumBannerUnitId = "medium-test";
			GameObject view = new GameObject("Medium Banner");
			view.AddComponent<MediumBannerView>();
			// One frame lets the view's start logic request the 300x250 banner and show it.
			UnityHost.Step();
			Assert.Contains(World.Log, l => l.Contains("banner medium-test (300x250)"));
			Assert.Contains(World.Log, l => l.Contains("banner medium-test shown"));
			view.SetActive(false);
			// The hidden line is checked right after SetActive(false) with no frame step. So
			// hiding has to happen when the view is disabled, not on a later update.
			Assert.Contains(World.Log, l => l.Contains("banner medium-test hidden"));
		}

		[Fact]
		public void TheTestScenesRun()
		{
			Scene(() =>
			{
				Test test = new GameObject("Test").AddComponent<Test>();
				test.a = new GameObject("a");
				test.a.AddComponent<TestObject>();
				test.b = new GameObject("b");

				GameObject monster = new GameObject("Monster");
				monster.AddComponent<TestMonster>();
				GameObject skill = new GameObject("Skill");
				skill.AddComponent<TestSkill>();
				SpawnPool pool = PoolManager.Pools.Create("Monsters", new GameObject("Pool"));
				pool.CreatePrefabPool(new PrefabPool(monster.transform));
				// The skill pool preloads nothing, unlike the monster pool with its default, so
				// the skill is instantiated only when first spawned.
				pool.CreatePrefabPool(new PrefabPool(skill.transform) { preloadAmount = 0 });
				// The source objects are deactivated after their pools are created, so only pooled
				// instances take part.
				monster.SetActive(false);
				skill.SetActive(false);
				new GameObject("TestPool").AddComponent<TestPool>();

				TestDatabase db = new GameObject("TestDatabase").AddComponent<TestDatabase>();
				db.debugText = db.gameObject.AddComponent<GUIText>();
				db.items = Resources.Load<ItemDataTable>("ItemDataTable");
				db.npcs = Resources.Load<CharacterBaseDataTable>("CharacterDataTable");
			});
			World.Wait(3.5f);
			Assert.Contains("Log: b (GameObject)", World.Log);
			// Substring(5) strips the "Log: " prefix that World adds. The last log line naming b
			// must read "null", showing that b was gone by the end.
			Assert.Equal("null", World.Log.Last(l => l.StartsWith("Log: b") || l == "Log: null").Substring(5));
			// The expected order is the exact spawn and despawn sequence the TestPool component
			// produces over 3.5 seconds.
			Assert.Equal(new[] { "Monster Spawned", "Monster Despawned", "Monster Spawned", "Skill Spawned", "Skill Spawned", "Skill Despawned", "Monster Despawned", "Skill Despawned" },
				World.Log.Where(l => l.Contains("Spawned") || l.Contains("Despawned")).Select(l => l.Substring(5)));
			string text = World.Find<TestDatabase>().debugText.text;
			Assert.Contains("items loaded", text);
			Assert.EndsWith("Wooden Bow\n", text);
		}
	}
}
