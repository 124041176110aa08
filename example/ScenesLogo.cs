// The start: plays the part of Unity's scenes and player. This file builds the scene `logo`: Clogo with its
// overlay camera (ClogoOverlay + Cloading), the Kakao/guest login view, the terms view, the notice view,
// the alert view, the main camera, and the boot singletons (PurchaseManager, UmengManager, UmengStat).
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		const string ServiceTerms =
			"Terms of Service (placeholder)\n" +
			"1. This text stands in for the service terms of the game.\n" +
			"2. Using the game means accepting these terms.\n" +
			"3. The terms may change; changes are announced in the game.";

		const string PersonalTerms =
			"Personal Information (placeholder)\n" +
			"1. This text stands in for the personal information policy.\n" +
			"2. The game keeps only what it needs to run your account.\n" +
			"3. You may ask for your data to be removed at any time.";

		public static void Logo()
		{
			MainCamera();

			// The uniSWF overlay camera Clogo drives: the logo (ClogoOverlay) and the loading bar (Cloading).
			GameObject overlay = Obj("LogoOverlayCamera");
			overlay.AddComponent<Camera>();
			overlay.AddComponent<ClogoOverlay>();
			overlay.AddComponent<Cloading>();

			GameObject uiRoot = UIRoot();

			// Clogo shows these views itself (kakaoLoginViewVisible, the login buttons, the notices): hidden at start.
			GameObject logoGo = Obj("Clogo");
			Clogo logo = logoGo.AddComponent<Clogo>();
			logo.myUI = overlay.transform;

			GameObject login = Obj("KakaoLoginView", uiRoot, false);
			Button("KakaoLoginButton", login, logo, "KakaoLoginBtnPressed");
			Button("GuestLoginButton", login, logo, "GuestLoginBtnPressed");
			logo.KakaoLoginView = login;

			GameObject terms = Obj("TermsView", uiRoot, false);
			Toggle("ServiceToggle", terms, logo, "ServiceTogglePressed");
			Toggle("PersonalToggle", terms, logo, "PersonalTogglePressed");
			Button("AgreeButton", terms, logo, "TermsAgreeBtnPressed");
			TermsTextList texts = terms.AddComponent<TermsTextList>();
			texts.textService = Art.Text("terms_service", ServiceTerms);
			texts.textPersonal = Art.Text("terms_personal", PersonalTerms);
			texts.textListService = Obj("ServiceText", terms).AddComponent<UITextList>();
			texts.textListPersonal = Obj("PersonalText", terms).AddComponent<UITextList>();
			logo.TermsView = terms;

			GameObject notice = Obj("NoticeAlertView", uiRoot, false);
			Label("Contents", notice);
			Button("NoticeCloseButton", notice, logo, "NoticeAlertViewCloseBtnPressed");
			logo.NoticeAlertView = notice;

			// Boot singletons (each keeps itself with DontDestroyOnLoad).
			Obj("PurchaseManager").AddComponent<PurchaseManager>();
			Obj("UmengManager").AddComponent<UmengManager>();
			Obj("UmengStat").AddComponent<UmengStat>();
		}
	}
}
