// The start: plays the part of Unity's scenes and player. This file builds the lobby's Kakao pages for
// `titleScene` (called from ScenesTitle.cs): the daily attendance view (DailyCheckView, DailyCheckCell prefab with
// DailyCheckRecBtn), the ranking view with its invite button, the invite view (InviteView, InviteCell prefab with
// RankingProfileImg and InviteSendBtn), the pass view (PassView with RankingProfileImg) and the mission view
// (MissionView, missionCell prefab with MissionRecBtn). Each list sits on a "Grid" (UIGrid + the view's script)
// whose parent, the view, has UIScrollView + UIPanel.
// No code opens the ranking view (B12) or the mission view: the scene's buttons "RankingButton" (the ranking page)
// and "MissionButton" (shows or hides the mission view) stand for the scene's own.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Sets TitleNGUIManager's dailyCheckView, rankingView, inviteView and passRankView, and adds the
		/// mission view, under "UI Root".</summary>
		static void KakaoViews(GameObject uiRoot, TitleNGUIManager ngui)
		{
			GameObject daily = ListView("DailyCheckView", uiRoot, out GameObject grid);
			GameObject cell = Cell("DailyCheckCell", "button_receive", "recBtnPressed", typeof(DailyCheckRecBtn), "label_day", "label_count");
			Sprite("icon_reward", cell, "");
			grid.AddComponent<DailyCheckView>().DailyCheckCell = Host.Prefab(cell);
			Button("CloseButton", daily, ngui, "closeBtnPressed");
			ngui.dailyCheckView = daily;

			ngui.rankingView = Obj("RankingView", uiRoot, false);
			Button("InviteButton", ngui.rankingView, ngui, "inviteBtnPressed");
			Button("CloseButton", ngui.rankingView, ngui, "closeBtnPressed");
			UIEventListener.Get(Plain("RankingButton", uiRoot)).onClick = g => ngui.initPage(Title_Page.Title_Page_Ranking);

			GameObject invite = ListView("InviteView", uiRoot, out grid);
			InviteView iv = grid.AddComponent<InviteView>();
			cell = Cell("InviteCell", "button_invite", "sendBtnPressed", typeof(InviteSendBtn), "name");
			ProfileImage(cell);
			iv.InviteCell = Host.Prefab(cell);
			iv.labelInviteCount = Label("label_count", invite).gameObject;
			iv.slideLeft = Sprite("slideLeft", invite, "slide_left", false).gameObject;
			iv.slideCenter = Sprite("slideCenter", invite, "slide_center", false).gameObject;
			iv.slideRight = Sprite("slideRight", invite, "slide_right", false).gameObject;
			Button("CloseButton", invite, ngui, "inviteCloseBtnPressed");
			ngui.inviteView = invite;

			GameObject pass = Obj("PassRankView", uiRoot, false);
			PassView pv = pass.AddComponent<PassView>();
			pv.goMe = Player("Me", pass);
			pv.goAnother = Player("Another", pass);
			pv.labelPassMessage = Label("label_message", pass).gameObject;
			pv.titleNGUIManager = ngui;
			Button("ProudButton", pass, pv, "proudButtonPressed");
			Button("CloseButton", pass, ngui, "closeBtnPressed");
			ngui.passRankView = pass;

			GameObject mission = ListView("MissionView", uiRoot, out grid);
			MissionView mv = grid.AddComponent<MissionView>();
			cell = Cell("MissionCell", "button_receive", "recBtnPressed", typeof(MissionRecBtn), "label_title", "label_contents", "label_count");
			Sprite("icon_reward", cell, "");
			Sprite("bg_reward", cell, "");
			Sprite("Background", cell.transform.Find("button_receive").gameObject, "");
			Sprite("Checkmark", cell.transform.Find("button_receive").gameObject, "");
			mv.missionCell = Host.Prefab(cell);
			mv.labelTitle = Label("label_title", mission).gameObject;
			mv.labelMessage = Label("label_message", mission).gameObject;
			mv.labelMissionTitle = Label("label_mission_title", mission).gameObject;
			mv.labelMissionOnGoing = Label("label_ongoing", mission).gameObject;
			UIEventListener.Get(Plain("MissionButton", uiRoot)).onClick = g => mission.SetActive(!mission.activeSelf);
		}

		/// <summary>An inactive view (UIScrollView + UIPanel) with its list's "Grid" (UIGrid).</summary>
		static GameObject ListView(string name, GameObject uiRoot, out GameObject grid)
		{
			GameObject view = Obj(name, uiRoot, false);
			view.AddComponent<UIScrollView>();
			view.AddComponent<UIPanel>();
			grid = Obj("Grid", view);
			grid.AddComponent<UIGrid>();
			return view;
		}

		/// <summary>A row (made a prefab by the caller): its labels and the toggle button carrying the row's script. A
		/// click flips the toggle (as NGUI's UIToggle) and sends the message to the clicked copy itself (a cloned
		/// listener keeps its delegate, so it must not capture the template).</summary>
		static GameObject Cell(string name, string button, string method, System.Type script, params string[] labels)
		{
			GameObject p = Obj(name, null, false);
			foreach (string l in labels) Label(l, p);
			GameObject b = Plain(button, p);
			b.AddComponent<UIToggle>();
			b.AddComponent(script);
			UIEventListener.Get(b).onClick = g => { UIToggle t = g.GetComponent<UIToggle>(); t.value = !t.value; g.SendMessage(method); };
			return Host.Prefab(p);
		}

		/// <summary>One side of the pass view: name, score and profile image.</summary>
		static GameObject Player(string name, GameObject parent)
		{
			GameObject go = Obj(name, parent);
			Label("label_name", go);
			Label("label_score", go);
			ProfileImage(go);
			return go;
		}

		static void ProfileImage(GameObject parent)
		{
			GameObject img = Obj("profile_image", parent);
			img.AddComponent<UITexture>();
			img.AddComponent<RankingProfileImg>();
		}
	}
}
