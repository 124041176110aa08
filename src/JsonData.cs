/*
 * Keeps the client's copy of server data in one component that survives scene loads: game
 * settings, the signed-in user, owned items, received invites and notices. Each setXFromJSON
 * method takes a parsed SimpleJSON node, resets its section, then fills it, passing selected
 * fields through GlobalFunction.Instance.decrypted3Des and turning 13-digit timestamps into
 * seconds. The item lookups search the three lists that setItemFromJSON fills, so they return
 * empty strings until it has run. setInviteFromJSON filters against inviteLastDate, which must be
 * set beforehand for the filter to drop anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using SimpleJSON;

public class JsonData : MonoBehaviour
{

    private static JsonData _instance = null;
    /// <summary>
    /// Every access runs a scene search with FindObjectOfType and overwrites _instance, so the
    /// field never serves as a shortcut. A new GameObject named JsonData is created only when no
    /// component is found. DontDestroyOnLoad applies only to that created instance, not to one
    /// found in the scene.
    /// </summary>
    public static JsonData Instance
    {
        get
        {
            _instance = GameObject.FindObjectOfType(typeof(JsonData)) as JsonData;

            // Unity's Object bool conversion is false for both null and destroyed objects, so a
            // destroyed instance also causes a new one to be created.
            if (!_instance)
            {
                var container = new GameObject();
                container.name = "JsonData";
                _instance = container.AddComponent(typeof(JsonData)) as JsonData;
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    public bool isHttpRequest;

	public int curItemOrderForNetwork { get; set; }
	
	/// <summary>
	/// Null until setInviteFromJSON first runs; clearInvite tolerates that.
	/// </summary>
	public List<Invite> inviteList;	
    /// <summary>
    /// Null until setNoticeFromJSON first runs; clearNotice tolerates that.
    /// </summary>
    public List<NoticeList> noticeList;
	
	#region "GameInfo"
	/// <summary>
	/// These hold the raw strings from the response, so callers must parse them to numbers
	/// themselves.
	/// </summary>
	public string inviteCoolTime { get; private set; }
	public string gameCoolTime { get; private set; }
	public string gameMessageLimitPerDay { get; private set; }
	public string inviteMessageLimitPerDay { get; private set; }
	public string withDrawCoolTime { get; private set; }

	private void ClearGameInfo()
	{
		inviteCoolTime = null;
		gameCoolTime = null;
		gameMessageLimitPerDay = null;
		inviteMessageLimitPerDay = null;
		withDrawCoolTime = null;
	}

    public void init() { }

	/// <summary>
	/// Clears all five fields before reading. If root is null, the first lookup throws with every
	/// field already null rather than left over from a previous call.
	/// </summary>
	public void setGameInfoFromJSON(JSONNode root)
	{
		Debug.Log("Parse \"GameInfo in Admin\"!");
		
		ClearGameInfo();
		
		inviteCoolTime = root[JsonCommon.GameInfo.inviteCoolTime].Value.ToString();
		gameCoolTime = root[JsonCommon.GameInfo.gameCoolTime].Value.ToString();
		gameMessageLimitPerDay = root[JsonCommon.GameInfo.gameMessageLimitPerDay].Value.ToString();
		inviteMessageLimitPerDay = root[JsonCommon.GameInfo.inviteMessageLimitPerDay].Value.ToString();
		withDrawCoolTime = root[JsonCommon.GameInfo.withDrawCoolTime].Value.ToString();
		
		Debug.Log("Game Info : \n" + inviteCoolTime + ", " + gameCoolTime + ", " + gameMessageLimitPerDay + ", " + inviteMessageLimitPerDay + ", " + withDrawCoolTime);
	}
	
	#endregion

    #region "User"
    /// <summary>
    /// Only flower, coin and banana have public setters, so other code can change these balances
    /// locally. The rest change only through setUserInfoFromJSON or ClearUserInfo.
    /// </summary>
    public string kakaoNo { get; private set; }
    public string name { get; private set; }
	public string lastLogin { get; private set; }
	public string withdraw { get; private set; }
	public string regDate { get; private set; }
	public string flower { get; set; }
	public string coin { get; set; }
	public string banana { get; set; }	
	public string totalTime { get; private set; }
	public string device { get; private set; }
    public string os { get; private set; }
    public string version { get; private set; }
	public bool isDailyCheck { get; set; }
	public int tempMyRanking { get; set; }
    public LoginMode loginMode { get; set; }

	/// <summary>
	/// Resets only the string fields; isDailyCheck, tempMyRanking and loginMode keep their values.
	/// </summary>
	private void ClearUserInfo()
	{
		kakaoNo = null;
		name = null;
		lastLogin = null;
		withdraw = null;
		regDate = null;
		flower = null;
		coin = null;
		banana = null;
		totalTime = null;
		device = null;
        os = null;
        version = null;
	}
	
	/// <summary>
	/// long.Parse throws on an empty or non-numeric lastLogin or regDate. That stops the method
	/// after ClearUserInfo, with the fields after the failing one still null.
	/// </summary>
	public void setUserInfoFromJSON(JSONNode root)
	{
		Debug.Log("Parse \"UserInfo in Admin\"!");
		
		ClearUserInfo();
		
		kakaoNo = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.kakaoNo].Value.ToString());
        name = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.name].Value.ToString());
		
        long lastLoginTmp = long.Parse(root[JsonCommon.User.lastLogin].Value.ToString());
        // A 13-digit value is taken as milliseconds and cut to seconds by integer division, so
        // 1000000000999 becomes 1000000000. Values of any other length are kept as they are.
        if (lastLoginTmp.ToString().Length == 13)
        {
            lastLoginTmp /= 1000;
        }
        lastLogin = lastLoginTmp.ToString();

		withdraw = root[JsonCommon.User.withdraw].Value.ToString();
        // An empty value, null or the text "null" leaves withdraw unchanged as that string.
        // Otherwise TryParse is used, so non-numeric text yields 0 and withdraw becomes "0".
        if (withdraw == null || withdraw == string.Empty || withdraw == "null")
        {
        }
        else
        {
            long tmp = 0;
            long.TryParse(withdraw, out tmp);
            if (tmp.ToString().Length == 13)
            {
                tmp /= 1000;
            }
            withdraw = tmp.ToString();
        }

        long regDateTmp = long.Parse(root[JsonCommon.User.regDate].Value.ToString());

        if (regDateTmp.ToString().Length == 13)
        {
            regDateTmp /= 1000;
        }
        regDate = regDateTmp.ToString();

        flower = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.flower].Value.ToString());
        coin = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.coin].Value.ToString());
        banana = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.banana].Value.ToString());
        totalTime = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.totalTime].Value.ToString());
        device = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.device].Value.ToString());
        os = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.os].Value.ToString());
        version = GlobalFunction.Instance.decrypted3Des(root[JsonCommon.User.version].Value.ToString());
		
		Debug.Log(String.Format("User Info\nkakaoNo:{0} \n/ name:{1} \n/ lastLogin:{2} \n/ withdraw:{3} \n/ regDate:{4} \n/coin:{5} \n/ banana:{6} \n/ totalTime:{7} \n/ device:{8} \n/ os:{9} \n/ version:{10}", 
		                        kakaoNo, name, lastLogin, withdraw, regDate, coin, banana, totalTime, device, os, version));
	}
    #endregion

    #region "SaveData"
    public int totalPlay { get; set; }
    public int totalDis { get; set; }
    public int highScore { get; set; }
    public int highDis { get; set; }
    public string curCharacter { get; set; }
    public string mission { get; set; }

    /// <summary>
    /// Maps curCharacter to a zero-based index by parsing only its last character: "A0003" gives 3
    /// - 1 = 2, and setting 2 writes "A0003". Because only one digit is read, the round trip holds
    /// for indexes 0 to 8. Setting 9 writes "A00010", which reads back as -1. A null curCharacter
    /// throws on get.
    /// </summary>
    public int curCharacterIntValue { 
        get {
            return int.Parse(curCharacter.Substring(curCharacter.Length - 1, 1))-1;
        }
        set {
            int index = value + 1;
            curCharacter = String.Format("A000{0}", index.ToString());
        }
    }

    public string curWeapon { get; set; }

    /// <summary>
    /// Same scheme with the "C000" prefix: index 0 is "C0001", and a non-digit last character makes
    /// the getter throw.
    /// </summary>
    public int curWeaponIntValue { 
        get {
            return int.Parse(curWeapon.Substring(curWeapon.Length - 1, 1))-1;
        }
        set {
            int index = value + 1;
            curWeapon = String.Format("C000{0}", index.ToString());
        }
    }
    
    public int weeklyDis { get; set; }

    public int dailyCount { get; set; }
    public string dailyDate { get; set; }
    public string dailyCheck { get; set; }

    public string inviteReceive { get; set; }
    public string inviteLastDate { get; set; }

    #endregion

	/// <summary>
	/// Lists the same twelve codes that getItemCodeToString recognises; B0005, B0006, C0004 and the
	/// D codes are not included.
	/// </summary>
	public string[] TotalItemCode = new string[] { JsonCommon.Item.itemCodeA0001, JsonCommon.Item.itemCodeA0002,
												   JsonCommon.Item.itemCodeA0003, JsonCommon.Item.itemCodeA0004,
												   JsonCommon.Item.itemCodeA0005, JsonCommon.Item.itemCodeB0001,
												   JsonCommon.Item.itemCodeB0002, JsonCommon.Item.itemCodeB0003,
												   JsonCommon.Item.itemCodeB0004, JsonCommon.Item.itemCodeC0001,
												   JsonCommon.Item.itemCodeC0002, JsonCommon.Item.itemCodeC0003};
	
    #region "Global"

    /// <summary>
    /// Compares itemCode against each known code in turn and returns the matching string that
    /// JsonCommon.Item captured from Localized. An unrecognised code returns an empty string, and a
    /// null itemCode throws on the first Equals.
    /// </summary>
    public string getItemCodeToString(string itemCode){
        string returnVal = string.Empty;
        if(itemCode.Equals(JsonCommon.Item.itemCodeA0001)){
            returnVal = JsonCommon.Item.itemCodeA0001String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeA0002)){
            returnVal = JsonCommon.Item.itemCodeA0002String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeA0003)){
            returnVal = JsonCommon.Item.itemCodeA0003String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeA0004)){
            returnVal = JsonCommon.Item.itemCodeA0004String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeA0005)){
            returnVal = JsonCommon.Item.itemCodeA0005String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeB0001)){
            returnVal = JsonCommon.Item.itemCodeB0001String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeB0002)){
            returnVal = JsonCommon.Item.itemCodeB0002String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeB0003)){
            returnVal = JsonCommon.Item.itemCodeB0003String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeB0004)){
            returnVal = JsonCommon.Item.itemCodeB0004String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeC0001)){
            returnVal = JsonCommon.Item.itemCodeC0001String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeC0002)){
            returnVal = JsonCommon.Item.itemCodeC0002String;
        }else if(itemCode.Equals(JsonCommon.Item.itemCodeC0003)){
            returnVal = JsonCommon.Item.itemCodeC0003String;
        }

        return returnVal;
    }

    /// <summary>
    /// Builds a fresh combined list on each call, searching characters, then items, then weapons.
    /// It returns the seqNo of the first entry whose code matches, or an empty string if none
    /// matches. Because setItemFromJSON places each code by its first letter, a given code sits in
    /// only one list.
    /// </summary>
    public string getItemCodeToSeqNo(string itemCode)
    {
        string returnVal = string.Empty;
		List<Item> arr = new List<Item>();
        arr.AddRange(arrayHaveCharacter);
        arr.AddRange(arrayHaveItem);
        arr.AddRange(arrayHaveWeapon);
		for(int i = 0; i < arr.Count; i++){
			Item item = arr[i];
			if(item == null){
				continue;
			}
			if(itemCode.Equals(item.itemCode)){
				returnVal = item.seqNo;
				break;
			}
		}
        return returnVal;
    }

    /// <summary>
    /// Same search as getItemCodeToSeqNo, returning status instead. Entries with status "N" are
    /// never stored, so a found item never reports "N"; an absent one returns an empty string.
    /// </summary>
    public string getItemCodeToStatus(string itemCode)
    {
		string returnVal = string.Empty;
		List<Item> arr = new List<Item>();
		arr.AddRange(arrayHaveCharacter);
		arr.AddRange(arrayHaveItem);
		arr.AddRange(arrayHaveWeapon);
		for(int i = 0; i < arr.Count; i++){
			Item item = arr[i];
			if(item == null){
				continue;
			}
			if(itemCode.Equals(item.itemCode)){
				returnVal = item.status;
				break;
			}
		}
        return returnVal;
    }
    #endregion
    #region "Item"

    /// <summary>
    /// Filled only by setItemFromJSON: A codes go to characters, B to items, C to weapons.
    /// </summary>
    public List<Item> arrayHaveCharacter = new List<Item>();
    public List<Item> arrayHaveItem = new List<Item>();
    public List<Item> arrayHaveWeapon = new List<Item>();

	/// <summary>
	/// Empties the lists in place rather than replacing them, so references held elsewhere see the
	/// change.
	/// </summary>
	public void clearItemData()
	{
		if(arrayHaveCharacter != null){
			arrayHaveCharacter.Clear();
		}
		if(arrayHaveItem != null){
			arrayHaveItem.Clear();
		}
		if(arrayHaveWeapon != null){
			arrayHaveWeapon.Clear();
		}
	}

    /// <summary>
    /// Replaces the contents of all three lists from the array in root. If an Item constructor
    /// throws on a bad date, the lists are left holding only the entries read before it.
    /// </summary>
    public void setItemFromJSON(JSONNode root)
    {
        arrayHaveCharacter.Clear();
        arrayHaveItem.Clear();
        arrayHaveWeapon.Clear();

        Debug.Log("Parse \"item\"!");

        int length = root.Count;
        for (int i = 0; i < length; i++)
        {
            JSONNode item = root[i];
            if (item == null)
            { Debug.LogWarning("item data is null"); }
            else
            {
				// The raw code is checked first, so entries with an empty code are skipped before
				// decrypted3Des is called.
				string itemCode = item[JsonCommon.Item.itemCode].Value.ToString();
				
				if(itemCode == null || itemCode.Equals(string.Empty))
				{
					continue;
				}
				
				itemCode = GlobalFunction.Instance.decrypted3Des(item[JsonCommon.Item.itemCode].Value.ToString());
				string status = GlobalFunction.Instance.decrypted3Des(item[JsonCommon.Item.status].Value.ToString());

                // Entries whose status comes back from decrypted3Des as exactly "N" are not stored
                // at all.
                if (status.Equals("N"))
                {
                    continue;
                }

                // Only the first letter decides the list: "B0003" becomes "B" and goes to
                // arrayHaveItem. Any other letter, including D, falls to the default and is
                // discarded.
                itemCode = itemCode.Substring(0, 1);

                switch (itemCode)
                {
                    case "A":
                        // Item reads its fields from the same node, so itemCode and status pass
                        // through decrypted3Des again inside the constructor.
                        Item character = new Item(item);
                        arrayHaveCharacter.Add(character);
                        break;
                    case "B":
                        Item tmp1 = new Item(item);
                        arrayHaveItem.Add(tmp1);
                        break;
                    case "C":
                        Item weapon = new Item(item);
                        arrayHaveWeapon.Add(weapon);
                        break;
                    default:
                        break;
                }
			}
		}
	}

	/// <summary>
	/// One owned item. The JSON constructor passes itemCode, itemName and status through
	/// decrypted3Des, reads seqNo and both levels as plain text, and converts both dates to seconds
	/// by the 13-digit rule. The empty constructor leaves every property null.
	/// </summary>
	public class Item{
		public Item(){}

		public Item(JSONNode item){
			this.seqNo = item[JsonCommon.Item.seqNo].Value.ToString();
			this.itemCode = GlobalFunction.Instance.decrypted3Des(item[JsonCommon.Item.itemCode].Value.ToString());
			this.itemName = GlobalFunction.Instance.decrypted3Des(item[JsonCommon.Item.itemName].Value.ToString());
			this.level1 = item[JsonCommon.Item.level1].Value.ToString();
			this.level2 = item[JsonCommon.Item.level2].Value.ToString();

            // long.Parse throws on an empty or non-numeric date, which aborts setItemFromJSON's
            // loop.
            long tmpRegDate = long.Parse(item[JsonCommon.Item.regDate].Value.ToString());
            if (tmpRegDate.ToString().Length == 13)
            {
                tmpRegDate /= 1000;
            }
            this.regDate = tmpRegDate.ToString();

            long tmpModDate = long.Parse(item[JsonCommon.Item.modDate].Value.ToString());
            if (tmpModDate.ToString().Length == 13)
            {
                tmpModDate /= 1000;
            }
            this.modDate = tmpModDate.ToString();

			this.status = GlobalFunction.Instance.decrypted3Des(item[JsonCommon.Item.status].Value.ToString());
		} 
		
		public string seqNo { get; set; }
		public string itemCode { get; set; }
		public string itemName { get; set; }
		public string level1 { get; set; }
		public string level2 { get; set; }
		public string regDate { get; set; }
		public string modDate { get; set; }
		public string status { get; set; }
	}

    #endregion

    #region "Invite"

	/// <summary>
	/// Empties the existing list without creating one, so a list not yet built stays null.
	/// </summary>
	public void clearInvite()
	{
		if(inviteList != null){
			inviteList.Clear();
		}
	}

    /// <summary>
    /// Builds a new list on every call and keeps only invites dated after inviteLastDate.
    /// inviteDate is converted to seconds, but inviteLastDate is compared as stored with no
    /// conversion, so it must already be in seconds.
    /// </summary>
    public void setInviteFromJSON(JSONNode root)
    {
        inviteList = new List<Invite>();
        inviteList.Clear();

        Debug.Log("Parse \"invite\"! " + root.Count);

        int length = root.Count;
        for (int i = 0; i < length; i++)
        {
            JSONNode invite = root[i];
            if (invite == null)
            { Debug.LogWarning("invite data is null"); }
            else
            {
				string inviteTmpString = invite[JsonCommon.Invite.inviteDate].Value.ToString();

                long inviteTmp = 0;

                if (inviteTmpString != null && inviteTmpString.Length > 0)
                { Int64.TryParse(inviteTmpString, out inviteTmp); }

                // The 13-digit test looks at the raw string, not the parsed number, and an
                // unparseable date stays 0.
                if (inviteTmpString.Length == 13)
                {
                    inviteTmp /= 1000;
                }

				// Read through JsonData.Instance, which runs the scene search, rather than through
				// this object. A null, empty or unparseable value becomes 0, so every invite with
				// a positive date passes.
				string inviteCheckTmpString = JsonData.Instance.inviteLastDate;

                long inviteCheckTmp = 0;

                if (inviteCheckTmpString != null && inviteCheckTmpString.Length > 0)
                { Int64.TryParse(inviteCheckTmpString, out inviteCheckTmp);}
				Debug.Log("Invite Insert Check : " +inviteCheckTmp +" : "+ inviteTmp);
				
                // The comparison is strict: with inviteLastDate "1000", an inviteDate of 1000 is
                // dropped and 1001 is kept.
                if (inviteCheckTmp < inviteTmp)
                {
                    Invite tmp = new Invite(invite);
                    inviteList.Add(tmp);
                }

            }
        }
    }

    /// <summary>
    /// A received invite whose properties are set only here. Both kakaoNo fields go through
    /// decrypted3Des, while status is read as plain text, unlike Item.status. Both dates use
    /// TryParse, so missing or bad values become 0 instead of throwing.
    /// </summary>
    public class Invite
    {
        public Invite(JSONNode invite)
        {
            this.kakaoNo = GlobalFunction.Instance.decrypted3Des(invite[JsonCommon.Invite.kakaoNo].Value.ToString());
            this.targetKakaoNo = GlobalFunction.Instance.decrypted3Des(invite[JsonCommon.Invite.targetKakaoNo].Value.ToString());

            string inviteTmpString = invite[JsonCommon.Invite.inviteDate].Value.ToString();

            long inviteTmp = 0;
            if (inviteTmpString != null && inviteTmpString.Length > 0)
            { Int64.TryParse(inviteTmpString, out inviteTmp); }

            if (inviteTmpString.Length == 13)
            {
                inviteTmp /= 1000;
            }
            this.inviteDate = inviteTmp;

            string acceptTmpString = invite[JsonCommon.Invite.acceptDate].Value.ToString();

            long acceptTmp = 0;
            if (acceptTmpString != null && acceptTmpString.Length > 0)
            { Int64.TryParse(acceptTmpString, out acceptTmp); }

            if (acceptTmpString.Length == 13)
            {
                acceptTmp /= 1000;
            }	
			this.acceptDate = acceptTmp;

			this.status = invite[JsonCommon.Invite.status].Value.ToString();

        }
		public string kakaoNo { get; private set; }
        public string targetKakaoNo { get; private set; }
        public long inviteDate { get; private set; }
        public long acceptDate { get; private set; }
        public string status { get; private set; }
    }
    #endregion

    #region "Notice"


    public void clearNotice()
    {
        if (noticeList != null)
        {
            noticeList.Clear();
        }
    }

    /// <summary>
    /// Builds a new list on each call and adds every non-null entry with no filtering. The list is
    /// assigned before the loop, so a NoticeList constructor that throws on a bad date leaves
    /// noticeList holding the entries read so far.
    /// </summary>
    public void setNoticeFromJSON(JSONNode root)
    {
        noticeList = new List<NoticeList>();
        noticeList.Clear();

        Debug.Log("Parse \"notice\"!");

        int length = root.Count;
        for (int i = 0; i < length; i++)
        {
            JSONNode notice = root[i];
            if (notice == null)
            { Debug.LogWarning("notice data is null"); }
            else
            {
                NoticeList tmp = new NoticeList(notice);
                noticeList.Add(tmp);
            }
        }
    }

    /// <summary>
    /// One notice, with every field read as plain text and none passed through decrypted3Des.
    /// regDate, startDate and endDate use long.Parse, so a missing or non-numeric date throws, and
    /// 13-digit values are stored as seconds in string form.
    /// </summary>
    public class NoticeList
    {
        public NoticeList(JSONNode notice)
        {
            this.seqNo = notice[JsonCommon.Notice.seqNo].Value.ToString();
            this.title = notice[JsonCommon.Notice.title].Value.ToString();
            this.writerId = notice[JsonCommon.Notice.writerId].Value.ToString();
            this.writerName = notice[JsonCommon.Notice.writerName].Value.ToString();
            this.contents = notice[JsonCommon.Notice.contents].Value.ToString();

            long regDateTmp = long.Parse(notice[JsonCommon.Notice.regDate].Value.ToString());
            if (regDateTmp.ToString().Length == 13)
            {
                regDateTmp /= 1000;
            }
            this.regDate = regDateTmp.ToString();

            long startDateTmp = long.Parse(notice[JsonCommon.Notice.startDate].Value.ToString());
            if (startDateTmp.ToString().Length == 13)
            {
                startDateTmp /= 1000;
            }
            this.startDate = startDateTmp.ToString();

            long endDateTmp = long.Parse(notice[JsonCommon.Notice.endDate].Value.ToString());
            if (endDateTmp.ToString().Length == 13)
            {
                endDateTmp /= 1000;
            }
            this.endDate = endDateTmp.ToString();
            this.status = notice[JsonCommon.Notice.status].Value.ToString();
            this.file = notice[JsonCommon.Notice.file].Value.ToString();
            this.fileName = notice[JsonCommon.Notice.fileName].Value.ToString();
            this.link = notice[JsonCommon.Notice.link].Value.ToString();
        }

        public string seqNo { get; private set; }
        public string title { get; private set; }
        public string writerId { get; private set; }
        public string writerName { get; private set; }
        public string contents { get; private set; }
        public string regDate { get; private set; }
        public string startDate { get; private set; }
        public string endDate { get; private set; }
        public string status { get; private set; }
        public string file { get; private set; }
        public string fileName { get; private set; }
        public string link { get; private set; }
    }

    #endregion
}
