/// <summary>
/// Supplies the Chinese text for every string field of Localized. All values are set by assignment
/// inside init, and the constructor does nothing, so the fields hold this text only after init has
/// run. The individual mission strings are assigned first and then gathered into the per-group
/// arrays, which AlertView and other screens read through Localized.Instance.
/// </summary>
public class LocalizedChina : Localized
{
	public LocalizedChina ()
	{
	}

	public override void init ()
	{
		// A \n inside these strings breaks the text into a new line on the label.
		MSG_SEND_FLOWER = "闻到花香就会充满力量的咚咚！\n送给你（鲜花）~";
		MSG_GAME_SEND_FLOWER = "你的鲜花到了呦~";
		MSG_SEND_INVITE = "要不要和可爱的咚咚\n还有他的小伙伴们\n来场香蕉争夺战啊?";
		MSG_SEND_PASSING1 = "超越!! ";
		MSG_SEND_PASSING2 = "分\n要重新超越的话，要重跑一次哦~";
		
		MISSION_TITLE_0 = "向着月亮狂奔吧~";
		MISSION_TITLE_1 = "狂奔吧，骚年~";
		MISSION_TITLE_2 = "奔跑王";
		MISSION_TITLE_3 = "怪力";
		MISSION_TITLE_4 = "得分王";
		MISSION_TITLE_5 = "金刚";
		MISSION_CONTENT_0 = "累计奔跑34万M";
		MISSION_CONTENT_1 = "跑到500M";
		MISSION_CONTENT_2 = "跑到1000M";
		MISSION_CONTENT_3 = "体力升级到3阶段";
		MISSION_CONTENT_4 = "分数/香蕉奖励升级到3阶段";
		MISSION_CONTENT_5 = "[武器] 请装置椰子";
		
		// DAILY_CHECK_n labels day n+1, so index 0 is the first day and index 6 is the seventh.
		DAILY_CHECK = "日期:";
		DAILY_CHECK_0 = "第1天:";
		DAILY_CHECK_1 = "第2天:";
		DAILY_CHECK_2 = "第3天:";
		DAILY_CHECK_3 = "第4天:";
		DAILY_CHECK_4 = "第5天:";
		DAILY_CHECK_5 = "第6天:";
		DAILY_CHECK_6 = "第7天:";
		
		//意見を送る
		EMAIL_ADDRESS = "feedback@game-cn.example";
		
		//character name
		itemCodeA0001String="咚咚";
		itemCodeA0002String="Wood";
		itemCodeA0003String="Toy";
		itemCodeA0004String="Doctor Pink";
		itemCodeA0005String="Ping";		
		
		//item name
		itemCodeB0001String="无敌盾牌";
		itemCodeB0002String="极速冲刺";
		itemCodeB0003String="补充体力";
		itemCodeB0004String="香蕉宝囊";
		// B0005, B0006 and C0004 are empty strings, so any label bound to these codes shows
		// nothing.
		itemCodeB0005String="";
		itemCodeB0006String="";		
			
		//weapon name
		itemCodeC0001String="香蕉";
		itemCodeC0002String="椰子";
		itemCodeC0003String="石头";
		itemCodeC0004String="";
		
		//coupon name
		itemCodeD0001String="鲜花";
		itemCodeD0002String="香蕉";
		itemCodeD0003String="金币";
		
		//ui message
		COIN_CHARGE = "[7cebff]需要充值[-]金币吗?\n转到购买窗口.";
		LOGOUT = "[7cebff]确定要[-] 退出吗?";
		LOGOUT_RESTART = "[7cebff]完成退出.[-]\n重新开始.";
		UNREGISTER = "如果退出,\n金币, 香蕉, 升级等\n信息会被删除,\n24小时内不能重复注册.\n[7cebff]确定要退出吗?[-]";
		UNREGISTER_RESTART = "[7cebff]完成退出请求.[-]\n24小时内再次登陆则取消退出,\n此后之前储存的\n数据将消失.";
		WITHDRAW_CANCEL = "申请退出\n还没有超过24小时.\n[7cebff]之前数据[-]恢复后,\n游戏重新开始.";
		WITHDRAW_REQUEST = "[7cebff]退出的使用者.[-]\n游戏重新开始.";
		NEED_FLOWER = "[7cebff]鲜花不够了呦.[-]\n要转到充值界面吗?";
		NEED_BANANA = "[7cebff]香蕉不够了呦.[-]\n要转到充值界面吗?";
		NEED_COIN = "[7cebff]金币不够了呦.[-]\n要转到充值界面吗?";
		
		BUY_FLOWER_1 = "金币";
		BUY_FLOWER_2 = "朵\n鲜花";
		// {0} receives the absolute coin cost and {1} the flower count, in the order AlertView
		// passes (_coin, flower).
		BUY_FLOWER_3 = "要花费{0}金币购买{1}朵鲜花吗？";
		
		BUY_BANANA_1 = "金币";
		BUY_BANANA_2 = "个\n香蕉";
		// AlertView fills {0} with cash and {1} with banana.
		BUY_BANANA_3 = "要花费{0}元购买{1}根香蕉吗？";
		
		BUY_COIN_1 = "元\n金币";
		// AlertView fills {0} with cash and {1} with the absolute coin amount.
		BUY_COIN_2 = "要花费{0}元购买{1}个金币吗？";

		AGREE_TERMS = "请同意所有条款";
		GUEST_CONFIRM = "Guest Log-in 时\n游戏的数据不能储存,\n进行游戏时会有一定限制.";
		GUEST_DONTUSE = "Guest登录时\n不能使用该菜单.\n请登录kakaotalk";
		MISSION_TAKE_COMPLETE = "任务完成!\n获得奖励.";
		INVITE_TAKE_COMPLETE = "邀请目标产生!\n获得奖励.";
		
		HEART_BLOCK = "选择OFF时\n[7cebff]小伙伴们不恩能接收\n鲜花和短信.[-]\n还要继续吗?";
		SEND_HEART_ERROR_16 = "拦截的收信人.";
		SEND_HEART_ERROR_17 = "拦截的收信人.";
		SEND_HEART_ERROR_30 = "超出了游戏的限额.";
		SEND_HEART_ERROR_31 = "这是已经发送了鲜花的小伙伴.\n发送鲜花限制周期是3个小时.";
		SEND_HEART_ERROR_32 = "超过了每天发送信息限制.\n请明天在发送.";
		SEND_HEART_ERROR_CODE_NOT_FOUND = "发送中出现了问题.";
		// Empty, so the Message_Block_User style shows an empty label.
		MESSAGE_BLOCK_USER = "";
		
		
		SEND_INVITE_YET = "这是已经邀请的朋友.\n邀请朋友的周期是31天.";
		
		HTTP_ERROR = "你的信号不太好呦.\n游戏重新开始";
		PURCHASE_ERROR = "购买过程中出现错误.\n请询问客服.";
		HTTPREQUEST_WAIT = "正在连接服务器.\n请稍等";
		// The three confirm texts are empty, so on these styles AlertView displays only
		// toPlayerName followed by a space.
		SEND_FLOWER_CONFIRM = "";
		SEND_INVITE_CONFIRM = "";
		SEND_PASSMSG_CONFIRM = "";
		SEND_FLOWER_COMPLETE = "向   发送了鲜花!";
		SEND_INVITE_COMPLETE = "向   发送了邀请短信!";
		// Send_Passmsg_Complete falls to AlertView's default case, so this text is shown without a
		// player name in front of it.
		SEND_PASSMSG_COMPLETE = "发送了炫耀短信!";
		// Empty, and Kakao_Withdraw also hides the close button, so that alert shows a blank label
		// with only the OK button.
		KAKAO_WITHDRAW = "";
		NOT_SUPPORTED_DEVICE = "";
		NOT_SUPPORTED_CHINA = "It is a function that is not supported by the China version";
		
		
		//ui etc
		ESCAPE = "你确定要结束奔跑吧咚咚吗?";
		//지난사람 (명)
		PEOPLE_COUNT = "名";
		
		//진행중  (Tween)
		ING = "进行中";
		//완료  (Tween)
		COMPLETE = "完成";
		
		PASS_TEXT = " 超越了\n~";
		
		//일
		DAY = "天";
		
		//하트보내기
		TIME_REST = "剩余  小时";
		
		//미션
		MISSION_UI_TITLE = "任务";
		MISSION_UI_MESSAGE = "任务奖励可以在收件箱中确认!\u200B";
		MISSION_UI_MISSION_TITLE = "挑战科目";
		
		
		//签到UI
		SINGININFO = "累计签到{0}天";
		CANSIGIN = "签到";
		CANNOTSIGIN = "今日已签到";
		SIGINREWARD = "签到奖励：{0} X {1}";
		SIGINREWARDITEM_1 = "鲜花";
		SIGINREWARDITEM_2 = "金币";
		SIGINREWARDITEM_3 = "香蕉";
		
		// The dialog_ strings are messages for redeeming a code and are not referenced by
		// AlertView.
		dialog_duihuamageshicuowu = "兑换码格式不正确";
		dialog_duihuamabucunzai = "兑换码不存在";
		dialog_duihuamaguoqi = "兑换码已兑换或已过期";
		dialog_weizhicuowu = "网络错误，请检查网络！";
		dialog_duihuansuccess = "已成功兑换,获得";
		
		mission_title_1_1 = "马拉松运动员";
		mission_title_1_2 = "超低碳生活";
		mission_title_1_3 = "长跑健将";
		mission_title_1_4 = "你吃了炫迈?";
		mission_title_1_5 = "绕地球一圈";
		
		// The array stores the string references as they are at this moment, so the individual
		// fields must be assigned first, and reassigning one later does not change the array.
		mission_title_1 = new string[]{
			mission_title_1_1,
			mission_title_1_2,
			mission_title_1_3,
			mission_title_1_4,
			mission_title_1_5
		};
		
		
		mission_title_2_1 = "短跑小能手";
		mission_title_2_2 = "奔跑吧！少年！";
		mission_title_2_3 = "比兔子跑的都快";
		mission_title_2_4 = "反应很灵敏呢";
		mission_title_2_5 = "真有你的";
		
		mission_title_2 = new string[]{
			mission_title_2_1,
			mission_title_2_2,
			mission_title_2_3,
			mission_title_2_4,
			mission_title_2_5
		};
		
		mission_title_3_1 = "不！我一点都不累！";
		mission_title_3_2 = "我还能跑更远";
		mission_title_3_3 = "谁都拦不住我";
		mission_title_3_4 = "不要停！不要停！";
		mission_title_3_5 = "是男人就坚持下去！";
		
		mission_title_3 = new string[]{
			mission_title_3_1,
			mission_title_3_2,
			mission_title_3_3,
			mission_title_3_4,
			mission_title_3_5
		};
		
		mission_title_4_1 = "一个香蕉可不够我吃";
		mission_title_4_2 = "我还没吃够呢";
		mission_title_4_3 = "可以养猴子了";
		mission_title_4_4 = "我到了香蕉园？";
		mission_title_4_5 = "这辈子都吃不完了";
		
		mission_title_4 = new string[]{
			mission_title_4_1,
			mission_title_4_2,
			mission_title_4_3,
			mission_title_4_4,
			mission_title_4_5
		};
		
		mission_title_5_1 = "大香蕉！";
		mission_title_5_2 = "一把大香蕉！";
		
		// This group has two entries, and groups 6 and 7 have three, so code that indexes these
		// arrays must respect each group's length.
		mission_title_5 = new string[]{
			mission_title_5_1,
			mission_title_5_2
		};
		
		mission_title_6_1 = "椰子也能当武器";
		mission_title_6_2 = "椰子砸你疼不疼？";
		mission_title_6_3 = "我请你吃大椰子！";
		
		mission_title_6 = new string[]{
			mission_title_6_1,
			mission_title_6_2,
			mission_title_6_3
		};
		
		mission_title_7_1 = "还是石头最好用";
		mission_title_7_2 = "听说你的脑袋很硬？";
		mission_title_7_3 = "终极杀器！";
		
		mission_title_7 = new string[]{
			mission_title_7_1,
			mission_title_7_2,
			mission_title_7_3
		};
		
		mission_contents_1_1 = "累计奔跑42KM";
		mission_contents_1_2 = "累计奔跑100KM";
		mission_contents_1_3 = "累计奔跑200KM";
		mission_contents_1_4 = "累计奔跑500KM";
		mission_contents_1_5 = "累计奔跑40000KM";
		
		// Each mission_contents_N array has as many entries as mission_title_N (5, 5, 5, 5, 2, 3,
		// 3), so the same index picks a title and its content from the same group.
		mission_contents_1 = new string[]{
			mission_contents_1_1,
			mission_contents_1_2,
			mission_contents_1_3,
			mission_contents_1_4,
			mission_contents_1_5
		};
		
		mission_contents_2_1 = "跑到500米";
		mission_contents_2_2 = "跑到1000米";
		mission_contents_2_3 = "跑到1500米";
		mission_contents_2_4 = "跑到2000米";
		mission_contents_2_5 = "跑到3000米";
		
		mission_contents_2 = new string[]{
			mission_contents_2_1,
			mission_contents_2_2,
			mission_contents_2_3,
			mission_contents_2_4,
			mission_contents_2_5
		};
		
		mission_contents_3_1 = "体力升级到5";
		mission_contents_3_2 = "体力升级到10";
		mission_contents_3_3 = "体力升级到15";
		mission_contents_3_4 = "体力升级到20";
		mission_contents_3_5 = "体力升级到30";
		
		mission_contents_3 = new string[]{
			mission_contents_3_1,
			mission_contents_3_2,
			mission_contents_3_3,
			mission_contents_3_4,
			mission_contents_3_5
		};
		
		mission_contents_4_1 = "分数升级到5";
		mission_contents_4_2 = "分数升级到10";
		mission_contents_4_3 = "分数升级到15";
		mission_contents_4_4 = "分数升级到20";
		mission_contents_4_5 = "分数升级到30";
		
		mission_contents_4 = new string[]{
			mission_contents_4_1,
			mission_contents_4_2,
			mission_contents_4_3,
			mission_contents_4_4,
			mission_contents_4_5
		};
		
		mission_contents_5_1 = "香蕉升级到2";
		mission_contents_5_2 = "香蕉升级到3";
		
		mission_contents_5 = new string[]{
			mission_contents_5_1,
			mission_contents_5_2
		};
		
		mission_contents_6_1 = "购买椰子";
		mission_contents_6_2 = "椰子升级到2";
		mission_contents_6_3 = "椰子升级到3";
		
		mission_contents_6 = new string[]{
			mission_contents_6_1,
			mission_contents_6_2,
			mission_contents_6_3
		};
		
		mission_contents_7_1 = "购买石头";
		mission_contents_7_2 = "石头升级到2";
		mission_contents_7_3 = "石头升级到3";
		
		// As with the title arrays, this one is built only after its three strings are set.
		mission_contents_7 = new string[]{
			mission_contents_7_1,
			mission_contents_7_2,
			mission_contents_7_3
		};
		
		//已经到底最高级
		
		MAXLEVEL = "已达到最高等级，无法继续升级！";
	}
}
