// The start: plays the part of Unity's scenes and player. This file builds the scene `titleScene` (the
// lobby): Manager with FileDataManager, SiginManager and UIManager; Ctitle and its uniSWF overlay camera
// "DemoOverlayCamera" (titleOverlayCamera + Cloading); TitleNGUIManager with its scene views under
// "UI Root"; moreaboutManager; the alert view and the main camera.
//
// Each NGUI page has its own small method; the other lobby pages come from their own files, hooked in here
// with one call line each: KakaoViews (ScenesTitleKakao.cs: daily check, ranking/invite, pass views) and
// TitlePages (ScenesTitlePages.cs: the prefab pages and MainSuperworth; called last, so its fields win).
// Not built: the received-message view's contents (no script); UIManager.MainSettle / MainPause /
// MainFristResurrection (pages of the game scene, which holds its own Manager).
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		public static void Title()
		{
			MainCamera();

			// Manager first, with its helpers in this order: Manager.Awake sets Manager._instance, which
			// FileDataManager.Awake needs; SiginManager.Start registers itself before FileDataManager.Start
			// loads the save file (which calls siginmanager._initSiginInfo); and all of this runs before
			// titleOverlayCamera.Start reads Manager._instance.pd.
			Managers().MainDialog = MainDialogPrefab().transform;

			GameObject uiRoot = UIRoot();
			TitleNGUIManager ngui = TitleNGUI(uiRoot);

			// The uniSWF overlay camera of the lobby; other scripts find it by this name.
			GameObject overlay = Obj("DemoOverlayCamera");
			overlay.AddComponent<Camera>();
			titleOverlayCamera titleUI = overlay.AddComponent<titleOverlayCamera>();
			overlay.AddComponent<Cloading>();
			titleUI.titleNGUIManager = ngui;

			GameObject titleGo = Obj("Ctitle");
			titleGo.AddComponent<AudioSource>();
			Ctitle title = titleGo.AddComponent<Ctitle>();
			title.myUICam = overlay.transform;
			title.snd_bg = Art.Clip("snd_bg");
			title.stage = Obj("stage").transform;
			title.eyeMat = Art.Material("eyeMat");
			TitlePages(ngui);
		}

		/// <summary>TitleNGUIManager and the scene views it switches, under "UI Root" (its prefab pages
		/// are parented to TitleNGUIManager.transform.parent, i.e. "UI Root").</summary>
		static TitleNGUIManager TitleNGUI(GameObject uiRoot)
		{
			TitleNGUIManager ngui = Obj("TitleNGUIManager", uiRoot).AddComponent<TitleNGUIManager>();

			KakaoViews(uiRoot, ngui);
			ngui.recMessageView = Obj("RecMessageView", uiRoot, false);
			ngui.MainSuperworth = Obj("MainSuperworth", uiRoot, false);
			ngui.MainSigin = MainSiginView(uiRoot);
			ngui.MainAbout = MainAboutView(uiRoot);
			ngui.coconut = Sprite("coconut", uiRoot, "coconut").gameObject;

			MoreAbout(uiRoot, ngui);
			return ngui;
		}

		/// <summary>The "more" button, its sibling "morebut&amp;aboutbut" (more games / about), and
		/// moreaboutManager wiring the three buttons.</summary>
		static void MoreAbout(GameObject uiRoot, TitleNGUIManager ngui)
		{
			GameObject more = Plain("But_More", uiRoot);
			GameObject menu = Obj("morebut&aboutbut", uiRoot, false);
			GameObject moreGame = Plain("moregameButton", menu);
			GameObject about = Plain("aboutButton", menu);
			ngui._Title_But_More = more.transform;

			moreaboutManager m = Obj("moreaboutManager", uiRoot).AddComponent<moreaboutManager>();
			m.more = more.transform;
			m.morebutaboutbut = menu.transform;
			m.moregameButton = moreGame.transform;
			m.aboutButton = about.transform;
		}

		/// <summary>The 7-day sign-in board (MainSigin2), hidden until TitleNGUIManager opens it; MainSigin2's
		/// Awake runs then, so MainSigin2._instance stays null until it opens (the lobby's first-visit gate).</summary>
		static GameObject MainSiginView(GameObject uiRoot)
		{
			GameObject view = Obj("MainSigin", uiRoot, false);
			MainSigin2 sigin = view.AddComponent<MainSigin2>();
			sigin.But_Close = Plain("But_Close", view).transform;
			sigin.But_GetReward = Plain("But_GetReward", view).transform;
			GameObject done = Obj("DangbanObj", view);
			GameObject flash = Obj("ShanshuoObj", view);
			for (int day = 1; day <= 7; day++)
			{
				Sprite(day.ToString(), done, "sigin_done", false);
				Sprite(day.ToString(), flash, "Effect_shankuang_1", false);
			}
			sigin.DangbanObj = done.transform;
			sigin.ShanshuoObj = flash.transform;
			GameObject dialog = Obj("Dialog", view, false);
			sigin._Dialog = dialog.transform;
			sigin._DialogButton = Plain("DialogButton", dialog).transform;
			return view;
		}

		static GameObject MainAboutView(GameObject uiRoot)
		{
			GameObject view = Obj("MainAbout", uiRoot, false);
			MainAbout about = view.AddComponent<MainAbout>();
			about.But_OK = Plain("But_OK", view).transform;
			about.But_X = Plain("But_X", view).transform;
			return view;
		}

		/// <summary>UIManager.MainDialog: the message dialog prefab (MainDialog; But_Close, But_OK, info).</summary>
		static GameObject MainDialogPrefab()
		{
			GameObject p = Obj("MainDialog", null, false);
			MainDialog d = p.AddComponent<MainDialog>();
			d.But_Close = Plain("But_Close", p).transform;
			d.But_OK = Plain("But_OK", p).transform;
			d.info = Label("info", p);
			return Host.Prefab(p);
		}
	}
}
