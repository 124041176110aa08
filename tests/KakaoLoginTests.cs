/*
 * Drives the Korea start through scripted commands (Harness.Play starts a run, Harness.Run
 * continues it) and checks the returned screen text together with the shared server's users, items
 * and logs. The game talks to that server while the tests read or change it, so server collections
 * are touched only under Harness.Server.Gate. Each test calls FreshKakao with its own Kakao id,
 * and ServerLogs and ServerUser filter by that id, so the counts a test checks come from its own
 * account.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StubServer;
using UnityEngine;
using Xunit;
using static Harness;

// Korea sign-in with Kakao against the shared server stand-in (Harness.Server): the account bootstrap with
// notices (L3, L5), the token-cache restart, the Http_Error path, and a pending withdrawal at login (L4).
public class KakaoLoginTests
{
	/// <summary>
	/// Presses the Kakao button, ticks both terms toggles, agrees and waits, so the shown text is
	/// whatever login reached: the first notice, or an alert when the server fails or the account
	/// is withdrawing. One test runs only the first six commands, up to AgreeButton.
	/// </summary>
	static readonly string[] Login = { "wait 2", "click KakaoLoginButton", "step", "click ServiceToggle", "click PersonalToggle", "click AgreeButton", "wait 3", "show" };
	/// <summary>
	/// Matched as substrings of the shown screen: the first notice comes straight after login, and
	/// the second only once the first is closed.
	/// </summary>
	const string Notice1 = "Contents: Welcome! This notice comes from the local server stand-in.";
	const string Notice2 = "Contents: Daily check and missions give rewards. Have a good run!";

	/// <summary>
	/// ToArray runs inside the lock, so callers get a snapshot of the log types in the server's
	/// order while the game keeps adding entries.
	/// </summary>
	static string[] ServerLogs(string id) { lock (Harness.Server.Gate) return Harness.Server.Logs.Where(l => l.KakaoNo == id).Select(l => l.Type).ToArray(); }

	// A server account asking to withdraw since the given time (a new Kakao account signs in to it: UserInsert 101).
	static void Withdrawing(string id, DateTimeOffset since)
	{
		// Replaces any row for the id. Withdraw holds Unix seconds, and the tests pick an hour ago
		// (within the cool time) or two days ago (past it).
		lock (Harness.Server.Gate)
			Harness.Server.Users[id] = new User { KakaoNo = id, Name = "player", Flower = "9", Coin = "9", Banana = "9", Withdraw = since.ToUnixTimeSeconds() };
	}

	/// <summary>
	/// The first login shows notice 1 alone, then notice 2, then a lobby with 5 flowers. A restart
	/// on the same data folder must skip the login view and show the money changed on the server
	/// without adding a FirstLogin.
	/// </summary>
	[Fact]
	public void KakaoLoginCreatesTheAccountShowsBothNoticesOpensTheLobbyAndALaterStartUsesTheTokenCache()
	{
		// The data folder is kept so the second half can restart on the same token cache and
		// account file.
		string data = FreshKakao("k-login");
		string shown = Harness.Play(Local.Korea, Login);
		Assert.Contains(Notice1, shown);
		Assert.DoesNotContain(Notice2, shown);
		Assert.Contains(Notice2, Harness.Run("click NoticeCloseButton", "wait 2", "show"));
		shown = Harness.Run("click NoticeCloseButton", "wait 3", "show");
		Assert.Contains("scene: titleScene", shown);
		Assert.Contains("screen/stat/flower/txt: 5", shown);
		lock (Harness.Server.Gate)
			Assert.Equal(12, Harness.Server.Items.Count(i => i.KakaoNo == "k-login" && i.Status == "Y"));
		string[] logs = ServerLogs("k-login");
		// Kept so the count can be compared after the restart, where it must not grow.
		int firstLogins = logs.Count(t => t == LogType.FirstLogin);
		Assert.NotEqual(0, firstLogins);
		Assert.Contains(LogType.Login, logs);
		Assert.Equal(12, logs.Count(t => t == LogType.ItemAdd));
		Assert.Contains("\"private_data\": \"", File.ReadAllText(Path.Combine(data, "kakao_account.json")));
		Assert.Empty(Host.Exceptions);

		// Later start: no login view, UserInsert answers 101 (no second FirstLogin), the server's money is shown.
		User u = ServerUser("k-login");
		// Only the server gets the new values, so 7, 12 and 345 in the HUD prove the restart
		// loaded the server's money and not the 5 flowers shown before.
		lock (Harness.Server.Gate) { u.Flower = "7"; u.Coin = "12"; u.Banana = "345"; }
		FreshKakao("k-login", data);
		shown = Harness.Play(Local.Korea, "wait 3", "show");
		Assert.DoesNotContain("KakaoLoginButton", shown);
		Assert.Contains(Notice1, shown);
		shown = Harness.Run("click NoticeCloseButton", "wait 2", "click NoticeCloseButton", "wait 3", "show");
		Assert.Contains("screen/stat/flower/txt: 7", shown);
		Assert.Contains("screen/stat/coin/txt: 12", shown);
		Assert.Contains("screen/stat/banana/txt: 345", shown);
		Assert.Equal(firstLogins, ServerLogs("k-login").Count(t => t == LogType.FirstLogin));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnUnreachableServerEndsInHttpErrorAndOkReloadsTheLoginScene()
	{
		FreshKakao("k-error");
		// The server is down only for the login attempt; finally restarts it even if Play throws,
		// so the other tests still find it running.
		Harness.Server.Stop();
		string shown;
		try { shown = Harness.Play(Local.Korea, Login); }
		finally { Harness.Server.Start(); }
		Assert.Contains(Alert(Localized.Instance.HTTP_ERROR), shown);
		// No button_close: the Http_Error alert offers only OK.
		Assert.DoesNotContain("button_close", shown);

		// The reloaded scene signs in from the token cache, now reaching the server.
		shown = Harness.Run("click button_ok", "wait 3", "show");
		// With the alert gone, the notice shown and the user row present, the retry from the token
		// cache reached the server.
		Assert.DoesNotContain("alert:", shown);
		Assert.Contains(Notice1, shown);
		Assert.NotNull(ServerUser("k-error"));
	}

	/// <summary>
	/// An hour-old withdrawal gets WITHDRAW_CANCEL with two buttons. Close unregisters locally and
	/// leaves Withdraw set on the server. On the second login, OK clears Withdraw, logs
	/// WithDrawCancel and loads the account's money.
	/// </summary>
	[Fact]
	public void WithdrawalWithinTheCoolTimeCancelUnregistersFromKakaoAndOkCancelsTheWithdrawal()
	{
		string data = FreshKakao("k-wd");
		Withdrawing("k-wd", DateTimeOffset.UtcNow.AddHours(-1));
		Assert.Contains(Alert(Localized.Instance.WITHDRAW_CANCEL), Harness.Play(Local.Korea, Login));

		string shown = Harness.Run("click button_close", "wait 1", "show");
		Assert.Contains("KakaoLoginButton", shown);
		Assert.DoesNotContain("alert:", shown);
		// The Kakao account file is gone after close, so the next start has no token cache.
		Assert.False(File.Exists(Path.Combine(data, "kakao_account.json")));
		Assert.NotNull(ServerUser("k-wd").Withdraw);

		// Signing in again (the terms stay agreed) meets the same alert; OK cancels the withdrawal.
		Assert.Contains(Alert(Localized.Instance.WITHDRAW_CANCEL), Harness.Run("click KakaoLoginButton", "step", "click AgreeButton", "wait 3", "show"));
		shown = Harness.Run("click button_ok", "wait 3", "show");
		Assert.Null(ServerUser("k-wd").Withdraw);
		Assert.Contains(LogType.WithDrawCancel, ServerLogs("k-wd"));
		Assert.Contains(Notice1, shown);
		// Withdrawing put 9 flowers on the server, so "9" shows that the lobby took the server's
		// data.
		Assert.Equal("9", JsonData.Instance.flower);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithdrawalPastTheCoolTimeAsksToRejoinAndOkResetsTheProfile()
	{
		FreshKakao("k-rejoin");
		Withdrawing("k-rejoin", DateTimeOffset.UtcNow.AddDays(-2));
		string shown = Harness.Play(Local.Korea, Login);
		Assert.Contains(Alert(Localized.Instance.WITHDRAW_REQUEST), shown);
		// Past the cool time the alert has only OK.
		Assert.DoesNotContain("button_close", shown);

		shown = Harness.Run("click button_ok", "wait 3", "show");
		User u = ServerUser("k-rejoin");
		Assert.Null(u.Withdraw);
		Assert.Equal(GameServer.NewFlower, u.Flower);
		string[] logs = ServerLogs("k-rejoin");
		// IndexOf gives -1 for a missing entry. The comparison fails if WithDrawCancel is missing,
		// and the Contains check fails if ReJoin is missing, so both must be logged with ReJoin
		// first.
		Assert.True(Array.IndexOf(logs, LogType.ReJoin) < Array.IndexOf(logs, LogType.WithDrawCancel) && logs.Contains(LogType.ReJoin));
		Assert.Contains(Notice1, shown);
		Assert.Empty(Host.Exceptions);

		// A withdrawal time in milliseconds is read as such whatever its digits.
		FreshKakao("k-rejoin-ms");
		Withdrawing("k-rejoin-ms", DateTimeOffset.UtcNow);
		// A 13-digit value would lie far in the future if read as seconds, so getting the
		// past-cool-time alert shows it was taken as milliseconds.
		lock (Harness.Server.Gate) ServerUser("k-rejoin-ms").Withdraw = 1699999123456;
		Assert.Contains(Alert(Localized.Instance.WITHDRAW_REQUEST), Harness.Play(Local.Korea, Login));
	}

	/// <summary>
	/// Login stops right after AgreeButton, and the test steps until the game prints
	/// onGameInfoComplete. Clearing the token cache then drops the session before the user info
	/// loads; the game must go back to the login view, and a new login must reach the notice.
	/// </summary>
	[Fact]
	public void LosingTheKakaoSessionBeforeTheUserInfoLoadsShowsTheLoginAgain()
	{
		FreshKakao("k-userinfo");
		var log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to watch for the log line, and the old writer returns in
		// finally.
		Console.SetOut(log);
		try {
			Harness.Play(Local.Korea, Login.Take(6).ToArray());
			// The leading newline requires the message to start a line. The 300-step bound ends
			// the loop if the message never appears.
			for (int i = 0; i < 300 && !log.ToString().Contains("\nonGameInfoComplete"); i++) Harness.Run("step");
		} finally { Console.SetOut(console); }
		// Null token values clear the cache, so hasValidTokenCache-style checks see no session.
		KakaoNativeExtension.Instance.updateTokenCache(null, null);
		Assert.Contains("KakaoLoginButton", Harness.Run("wait 1", "show"));
		// The terms stay agreed, so only AgreeButton is needed on the second login.
		Assert.Contains(Notice1, Harness.Run("click KakaoLoginButton", "step", "click AgreeButton", "wait 3", "show"));
	}
}
