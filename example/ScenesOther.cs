// The start: plays the part of Unity's scenes and player. This file builds the scenes nothing in the lobby
// opens (they run when the start loads them by name): `charStore` (CcharStore with its uniSWF overlay camera
// and the box of the five characters), `mapTool2` (the map editor, run where its data file cellData.txt is),
// `ctest` (Ctest: the first scene that hands over to the lobby) and `demo` (the small demo scripts: Back,
// HUDFPS, OrbitCam, CurvedControls, Plush.CameraJitter and SetRenderDepth, the uniSWF watermark, CcharEnd).
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		public static void CharStore()
		{
			MainCamera();

			GameObject overlay = Obj("CharOverlayCamera");
			overlay.AddComponent<Camera>();
			overlay.AddComponent<charOverlayCamera>();

			// The five characters, 7 apart: the box at x = -7 * selection puts the chosen one at the origin.
			GameObject box = Obj("charBox");
			string[] names = { "monkey", "wood", "toy", "pink", "ping" };
			for (int i = 0; i < names.Length; i++)
				Obj(names[i], box).transform.localPosition = new Vector3(7f * i, 0, 0);

			CcharStore store = Obj("CcharStore").AddComponent<CcharStore>();
			store.myUICam = overlay.transform;
			store.charBox = box.transform;
			store.eyeMat = Art.Material("eyeMat");
		}

		public static void MapTool2()
		{
			MapDataFolder();
			GameObject overlay = Obj("MapToolOverlayCamera");
			overlay.AddComponent<Camera>();
			overlay.AddComponent<mapToolFlash>();
		}

		/// <summary>
		/// B19: the editor loads and saves cellData.txt in the working directory. The file ships in src/: when the
		/// working directory has none, the start moves to the src/ of the code base it runs from (first pinning
		/// the data folder, which may be a relative path).
		/// </summary>
		static void MapDataFolder()
		{
			if (File.Exists("cellData.txt")) return;
			for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			{
				string src = Path.Combine(d.FullName, "src");
				if (!File.Exists(Path.Combine(src, "cellData.txt"))) continue;
				Host.DataPath = Path.GetFullPath(Host.DataPath);
				Directory.SetCurrentDirectory(src);
				return;
			}
		}

		public static void Ctest()
		{
			Obj("Ctest").AddComponent<Ctest>();
		}

		public static void Demo()
		{
			Obj("Back").AddComponent<Back>();
			Obj("HUDFPS").AddComponent<HUDFPS>();
			var logo = new Texture2D(128, 32);
			logo.name = "uniswf_logo";
			Obj("WaterMark").AddComponent<UniSWFWaterMarkLogo>().m_SplashLogo = logo;

			GameObject orbit = Obj("OrbitCamera");
			orbit.AddComponent<Camera>();
			orbit.transform.position = new Vector3(0, 0, -10);
			orbit.AddComponent<OrbitCam>();

			GameObject jitter = Obj("JitterCamera");
			jitter.AddComponent<Camera>();
			jitter.AddComponent<Plush.CameraJitter>();

			GameObject depth = Obj("RenderDepth");
			var depthMat = new Material();   // with its default shader: SetRenderDepth reads the shader's queue
			depthMat.name = "depthMat";
			depth.AddComponent<Renderer>().sharedMaterial = depthMat;
			depth.AddComponent<Plush.SetRenderDepth>().depth = 10;

			GameObject curvedCam = Obj("CurvedCamera");
			curvedCam.AddComponent<Camera>();
			CurvedControls curved = Obj("CurvedControls").AddComponent<CurvedControls>();
			curved.Mats = new[] { Art.Material("curvedMat") };
			curved.cam = curvedCam.transform;
			curved.pf_land = Host.Prefab(Obj("land")).transform;
			curved.man = Host.Prefab(Obj("man")).transform;

			GameObject charEnd = Obj("charEnd");
			charEnd.AddComponent<Animator>();
			charEnd.AddComponent<AudioSource>();
			charEnd.AddComponent<CcharEnd>().snd_yaho = Art.Clip("snd_yaho");
		}
	}
}
