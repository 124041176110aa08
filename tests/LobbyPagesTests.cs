/*
 * Drives the China lobby's NGUI pages through Harness commands and checks JsonData, Manager's
 * PlayerData and the shown screen text. The constructor swaps AndroidBridge.Billing for a
 * recording Billing and Dispose puts the previous object back, so the purchase codes asked during
 * a test land in that test's own list. Lobby(data) restarts on the same folder to prove that a
 * page's change was saved. Holdings and Levels turn the player's state into arrays and strings the
 * tests can compare. Unpaid purchases go to the base billing; setting paid answers each one with
 * _PurchaseSuccess after half a second of game time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The lobby's NGUI pages and purchases (China): missions, lottery, exchange, sign-in, paid packs, more/about.
public class LobbyPagesTests : IDisposable
{
	// The billing stand-in as tests use it: it records what is asked and pays only when a test says so.
	class Billing : ChinaBilling
	{
		/// <summary>
		/// False by default: the purchase is handed to ChinaBilling's own InAppBuyItem after being
		/// recorded.
		/// </summary>
		public bool paid;
		/// <summary>
		/// Every code asked, paid or not, in call order; tests compare the whole list, so an extra
		/// or missing ask fails.
		/// </summary>
		public List<string> asked = new List<string>();
		/// <summary>
		/// Counted so the More page's game button can be shown to reach the billing exactly once.
		/// </summary>
		public int moreGamesOpened;
		public override void moreGames() { moreGamesOpened++; }
		public override void InAppBuyItem(string code)
		{
			asked.Add(code);
			if (!paid) { base.InAppBuyItem(code); return; }
			// Paid after the payment screen has been up half a second (the game's dialogs take 0.1 s to let go).
			float at = Time.time + 0.5f;
			Action answer = null;
			// answer is declared before it is assigned so the lambda can repost itself. Each run
			// checks Time.time and either posts itself again or calls Answer with _PurchaseSuccess
			// and the same code.
			answer = () => { if (Time.time < at) Host.Post(answer); else Answer("_PurchaseSuccess", code); };
			Host.Post(answer);
		}
	}

	/// <summary>
	/// Holds the billing in place before the test so Dispose can restore it for the next test
	/// class.
	/// </summary>
	readonly ChinaBilling unpaid = AndroidBridge.Billing;
	readonly Billing billing = new Billing();

	public LobbyPagesTests() { AndroidBridge.Billing = billing; }
	public void Dispose() { AndroidBridge.Billing = unpaid; }

	static JsonData D => JsonData.Instance;

	// A fresh China lobby (a data folder given: restarted on it), the sign-in board closed unless asked.
	static string Lobby(string data = null, bool closeSigin = true)
	{
		data = Harness.Fresh(Local.China, data);
		// Four seconds lets the start reach the lobby with its sign-in board. Closing the board
		// here keeps later taps from landing on it.
		Harness.Play(Local.China, "wait 4");
		if (closeSigin) Harness.Run("click MainSigin/But_Close", "step 2");
		return data;
	}

	// Back to the lobby in the same run (as when a run ends).
	static string Reenter()
	{
		// Unlike Lobby, there is no Harness.Fresh here, so in-memory flags such as isPlayedGame,
		// isPlayMainSuperworth and the pack states carry into the reloaded scene.
		Host.LoadScene(GlobalData.SCENE_NAME_TITLE);
		return Harness.Run("wait 2", "show");
	}

	// What the player holds: flower, coin, banana, then items B0001-B0004.
	static int[] Holdings()
	{
		// The order is flower, coin, banana, then B0001 to B0004; the lottery test's kinds array
		// relies on it. A missing item code makes Find return null and the .level1 access throw.
		var h = new List<int> { int.Parse(D.flower), int.Parse(D.coin), int.Parse(D.banana) };
		foreach (string code in new[] { "B0001", "B0002", "B0003", "B0004" })
			h.Add(int.Parse(D.arrayHaveItem.Find(i => i.itemCode == code).level1));
		return h.ToArray();
	}

	// Character levels "level1/level2" and weapon levels, in order.
	static string Levels() =>
		string.Join(" ", D.arrayHaveCharacter.ConvertAll(c => c.level1 + "/" + c.level2)) + " | " + string.Join(" ", D.arrayHaveWeapon.ConvertAll(w => w.level1));

	/// <summary>
	/// Writes the current JsonData to PlayerPrefs as the private data, so values set straight on D
	/// come back when Lobby restarts on the same folder.
	/// </summary>
	static void Save() => PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());

	/// <summary>
	/// Progress set on D (totalDis 150, highDis 600, a second character at level 5, a second weapon
	/// at level 1) is saved and restarted. The board must mark cells 0, 1, 2 and 5 claimable and
	/// cell 3 not. A claim pays, shows a dialog, and after OK rebuilds the row at its next stage; a
	/// restart keeps both.
	/// </summary>
	[Fact]
	public void MissionsShowProgressFromTheSaveAndAClaimPaysSavesAndRebuildsTheBoard()
	{
		string data = Lobby();
		D.totalDis = 150;
		D.highDis = 600;
		D.arrayHaveCharacter[1].level1 = "5";
		D.arrayHaveWeapon[1].level1 = "1";
		Save();
		Lobby(data);

		string shown = Harness.Run("tap screen/board/b0", "step 2", "show");
		Assert.Contains("Grid/0/1|100|0/Background: btn_missioncomp_on_china", shown);
		Assert.Contains("Grid/1/1|100|0/Background: btn_missioncomp_on_china", shown);
		Assert.Contains("Grid/2/1|100|0/Background: btn_missioncomp_on_china", shown);
		Assert.Contains("Grid/3/0|0|0/Background: btn_missioncomp_none_china", shown);
		Assert.Contains("Grid/5/1|500|0/Background: btn_missioncomp_on_china", shown);
		Assert.Contains("Grid/0/label_title: " + Localized.Instance.mission_title_1[0], shown);

		// A cell whose name starts with 0 pays nothing: banana stays "0".
		Harness.Run("click Grid/3/0|0|0", "step 2");
		Assert.Equal("0", D.banana);
		// The cell named 1|100|0 pays exactly 100 bananas; after the rebuild the same row is
		// 1|500|1.
		shown = Harness.Run("click Grid/0/1|100|0", "step 2", "show");
		Assert.Equal("100", D.banana);
		// Newlines in the dialog text appear escaped as \n in the shown text.
		Assert.Contains("label UI Root/MainDialog/info: " + Localized.Instance.MISSION_TAKE_COMPLETE.Replace("\n", "\\n"), shown);
		Assert.Contains("screen/stat/banana/txt: 100", shown);
		// The grid is torn down while the dialog is up; OK rebuilds it.
		Assert.DoesNotContain("Grid/", shown);

		shown = Harness.Run("click MainDialog/But_OK", "step 2", "show");
		Assert.Contains("Grid/0/1|500|1/Background: btn_missioncomp_on_china", shown);
		Assert.DoesNotContain("MainDialog", shown);

		Lobby(data);
		Assert.Equal("100", D.banana);
		Assert.Contains("Grid/0/1|500|1", Harness.Run("tap screen/board/b0", "step 2", "show"));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// totalDis 600 completes the mission that pays 500. After a restart its cell reads off, and
	/// clicking it again leaves banana at "500".
	/// </summary>
	[Fact]
	public void AMissionClaimedInTheMissionViewStaysClaimedAfterARestart()
	{
		string data = Lobby();
		D.totalDis = 600;
		Save();
		Lobby(data);
		Harness.Run("click MissionButton", "wait 2", "click MissionCell(Clone)/1", "step 2");
		Assert.Equal("500", D.banana);

		Lobby(data);
		string shown = Harness.Run("click MissionButton", "wait 2", "show");
		Assert.Contains("MissionCell(Clone)/1: off", shown);
		Harness.Run("click MissionCell(Clone)/1", "step 2");
		Assert.Equal("500", D.banana);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// The first draw of the day is free and adds exactly the reward its sprite names. The second
	/// draw asks the billing for prize_from_20 and, unpaid, changes nothing. After a restart
	/// isLottery is 1; moving lotteryTime a day back frees the next draw without a new ask.
	/// </summary>
	[Fact]
	public void LotteryIsFreeOnceADayThenAsksTheBillingAndANewDayIsFreeAgain()
	{
		string data = Lobby();
		int[] before = Holdings();
		string shown = Harness.Run("tap screen/board/b3", "step 2", "click But_Choujiang", "wait 3", "show");
		// Takes the rest of the line after "ResultShow/rewardIcon: ".
		string sprite = shown.Split("ResultShow/rewardIcon: ")[1].Split('\n')[0];
		int[] after = Holdings();
		// The sprite names the reward and its amount (Lottery_Reward_<kind>_<n>); exactly that was added.
		string[] kinds = { "xianhua", "coin_", "banana_", "dunpai", "chongci", "yiliaoxiang", "xiangjiaobaonang" };
		// FindIndex returns the first kind the sprite contains, and that index is a Holdings
		// position. For example, "Lottery_Reward_banana__200" gives k 2 and an amount of 200 from
		// the text after the last underscore, so only before[2] + 200 may change.
		int k = Array.FindIndex(kinds, sprite.Contains);
		for (int i = 0; i < 7; i++)
			Assert.Equal(before[i] + (i == k ? int.Parse(sprite.Substring(sprite.LastIndexOf('_') + 1)) : 0), after[i]);
		Assert.Contains("MainLottery(Clone)/Reward: " + sprite, shown);

		// Return leaves the result view and the draw button is pressed again the same day.
		Harness.Run("click But_Return", "click But_Choujiang", "wait 3");
		Assert.Equal(new[] { "prize_from_20" }, billing.asked);
		Assert.Equal(after, Holdings());

		Lobby(data);
		Assert.Equal(after, Holdings());
		Assert.Equal(1, Manager._instance.pd.isLottery);
		// One day back, in the same "yyyy-MM-dd HH:mm:ss" form, makes the stored draw belong to an
		// earlier day.
		Manager._instance.pd.lotteryTime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
		Harness.Run("tap screen/board/b3", "step 2", "click But_Choujiang", "wait 3");
		// Still the single earlier code: the new-day draw did not go to the billing.
		Assert.Single(billing.asked);
		Assert.NotEqual(after, Holdings());
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Runs its own GameServer through EXCHANGE_URL and redeems one good code, then a repeat, an
	/// unknown code, an empty code and a malformed code, then a code while the server is down. Each
	/// fault shows its own message and gives nothing. finally stops the server and restores the
	/// variable even when an assertion fails.
	/// </summary>
	[Fact]
	public void ExchangeCodesGiveTheirPropsOnceAndEachFaultShowsItsMessage()
	{
		// A server of its own, stopped at the end (the game reads EXCHANGE_URL as each exchange page is built).
		var server = new StubServer.GameServer(0);
		server.Start();
		string shared = Environment.GetEnvironmentVariable("EXCHANGE_URL");
		Environment.SetEnvironmentVariable("EXCHANGE_URL", server.ExchangeUrl);
		try
		{
			string data = Lobby();
			Localized t = Localized.Instance;
			// show captures the dialog text before OK closes it, and the extra step lets the page
			// settle for the next code.
			string Redeem(string code) =>
				Harness.Run("type Input " + code, "click But_Exchange", "wait 1", "show", "click MainDialog/But_OK", "step");

			Harness.Run("tap screen/board/b2", "step 2");
			string shown = Redeem("WELCOME2024");
			Assert.Contains("MainDialog/info: " + t.dialog_duihuansuccess + "  " + t.itemCodeD0001String + "X5", shown);
			// The good code leaves 10 flowers, 10 coins, 1000 bananas and one each of B0001 to
			// B0004.
			Assert.Equal(new[] { 10, 10, 1000, 1, 1, 1, 1 }, Holdings());
			Assert.Contains("MainDialog/info: " + t.dialog_duihuamaguoqi, Redeem("WELCOME2024"));
			Assert.Contains("MainDialog/info: " + t.dialog_duihuamabucunzai, Redeem("NOSUCHCODE"));
			Assert.Contains("MainDialog/info: " + t.dialog_duihuamageshicuowu, Redeem(""));
			Assert.Contains("MainDialog/info: " + t.dialog_duihuamageshicuowu, Redeem("BAD-CODE"));
			server.Stop();
			// With the server stopped, the redeem fails with dialog_weizhicuowu and the holdings
			// stay as they were.
			Assert.Contains("MainDialog/info: " + t.dialog_weizhicuowu, Redeem("BANANA500"));
			Assert.Equal(new[] { 10, 10, 1000, 1, 1, 1, 1 }, Holdings());

			// The restart shows the one successful exchange was saved.
			Lobby(data);
			Assert.Equal(new[] { 10, 10, 1000, 1, 1, 1, 1 }, Holdings());
			Assert.Empty(Host.Exceptions);
		}
		finally
		{
			server.Stop();
			Environment.SetEnvironmentVariable("EXCHANGE_URL", shared);
		}
	}

	/// <summary>
	/// With the board left open, tapping board b3 lands on the sign-in, with day 1 blinking, not on
	/// the lottery. Claiming gives 10 flowers and siginCount 1, after which b3 reaches the lottery.
	/// A restart the same day shows no board; XinshouPack opens instead, and the claim is not
	/// repeated.
	/// </summary>
	[Fact]
	public void SignInOpensOnEnteringPaysTheDayOnceAndThenTheNewPlayerPackOpensInstead()
	{
		string data = Lobby(closeSigin: false);
		string shown = Harness.Run("tap screen/board/b3", "step", "show");
		Assert.Contains("sprite UI Root/MainSigin/ShanshuoObj/1: Effect_shankuang_", shown);
		Assert.DoesNotContain("MainLottery", shown);

		shown = Harness.Run("click But_GetReward", "step", "show");
		Assert.Equal("10", D.flower);
		Assert.Equal(1, Manager._instance.pd.siginCount);
		Assert.Contains("MainSigin/Dialog/DialogButton", shown);
		Assert.Contains("screen/stat/flower/txt: 10", Harness.Run("click DialogButton", "step", "show"));
		Assert.Contains("MainLottery(Clone)/But_Choujiang", Harness.Run("tap screen/board/b3", "step", "show"));

		data = Lobby(data, closeSigin: false);
		shown = Harness.Run("show");
		Assert.DoesNotContain("MainSigin/", shown);
		Assert.Contains("XinshouPack(Clone)/But_GetReward", shown);
		Assert.Equal("10", D.flower);
		Assert.Equal(1, Manager._instance.pd.siginCount);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// But_More toggles the more/about buttons. moregameButton calls the billing's moreGames once.
	/// About opens MainAbout, and its X closes it back to a lobby with the More button.
	/// </summary>
	[Fact]
	public void MoreShowsAndHidesItsButtonsAboutOpensAndClosesMoreGamesReachesTheBilling()
	{
		Lobby();
		Assert.Contains("morebut&aboutbut/aboutButton", Harness.Run("click But_More", "show"));
		Assert.DoesNotContain("aboutButton", Harness.Run("click But_More", "show"));
		// The third click shows the buttons again so moregameButton can be reached.
		Harness.Run("click But_More", "click moregameButton");
		Assert.Equal(1, billing.moreGamesOpened);
		Assert.Contains("MainAbout/But_X", Harness.Run("click aboutButton", "step", "show"));
		string shown = Harness.Run("click MainAbout/But_X", "step", "show");
		Assert.DoesNotContain("MainAbout", shown);
		Assert.Contains("sprite UI Root/But_More", shown);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Walks every paid entry with billing.paid false: each asks for its code and gives nothing.
	/// Holdings, levels and isXinshouPack stay as before, and the lottery still opens.
	/// </summary>
	[Fact]
	public void UnpaidPurchasesAskForTheirCodesGiveNothingAndReleaseTheLobby()
	{
		Lobby();
		int[] held = Holdings();
		string levels = Levels();
		Host.MousePosition = new Vector3(600, 500, 0);   // taps on a carousel move it right
		Harness.Run("tap m_start/onekeyLevelupBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "step 5",
			"tap m_start/choosePlayer/choosePlayerRightBT", "tap m_start/unlockPlayerBT_3", "step",
			"click RoleLibao2(Clone)/But_OK", "step", "click But_OKAll", "step", "click RoleLibao2(Clone)/But_Close", "step 5",
			"tap screen/stat/banana", "step", "tap m_store/buyBT_0", "step", "click ShopBuyDialog(Clone)/But_OK", "step 5",
			"tap m_store/bt_2", "tap m_store/buyBT_3", "step", "click ShopBuyDialog(Clone)/But_OK", "step 5", "tap m_store/closeBT", "step",
			"tap m_start/charBT", "step", "tap m_board/m_char/char", "tap m_board/m_char/buyBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "step 5",
			"tap m_board/bt_1", "step", "tap m_board/m_weapone/oneKeyUnlockWeaponBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "step 5",
			"tap m_board/m_weapone/weapone", "tap m_board/m_weapone/buyBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "step 5",
			"tap m_board/closeBT", "step");
		// initPage opens the pack pages directly, as no tap in this script leads to them.
		TitleNGUIManager._instance.initPage(Title_Page.Title_Page_MainJuhuasuan);
		Harness.Run("step", "click MainJuhuasuan(Clone)/But_OK", "step 2", "click MainJuhuasuan(Clone)/But_Close", "step");
		TitleNGUIManager._instance.initPage(Title_Page.Title_Page_RoleLibao1);
		Harness.Run("step", "click RoleLibao1(Clone)/But_OK", "step 2", "click RoleLibao1(Clone)/But_Close", "step", "tap m_board/closeBT", "step");
		Reenter();
		Harness.Run("click XinshouPack(Clone)/But_GetReward", "step 2", "click XinshouPack(Clone)/But_Close", "step");
		(GlobalData.isPlayedGame, GlobalFunction.Instance.isPlayMainSuperworth) = (true, true);
		Reenter();
		Harness.Run("click MainSuperworth/But_OK", "step 2", "click MainSuperworth/But_Close", "step");
		Assert.StartsWith("error:", Harness.Run("send Manager _PurchaseSuccess coin_600_from_30", "step"));   // the player cannot answer for the SDK
		Harness.Run("send Manager _PurchaseFail coin_600_from_30", "step");   // a string argument arrives as one

		// Twelve codes in the order of the taps; unlock_wood_from_3 and unlock_allrole_from_25
		// each come from two different pages.
		Assert.Equal(new[] { "onekey_fulllevel_for_monkey_from_20", "unlock_wood_from_3", "unlock_allrole_from_25", "banana_5000_from_2",
			"coin_600_from_30", "unlock_wood_from_3", "onekey_fulllevel_for_banana_from_6", "unlock_coconut_from_2", "cost_effective_from_5",
			"unlock_allrole_from_25", "newuser_gift_from_3", "hyper_gift_from_10" }, billing.asked);
		Assert.Equal(held, Holdings());
		Assert.Equal(levels, Levels());
		Assert.Equal(0, Manager._instance.pd.isXinshouPack);
		Assert.Contains("MainLottery(Clone)/But_Choujiang", Harness.Run("tap screen/board/b3", "step", "show"));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// A paid run through the store (5000 bananas, then coins to 140), the start panel's one-key
	/// level-up and unlocks, the character board's RMB unlock, the weapon board's one-key unlock
	/// and buy, and the all-roles pack. The levels and money must survive a restart.
	/// </summary>
	[Fact]
	public void PaidStoreCharacterAndWeaponCodesGiveWhatTheyPromiseToTheSaveAndTheHud()
	{
		string data = Lobby();
		billing.paid = true;
		Host.MousePosition = new Vector3(600, 500, 0);
		string shown = Harness.Run("tap screen/stat/banana", "step", "tap m_store/buyBT_0", "step", "click ShopBuyDialog(Clone)/But_OK", "wait 1",
			"tap m_store/bt_2", "tap m_store/buyBT_2", "step", "click ShopBuyDialog(Clone)/But_OK", "wait 1", "tap m_store/closeBT", "step", "show");
		Assert.Contains("screen/stat/banana/txt: 5000", shown);
		Assert.Contains("screen/stat/coin/txt: 140", shown);

		Harness.Run("tap m_start/onekeyLevelupBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "wait 1");
		// Levels reads the first character at 30/30 with the others locked at -1/0, and weapons 1,
		// -1, -1.
		Assert.Equal("30/30 -1/0 -1/0 -1/0 -1/0 | 1 -1 -1", Levels());
		Harness.Run("tap m_start/choosePlayer/choosePlayerRightBT", "tap m_start/unlockPlayerBT_3", "step", "click RoleLibao2(Clone)/But_OK", "wait 1");
		// The paid unlock from unlockPlayerBT_3 also selects that character.
		Assert.Equal("A0002", D.curCharacter);
		// B6: the start button on a locked character opens the same page; a paid unlock there unlocks that character.
		Harness.Run("tap m_start/choosePlayer/choosePlayerRightBT", "tap m_start/startBT", "step", "click RoleLibao2(Clone)/But_OK", "wait 1");
		Assert.Equal("30/30 1/0 1/0 -1/0 -1/0 | 1 -1 -1", Levels());

		Harness.Run("tap m_start/charBT", "step", "tap m_board/m_char/char",
			"tap m_board/m_char/RMBunlockBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "wait 1",
			"tap m_start/weaponeBT", "step", "tap m_board/m_weapone/oneKeyUnlockWeaponBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "wait 1",
			"tap m_board/m_weapone/weapone", "tap m_board/m_weapone/buyBT", "step", "click UnlockBuyDialog(Clone)/But_OK", "wait 1");
		Assert.Equal("30/30 1/0 1/0 1/1 -1/0 | 3 1 -1", Levels());
		// All roles from the start panel's pack: the last locked one unlocked, 60 coins for each other owned one.
		Harness.Run("tap m_board/closeBT", "step", "tap m_start/choosePlayer/choosePlayerRightBT", "tap m_start/unlockPlayerBT_12", "step",
			"click RoleLibao2(Clone)/But_OKAll", "wait 1");
		Assert.Equal("30/30 1/0 1/0 1/1 1/1 | 3 1 -1", Levels());
		Assert.Equal(4, D.curCharacterIntValue);

		Lobby(data);
		Assert.Equal("30/30 1/0 1/0 1/1 1/1 | 3 1 -1", Levels());
		// The range [..3] keeps only flower, coin and banana.
		Assert.Equal(new[] { 5, 320, 5000 }, Holdings()[..3]);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Paid MainJuhuasuan, RoleLibao1, XinshouPack and MainSuperworth each add their contents. The
	/// lottery's second draw is paid and changes holdings. The codes asked match the packs in
	/// order, and a restart keeps holdings, levels and isXinshouPack.
	/// </summary>
	[Fact]
	public void PaidPacksAndTheSecondLotteryDrawGiveWhatTheyPromise()
	{
		string data = Lobby();
		billing.paid = true;
		TitleNGUIManager._instance.initPage(Title_Page.Title_Page_MainJuhuasuan);
		Harness.Run("step", "click MainJuhuasuan(Clone)/But_OK", "wait 1");
		Assert.Equal(new[] { 5, 60, 5000, 0, 0, 0, 0 }, Holdings());
		// A0002 is set to level 2 first; after RoleLibao1 it keeps 2/0 while the others read 1/1,
		// and coins rise from 60 to 120.
		D.arrayHaveCharacter[1].level1 = "2";
		TitleNGUIManager._instance.initPage(Title_Page.Title_Page_RoleLibao1);
		Harness.Run("step", "click RoleLibao1(Clone)/But_OK", "wait 1", "tap m_board/closeBT", "step");
		Assert.Equal("1/1 2/0 1/1 1/1 1/1 | 1 -1 -1", Levels());
		Assert.Equal("120", D.coin);

		string shown = Reenter();
		Assert.Contains("XinshouPack(Clone)/But_GetReward", shown);
		Harness.Run("click XinshouPack(Clone)/But_GetReward", "wait 1");
		// XinshouPack adds 20 coins and 2 of each item; isXinshouPack becomes 1 and the pack no
		// longer opens on reentry.
		Assert.Equal(new[] { 5, 140, 5000, 2, 2, 2, 2 }, Holdings());
		Assert.Equal(1, Manager._instance.pd.isXinshouPack);
		Assert.DoesNotContain("XinshouPack", Reenter());

		(GlobalData.isPlayedGame, GlobalFunction.Instance.isPlayMainSuperworth) = (true, true);
		// Opening MainSuperworth clears isPlayMainSuperworth, so it would not open again.
		Assert.Contains("MainSuperworth/But_OK", Reenter());
		Assert.False(GlobalFunction.Instance.isPlayMainSuperworth);
		shown = Harness.Run("click MainSuperworth/But_OK", "wait 1", "show");
		// MainSuperworth adds 50 coins and 5 of each item.
		Assert.Equal(new[] { 5, 190, 5000, 7, 7, 7, 7 }, Holdings());
		Assert.Contains("screen/stat/coin/txt: 190", shown);
		Assert.DoesNotContain("MainSuperworth", shown);

		Harness.Run("tap screen/board/b3", "step", "click But_Choujiang", "wait 3", "click But_Return");
		int[] once = Holdings();
		// The second draw is the paid one; with paid set it gives a reward, so the holdings
		// differ.
		Harness.Run("click But_Choujiang", "wait 4");
		Assert.NotEqual(once, Holdings());
		Assert.Equal(new[] { "cost_effective_from_5", "unlock_allrole_from_25", "newuser_gift_from_3", "hyper_gift_from_10", "prize_from_20" }, billing.asked);

		int[] held = Holdings();
		Lobby(data);
		Assert.Equal(held, Holdings());
		Assert.Equal("1/1 2/0 1/1 1/1 1/1 | 1 -1 -1", Levels());
		Assert.Equal(1, Manager._instance.pd.isXinshouPack);
		Assert.Empty(Host.Exceptions);
	}
}
