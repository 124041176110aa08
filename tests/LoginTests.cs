/*
 * Tests that drive the login scene through Harness commands and then check the shown screen dump,
 * the shared JsonData singleton, the saved prefs and the Host's quit flag and exception list. Each
 * test begins with Harness.Fresh for a locale, boots with Harness.Play and then feeds more
 * commands with Harness.Run. The China test also reboots with the string its first Fresh returned,
 * so that a save written between the two boots is read by the second.
 */
using UnityEngine;
using Xunit;

// The login scene's jobs, through the start's builders: China boot, Korea guest login, back key.
public class LoginTests
{
	[Fact]
	public void ChinaBootSavesDefaultsOpensLobbyAndLaterLoadsTheSave()
	{
		string data = Harness.Fresh(Local.China);
		string shown = Harness.Play(Local.China, "wait 4", "show");
		Assert.Contains("scene: titleScene", shown);
		Assert.Contains("screen/stat/flower/txt: 5", shown);
		Assert.Contains("screen/stat/coin/txt: 0", shown);
		Assert.Contains("screen/stat/banana/txt: 0", shown);
		// The boot has already written the private-data save under its key, before any explicit
		// save.
		Assert.NotEmpty(PlayerPrefsX.GetString(Define.LocalSaveData.PRIVATE_DATA));

		// Changing banana and writing the private data by hand, then rebooting, shows that the
		// lobby takes its values from the save and not from the defaults above.
		JsonData.Instance.banana = "777";
		PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
		Harness.Fresh(Local.China, data);
		shown = Harness.Play(Local.China, "wait 4", "show");
		Assert.Contains("screen/stat/banana/txt: 777", shown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void KoreaGuestGoesThroughTermsAndConfirmationIntoTheLobbyAndCanStartARun()
	{
		Harness.Fresh(Local.Korea);
		Assert.Contains("KakaoLoginButton", Harness.Play(Local.Korea, "wait 2", "show"));

		string shown = Harness.Run("click GuestLoginButton", "step", "click AgreeButton", "step", "show");
		// Agreeing with neither toggle on gives the terms alert instead of going on.
		Assert.Contains("alert: " + Localized.Instance.AGREE_TERMS, shown);

		// With both toggles on, agreeing reaches the guest confirmation popup.
		shown = Harness.Run("click button_ok", "step", "click ServiceToggle", "click PersonalToggle", "click AgreeButton", "step", "show");
		Assert.Contains(Harness.Alert(Localized.Instance.GUEST_CONFIRM), shown);

		// Closing the confirmation returns to the login buttons with no alert left open.
		shown = Harness.Run("click button_close", "step", "show");
		Assert.Contains("KakaoLoginButton", shown);
		Assert.DoesNotContain("alert:", shown);

		// This pass clicks no toggles, so it only reaches the lobby if the agreement from before
		// the close still holds.
		shown = Harness.Run("click GuestLoginButton", "step", "click AgreeButton", "step", "click button_ok", "wait 2", "show");
		Assert.Contains("scene: titleScene", shown);
		Assert.Contains("screen/stat/flower/txt: 5", shown);
		Assert.Equal(LoginMode.Guest, JsonData.Instance.loginMode);

		// Starting a run costs one flower, taking 5 to 4, and counts one play.
		Harness.Run("click But_Close", "step", "tap m_start/startBT", "wait 2");
		Assert.Equal("4", JsonData.Instance.flower);
		Assert.Equal(1, JsonData.Instance.totalPlay);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EscapeInTheLoginSceneEndsTheRunThroughTheBillingSdk()
	{
		Harness.Fresh(Local.China);
		Harness.Play(Local.China, "step", "key Escape");
		Assert.True(Host.HasQuit);
	}
}
