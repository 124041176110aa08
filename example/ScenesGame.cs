// The start: plays the part of Unity's scenes and player. This file builds the game scene (the name held by
// GlobalData's game-scene constant, see GameScene): the main camera with Ccamera; Cmain with CmapControl and
// their prefabs (the five characters, weapons, track cells, obstacles, bananas, items, scenery, effects);
// the uniSWF HUD camera (myOverlayCamera + Cloading) with its NGUIParent under "UI Root"; and a Manager of
// its own (Manager is not kept across loads) whose UIManager holds MainSettle, MainPause and
// MainFristResurrection. Art and sounds are blank placeholders.
//
// Tags and layers the code reads (Unity's physics is not simulated here: the start's `collide` / `trigger`
// deliver the contact): the player "man"; obstacles on layer 8 (hills on 9) tagged "obstacle", "child" (a
// fence's collider), "hillParent", "mobs" (moving animals), "footHold" (the foothold's "col"), "fan"; the
// "ground" on layer 10 (which super mode leaves standing); "banana", "item".
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The game scene's name: GlobalData's scene-name constant for it (the one named SCEN_NAME_…).</summary>
		public static string GameScene =>
			(string)typeof(GlobalData).GetFields().First(f => f.Name.StartsWith("SCEN_NAME_")).GetValue(null);

		static readonly string[] charNames = { "monkey_", "wood_", "toy_", "dr_", "ping_" };

		public static void Game()
		{
			GameObject cam = MainCamera();
			Ccamera ccam = cam.AddComponent<Ccamera>();
			ccam.ground = Tagged("ground", null, "ground", 10).transform;

			UIManager ui = Managers();
			ui.MainSettle = SettlePrefab();
			ui.MainPause = PausePrefab();
			ui.MainFristResurrection = ResurrectionPrefab();

			GameObject uiRoot = UIRoot();
			GameObject overlay = Obj("myOverlayCamera");
			overlay.AddComponent<Camera>();
			myOverlayCamera gameUI = overlay.AddComponent<myOverlayCamera>();
			overlay.AddComponent<Cloading>();
			gameUI.NGUIParent = Obj("NGUIParent", uiRoot).transform;

			// Cmain first: its Start builds the first map, then CmapControl.Start zeroes its counters.
			GameObject mainGo = Obj("Cmain");
			mainGo.AddComponent<AudioSource>();
			Cmain main = mainGo.AddComponent<Cmain>();
			CmapControl map = mainGo.AddComponent<CmapControl>();
			Clips(main, 4);
			main.mainCam = cam.transform;
			main.gameUIObj = overlay.transform;
			main.Mats = new[] { Art.Material("road"), Art.Material("side") };
			main.mSky = new[] { Art.Material("sky_0"), Art.Material("sky_1") };
			main.bound = Obj("bound").transform;
			main.igloo = Obj("igloo").transform;
			main.mCharArr = Enumerable.Range(0, 5).Select(Character).ToArray();
			main.mWeapon = Enumerable.Range(0, 3).Select(i => Prefab("weapon_" + i, typeof(Cweapon), typeof(SphereCollider))).ToArray();
			main.myCloud = CloudPrefab();
			main.pop = Prefab("pop");
			main.superEffect = Prefab("superEffect");
			main.superEffect2 = Prefab("superEffect2");
			main.myPang = Prefab("pang");

			map.mainCam = cam.transform;
			map.newCell = CellPrefab();
			map.patterns_0 = Prefabs("pattern_", 2);
			map.trees = Prefabs("tree_", 5);
			map.bigHill = Prefab("bigHill");
			map.speaker = Prefab("speaker");
			map.igloo = Prefab("igloo", typeof(Cigloo));
			map.obstacle_0 = Enumerable.Range(0, 2).Select(i => Obstacle("hill_" + i, 9, "hillParent", 1)).ToArray();
			map.fences = Enumerable.Range(0, 4).Select(Fence).ToArray();
			map.obstacle = Enumerable.Range(0, 17).Select(TrackObstacle).ToArray();
			map.obstacle_move = Enumerable.Range(0, 3).Select(i => Obstacle("animal_" + i, 8, "mobs", 2, typeof(CmovingObs))).ToArray();
			map.pBanana = BananaPrefab();
			map.items = Enumerable.Range(0, 5).Select(i => ItemPrefab("item_" + i)).ToArray();
			map.items_Drop = Enumerable.Range(3, 6).Select(i => ItemPrefab("dropItem_" + i)).ToArray();
			map.headItems = Enumerable.Range(0, 3).Select(HeadItemPrefab).ToArray();
		}

		/// <summary>Manager with its helpers in the order they must start (as Title builds them; Title can call this),
		/// returning its UIManager.</summary>
		static UIManager Managers()
		{
			GameObject managerGo = Obj("Manager");
			managerGo.AddComponent<Manager>();
			managerGo.AddComponent<SiginManager>();
			managerGo.AddComponent<FileDataManager>();
			return managerGo.AddComponent<UIManager>();
		}

		// ---------------------------------------------------------------- prefabs

		/// <summary>An inactive template named so, carrying the given components.</summary>
		static Transform Prefab(string name, params Type[] components)
		{
			GameObject p = Obj(name, null, false);
			foreach (Type t in components) p.AddComponent(t);
			return Host.Prefab(p).transform;
		}

		static Transform[] Prefabs(string name, int n) => Enumerable.Range(0, n).Select(i => Prefab(name + i)).ToArray();

		static GameObject Tagged(string name, GameObject parent, string tag, int layer = 0)
		{
			GameObject go = Obj(name, parent);
			go.tag = tag;
			go.layer = layer;
			return go;
		}

		/// <summary>A blank renderer child (art placeholder), for the code that reads its material.</summary>
		static Transform Mesh(string name, GameObject parent, bool active = true)
		{
			GameObject go = Obj(name, parent, active);
			go.AddComponent<Renderer>().sharedMaterial = Art.Material(name);
			return go.transform;
		}

		/// <summary>Every AudioClip field of c gets a blank clip, every AudioClip[] field n of them.</summary>
		static void Clips(Component c, int n)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Art.Clip(f.Name));
				else if (f.FieldType == typeof(AudioClip[])) f.SetValue(c, Enumerable.Range(0, n).Select(i => Art.Clip(f.Name + i)).ToArray());
		}

		/// <summary>
		/// A character: Cchar and Cenemy (Cmain destroys the one it does not use), Rigidbody, CapsuleCollider,
		/// Animation, AudioSource; children shadow, hair (toy: toyHair, toyHairMat), camTarget and the power
		/// gauge (CeBar with its box); the enemy's target marker prefab (Ctarget with its plane).
		/// </summary>
		static Transform Character(int kind)
		{
			GameObject p = Obj(charNames[kind] + "char", null, false);
			p.tag = "man";
			p.AddComponent<Rigidbody>();
			p.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
			p.AddComponent<Animation>();
			p.AddComponent<AudioSource>();
			Transform shadow = Mesh("shadow", p);
			Transform hair = Mesh("hair", p, false);
			hair.gameObject.AddComponent<Animation>();
			Transform toyHair = kind >= 2 ? Mesh("toyHair", p) : null;
			Transform camTarget = Obj("camTarget", p).transform;
			GameObject gauge = Obj("gauge", p);
			gauge.AddComponent<CeBar>().box = Mesh("box", gauge);
			GameObject target = Obj("target", null, false);
			target.AddComponent<Ctarget>().plane = Mesh("plane", target);
			Material mat = Art.Material(charNames[kind] + "mat");
			foreach (Cchar c in new[] { p.AddComponent<Cchar>(), p.AddComponent<Cenemy>() })
			{
				c.shadow = shadow;
				c.hair = hair;
				c.toyHair = toyHair;
				c.toyHairMat = kind == 2 ? Art.Material("toyHairMat") : null;
				c.camTarget = camTarget;
				c.gauge = gauge.transform;
				c.myMat = mat;
				Clips(c, 9);
			}
			p.GetComponent<Cenemy>().mTarget = Host.Prefab(target).transform;
			return Host.Prefab(p).transform;
		}

		/// <summary>An obstacle: Cobstacle (property: 1 jump over, 2 blocking, 3 slide under) on the given layer and
		/// tag, with a collider 2 high standing on the ground, and the given extra components.</summary>
		static Transform Obstacle(string name, int layer, string tag, int property, params Type[] extra)
		{
			GameObject p = Obj(name, null, false);
			p.tag = tag;
			p.layer = layer;
			CapsuleCollider col = p.AddComponent<CapsuleCollider>();
			col.center = new Vector3(0f, 1f, 0f);
			p.AddComponent<Cobstacle>().property = property;
			foreach (Type t in extra) p.AddComponent(t);
			return Host.Prefab(p).transform;
		}

		/// <summary>A fence: Cobstacle whose collider is its child "col" (tagged "child", with Cchild).</summary>
		static Transform Fence(int i)
		{
			GameObject p = Obj("fence_" + i, null, false);
			p.layer = 8;
			Cobstacle obs = p.AddComponent<Cobstacle>();
			obs.property = 2;
			GameObject col = Tagged("col", p, "child", 8);
			col.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
			col.AddComponent<Cchild>();
			obs.myChild = new[] { col.transform };
			return Host.Prefab(p).transform;
		}

		/// <summary>CmapControl.obstacle[i]: 0-11 plain obstacles, 12 cooler, 13 tv, 14 spade, 15 foothold, 16 fan.</summary>
		static Transform TrackObstacle(int i)
		{
			int[] property = { 1, 2, 3, 1, 2, 3, 2, 3, 2, 1, 2, 2, 2, 2, 2, 1, 1 };
			string tag = i == 16 ? "fan" : "obstacle";
			Type[] extra = i == 12 ? new[] { typeof(Ccooler) } : i == 13 ? new[] { typeof(Ctv) } : i == 14 ? new[] { typeof(Cspade) }
				: i == 15 ? new[] { typeof(Animation), typeof(Foothold) } : i == 16 ? new[] { typeof(Fan) } : new Type[0];
			GameObject p = Obstacle("obstacle_" + i, 8, tag, property[i], extra).gameObject;
			if (i >= 12 && i <= 14)
			{
				GameObject obj = Obj("myObj", p);
				obj.AddComponent<Animation>();
				if (i == 12) { p.GetComponent<Ccooler>().myObj = obj.transform; p.GetComponent<Ccooler>().door = Mesh("door", p, false); }
				if (i == 13) { Ctv tv = p.GetComponent<Ctv>(); tv.myObj = obj.transform; tv.leftDoor = Mesh("leftDoor", p, false); tv.rightDoor = Mesh("rightDoor", p, false); }
				if (i == 14) { p.GetComponent<Cspade>().myObj = obj.transform; p.GetComponent<Cspade>().coll = Mesh("coll", p, false); }
			}
			if (i == 15)
				foreach (string n in new[] { "col", "colAni" })
				{
					GameObject c = Tagged(n, p, "footHold", 8);
					c.AddComponent<CapsuleCollider>();
					c.AddComponent<Cobstacle>().property = 1;
				}
			return p.transform;
		}

		/// <summary>A track cell (Ccell) with its ground.</summary>
		static Transform CellPrefab()
		{
			GameObject p = Obj("cell", null, false);
			Ccell cell = p.AddComponent<Ccell>();
			cell.ground = Tagged("ground", p, "ground", 10).transform;
			return Host.Prefab(p).transform;
		}

		static Transform BananaPrefab()
		{
			GameObject p = Obj("banana", null, false);
			p.tag = "banana";
			p.AddComponent<SphereCollider>();
			Cbanana b = p.AddComponent<Cbanana>();
			b.effect = Prefab("bananaEffect");
			b.chaRenderObj = Mesh("banana_mesh", p);
			b.cMat = new[] { Art.Material("banana_gold"), Art.Material("banana_red") };
			return Host.Prefab(p).transform;
		}

		static Transform ItemPrefab(string name)
		{
			GameObject p = Obj(name, null, false);
			p.tag = "item";
			p.AddComponent<SphereCollider>();
			p.AddComponent<Citem>().effect = Prefab("itemEffect");
			p.AddComponent<CitemLight>();
			return Host.Prefab(p).transform;
		}

		static Transform HeadItemPrefab(int i)
		{
			GameObject p = Obj("headItem_" + i, null, false);
			p.AddComponent<CheadItem>().myObject = Mesh("object", p);
			return Host.Prefab(p).transform;
		}

		/// <summary>Cmain.myCloud: clouds (Ccloud with a renderer) tagged "cloud" under one root.</summary>
		static Transform CloudPrefab()
		{
			GameObject p = Obj("clouds", null, false);
			for (int i = 0; i < 3; i++)
			{
				Transform c = Mesh("cloud_" + i, p);
				c.gameObject.tag = "cloud";
				c.gameObject.AddComponent<Ccloud>();
			}
			return Host.Prefab(p).transform;
		}

		// ---------------------------------------------------------------- UIManager's game pages

		static Transform SettlePrefab()
		{
			GameObject p = Obj("MainSettle", null, false);
			MainSettle s = p.AddComponent<MainSettle>();
			s.Value_Distance = Label("Value_Distance", p);
			s.Value_Banana = Label("Value_Banana", p);
			s.Value_Reward = Label("Value_Reward", p);
			s.Value_Score = Label("Value_Score", p);
			s.Value_FinalScore = Label("Value_FinalScore", p);
			s.But_Again = Plain("But_Again", p).transform;
			s.But_Return = Plain("But_Return", p).transform;
			s.Back = Plain("Back", p).transform;
			s.Effect_Wuqi = Sprite("Effect_Wuqi", p, "Sttle_Effect_wuqi_1", false);
			s.Level = Sprite("Level", p, "", false);
			GameObject nul = Obj("Null", p);
			nul.AddComponent<TweenPosition>();
			s.Null = nul.transform;
			return Host.Prefab(p).transform;
		}

		static Transform PausePrefab()
		{
			GameObject p = Obj("MainPause", null, false);
			MainPause m = p.AddComponent<MainPause>();
			m.But_continue = Plain("But_continue", p).transform;
			m.But_main = Plain("But_main", p).transform;
			m.But_Setup = Plain("But_Setup", p).transform;
			m.role = Sprite("role", p, "");
			return Host.Prefab(p).transform;
		}

		static Transform ResurrectionPrefab()
		{
			GameObject p = Obj("MainFristResurrection", null, false);
			MainFristResurrection r = p.AddComponent<MainFristResurrection>();
			r.role = Sprite("role", p, "");
			r.But_OK = Plain("But_OK", p).transform;
			r.Slider = Obj("Slider", p).AddComponent<UISlider>();
			return Host.Prefab(p).transform;
		}
	}
}
