/*
 * Holds the string constants the networking code shares: endpoint URLs built from one server base
 * address, and nested classes whose fields are the JSON key names and item codes that JsonData
 * uses to read server responses. Every value is static readonly, so each one is fixed the first
 * time its class is touched. The nested classes group keys by the kind of record they describe,
 * and the same key text, such as kakaoNo or secKey, recurs in several of them. JsonCommon.Item
 * also pulls display strings from Localized.Instance while it initializes.
 */
using UnityEngine;

public class JsonCommon
{
    /// <summary>
    /// Read once, when the class first initializes; if the SERVER_URL environment variable is
    /// absent, the built-in default is used. Static initializers run in textual order, so this
    /// field must stay above the URL fields that concatenate it. If it moved below them, they would
    /// be built from null and hold only their path.
    /// </summary>
    public static readonly string SERVER_URL = System.Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://203.0.113.10:8080";
    public static readonly string SECRET_KEY = "YOUR_SECRET_KEY";
    public static readonly string TRIPLE_DES_SECRET_KEY = "YOUR_TRIPLE_DES_KEY_HERE";
	/// <summary>
	/// Every endpoint is the base address plus a fixed path, computed once, so changing the
	/// environment variable after first use has no effect on these values.
	/// </summary>
	public static readonly string URL_GameInfo = SERVER_URL + "/banana/common/gameInfo";
    public static readonly string URL_UserInsert = SERVER_URL + "/banana/user/insert";
    public static readonly string URL_UserUpdatePlayTime = SERVER_URL + "/banana/user/updatePlayTime";
    public static readonly string URL_UpdateUser = SERVER_URL + "/banana/user/initProfile";
    public static readonly string URL_Withdraw = SERVER_URL + "/banana/user/withdraw";
    public static readonly string URL_UserMoneyUpdate = SERVER_URL + "/banana/user/updateMoney";
    public static readonly string URL_UserSelect = SERVER_URL + "/banana/user/select";
    public static readonly string URL_ItemInsert = SERVER_URL + "/banana/item/insert";
    public static readonly string URL_ItemUpdate = SERVER_URL + "/banana/item/update";
    public static readonly string URL_ItemSelect = SERVER_URL + "/banana/item/select";
    public static readonly string URL_LogInsert = SERVER_URL + "/banana/log/insert";
    public static readonly string URL_InviteInsert = SERVER_URL + "/banana/invite/insert";
	public static readonly string URL_InviteSelect = SERVER_URL + "/banana/invite/select";
	public static readonly string URL_InviteUpdate = SERVER_URL + "/banana/invite/update";
	public static readonly string URL_PurchaseInsert = SERVER_URL + "/banana/purchase/insert";
    public static readonly string URL_CurrentNoticeList = SERVER_URL + "/banana/board/noticeList";

    /// <summary>
    /// Key name for an action parameter, kept apart from the record-specific key sets below.
    /// </summary>
    public class Params
    {
        public static readonly string action = "action";

    }

	/// <summary>
	/// Key names for the server's game settings; JsonData.setGameInfoFromJSON looks up each one and
	/// stores the raw string it finds.
	/// </summary>
	public class GameInfo
	{
		public static readonly string inviteCoolTime = "inviteCoolTime";
		/// <summary>
		/// Lookups match the key text exactly, so the response must spell this one with a lowercase
		/// 't' in 'Cooltime', unlike the field name.
		/// </summary>
		public static readonly string gameCoolTime = "gameCooltime";
		public static readonly string gameMessageLimitPerDay = "gameMessageLimitPerDay";
		public static readonly string inviteMessageLimitPerDay = "inviteMessageLimitPerDay";
		public static readonly string withDrawCoolTime = "withDrawCoolTime";
	}

    /// <summary>
    /// Key names for an owned-item record, plus the known item codes. JsonData routes a code by its
    /// first letter: A to characters, B to items, C to weapons. Codes starting with any other
    /// letter, including D, match none of those branches and are not kept.
    /// </summary>
    public class Item
    {
        public static readonly string kakaoNo = "kakaoNo";
        public static readonly string seqNo = "seqNo";
        public static readonly string itemCode = "itemCode";
        public static readonly string itemName = "itemName";
        public static readonly string level1 = "level1";
        public static readonly string level2 = "level2";
        public static readonly string status = "status";
        public static readonly string regDate = "regDate";
        public static readonly string modDate = "modDate";

        public static readonly string secKey = "secKey";

        public static readonly string count = "count";

        /// <summary>
        /// Character codes. JsonData.curCharacterIntValue builds these as "A000" plus index+1, so
        /// A0001 is index 0 and A0005 is index 4.
        /// </summary>
        public static readonly string itemCodeA0001 = "A0001";
        public static readonly string itemCodeA0002 = "A0002";
        public static readonly string itemCodeA0003 = "A0003";
        public static readonly string itemCodeA0004 = "A0004";
        public static readonly string itemCodeA0005 = "A0005";

        /// <summary>
        /// B codes go to JsonData.arrayHaveItem. B0005 and B0006 are absent from
        /// JsonData.TotalItemCode and from getItemCodeToString, which returns an empty string for
        /// them.
        /// </summary>
        public static readonly string itemCodeB0001 = "B0001";
        public static readonly string itemCodeB0002 = "B0002";
        public static readonly string itemCodeB0003 = "B0003";
        public static readonly string itemCodeB0004 = "B0004";
        public static readonly string itemCodeB0005 = "B0005";
        public static readonly string itemCodeB0006 = "B0006";

        /// <summary>
        /// Weapon codes, built by JsonData.curWeaponIntValue as "C000" plus index+1; C0004 has no
        /// branch in getItemCodeToString.
        /// </summary>
        public static readonly string itemCodeC0001 = "C0001";
        public static readonly string itemCodeC0002 = "C0002";
        public static readonly string itemCodeC0003 = "C0003";
        public static readonly string itemCodeC0004 = "C0004";

        /// <summary>
        /// setItemFromJSON's switch has no D case, so items with these codes are dropped when
        /// parsed.
        /// </summary>
        public static readonly string itemCodeD0001 = "D0001";
        public static readonly string itemCodeD0002 = "D0002";
        public static readonly string itemCodeD0003 = "D0003";

        /// <summary>
        /// These read Localized.Instance while JsonCommon.Item initializes, which happens on first
        /// use of any of its fields, including the key names JsonData uses for parsing. The strings
        /// are captured at that moment. Localized must therefore be usable before the first item is
        /// parsed, and later changes to its fields are not reflected here.
        /// </summary>
        public static readonly string itemCodeA0001String = Localized.Instance.itemCodeA0001String;
        public static readonly string itemCodeA0002String = Localized.Instance.itemCodeA0002String;
        public static readonly string itemCodeA0003String = Localized.Instance.itemCodeA0003String;
        public static readonly string itemCodeA0004String = Localized.Instance.itemCodeA0004String;
        public static readonly string itemCodeA0005String = Localized.Instance.itemCodeA0005String;

        public static readonly string itemCodeB0001String = Localized.Instance.itemCodeB0001String;
        public static readonly string itemCodeB0002String = Localized.Instance.itemCodeB0002String;
        public static readonly string itemCodeB0003String = Localized.Instance.itemCodeB0003String;
        public static readonly string itemCodeB0004String = Localized.Instance.itemCodeB0004String;
        public static readonly string itemCodeB0005String = Localized.Instance.itemCodeB0005String;
        public static readonly string itemCodeB0006String = Localized.Instance.itemCodeB0006String;

        public static readonly string itemCodeC0001String = Localized.Instance.itemCodeC0001String;
        public static readonly string itemCodeC0002String = Localized.Instance.itemCodeC0002String;
        public static readonly string itemCodeC0003String = Localized.Instance.itemCodeC0003String;
        public static readonly string itemCodeC0004String = Localized.Instance.itemCodeC0004String;

        public static readonly string itemCodeD0001String = Localized.Instance.itemCodeD0001String;
        public static readonly string itemCodeD0002String = Localized.Instance.itemCodeD0002String;
        public static readonly string itemCodeD0003String = Localized.Instance.itemCodeD0003String;
    }

    /// <summary>
    /// Key names for saved progress values that match the SaveData properties on JsonData, such as
    /// totalPlay, highScore and curWeapon; JsonData's parsing methods do not read them.
    /// </summary>
    public class SaveData
    {
        public static readonly string totalPlay = "totalPlay";
        public static readonly string totalDis = "totalDis";
        public static readonly string highScore = "highScore";
        public static readonly string highDis = "highDis";
        public static readonly string curWeapon = "curWeapon";
        public static readonly string curCharacter = "curCharacter";
        public static readonly string mission = "mission";

        public static readonly string weeklyDis = "weeklyDis";    

        public static readonly string dailyCount = "dailyCount";
        public static readonly string dailyDate = "dailyDate";
        public static readonly string dailyCheck = "dailyCheck";

        public static readonly string inviteReceive = "inviteReceive";
        public static readonly string inviteLastDate = "inviteLastDate";

        public static readonly string itemData = "itemData";
    }

	/// <summary>
	/// Key names for the user record. setUserInfoFromJSON reads kakaoNo, name, lastLogin, withdraw,
	/// regDate, flower, coin, banana, totalTime, device, os and version. Of those, lastLogin,
	/// withdraw and regDate are taken as plain numbers, and the rest are passed through
	/// decrypted3Des.
	/// </summary>
	public class User
	{
		public static readonly string kakaoNo = "kakaoNo";
		public static readonly string name = "name";
		public static readonly string device = "device";
		public static readonly string os = "os";
        public static readonly string version = "version";

		public static readonly string secKey = "secKey";

		public static readonly string playTime = "playTime";
		public static readonly string type = "type";
		public static readonly string score = "score";
		public static readonly string bestsSore = "bestsSore";
		public static readonly string lastLogin = "lastLogin";
		public static readonly string withdraw = "withdraw";
		public static readonly string regDate = "regDate";
		public static readonly string flower = "flower";
		public static readonly string coin = "coin";
		public static readonly string banana = "banana";
		public static readonly string totalTime = "totalTime";
        public static readonly string cancel = "cancel";
	}

    /// <summary>
    /// Key names for invite records; JsonData.Invite reads kakaoNo, targetKakaoNo, inviteDate,
    /// acceptDate and status from each entry.
    /// </summary>
    public class Invite
    {
        public static readonly string kakaoNo = "kakaoNo";
        public static readonly string targetKakaoNo = "targetKakaoNo";
        public static readonly string status = "status";
        public static readonly string status1 = "status1";
        public static readonly string itemCode = "itemCode";

        public static readonly string secKey = "secKey";

        public static readonly string pageNo = "pageNo";
        public static readonly string pageSize = "pageSize";

        public static readonly string seqNo = "seqNo";
        public static readonly string inviteDate = "inviteDate";
        public static readonly string acceptDate = "acceptDate";

        /// <summary>
        /// Same key text as GameInfo.inviteCoolTime.
        /// </summary>
        public static readonly string inviteCoolTime = "inviteCoolTime";
    }

    /// <summary>
    /// Key names for a notice entry; JsonData.NoticeList reads all twelve of them, parsing regDate,
    /// startDate and endDate as numbers.
    /// </summary>
    public class Notice
    {
        public static readonly string seqNo = "seqNo";
        public static readonly string title = "title";
        public static readonly string writerId = "writerId";
        public static readonly string writerName = "writerName";
        public static readonly string contents = "contents";
        public static readonly string regDate = "regDate";
        public static readonly string startDate = "startDate";
        public static readonly string endDate = "endDate";
        public static readonly string status = "status";
        public static readonly string file = "file";
        public static readonly string fileName = "fileName";
        public static readonly string link = "link";
    }

    /// <summary>
    /// Key names for a purchase record; buy_no is the only key here written with an underscore, and
    /// lookups use the text exactly as written.
    /// </summary>
    public class Purchase
    {
        public static readonly string kakaoNo = "kakaoNo";
        public static readonly string coin = "coin";
        public static readonly string type = "type";
        public static readonly string platform = "platform";
        public static readonly string price = "price";
        public static readonly string currency = "currency";
        public static readonly string os = "os";
        public static readonly string buy_no = "buy_no";
    }

    /// <summary>
    /// Key names for a log record; kakaoNo is the same key text the User, Item, Invite and Purchase
    /// sets use.
    /// </summary>
    public class Log
    {
        public static readonly string kakaoNo = "kakaoNo";
        public static readonly string type = "type";
        public static readonly string comment = "comment";
    }
}
