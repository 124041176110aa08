// The start: plays the part of Unity's scenes and player. This file builds the scene `titleScene` (the
// lobby): Manager with FileDataManager, SiginManager and UIManager; Ctitle and its uniSWF overlay camera
// "DemoOverlayCamera" (titleOverlayCamera + Cloading); TitleNGUIManager with its scene views under
// "UI Root"; moreaboutManager; the alert view and the main camera.
//
// Laid out so other files can add views and prefabs: each NGUI page has its own small method, and the
// builders of the other lobby pages hook in with one call line in TitleNGUI, after the fields set here
// (they may replace any of them). Built here: the sign-in and about views, and minimal prefabs of the
// paid dialogs the lobby panels open (ShopBuyDialog, UnlockBuyDialog, RoleLibao2: TitlePrefabs).
// Not built here (left null or blank; nothing on the panels' paths uses them): the prefabs
// _MainMissionPrefab, _MainLotteryPrefab, _MainExchangePrefab, _RoleLibao1Prefab, _MainJuhuasuanPrefab,
// _XinshouPackPrefab; the contents and components of the views dailyCheckView, rankingView, inviteView,
// recMessageView, passRankView, MainSuperworth; UIManager.MainSettle / MainPause / MainFristResurrection
// (pages of the game scene, which holds its own Manager).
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
			TitlePrefabs(ngui);
			// Builders of the other pages hook in here (one call line each).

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

		/// <summary>The paid dialogs the lobby panels open, minimal: the store's ShopBuyDialog, the boards'
		/// UnlockBuyDialog and the locked character's RoleLibao2 (each its component, its buttons and sprites).</summary>
		static void TitlePrefabs(TitleNGUIManager ngui)
		{
			GameObject p = Obj("ShopBuyDialog", null, false);
			ShopBuyDialog shop = p.AddComponent<ShopBuyDialog>();
			shop.But_OK = Plain("But_OK", p).transform;
			shop.But_Close = Plain("But_Close", p).transform;
			shop.info = Sprite("info", p, "");
			shop.price = Sprite("price", p, "");
			ngui._ShopBuyDialogPrefab = Host.Prefab(p).transform;

			p = Obj("UnlockBuyDialog", null, false);
			UnlockBuyDialog unlock = p.AddComponent<UnlockBuyDialog>();
			unlock.But_OK = Plain("But_OK", p).transform;
			unlock.But_Close = Plain("But_Close", p).transform;
			unlock.info = Sprite("info", p, "");
			unlock.price = Sprite("price", p, "");
			ngui._UnlockBuyDiaogPrefab = Host.Prefab(p).transform;

			p = Obj("RoleLibao2", null, false);
			RoleLibao2 role = p.AddComponent<RoleLibao2>();
			role.But_OK = Plain("But_OK", p).transform;
			role.But_OKAll = Plain("But_OKAll", p).transform;
			role.But_Close = Plain("But_Close", p).transform;
			role.role = Sprite("role", p, "");
			role.priceSprite = Sprite("priceSprite", p, "");
			ngui._RoleLibao2Prefab = Host.Prefab(p).transform;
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
