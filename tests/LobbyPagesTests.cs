using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The lobby's NGUI pages and purchases (China): missions, lottery, exchange, sign-in, paid packs, more/about.
public class LobbyPagesTests : IDisposable
{
	// The billing stand-in, recording what is asked; paid only when a test says so.
	class Billing : ChinaBilling
	{
		public bool paid;
		public List<string> asked = new List<string>();
		public override void InAppBuyItem(string code)
		{
			asked.Add(code);
			if (paid) Answer("_PurchaseSuccess", code);
			else base.InAppBuyItem(code);
		}
	}

	readonly ChinaBilling unpaid = AndroidBridge.Billing;
	readonly Billing billing = new Billing();

	public LobbyPagesTests() { AndroidBridge.Billing = billing; }
	public void Dispose() { AndroidBridge.Billing = unpaid; }

	static JsonData D => JsonData.Instance;

	// A fresh China lobby (a data folder given: restarted on it), the sign-in board closed unless asked.
	static string Lobby(string data = null, bool closeSigin = true)
	{
		data = Harness.Fresh(Local.China, data);
		Harness.Play(Local.China, "wait 4");
		if (closeSigin) Harness.Run("click MainSigin/But_Close", "step 2");
		return data;
	}

	static void Save() => PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());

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

		Harness.Run("click Grid/3/0|0|0", "step 2");
		Assert.Equal("0", D.banana);
		shown = Harness.Run("click Grid/0/1|100|0", "step 2", "show");
		Assert.Equal("100", D.banana);
		Assert.Contains("label UI Root/MainDialog/info: " + Localized.Instance.MISSION_TAKE_COMPLETE.Replace("\n", "\\n"), shown);
		Assert.Contains("screen/stat/banana/txt: 100", shown);
		Assert.DoesNotContain("Grid/", shown);

		shown = Harness.Run("click MainDialog/But_OK", "step 2", "show");
		Assert.Contains("Grid/0/1|500|1/Background: btn_missioncomp_on_china", shown);
		Assert.DoesNotContain("MainDialog", shown);

		Lobby(data);
		Assert.Equal("100", D.banana);
		Assert.Contains("Grid/0/1|500|1", Harness.Run("tap screen/board/b0", "step 2", "show"));
		Assert.Empty(Host.Exceptions);
	}
}
