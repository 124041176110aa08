using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using StubServer;
using UnityEngine;
using Xunit;
using static Harness;

// The game scene in Kakao mode against the shared server stand-in: consumables bought in the lobby with the server's
// bananas are spent one each through ItemUpdate (G1, T4), and the results go to Kakao and the server (G11); back in the lobby a
// friend passed in the run is shown, else the exchange page opens.
public class KakaoGameTests
{
	static readonly string[] Login = { "wait 2", "click KakaoLoginButton", "step", "click ServiceToggle", "click PersonalToggle", "click AgreeButton",
		"wait 3", "click NoticeCloseButton", "wait 2", "click NoticeCloseButton", "wait 3", "click CloseButton", "step" };

	/// <summary>A fresh Kakao player whose server account holds the given bananas, signed in, in the lobby, tutorial seen.</summary>
	static string Lobby(string kakaoId, string bananas)
	{
		string data = FreshKakao(kakaoId);
		lock (Harness.Server.Gate)
			Harness.Server.Users[kakaoId] = new User { KakaoNo = kakaoId, Name = "player", Flower = "5", Coin = "0", Banana = bananas };
		Harness.Play(Local.Korea, Login);
		PlayerPrefs.SetInt("isTutorial", 1);
		return data;
	}

	static string Level(string id, string code) { lock (Harness.Server.Gate) return Harness.Server.Items.Single(i => i.KakaoNo == id && i.ItemCode == code).Level1; }

	[Fact]
	public void ConsumablesBoughtWithTheServersBananasAreSpentOneEachThroughTheServerAndShown()
	{
		Lobby("k-spend", "3000");
		Harness.Run("tap m_start/i0", "tap m_start/gbuyBT", "wait 1", "tap m_start/i3", "tap m_start/gbuyBT", "wait 1");
		Assert.Equal("1", Level("k-spend", JsonCommon.Item.itemCodeB0001));
		Assert.Equal("1", Level("k-spend", JsonCommon.Item.itemCodeB0004));
		Assert.Equal("1900", ServerUser("k-spend").Banana);

		string shown = Harness.Run("tap m_start/startBT", "wait 3", "show");
		Assert.Equal("0", Level("k-spend", JsonCommon.Item.itemCodeB0001));
		Assert.Equal("0", Level("k-spend", JsonCommon.Item.itemCodeB0004));
		Assert.Contains("screen/item_0\n", shown);
		Assert.Contains("screen/item_3\n", shown);
		Assert.DoesNotContain("screen/item_1\n", shown);
		Assert.True(Cmain._instance.isGodMode);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ResultsGoToKakaoAndTheServerWithTheRunsBananas()
	{
		string data = Lobby("k-result", "50");
		Harness.Run("tap m_start/startBT", "wait 5");
		for (int i = 0; i < 3; i++) Harness.Run("trigger banana", "step");
		int bananas = Cmain._instance.bananaCnt;
		Assert.NotEqual(0, bananas);
		string shown = Harness.Run("wait 200", "show");
		Assert.Contains("MainSettle/Value_Banana: " + bananas + "(+0)\n", shown);
		Assert.Equal((50 + bananas).ToString(), ServerUser("k-result").Banana);
		Assert.Equal(GlobalData.TOTAL_PLAY_SCORE, (int)JsonNode.Parse(File.ReadAllText(Path.Combine(data, "kakao_account.json")))["best_score"]);
		lock (Harness.Server.Gate)
			Assert.Contains(Harness.Server.Logs, l => l.KakaoNo == "k-result" && l.Type == LogType.GamePlay && l.Comment == GlobalData.TOTAL_PLAY_SCORE.ToString());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ARunThatPassesAFriendOpensThePassViewOnReturnAndOneThatPassesNoOneTheExchange()
	{
		Lobby("k-run-pass", "0");
		string shown = Harness.Run("tap m_start/startBT", "wait 200", "click But_Return", "wait 3", "show");
		Assert.Contains("label UI Root/PassRankView/Another/label_name: Minji", shown);
		Assert.DoesNotContain("MainExchange", shown);
		string bananas = ServerUser("k-run-pass").Banana;
		Harness.Run("click ProudButton", "step", "click button_ok", "wait 3");
		Assert.Equal(int.Parse(bananas) + 100, int.Parse(ServerUser("k-run-pass").Banana));

		shown = Harness.Run("click button_ok", "step", "tap m_start/startBT", "wait 200", "click But_Return", "wait 3", "show");
		Assert.Contains("UI Root/MainExchange(Clone)/But_Exchange", shown);
		Assert.DoesNotContain("PassRankView", shown);
		Assert.Empty(Host.Exceptions);
	}
}
