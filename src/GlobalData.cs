/*
 * Holds game-wide constants and mutable static state, with no methods: scene names, store purchase
 * identifiers, timing values, price and reward tables, mission and daily-check definitions, and
 * flags that other code reads and sets. The static readonly strings copied from Localized.Instance
 * are read once, when GlobalData is first touched, and do not follow later changes to Localized.
 * The int arrays of progress states start at all zeros, which is the ING state of each group.
 */
using UnityEngine;

public class GlobalData
{

	public static readonly string SCENE_NAME_LOGO = "logo";
	public static readonly string SCENE_NAME_TITLE = "titleScene";
	public static readonly string SCEN_NAME_DOONGDOONG = "DoongDoong";
	
	/// <summary>
	/// These are const, so their values are compiled into the code that uses them, unlike the
	/// static readonly fields. The numbers in each value repeat a tier amount from receiveShopData
	/// and the price from the needRmb tables. For example, "coin_70_from_6" pairs 70 in
	/// receiveShopData's second row with 6 in needRmbForCoinCharge.
	/// </summary>
	public const string PURCHASE_Banana_5000_FROM_2 = "banana_5000_from_2";
	public const string PURCHASE_Banana_25000_FROM_8 = "banana_25000_from_8";
	public const string PURCHASE_Banana_50000_FROM_15 = "banana_50000_from_15";
	public const string PURCHASE_Banana_120000_FROM_30 = "banana_120000_from_30";
	
	public const string PURCHASE_Coin_20_FROM_2 = "coin_20_from_2";
	public const string PURCHASE_Coin_70_FROM_6 = "coin_70_from_6";
	public const string PURCHASE_Coin_140_FROM_10 = "coin_140_from_10";
	public const string PURCHASE_Coin_600_FROM_30 = "coin_600_from_30";
	
	public const string PURCHASE_Prize_FROM_20 = "prize_from_20";

	public const string PURCHASE_Juhuasuan_FROM_5 = "cost_effective_from_5";
	public const string PURCHASE_JueseWood_FROM_3 = "unlock_wood_from_3";
	public const string PURCHASE_JueseToy_FROM_5 = "unlock_toy_from_5";
	public const string PURCHASE_JueseDoctorPink_FROM_8 = "unlock_pink_from_8";
	public const string PURCHASE_JuesePing_FROM_12 = "unlock_ping_from_12";
	public const string PURCHASE_YijianManji_Monkey_FROM_12 = "onekey_fulllevel_for_monkey_from_20";
	public const string PURCHASE_YijianManji_Wood_FROM_12 = "onekey_fulllevel_for_wood_from_20";
	public const string PURCHASE_YijianManji_Toy_FROM_12 = "onekey_fulllevel_for_toy_from_20";
	public const string PURCHASE_YijianManji_Pink_FROM_12 = "onekey_fulllevel_for_pink_from_20";
	public const string PURCHASE_YijianManji_Ping_FROM_12 = "onekey_fulllevel_for_ping_from_20";

	public const string PURCHASE_Coconut_FROM_2 = "unlock_coconut_from_2";
	public const string PURCHASE_Stone_FROM_5 = "unlock_stone_from_5";
	
	public const string PURCHASE_YijianBananaManji_FROM_6 = "onekey_fulllevel_for_banana_from_6";
	public const string PURCHASE_YijianCoconutManji_FROM_6 = "onekey_fulllevel_for_coconut_from_6";
	public const string PURCHASE_YijianStoneManji_FROM_6 = "onekey_fulllevel_for_stone_from_6";

	public const string PURCHASE_Renwudalibao_FROM_25 = "unlock_allrole_from_25";
	public const string PURCHASE_Xinshoulibao_FROM_3 = "newuser_gift_from_3";
	public const string PURCHASE_Chaozhilibao_FROM_10 = "hyper_gift_from_10";
	
	public const string PURCHASE_Shoucifuhuo_FROM_1 = "daily_recover_from_01";
	
	
	public static readonly string withDrawCoolTime = "1";

	public static readonly float ITEM_TIME_DOUBLE_MODE = 7.0f;
	public static readonly float ITEM_TIME_MAGNET_MODE = 7.0f;
	public static readonly float ITEM_TIME_SUPER_MODE = 18.2f;
	public static readonly float FEVER_TIME = 8.0f;

	public static readonly float DEFAULT_TIME = 60.0f;
	public static readonly float LEVEL2_BONUS_TIME = 3.0f;
	
	
	public static readonly string MSG_SEND_FLOWER = Localized.Instance.MSG_SEND_FLOWER;
	public static readonly string MSG_GAME_SEND_FLOWER = Localized.Instance.MSG_GAME_SEND_FLOWER;
	public static readonly string MSG_SEND_INVITE = Localized.Instance.MSG_SEND_INVITE;
	
	public static readonly string MSG_SEND_PASSING1 = Localized.Instance.MSG_SEND_PASSING1;
	public static readonly string MSG_SEND_PASSING2 = Localized.Instance.MSG_SEND_PASSING2;
	
	public static readonly string TEMPLETE_CODE_INVITE = "1412";
	public static readonly string TEMPLETE_CODE_PASS = "1401";
	
	
	public static readonly float WEAPON_SHOP_WIDTH = 270.0f;
	
	/// <summary>
	/// TOTAL_PLAY_SCORE is mutable and static, so one value is shared across scenes until code
	/// assigns it.
	/// </summary>
	public static int TOTAL_PLAY_SCORE = 0;
	public static readonly int CHARACTER_UPGRADE_TERM = 600;
	public static readonly int CHARACTER_UPGRADE_MAX = 30;
	
	public static readonly int WEAPON_UPGRADE_MAX_LEVEL = 3;

	/// <summary>
	/// Signed costs, one per weapon. A negative value matches checkMoney's convention, where a
	/// negative amount is a spend taken from the balance.
	/// </summary>
	public static readonly int[] weaponPrice = {0, -2, -5};
	/// <summary>
	/// One row per weapon and one column per upgrade step. Three steps here against four power
	/// values per weapon in weaponPower fits levels 0 through WEAPON_UPGRADE_MAX_LEVEL. Signs
	/// differ within a row: the third column is negative and the first two are positive.
	/// </summary>
	public static readonly int[,] weaponUpgradePrice = {
		{1000, 2000, -50},
		{2000, 3000, -100},
		{3000, 4000, -200},
	};
	public static readonly int[,] weaponPower = {
		{10, 20, 30, 40},
		{40, 50, 60, 70},
		{80, 90, 100, 110}
	};
	/// <summary>
	/// One entry per character. Index 0 costs nothing and the rest are negative, the same spend
	/// sign checkMoney uses.
	/// </summary>
	public static readonly int[] characterPrice = { 0, -3, -5, -8, -12 };
	
	public static readonly int[] itemPrice = { 600, 600, 1100, 500 };
	/// <summary>
	/// Three rows of four tiers. The second row matches the coin amounts in the coin purchase
	/// identifiers and the third row the banana amounts. A tier index therefore lines up with the
	/// entry at the same index in needRmbForCoinCharge or needRmbForBananaCharge.
	/// </summary>
	public static readonly int[,] receiveShopData = {
		{ 5, 11, 24, 65 },
		{ 20, 70, 140, 600 }, 
		{ 5000, 25000, 50000, 120000 }
	};

	public static readonly int[] needBananaForFlowerCharge = { 5, 10, 20, 50 };
	
	/// <summary>
	/// The _CT arrays differ from their plain versions only in the last tier, 20 instead of 30.
	/// </summary>
	public static readonly int[] needRmbForCoinCharge = { 2, 6, 10, 30 };
	public static readonly int[] needRmbForCoinCharge_CT = { 2, 6, 10, 20 };
	public static readonly int[] needRmbForBananaCharge = { 2, 8, 15, 30 };
	public static readonly int[] needRmbForBananaCharge_CT = { 2, 8, 15, 20 };
	
	
	
	// Mission & DailyCheck
	public static readonly int MISSION_ING = 0;
	public static readonly int MISSION_COMPLETE = 1;
	public static readonly int MISSION_ALREADY_REWARD = 2;
	/// <summary>
	/// missionCount must equal the six rows of missionData, because missionIsComplete is sized from
	/// it and holds one state per row: MISSION_ING, MISSION_COMPLETE or MISSION_ALREADY_REWARD.
	/// </summary>
	public static readonly int missionCount = 6;
	public static int[] missionIsComplete = new int[missionCount];
	/// <summary>
	/// Columns per row: index, localized title, localized content, reward item code and reward
	/// amount, all stored as strings. The index column equals the row position.
	/// </summary>
	public static readonly string[,] missionData = {
		{"0", Localized.Instance.MISSION_TITLE_0, Localized.Instance.MISSION_CONTENT_0, JsonCommon.Item.itemCodeD0003, "10"},
		{"1", Localized.Instance.MISSION_TITLE_1, Localized.Instance.MISSION_CONTENT_1, JsonCommon.Item.itemCodeD0002, "500"},
		{"2", Localized.Instance.MISSION_TITLE_2, Localized.Instance.MISSION_CONTENT_2, JsonCommon.Item.itemCodeD0002, "1000"},
		{"3", Localized.Instance.MISSION_TITLE_3, Localized.Instance.MISSION_CONTENT_3, JsonCommon.Item.itemCodeD0002, "2000"},
		{"4", Localized.Instance.MISSION_TITLE_4, Localized.Instance.MISSION_CONTENT_4, JsonCommon.Item.itemCodeD0002, "2000"},
		{"5", Localized.Instance.MISSION_TITLE_5, Localized.Instance.MISSION_CONTENT_5, JsonCommon.Item.itemCodeD0002, "3000"}
	};
	
	public static readonly int DAILYCHECK_ING = 0;
	public static readonly int DAILYCHECK_COMPLETE = 1;
	public static readonly int DAILYCHECK_ALREADY_REWARD = 2;
	/// <summary>
	/// Sized 7 by hand to match the seven rows of dailyCheckData. Entries take the DAILYCHECK_
	/// states and start at DAILYCHECK_ING.
	/// </summary>
	public static int[] dailyCheckIsComplete = new int[7];
	/// <summary>
	/// Columns: index, localized text, reward item code and amount. The last row uses a different
	/// item code from the other six.
	/// </summary>
	public static readonly string[,] dailyCheckData = {
		{"0", Localized.Instance.DAILY_CHECK_0, JsonCommon.Item.itemCodeD0002, "100"},
		{"1", Localized.Instance.DAILY_CHECK_1, JsonCommon.Item.itemCodeD0002, "300"},
		{"2", Localized.Instance.DAILY_CHECK_2, JsonCommon.Item.itemCodeD0002, "500"},
		{"3", Localized.Instance.DAILY_CHECK_3, JsonCommon.Item.itemCodeD0002, "700"},
		{"4", Localized.Instance.DAILY_CHECK_4, JsonCommon.Item.itemCodeD0002, "1000"},
		{"5", Localized.Instance.DAILY_CHECK_5, JsonCommon.Item.itemCodeD0002, "1500"},
		{"6", Localized.Instance.DAILY_CHECK_6, JsonCommon.Item.itemCodeD0003, "10"}
	};
	
	public static readonly int ALERTVIEW_CLOSE = 0;
	public static readonly int ALERTVIEW_OK = 1;

	public static bool IS_ALERTVIEW_SHOW = false;
	
	
	public static readonly string EMAIL_ADDRESS = Localized.Instance.EMAIL_ADDRESS;
	
	
	// Invite
	public static readonly int INVITE_FALSE = 0;
	public static readonly int INVITE_TRUE = 1;
	
	/// <summary>
	/// One flag per entry of inviteRewardTerm, holding INVITE_FALSE or INVITE_TRUE; all four start
	/// false.
	/// </summary>
	public static int[] inviteComplete = new int[4];
	public static readonly int[] inviteRewardTerm = { 5, 10, 20, 30 };


	/// <summary>
	/// The bool fields below are shared process-wide state, and each keeps its value across scene
	/// loads until code assigns it.
	/// </summary>
	public static bool isPushToken = true;
	
	public static bool isGameing = false;
	public static bool isBuyCoin = false;
	public static bool isOnMainSigin = false;
	public static bool isShowSigin = false;
	public static bool isGetRewardButCloseMainSigin = false;
	public static bool isShowFristFuhuo = false;
	public static bool isNotButtoChangeChar = true;
	public static bool isOverQiandao = false;
	public static bool isFromMainToBuyRole2 = false;
	public static bool isOnBuyflowerdialog = false;
	public static bool isOnShopbuydialog = false;
	public static bool isOnUnlockbuydialog = false;
	public static bool isPlayedGame = false;
	public static bool isBuyRoleOnMain = false;
}
