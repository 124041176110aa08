using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using StubServer;
using UnityEngine;
using Xunit;
using static Harness;

// The lobby's Kakao pages against the shared server stand-in: daily attendance (T19), the rank-pass brag (T20),
// friend invites (T21) and the mission view.
public class KakaoLobbyTests
{
	/// <summary>
	/// Sign-in for a new account: Kakao login, the two terms toggles, agreement and two notices; it
	/// stops there, so an attendance view opened on entry stays up for the test to inspect or
	/// close.
	/// </summary>
	static readonly string[] Login = { "wait 2", "click KakaoLoginButton", "step", "click ServiceToggle", "click PersonalToggle", "click AgreeButton",
		"wait 3", "click NoticeCloseButton", "wait 2", "click NoticeCloseButton", "wait 3" };
	/// <summary>
	/// Start for an account already signed in from that data folder: no login or terms, only the
	/// two notices.
	/// </summary>
	static readonly string[] Restart = { "wait 3", "click NoticeCloseButton", "wait 2", "click NoticeCloseButton", "wait 3" };
	// Back to the lobby in the same run (the character store returns there): a later friends load.
	static readonly string[] Reenter = { "send Ctitle goCharStore", "wait 1", "send CcharStore backClick", "wait 3", "show" };

	/// <summary>
	/// Prefix of the line `show` prints for attendance cell i, completed by "on" or "off"; cell 0
	/// is day 1.
	/// </summary>
	static string Day(int i) => "toggle UI Root/DailyCheckView/Grid/DailyCheckCell(Clone)/" + i + ": ";
	// The Kakao account's private data (Base64 of the save JSON, kept as bytes), changed and stored back.
	static JsonNode Private(string data, Action<JsonNode> change = null)
	{
		string file = Path.Combine(data, "kakao_account.json");
		JsonNode account = JsonNode.Parse(File.ReadAllText(file));
		// The private data is Base64 twice: the first decode yields another Base64 string, the
		// second yields the save JSON.
		string inner = Encoding.UTF8.GetString(Convert.FromBase64String((string)account["private_data"]));
		JsonNode save = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(inner)));
		// Without a change the file is only read.
		if (change == null) return save;
		change(save);
		// Encoded twice in the same order as it was read, so the game's next start decodes it as
		// its own save.
		account["private_data"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(save.ToJsonString()))));
		File.WriteAllText(file, account.ToJsonString());
		return save;
	}

	[Fact]
	public void FirstEntryOfTheDayCountsItOpensAttendanceAndTodaysBananasAreReceivedOnce()
	{
		string data = FreshKakao("k-daily");
		// The first entry of the day counts day 1 and opens attendance with only cell 0 on.
		string shown = Harness.Play(Local.Korea, Login.Append("show").ToArray());
		Assert.Contains(Day(0) + "on", shown);
		Assert.Contains(Day(1) + "off", shown);
		JsonNode save = Private(data);
		Assert.Equal(1, (int)save["dailyCount"]);
		// The stored date is today's local date in yyyy/MM/dd; later steps set a past date so the
		// next start counts as a new day.
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), (string)save["dailyDate"]);

		shown = Harness.Run("click DailyCheckCell(Clone)/0", "wait 2", "click DailyCheckCell(Clone)/0", "wait 2", "show");
		Assert.Contains("screen/stat/banana/txt: 100", shown);
		Assert.Contains(Day(0) + "off", shown);
		Assert.Equal("100", ServerUser("k-daily").Banana);
		Assert.Equal("100", (string)Private(data)["banana"]);

		// A later start the same day: no count, no attendance view.
		FreshKakao("k-daily", data);
		// Same data folder, same day: the count stays at 1.
		shown = Harness.Play(Local.Korea, Restart.Append("show").ToArray());
		Assert.DoesNotContain("DailyCheckView", shown);
		Assert.Equal(1, (int)Private(data)["dailyCount"]);

		// A later day: the claimed day stays claimed and the next day's bananas are paid.
		Private(data, s => s["dailyDate"] = "2026/01/01");
		FreshKakao("k-daily", data);
		// Day 1 is already claimed, so its click pays nothing; the day 2 claim brings the shown
		// total from 100 to 400.
		shown = Harness.Play(Local.Korea, Restart.Concat(new[] { "click DailyCheckCell(Clone)/0", "wait 2", "click DailyCheckCell(Clone)/1", "wait 2", "show" }).ToArray());
		Assert.Contains(Day(0) + "off", shown);
		Assert.Contains("screen/stat/banana/txt: 400", shown);

		// After day 7 the days start again: day 1 is offered anew.
		Private(data, s => { s["dailyDate"] = "2026/01/01"; s["dailyCount"] = 7; s["dailyCheck"] = "0=2&1=2&2=2&3=2&4=2&5=2&6=2"; });
		FreshKakao("k-daily", data);
		shown = Harness.Play(Local.Korea, Restart.Append("show").ToArray());
		Assert.Contains(Day(0) + "on", shown);
		Assert.Contains(Day(1) + "off", shown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AttendanceOnALaterDayCountsOnGivesTheSeventhDaysCoinsAndWrapsAfterSeven()
	{
		string data = FreshKakao("k-week");
		Harness.Play(Local.Korea, Login);
		// Count 6 with a past date makes the next start count day 7, so cell 6 is on.
		Private(data, s => { s["dailyCount"] = 6; s["dailyDate"] = "2000/01/01"; });
		FreshKakao("k-week", data);
		string shown = Harness.Play(Local.Korea, Restart.Append("show").ToArray());
		Assert.Contains(Day(6) + "on", shown);
		shown = Harness.Run("click DailyCheckCell(Clone)/6", "wait 2", "show");
		Assert.Contains("screen/stat/coin/txt: 10", shown);
		Assert.Equal("10", ServerUser("k-week").Coin);

		Private(data, s => { s["dailyCount"] = 7; s["dailyDate"] = "2000/01/01"; });
		FreshKakao("k-week", data);
		shown = Harness.Play(Local.Korea, Restart.Append("show").ToArray());
		Assert.Contains(Day(0) + "on", shown);
		Assert.Contains(Day(1) + "off", shown);
		// After the wrap the saved count is back to 1, not 8.
		Assert.Equal(1, (int)Private(data)["dailyCount"]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PassingAFriendOpensThePassViewAndTheBragGivesBananasOrShowsTheKakaoError()
	{
		string data = FreshKakao("k-pass");
		Harness.Play(Local.Korea, Login.Append("click DailyCheckView/CloseButton").ToArray());
		// Reports a run score of 5000; Reenter then reloads friends in the lobby, which opens the
		// pass view for the friend passed.
		KakaoNativeExtension.Instance.updateResult("DEFAULT", 5000, 0, null, null, null, null);
		string shown = Harness.Run(Reenter);
		Assert.Contains("label UI Root/PassRankView/Me/label_score: 5,000", shown);
		Assert.Contains("label UI Root/PassRankView/Another/label_name: Jisoo", shown);
		Assert.Contains("label UI Root/PassRankView/label_message: Jisoo" + Localized.Instance.PASS_TEXT.Replace("\n", "\\n"), shown);
		// The pass view also writes an image to the data folder.
		Assert.True(File.Exists(Path.Combine(data, "pass_rank.png")));

		Assert.Contains(Alert("Jisoo " + Localized.Instance.SEND_PASSMSG_CONFIRM), Harness.Run("click ProudButton", "step", "show"));
		shown = Harness.Run("click button_ok", "wait 3", "show");
		Assert.Contains(Alert(Localized.Instance.SEND_PASSMSG_COMPLETE), shown);
		Assert.DoesNotContain("PassRankView", shown);
		Assert.Contains("screen/stat/banana/txt: 100", shown);
		Assert.Equal("100", ServerUser("k-pass").Banana);
		// The account file then contains the quoted id "2002".
		Assert.Contains("\"2002\"", File.ReadAllText(Path.Combine(data, "kakao_account.json")));

		// Passing the first; the Kakao session ends before the brag is sent: its error, nothing given.
		KakaoNativeExtension.Instance.updateResult("DEFAULT", 20000, 0, null, null, null, null);
		Assert.Contains("PassRankView/Another/label_name: Minji", Harness.Run(new[] { "click button_ok" }.Concat(Reenter).ToArray()));
		KakaoNativeExtension.Instance.Logout(null, null);
		shown = Harness.Run("click ProudButton", "step", "click button_ok", "wait 2", "show");
		Assert.Contains(Alert(Localized.Instance.SEND_HEART_ERROR_CODE_NOT_FOUND), shown);
		Assert.Equal("100", ServerUser("k-pass").Banana);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InvitesFromTheRankingViewAreSentCountedRefusedWhenDoneOrUnsupportedAndFiveGiveTheReward()
	{
		FreshKakao("k-invite");
		string shown = Harness.Play(Local.Korea, Login.Concat(new[] { "click DailyCheckView/CloseButton", "click RankingButton", "click InviteButton", "wait 2", "show" }).ToArray());
		// Six friends are listed; 3003's toggle is off, and a click on it gives the
		// unsupported-device alert.
		Assert.Equal(6, shown.Split('\n').Count(l => l.StartsWith("label UI Root/InviteView/Grid/InviteCell(Clone)/name")));
		Assert.Contains("toggle UI Root/InviteView/Grid/InviteCell(Clone)/3003: off", shown);

		Assert.Contains(Alert("Sora " + Localized.Instance.SEND_INVITE_CONFIRM), Harness.Run("click 3001", "step", "show"));
		shown = Harness.Run("click button_ok", "wait 2", "show");
		Assert.Contains(Alert("Sora " + Localized.Instance.SEND_INVITE_COMPLETE), shown);
		Assert.Contains("label UI Root/InviteView/label_count: 1" + Localized.Instance.PEOPLE_COUNT, shown);
		lock (Harness.Server.Gate) Assert.Contains(Harness.Server.Invites, i => i.KakaoNo == "k-invite" && i.TargetKakaoNo == "-3001");

		// Reopened: the invited friend and the unsupported device are refused.
		Harness.Run("click button_ok", "click InviteView/CloseButton", "click InviteButton", "wait 2");
		// A friend already invited is refused with the not-yet alert instead of a second invite.
		Assert.Contains(Alert(Localized.Instance.SEND_INVITE_YET), Harness.Run("click 3001", "step", "show"));
		Assert.Contains(Alert(Localized.Instance.NOT_SUPPORTED_DEVICE), Harness.Run("click button_ok", "click 3003", "step", "show"));
		Harness.Run("click button_ok");

		// Four more invites make five sent; each needs its confirm and its completion alert
		// dismissed, and the reward alert follows the fifth.
		foreach (string id in new[] { "3002", "3004", "3005", "3006" })
			shown = Harness.Run("click " + id, "step", "click button_ok", "wait 2", "show", "click button_ok", "wait 2");
		Assert.Contains(Alert(Localized.Instance.INVITE_TAKE_COMPLETE), shown);
		Assert.Contains("screen/stat/banana/txt: 1000", Harness.Run("show"));
		Assert.Equal("1000", ServerUser("k-invite").Banana);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheMissionViewShowsTheSavedProgressAndACompletedMissionsRewardIsReceived()
	{
		string data = FreshKakao("k-mission");
		Harness.Play(Local.Korea, Login);
		// A distance of 600 completes mission 1 but not mission 2, which stays off and in
		// progress.
		Private(data, s => s["totalDis"] = 600);
		FreshKakao("k-mission", data);
		string shown = Harness.Play(Local.Korea, Restart.Concat(new[] { "click MissionButton", "wait 2", "show" }).ToArray());
		Assert.Contains("toggle UI Root/MissionView/Grid/MissionCell(Clone)/1: on", shown);
		Assert.Contains("toggle UI Root/MissionView/Grid/MissionCell(Clone)/2: off", shown);
		Assert.Contains("label UI Root/MissionView/label_ongoing: " + Localized.Instance.ING, shown);

		Assert.Contains(Alert(Localized.Instance.MISSION_TAKE_COMPLETE), Harness.Run("click MissionCell(Clone)/1", "wait 2", "show"));
		Assert.Contains("screen/stat/banana/txt: 500", Harness.Run("click button_ok", "step", "show"));
		Assert.Equal("500", ServerUser("k-mission").Banana);
		Assert.Equal("500", (string)Private(data)["banana"]);

		// Claimed stays claimed: the view reopened, then after a restart.
		Assert.Contains("MissionCell(Clone)/1: off", Harness.Run("click MissionButton", "click MissionButton", "wait 2", "show"));
		FreshKakao("k-mission", data);
		shown = Harness.Play(Local.Korea, Restart.Concat(new[] { "click MissionButton", "wait 2", "show" }).ToArray());
		Assert.Contains("MissionCell(Clone)/1: off", shown);
		// A click on the claimed cell pays nothing more: bananas stay at 500.
		Assert.Contains("screen/stat/banana/txt: 500", Harness.Run("click MissionCell(Clone)/1", "wait 2", "show"));
		Assert.Empty(Host.Exceptions);
	}
}
