/*
 * Tests the title scene's uniSWF panels by tapping them in China mode and, for jobs that go
 * through the server, in Kakao mode. China starts a fresh data folder and closes the sign-in
 * board; Kakao signs in a new account and closes both notices and the daily check. Results are
 * read from the shown text, from JsonData through Item, and from what a restart would load: Saved
 * for PlayerPrefs, KakaoSaved for the account file. ServerItem and ServerUser read the server
 * under Harness.Server.Gate.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

// The lobby (titleScene) through the start's builders and commands: its uniSWF panels in China mode, and
// where a job differs, in Kakao mode against the shared server stand-in (Harness.Server).
public class LobbyTests
{
	// China: the first start opens the lobby with the sign-in board, which the player closes.
	static string China(params string[] commands)
	{
		// The folder is returned so a test can find and rewrite the save file inside it.
		string data = Harness.Fresh(Local.China);
		Harness.Play(Local.China, "wait 4", "click But_Close", "step");
		Harness.Run(commands);
		return data;
	}

	// Kakao: signs in as a new account with the server stand-in. The day's first sign-in: the daily check opens over
	// the sign-in board and is closed with its close button.
	static void Kakao(string kakaoId)
	{
		FreshKakao(kakaoId);
		Harness.Play(Local.Korea, "wait 2", "click KakaoLoginButton", "step", "click ServiceToggle", "click PersonalToggle",
			"click AgreeButton", "wait 3", "click NoticeCloseButton", "wait 2", "click NoticeCloseButton", "wait 3",
			"click DailyCheckView/CloseButton", "step");
		// Confirms Kakao mode was reached, so later panel actions take the server path.
		Assert.Equal(LoginMode.Kakao, JsonData.Instance.loginMode);
	}

	/// <summary>
	/// Searches characters, then items, then weapons. First throws InvalidOperationException when
	/// no entry has the code.
	/// </summary>
	static JsonData.Item Item(string code) =>
		JsonData.Instance.arrayHaveCharacter.Concat(JsonData.Instance.arrayHaveItem).Concat(JsonData.Instance.arrayHaveWeapon).First(i => i.itemCode == code);

	// What the local save holds: the private data read back as the next start does.
	static JsonData Saved()
	{
		// This replaces JsonData.Instance with the saved data, so unsaved changes made on JsonData
		// are lost. In the tuple at the start panel test, Item is evaluated before Saved for that
		// reason.
		UserUpdate.Instance.setPrivateDataToSingleTonData(PlayerPrefsX.GetString(Define.LocalSaveData.PRIVATE_DATA));
		return JsonData.Instance;
	}

	// What the Kakao account's private data holds (written by UserUpdate.userUpdateForKakao).
	static JsonData KakaoSaved()
	{
		var doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.DataPath, "kakao_account.json")));
		// private_data holds Base64 of UTF-8 text, which is decoded and loaded like the
		// PlayerPrefs save; it too replaces JsonData.Instance.
		byte[] data = doc.RootElement.GetProperty("private_data").GetBytesFromBase64();
		UserUpdate.Instance.setPrivateDataToSingleTonData(System.Text.Encoding.UTF8.GetString(data));
		return JsonData.Instance;
	}

	static StubServer.ItemRow ServerItem(string id, string code)
	{
		// Last takes the final row in list order with Status "Y" for that id and code.
		lock (Harness.Server.Gate) return Harness.Server.Items.Last(i => i.KakaoNo == id && i.ItemCode == code && i.Status == "Y");
	}

	/// <summary>
	/// Named Console, so the system class is written out in full. run() is evaluated before w is
	/// turned into text, so the result holds the screen text followed by everything printed during
	/// the run. The old writer returns even if run throws.
	/// </summary>
	static string Console(Func<string> run)
	{
		var w = new StringWriter();
		TextWriter old = System.Console.Out;
		System.Console.SetOut(w);
		try { return run() + w; } finally { System.Console.SetOut(old); }
	}

	// ---------------------------------------------------------------- China

	[Fact]
	public void RecordsPanelShowsTheRecordsAndClosesBackToTheStartPanel()
	{
		China();
		JsonData d = JsonData.Instance;
		// Set directly; the records panel reads them when it opens.
		d.highScore = 1234; d.highDis = 567; d.totalDis = 8901; d.totalPlay = 23;
		string shown = Harness.Run("tap screen/board/b1", "show");
		// t0 to t3 show highScore, highDis, totalDis and totalPlay in that order.
		Assert.Contains("m_info/t0: 1234\nm_info/t1: 567\nm_info/t2: 8901\nm_info/t3: 23", shown);
		Assert.DoesNotContain("m_start", shown);
		shown = Harness.Run("tap m_info/closeBT", "show");
		Assert.DoesNotContain("m_info", shown);
		Assert.Contains("m_start/startBT", shown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StartPanelBrowsesCharactersAndUpgradesWithBananasUpToTheMaxLevel()
	{
		China();
		// Moving right reaches a locked character, which shows lock info and an unlock button
		// instead of one-key level-up.
		string shown = Harness.Run("tap m_start/choosePlayer/choosePlayerRightBT", "show");
		Assert.Contains("m_start/charBox/char_1", shown);
		Assert.Contains("m_start/lockInfoBg", shown);
		Assert.Contains("m_start/unlockPlayerBT_3", shown);
		shown = Harness.Run("tap m_start/choosePlayer/choosePlayerLeftBT", "show");
		Assert.Contains("m_start/charBox/char_0", shown);
		Assert.DoesNotContain("lockInfoBg", shown);
		Assert.Contains("m_start/onekeyLevelupBT", shown);

		JsonData.Instance.banana = "2500";
		// levUp_0 raises bLev (level1) to 2, and levUp_1 twice raises pLev (level2) to 3. 2500
		// less the three costs leaves 100, and the next levUp_1 would cost 1800.
		shown = Harness.Run("tap m_start/levUp_0", "tap m_start/levUp_1", "tap m_start/levUp_1", "show");
		Assert.Contains("screen/stat/banana/txt: 100", shown);   // 600 + 600 + 1200
		Assert.Contains("m_start/bLev: 2", shown);
		Assert.Contains("m_start/pLev: 3", shown);
		Assert.Contains("m_start/levUp_1/txt: 1800", shown);
		Assert.Equal(("2", "3", "100"), (Item("A0001").level1, Item("A0001").level2, Saved().banana));

		// At level1 30 the upgrade is refused with MAXLEVEL, and the HUD keeps showing 100
		// bananas.
		Item("A0001").level1 = "30";
		JsonData.Instance.banana = "99999";
		shown = Harness.Run("tap m_start/levUp_0", "show");
		Assert.Contains(Alert(Localized.Instance.MAXLEVEL), shown);
		Assert.Contains("screen/stat/banana/txt: 100", shown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ItemsAreSelectedAndBoughtAndWithoutBananasThePopupOpensTheBananaStore()
	{
		China();
		JsonData.Instance.banana = "1500";
		// Item i2 costs 1100: 1500 leaves 400, and one is held and focused.
		string shown = Harness.Run("tap m_start/i2", "tap m_start/gbuyBT", "show");
		Assert.Contains("m_start/gprice: 1100", shown);
		Assert.Contains("m_start/i2/txt: 1", shown);
		Assert.Contains("m_start/i2/focus", shown);
		Assert.Contains("screen/stat/banana/txt: 400", shown);

		// 400 bananas are not enough for a second i2, so the popup opens; OK moves to the banana
		// tab of the store.
		shown = Harness.Run("tap m_start/gbuyBT", "show");
		Assert.Contains("m_popup/popbox/ok", shown);
		Assert.Contains("m_start/i2/txt: 1", shown);
		shown = Harness.Run("tap m_popup/popbox/ok", "show");
		Assert.DoesNotContain("m_popup", shown);
		Assert.Contains("m_store/buyBT_1/txt: 8.00", shown);   // the banana tab's prices (RMB)
		Assert.Equal(("1", "400"), (Item("B0003").level1, Saved().banana));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StartWithoutFlowersOpensTheFlowerStoreAndWithFlowersUsesOneAndLoadsTheGameScene()
	{
		China();
		JsonData.Instance.flower = "0";
		// With no flowers, start opens the flower tab and does not count a play.
		string shown = Harness.Run("tap m_start/startBT", "step", "show");
		Assert.Contains("m_store/buyBT_1/txt: 10\n", shown);   // the flower tab's prices (coins)
		Assert.Equal(0, JsonData.Instance.totalPlay);

		JsonData.Instance.flower = "3";
		// With 3 flowers, start uses one: the save holds 2 flowers and totalPlay 1, and after the
		// loading bar the game scene loads and isPlayedGame is set.
		Harness.Run("tap m_store/closeBT", "tap m_start/startBT", "wait 1");
		Assert.Contains("screen/loadingMC/bar", Harness.Run("show"));
		Assert.Equal(("2", 1), (Saved().flower, Saved().totalPlay));
		Harness.Run("wait 2");
		Assert.Equal(Example.Scenes.GameScene, Host.CurrentScene);
		Assert.True(GlobalData.isPlayedGame);
	}

	[Fact]
	public void CharacterBoardBrowsesChoosesUnlocksWithCoinsAndOpensThePaidUnlock()
	{
		China("tap m_start/charBT");
		// A tap at x 600 moves the carousel right, to a locked character that offers buyBT and no
		// choiceBT.
		string shown = Harness.Run("tap m_board/m_char/char 600 500", "show");
		Assert.Contains("m_board/m_char/buyBT", shown);
		Assert.DoesNotContain("m_board/m_char/choiceBT", shown);
		shown = Harness.Run("tap m_board/m_char/buyBT", "step", "show");
		Assert.Contains("sprite UI Root/UnlockBuyDialog(Clone)/info: newbuyrole_1", shown);
		Assert.Contains("sprite UI Root/UnlockBuyDialog(Clone)/price: rmb_3", shown);
		// The flag stays up while the unlock dialog is open and drops after close plus five steps.
		Assert.True(GlobalData.isOnUnlockbuydialog);
		Harness.Run("click UnlockBuyDialog(Clone)/But_Close", "step 5");
		Assert.False(GlobalData.isOnUnlockbuydialog);

		shown = Harness.Run("tap m_board/m_char/char 600 500", "tap m_board/m_char/char 600 500", "show");   // pink: coins or RMB
		Assert.Contains("m_board/m_char/coinunlockBT/t0: 80", shown);
		// Without coins, the coin unlock opens the popup, and OK opens the coin tab; A0004 stays
		// locked at -1.
		shown = Harness.Run("tap m_board/m_char/coinunlockBT", "tap m_popup/popbox/ok", "show");
		Assert.Contains("m_store/buyBT_1/txt: 6.00", shown);   // the coin tab's prices (RMB)
		Assert.Equal("-1", Item("A0004").level1);

		// With 100 coins the unlock costs 80, leaving 20; the board closes and A0004 becomes 1/1
		// and the saved current character, index 3.
		JsonData.Instance.coin = "100";
		Harness.Run("tap m_store/closeBT", "tap m_start/charBT", "tap m_board/m_char/char 600 500", "tap m_board/m_char/char 600 500", "tap m_board/m_char/char 600 500");
		shown = Harness.Run("tap m_board/m_char/coinunlockBT", "show");
		Assert.DoesNotContain("m_board", shown);
		Assert.Contains("screen/stat/coin/txt: 20", shown);
		Assert.Equal(("1", "1", 3), (Item("A0004").level1, Item("A0004").level2, Saved().curCharacterIntValue));

		// Three taps at x 100 move back to the first character, and choiceBT saves index 0.
		Harness.Run("tap m_start/charBT", "tap m_board/m_char/char 100 500", "tap m_board/m_char/char 100 500", "tap m_board/m_char/char 100 500", "tap m_board/m_char/choiceBT");
		Assert.Equal(0, Saved().curCharacterIntValue);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WeaponBoardUpgradesWithBananasAndCoinsChoosesAndOpensThePaidUnlock()
	{
		China("tap m_start/weaponeBT");
		JsonData.Instance.banana = "2500";
		// 2500 bananas pay for level 2 and leave 500; the next step is priced in coins.
		string shown = Harness.Run("tap m_board/m_weapone/levUp_0", "show");
		Assert.Contains("m_board/m_weapone/lev: 2", shown);
		Assert.Contains("m_board/m_weapone/levUp_0/txt: 50", shown);   // the next level costs 50 coins
		Assert.Contains("screen/stat/banana/txt: 500", shown);
		shown = Harness.Run("tap m_board/m_weapone/levUp_0", "show");
		Assert.Contains("m_popup", shown);
		JsonData.Instance.coin = "60";
		// With 60 coins, after dismissing the popup with no, the upgrade to level 3 leaves 10
		// coins.
		shown = Harness.Run("tap m_popup/popbox/no", "tap m_board/m_weapone/levUp_0", "show");
		Assert.Contains("m_board/m_weapone/lev: 3", shown);
		Assert.Contains("screen/stat/coin/txt: 10", shown);

		shown = Harness.Run("tap m_board/m_weapone/weapone 600 500", "show");
		Assert.Contains("sprite UI Root/coconut: coconut", shown);
		Assert.Contains("m_board/m_weapone/buyBT", shown);
		// Coconut is locked: buyBT opens the RMB dialog priced rmb_2.
		shown = Harness.Run("tap m_board/m_weapone/buyBT", "step", "show");
		Assert.Contains("sprite UI Root/UnlockBuyDialog(Clone)/info: newbuyweapon_C0002", shown);
		Assert.Contains("sprite UI Root/UnlockBuyDialog(Clone)/price: rmb_2", shown);
		Harness.Run("click UnlockBuyDialog(Clone)/But_Close", "step 5");

		Item("C0002").level1 = "1";   // coconut, owned
		// Moving away and back redraws the coconut with the owned flag set, so choiceBT can pick
		// it.
		Harness.Run("tap m_board/m_weapone/weapone 100 500");
		shown = Harness.Run("tap m_board/m_weapone/weapone 600 500", "tap m_board/m_weapone/choiceBT", "show");
		Assert.DoesNotContain("m_board", shown);
		// The upgraded C0001 keeps level 3 while C0002 is saved as the current weapon.
		Assert.Equal(("3", "C0002"), (Item("C0001").level1, Saved().curWeapon));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StoreSellsFlowersForCoinsAsksForCoinsWhenShortAndOpensThePaidPacks()
	{
		China("tap screen/stat/flower");
		string shown = Harness.Run("tap m_store/buyBT_0", "show");
		// Without coins, buyBT_0 first shows the BUY_FLOWER_3 alert for 5 and 5, then NEED_COIN,
		// and its OK opens the coin tab.
		Assert.Contains(Alert(string.Format(Localized.Instance.BUY_FLOWER_3, 5, 5)), shown);
		shown = Harness.Run("click button_ok", "show");
		Assert.Contains(Alert(Localized.Instance.NEED_COIN), shown);
		shown = Harness.Run("click button_ok", "show");
		Assert.Contains("m_store/buyBT_1/txt: 6.00", shown);

		JsonData.Instance.coin = "12";
		// With 12 coins, buyBT_1 on the flower tab spends 10 and raises flowers to 16, and both
		// values are saved.
		shown = Harness.Run("tap m_store/bt_0", "tap m_store/buyBT_1", "tap m_store/bt_2", "click button_ok", "show");
		Assert.Contains("screen/stat/flower/txt: 16", shown);
		Assert.Contains("screen/stat/coin/txt: 2", shown);
		Assert.Equal(("16", "2"), (Saved().flower, Saved().coin));

		shown = Harness.Run("tap m_store/bt_1", "tap m_store/buyBT_3", "tap m_store/bt_0", "step", "show");
		// A banana pack opens the RMB dialog with its info and price sprites.
		Assert.Contains("sprite UI Root/ShopBuyDialog(Clone)/info: buybananainfo_3", shown);
		Assert.Contains("sprite UI Root/ShopBuyDialog(Clone)/price: rmb_20", shown);
		Assert.Contains("m_store/buyBT_1/txt: 8.00", shown);   // taps wait while the dialog is up
		Harness.Run("click ShopBuyDialog(Clone)/But_Close", "step");
		Assert.False(GlobalData.isOnShopbuydialog);
		shown = Harness.Run("tap m_store/bt_2", "tap m_store/buyBT_0", "show");
		Assert.Contains("sprite UI Root/ShopBuyDialog(Clone)/info: buyiconinfo_0", shown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SetupTogglesMusicAndEffectsInPlayerPrefsAndTheNewButtonsDoWhatChinaModeDoes()
	{
		China("tap screen/board/b4");
		// The title's music source is read from Ctitle to check that the music toggle really stops
		// and starts it.
		AudioSource music = ((Ctitle)UnityEngine.Object.FindObjectOfType(typeof(Ctitle))).audio;
		Assert.True(music.isPlaying);
		Harness.Run("tap m_setup/b0", "tap m_setup/b1");
		// The toggles are stored as 0 or 1 ints under isSound and isEffect.
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("isSound"), PlayerPrefs.GetInt("isEffect")));
		Assert.False(music.isPlaying);
		Harness.Run("tap m_setup/b0");
		Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
		Assert.True(music.isPlaying);

		// b2 to b5 run inside Console so the printed mailto line is part of the checked text. None
		// raises an alert or leaves titleScene.
		string shown = Console(() => Harness.Run("tap m_setup/b2", "tap m_setup/b3", "tap m_setup/b4", "tap m_setup/b5", "step", "show"));
		Assert.Contains("mailto:" + GlobalData.EMAIL_ADDRESS, shown);
		Assert.DoesNotContain("alert:", shown);
		// First throws if no line starts with "scene:".
		Assert.Equal("scene: titleScene", shown.Split('\n').First(l => l.StartsWith("scene:")));
		Assert.DoesNotContain("m_setup", Harness.Run("tap m_setup/closeBT", "show"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GuestGetsGuestDontUseFromEveryPanelButtonButStart()
	{
		// A guest login: every listed lobby button shows GUEST_DONTUSE and leaves the start panel
		// in place. OK closes each alert before the next tap.
		Harness.Fresh(Local.Korea);
		Harness.Play(Local.Korea, "wait 2", "click GuestLoginButton", "step", "click ServiceToggle", "click PersonalToggle",
			"click AgreeButton", "step", "click button_ok", "wait 3", "click But_Close", "step");
		string[] buttons = { "screen/stat/flower", "screen/stat/coin", "screen/stat/banana", "screen/board/b0", "screen/board/b1",
			"screen/board/b2", "screen/board/b3", "screen/board/b4", "m_start/levUp_0", "m_start/levUp_1", "m_start/gbuyBT",
			"m_start/charBT", "m_start/weaponeBT", "m_start/i1", "m_start/onekeyLevelupBT", "m_start/choosePlayer/choosePlayerRightBT" };
		foreach (string b in buttons)
		{
			string shown = Harness.Run("tap " + b, "show");
			Assert.Contains(Alert(Localized.Instance.GUEST_DONTUSE), shown);
			Assert.Contains("m_start/startBT", shown);
			Harness.Run("click button_ok");
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SaveFileIsWrittenReadOnTheNextStartAndResetsDailyFlagsOrAForeignKey()
	{
		string data = China();
		// Single throws unless the folder holds exactly one .dat file. The trimmed text decrypts
		// with decrypted3Des to XML that carries this device's key.
		string file = Directory.GetFiles(data, "*.dat").Single();
		Func<string> xml = () => GlobalFunction.Instance.decrypted3Des(File.ReadAllText(file).Trim());
		Assert.Contains("<Key>" + SystemInfo.deviceUniqueIdentifier + "</Key>", xml());

		// Claimed today: the next start reads it and opens no sign-in board.
		PlayerData pd = Manager._instance.pd;
		// Marked as claimed today and saved: the next start must keep the values and show no
		// sign-in board.
		pd.siginRewardNum = 1; pd.siginTime = DateTime.Now.ToString(); pd.coinCount = 77;
		pd.isFristResurrection = 1; pd.fristResurrectionTime = DateTime.Now.ToString();
		Manager._instance.filedatamanager.saveShooterData();
		Harness.Fresh(Local.China, data);
		Assert.DoesNotContain("MainSigin", Harness.Play(Local.China, "wait 4", "show"));
		Assert.Equal((1, 1, 77), (Manager._instance.pd.siginRewardNum, Manager._instance.pd.isFristResurrection, Manager._instance.pd.coinCount));

		// Saved on an earlier day: the sign-in reward and the free revive are back.
		pd = Manager._instance.pd;
		// Dated a day back, the sign-in reward count and the first-revive flag reset to 0 on the
		// next start.
		pd.siginTime = pd.fristResurrectionTime = DateTime.Now.AddDays(-1).ToString();
		Manager._instance.filedatamanager.saveShooterData();
		Harness.Fresh(Local.China, data);
		Assert.Contains("MainSigin/But_GetReward", Harness.Play(Local.China, "wait 4", "show"));
		Assert.Equal((0, 0), (Manager._instance.pd.siginRewardNum, Manager._instance.pd.isFristResurrection));

		// Another device's file is rewritten from the defaults.
		File.WriteAllText(file, GlobalFunction.Instance.encrypted3Des(xml().Replace(SystemInfo.deviceUniqueIdentifier, "other-device")));
		Harness.Fresh(Local.China, data);
		Harness.Play(Local.China, "wait 4");
		Assert.Contains("<Key>" + SystemInfo.deviceUniqueIdentifier + "</Key>", xml());
		Assert.Equal(0, Manager._instance.pd.coinCount);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EscapeInTheLobbyEndsTheRunThroughTheBillingSdk()
	{
		China("key Escape");
		// Escape in the lobby ends the run, seen through Host.HasQuit.
		Assert.True(Host.HasQuit);
	}

	// ---------------------------------------------------------------- Kakao

	[Fact]
	public void KakaoUpgradesAndItemPurchasesGoThroughTheServer()
	{
		// In Kakao mode, upgrades and item buys are written to the server's item rows and user.
		// 2000 bananas less a level-up and an item buy leave 800 on the server and in the HUD.
		Kakao("k-lobby-1");
		JsonData.Instance.banana = "2000";
		Harness.Run("tap m_start/levUp_0", "wait 2", "tap m_start/i0", "tap m_start/gbuyBT", "wait 2");
		Assert.Equal(("2", "1"), (ServerItem("k-lobby-1", "A0001").Level1, ServerItem("k-lobby-1", "A0001").Level2));
		Assert.Equal("1", ServerItem("k-lobby-1", "B0001").Level1);
		Assert.Equal("800", ServerUser("k-lobby-1").Banana);   // 2000 - 600 - 600
		string shown = Harness.Run("show");
		Assert.Contains("m_start/bLev: 2", shown);
		Assert.Contains("m_start/i0/txt: 1", shown);
		Assert.Contains("screen/stat/banana/txt: 800", shown);
		Assert.Empty(Host.Exceptions);

		// The character shown is the one upgraded, with its own other level.
		(Item("A0002").level1, Item("A0002").level2, JsonData.Instance.banana) = ("1", "1", "2000");
		// A0002 is owned at 1/1 with 2000 bananas. Moving right, then levUp_0 and levUp_1, raise
		// A0002 to 2/2 on the server while A0001 stays 2/1.
		Harness.Run("tap m_start/choosePlayer/choosePlayerRightBT", "tap m_start/levUp_0", "wait 2", "tap m_start/levUp_1", "wait 2");
		Assert.Equal(("2", "2"), (ServerItem("k-lobby-1", "A0002").Level1, ServerItem("k-lobby-1", "A0002").Level2));
		Assert.Equal(("2", "1"), (ServerItem("k-lobby-1", "A0001").Level1, ServerItem("k-lobby-1", "A0001").Level2));
	}

	[Fact]
	public void KakaoBoardsBuyTheWeaponOnTheServerAndChooseThroughKakao()
	{
		Kakao("k-lobby-2");
		// Buying the coconut creates its row on the server, and choosing it saves curWeapon in the
		// account file's private data.
		Harness.Run("tap m_start/weaponeBT", "tap m_board/m_weapone/weapone 600 500", "tap m_board/m_weapone/buyBT", "wait 2");
		Assert.Equal("1", ServerItem("k-lobby-2", "C0002").Level1);
		Assert.DoesNotContain("m_board", Harness.Run("tap m_board/m_weapone/choiceBT", "wait 1", "show"));
		Assert.Equal("C0002", KakaoSaved().curWeapon);

		Item("A0002").level1 = "1";   // wood, unlocked
		Harness.Run("tap m_start/charBT", "tap m_board/m_char/char 600 500", "tap m_board/m_char/choiceBT", "wait 1");
		Assert.DoesNotContain("m_board", Harness.Run("show"));
		// Choosing wood saves character index 1 in the Kakao account's private data.
		Assert.Equal(1, KakaoSaved().curCharacterIntValue);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void KakaoFlowersForCoinsGoToTheServerAndConsumeThePurchase()
	{
		Kakao("k-lobby-3");
		// With 20 coins, buyBT_2 on the flower tab leaves 29 flowers and 0 coins on the server.
		// The printed androidConsumeComplete shows the purchase was consumed.
		JsonData.Instance.coin = "20";
		string log = Console(() => Harness.Run("tap screen/stat/flower", "tap m_store/buyBT_2", "click button_ok", "wait 2", "show"));
		Assert.Contains("screen/stat/flower/txt: 29", log);
		Assert.Contains("androidConsumeComplete", log);
		Assert.Equal(("29", "0"), (ServerUser("k-lobby-3").Flower, ServerUser("k-lobby-3").Coin));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void KakaoSetupShowsTheAccountTogglesPushAndLogsOutToTheLoginScene()
	{
		// The Kakao setup panel shows the id and version, and b2 writes the push setting to the
		// android_push file. b3 logs out through two alerts, clears the token cache and returns to
		// the login view.
		Kakao("k-lobby-4");
		string shown = Harness.Run("tap screen/board/b4", "step", "show");
		Assert.Contains("m_setup/textfieldkakaoid: k-lobby-4", shown);
		Assert.Contains("m_setup/textfieldversion: " + KakaoGameInfo.Instance.current_version_for_android, shown);
		Harness.Run("tap m_setup/b2", "step");
		// Trimmed and lower-cased, so the check does not depend on case or a trailing newline.
		Assert.Equal("false", File.ReadAllText(Path.Combine(Host.DataPath, "android_push")).Trim().ToLowerInvariant());

		Assert.Contains(Alert(Localized.Instance.LOGOUT), Harness.Run("tap m_setup/b3", "show"));
		Assert.Contains(Alert(Localized.Instance.LOGOUT_RESTART), Harness.Run("click button_ok", "wait 1", "show"));
		Assert.False(KakaoNativeExtension.Instance.hasValidTokenCache());
		Assert.Contains("KakaoLoginButton", Harness.Run("click button_ok", "wait 3", "show"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void KakaoUnregisterWithdrawsOnTheServerAndTheNextLoginMeetsTheWithdrawal()
	{
		// b5 unregisters: after two alerts the server has Withdraw set, and logging in again right
		// away meets the WITHDRAW_CANCEL alert because the withdrawal is recent.
		Kakao("k-lobby-5");
		Assert.Contains(Alert(Localized.Instance.UNREGISTER), Harness.Run("tap screen/board/b4", "tap m_setup/b5", "show"));
		Assert.Contains(Alert(Localized.Instance.UNREGISTER_RESTART), Harness.Run("click button_ok", "wait 2", "show"));
		Assert.NotNull(ServerUser("k-lobby-5").Withdraw);
		Harness.Run("click button_ok", "wait 3");
		string shown = Harness.Run("click KakaoLoginButton", "step", "click ServiceToggle", "click PersonalToggle", "click AgreeButton", "wait 3", "show");
		Assert.Contains(Alert(Localized.Instance.WITHDRAW_CANCEL), shown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void KakaoHeartRegenerationRefreshesTheUserData()
	{
		Kakao("k-lobby-6");
		string data = Host.DataPath, file = Path.Combine(data, "kakao_account.json");
		var account = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(file));
		// 0 means hearts are full and no regeneration is running.
		Assert.Equal(0, (double)account["heart_regen_starts_at"]);   // full: no regeneration
		// Two hearts of five; the next one is due in a second and a half.
		double start = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 - KakaoGameInfo.Instance.heart_regen_interval + 1.5;
		(account["heart"], account["heart_regen_starts_at"]) = (2, start);
		File.WriteAllText(file, account.ToJsonString());
		// The restart on the same folder reads the edited account, so the game starts with 2
		// hearts.
		FreshKakao("k-lobby-6", data);
		Harness.Play(Local.Korea, "wait 3", "click NoticeCloseButton", "wait 2", "click NoticeCloseButton", "wait 3");
		Assert.Equal(2, KakaoGameUserInfo.Instance.heart);
		// Cleared locally so that "5" after the refresh proves the user data was reloaded.
		JsonData.Instance.flower = "0";
		// By the refresh the account has run on almost a second interval: the heart after it is due 3 s later.
		account = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(file));
		// Moves the start one more interval back plus 3 s. After the due heart is counted, the
		// next run begins at start + 3, which the assertion checks to three decimals.
		account["heart_regen_starts_at"] = start - KakaoGameInfo.Instance.heart_regen_interval + 3;
		File.WriteAllText(file, account.ToJsonString());

		// Two real seconds pass the 1.5 s due time, and the wait lets the game run its refresh.
		System.Threading.Thread.Sleep(2000);
		Harness.Run("wait 1");
		Assert.Equal("5", JsonData.Instance.flower);   // the user's data, reloaded
		Assert.Equal(3, KakaoGameUserInfo.Instance.heart);
		Assert.Equal(start + 3, KakaoGameUserInfo.Instance.heart_regen_starts_at, 3);
		Assert.Equal("scene: titleScene", Harness.Run("show").Split('\n')[0]);
		// Three more seconds make the following heart due, raising the count to 4.
		System.Threading.Thread.Sleep(3000);
		Harness.Run("wait 1");
		Assert.Equal(4, KakaoGameUserInfo.Instance.heart);
	}
}
