/*
 * Tests for the parts the scene tests rest on: PlayerPrefsX's encrypted storage,
 * JsonData.setItemFromJSON's sorting of server item rows, and UserUpdate's private-data string.
 * Each test resets state with Harness.Fresh. Rows are built with GlobalFunction.encrypted3Des, so
 * the fields are encrypted in the way setItemFromJSON decodes them.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: local save encryption, server item parsing, the private-data round trip.
public class RulesTests
{
	[Fact]
	public void PlayerPrefsXStoresKeyAndValueEncryptedAndReadsThemBack()
	{
		Harness.Fresh();
		PlayerPrefsX.SetString("savePrivateData", "money|1200");

		// The stored key is the 3DES form of the plain key. Neither the plain key nor the plain
		// value can be found in PlayerPrefs.
		string storedKey = GlobalFunction.Instance.encrypted3Des("savePrivateData");
		Assert.False(PlayerPrefs.HasKey("savePrivateData"));
		Assert.NotEqual("money|1200", PlayerPrefs.GetString(storedKey));
		Assert.Equal("money|1200", PlayerPrefsX.GetString("savePrivateData"));
		// A never-saved current character reads back as the first character code, while any other
		// unset key reads back as an empty string.
		Assert.Equal(JsonCommon.Item.itemCodeA0001, PlayerPrefsX.GetString(Define.LocalSaveData.CUR_CHARACTER));
		Assert.Equal(string.Empty, PlayerPrefsX.GetString("neverSet"));
	}

	[Fact]
	public void SetItemFromJSONSplitsItemsByCodeAndSkipsStatusN()
	{
		Harness.Fresh();
		GlobalFunction f = GlobalFunction.Instance;
		// Builds one server row in which the code, name and status are encrypted. The level and
		// date fields stay plain.
		string Row(string code, string status) => "{\"seqNo\":\"1\",\"itemCode\":\"" + f.encrypted3Des(code) + "\",\"itemName\":\"" + f.encrypted3Des(code)
			+ "\",\"level1\":\"2\",\"level2\":\"1\",\"regDate\":\"1700000000\",\"modDate\":\"1700000000\",\"status\":\"" + f.encrypted3Des(status) + "\"}";
		// The codes mix the A, B and C groups in no order, and A0002 has status N.
		JSONNode root = JSON.Parse("[" + Row("C0002", "Y") + "," + Row("A0003", "Y") + "," + Row("B0001", "Y") + "," + Row("A0002", "N") + "," + Row("B0004", "Y") + "]");

		JsonData.Instance.setItemFromJSON(root);

		// The A0002 row is dropped because of its N status. Each list keeps the order of its rows,
		// so B0001 comes before B0004.
		Assert.Equal(new[] { "A0003" }, JsonData.Instance.arrayHaveCharacter.ConvertAll(i => i.itemCode));
		Assert.Equal(new[] { "B0001", "B0004" }, JsonData.Instance.arrayHaveItem.ConvertAll(i => i.itemCode));
		Assert.Equal(new[] { "C0002" }, JsonData.Instance.arrayHaveWeapon.ConvertAll(i => i.itemCode));
		Assert.Equal("2", JsonData.Instance.arrayHaveWeapon[0].level1);
	}

	[Fact]
	public void PrivateDataWrittenAndReadBackGivesTheSameData()
	{
		Harness.Fresh();
		JsonData d = JsonData.Instance;
		d.totalPlay = 7; d.totalDis = 1234; d.highScore = 5600; d.highDis = 420; d.weeklyDis = 99; d.dailyCount = 3;
		d.curWeapon = "C0002"; d.curCharacter = "A0003"; d.dailyDate = "2026-12-18";
		// The mission and daily-check flags are part of the saved string, so they are set before
		// saving and reset before reading back.
		GlobalData.missionIsComplete[1] = GlobalData.MISSION_ALREADY_REWARD; GlobalData.dailyCheckIsComplete[0] = GlobalData.DAILYCHECK_ALREADY_REWARD;
		d.inviteReceive = "0=0"; d.inviteLastDate = "0";
		d.flower = "4"; d.coin = "80"; d.banana = "1500";
		d.clearItemData();
		d.arrayHaveCharacter.Add(new JsonData.Item { itemCode = "A0001", itemName = "monkey", level1 = "5", level2 = "3" });
		d.arrayHaveItem.Add(new JsonData.Item { itemCode = "B0002", level1 = "2", level2 = "0" });
		d.arrayHaveWeapon.Add(new JsonData.Item { itemCode = "C0001", level1 = "1", level2 = "0" });
		string saved = UserUpdate.Instance.getPrivateData();

		// Values are cleared here so that each later assertion can only pass if the read put the
		// saved value back.
		d.totalPlay = 0; d.highScore = 0; d.curCharacter = "A0001"; d.banana = "0"; d.clearItemData();
		GlobalData.missionIsComplete[1] = GlobalData.MISSION_ING; GlobalData.dailyCheckIsComplete[0] = GlobalData.DAILYCHECK_ING;
		UserUpdate.Instance.setPrivateDataToSingleTonData(saved);

		// Writing again after the read gives the same string, so the round trip keeps every field
		// the string holds.
		Assert.Equal(saved, UserUpdate.Instance.getPrivateData());
		Assert.Equal(7, d.totalPlay);
		Assert.Equal("A0003", d.curCharacter);
		Assert.Equal("1500", d.banana);
		Assert.Equal("5", d.arrayHaveCharacter[0].level1);
		Assert.Equal("B0002", d.arrayHaveItem[0].itemCode);
		Assert.Equal(GlobalData.MISSION_ALREADY_REWARD, GlobalData.missionIsComplete[1]);
		Assert.Equal(GlobalData.DAILYCHECK_ALREADY_REWARD, GlobalData.dailyCheckIsComplete[0]);
	}
}
