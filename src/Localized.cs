/// <summary>
/// Holds the game's display strings as public fields and serves one shared object through Instance.
/// The first read of Instance picks a subclass by currentNation, builds it and runs its virtual
/// init once. Later reads return that same object, so currentNation matters only until that first
/// read. The base init does nothing, so every field stays null unless an override of init, or other
/// code, assigns it.
/// </summary>
public class Localized
{
	/// <summary>
	/// Read only at the first Instance access: China selects LocalizedChina, and every other value
	/// selects LocalizedKorea. Changing it afterwards leaves the already built instance as it is.
	/// </summary>
	public static Local currentNation = Local.China;

	/// <summary>
	/// Null until the first Instance read and never reset in this class, so one object serves the
	/// whole run.
	/// </summary>
	private static Localized _instance = null;
	public static Localized Instance
	{
		get
		{
			// The null check makes construction and init happen once. For example, with
			// currentNation still at its default China, the first read builds a LocalizedChina and
			// every later read skips this block.
			if (_instance == null) {
				if (currentNation == Local.China)
					_instance = new LocalizedChina ();
				else
					_instance = new LocalizedKorea ();
				// init runs after the constructor and before the object is returned, so callers
				// see whatever it sets. Virtual dispatch reaches the chosen subclass's override.
				_instance.init ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Public, so code can also construct a Localized directly; such an object bypasses Instance,
	/// and init runs on it only if called.
	/// </summary>
	public Localized ()
	{
	}

	/// <summary>
	/// Empty here. It is the hook that Instance calls once on the chosen subclass.
	/// </summary>
	public virtual void init ()
	{
	}

	/// <summary>
	/// These are plain public fields rather than properties, so any code can overwrite a string,
	/// and the change shows on every later read through the shared instance.
	/// </summary>
	public string MSG_SEND_FLOWER;
	public string MSG_GAME_SEND_FLOWER;
	public string MSG_SEND_INVITE;
	public string MSG_SEND_PASSING1;
	public string MSG_SEND_PASSING2;

	public string MISSION_TITLE_0;
	public string MISSION_TITLE_1;
	public string MISSION_TITLE_2;
	public string MISSION_TITLE_3;
	public string MISSION_TITLE_4;
	public string MISSION_TITLE_5;
	public string MISSION_CONTENT_0;
	public string MISSION_CONTENT_1;
	public string MISSION_CONTENT_2;
	public string MISSION_CONTENT_3;
	public string MISSION_CONTENT_4;
	public string MISSION_CONTENT_5;

	/// <summary>
	/// Seven numbered fields, 0 through 6, follow the unnumbered one. They are separate fields, not
	/// an array, so reaching one by its number needs explicit code for each index.
	/// </summary>
	public string DAILY_CHECK;
	public string DAILY_CHECK_0;
	public string DAILY_CHECK_1;
	public string DAILY_CHECK_2;
	public string DAILY_CHECK_3;
	public string DAILY_CHECK_4;
	public string DAILY_CHECK_5;
	public string DAILY_CHECK_6;

	//意見を送る
	public string EMAIL_ADDRESS;

	//character name
	public string itemCodeA0001String;
	public string itemCodeA0002String;
	public string itemCodeA0003String;
	public string itemCodeA0004String;
	public string itemCodeA0005String;

	//item name
	public string itemCodeB0001String;
	public string itemCodeB0002String;
	public string itemCodeB0003String;
	public string itemCodeB0004String;
	public string itemCodeB0005String;
	public string itemCodeB0006String;

	//weapon name
	public string itemCodeC0001String;
	public string itemCodeC0002String;
	public string itemCodeC0003String;
	public string itemCodeC0004String;

	//coupon name
	public string itemCodeD0001String;
	public string itemCodeD0002String;
	public string itemCodeD0003String;

	//ui message
	public string COIN_CHARGE;
	public string LOGOUT;
	public string LOGOUT_RESTART;
	public string UNREGISTER;
	public string UNREGISTER_RESTART;
	public string WITHDRAW_CANCEL;
	public string WITHDRAW_REQUEST;
	public string NEED_FLOWER;
	public string NEED_BANANA;
	public string NEED_COIN;

	public string BUY_FLOWER_1;
	public string BUY_FLOWER_2;
	public string BUY_FLOWER_3;

	public string BUY_BANANA_1;
	public string BUY_BANANA_2;
	public string BUY_BANANA_3;

	public string BUY_COIN_1;
	public string BUY_COIN_2;

	public string AGREE_TERMS;
	public string GUEST_CONFIRM;
	public string GUEST_DONTUSE;
	public string MISSION_TAKE_COMPLETE;
	public string INVITE_TAKE_COMPLETE;

	public string HEART_BLOCK;
	public string SEND_HEART_ERROR_16;
	public string SEND_HEART_ERROR_17;
	public string SEND_HEART_ERROR_30;
	public string SEND_HEART_ERROR_31;
	public string SEND_HEART_ERROR_32;
	public string SEND_HEART_ERROR_CODE_NOT_FOUND;
	public string MESSAGE_BLOCK_USER;

	public string SEND_INVITE_YET;

	public string HTTP_ERROR;
	public string PURCHASE_ERROR;
	public string HTTPREQUEST_WAIT;
	public string SEND_FLOWER_CONFIRM;
	public string SEND_INVITE_CONFIRM;
	public string SEND_PASSMSG_CONFIRM;
	public string SEND_FLOWER_COMPLETE;
	public string SEND_INVITE_COMPLETE;
	public string SEND_PASSMSG_COMPLETE;
	public string KAKAO_WITHDRAW;
	public string NOT_SUPPORTED_DEVICE;
	public string NOT_SUPPORTED_CHINA;

	//ui etc
	public string ESCAPE;
	//지난사람 (명)
	public string PEOPLE_COUNT;

	//진행중  (Tween)
	public string ING;
	//완료  (Tween)
	public string COMPLETE;

	public string PASS_TEXT;

	//일
	public string DAY;

	//하트보내기
	public string TIME_REST;

	//미션
	public string MISSION_UI_TITLE;
	public string MISSION_UI_MESSAGE;
	public string MISSION_UI_MISSION_TITLE;

	//签到UI
	public string SINGININFO;
	public string CANSIGIN;
	public string CANNOTSIGIN;
	public string SIGINREWARD;
	public string SIGINREWARDITEM_1;
	public string SIGINREWARDITEM_2;
	public string SIGINREWARDITEM_3;

	public string dialog_duihuamageshicuowu;
	public string dialog_duihuamabucunzai;
	public string dialog_duihuamaguoqi;
	public string dialog_weizhicuowu;
	public string dialog_duihuansuccess;

	public string mission_title_1_1;
	public string mission_title_1_2;
	public string mission_title_1_3;
	public string mission_title_1_4;
	public string mission_title_1_5;

	/// <summary>
	/// An array field declared beside the mission_title_1_N strings. Nothing in this class fills
	/// it, so it stays null until init or other code assigns it.
	/// </summary>
	public string[] mission_title_1;

	public string mission_title_2_1;
	public string mission_title_2_2;
	public string mission_title_2_3;
	public string mission_title_2_4;
	public string mission_title_2_5;

	public string[] mission_title_2;

	public string mission_title_3_1;
	public string mission_title_3_2;
	public string mission_title_3_3;
	public string mission_title_3_4;
	public string mission_title_3_5;

	public string[] mission_title_3;

	public string mission_title_4_1;
	public string mission_title_4_2;
	public string mission_title_4_3;
	public string mission_title_4_4;
	public string mission_title_4_5;

	public string[] mission_title_4;

	public string mission_title_5_1;
	public string mission_title_5_2;

	public string[] mission_title_5;

	public string mission_title_6_1;
	public string mission_title_6_2;
	public string mission_title_6_3;

	public string[] mission_title_6;

	public string mission_title_7_1;
	public string mission_title_7_2;
	public string mission_title_7_3;

	public string[] mission_title_7;

	public string mission_contents_1_1;
	public string mission_contents_1_2;
	public string mission_contents_1_3;
	public string mission_contents_1_4;
	public string mission_contents_1_5;

	public string[] mission_contents_1;

	public string mission_contents_2_1;
	public string mission_contents_2_2;
	public string mission_contents_2_3;
	public string mission_contents_2_4;
	public string mission_contents_2_5;

	public string[] mission_contents_2;

	public string mission_contents_3_1;
	public string mission_contents_3_2;
	public string mission_contents_3_3;
	public string mission_contents_3_4;
	public string mission_contents_3_5;

	public string[] mission_contents_3;

	public string mission_contents_4_1;
	public string mission_contents_4_2;
	public string mission_contents_4_3;
	public string mission_contents_4_4;
	public string mission_contents_4_5;

	public string[] mission_contents_4;

	public string mission_contents_5_1;
	public string mission_contents_5_2;

	public string[] mission_contents_5;

	public string mission_contents_6_1;
	public string mission_contents_6_2;
	public string mission_contents_6_3;

	public string[] mission_contents_6;

	public string mission_contents_7_1;
	public string mission_contents_7_2;
	public string mission_contents_7_3;

	/// <summary>
	/// The contents arrays follow the same pattern as the title arrays: each is declared next to
	/// its numbered strings and left unset in this class.
	/// </summary>
	public string[] mission_contents_7;

	public string MAXLEVEL;
}
