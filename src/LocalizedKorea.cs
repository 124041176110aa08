/// <summary>
/// Supplies the Korean text for the Localized string fields. As with the other locale classes,
/// every value is assigned inside init, and the constructor does nothing. Screens such as AlertView
/// read these fields through Localized.Instance after init has run.
/// </summary>
public class LocalizedKorea : Localized
{
	public LocalizedKorea ()
	{
	}

	public override void init ()
	{
		MSG_SEND_FLOWER = "꽃 향기를 맡으면 힘이 솟는 둥둥!\n당신께 (꽃) 보내요~";
		MSG_GAME_SEND_FLOWER = "님에게 꽃이 도착했습니다.";
		MSG_SEND_INVITE = "귀요미 고릴라 둥둥이와\n동물친구들의 바나나쟁탈전!\n같이 달려보실래요?";
		MSG_SEND_PASSING1 = "추월!! ";
		MSG_SEND_PASSING2 = "점\n다시 추월하려면 다시 달려보세요~";
		
		MISSION_TITLE_0 = "달까지 달려~";
		MISSION_TITLE_1 = "달려라~ 달려";
		MISSION_TITLE_2 = "첫 번째 고비";
		MISSION_TITLE_3 = "솟아라 힘";
		MISSION_TITLE_4 = "최고점을 향해";
		MISSION_TITLE_5 = "더 쎈걸로 던져";
		MISSION_CONTENT_0 = "누적 달린거리 34만m 달성";
		MISSION_CONTENT_1 = "500m를 달려보세요";
		MISSION_CONTENT_2 = "1000m를 달려보세요";
		MISSION_CONTENT_3 = "체력을 3단계까지 업그레이드하세요";
		MISSION_CONTENT_4 = "점수/바나나 보너스 3단계까지 업그레이드";
		MISSION_CONTENT_5 = "[무기] 야자열매를 장착해보세요";
		
		// DAILY_CHECK_n labels day n+1, so index 0 is the first day.
		DAILY_CHECK = "일차:";
		DAILY_CHECK_0 = "1일차:";
		DAILY_CHECK_1 = "2일차:";
		DAILY_CHECK_2 = "3일차:";
		DAILY_CHECK_3 = "4일차:";
		DAILY_CHECK_4 = "5일차:";
		DAILY_CHECK_5 = "6일차:";
		DAILY_CHECK_6 = "7일차:";
		
		//意見を送る
		EMAIL_ADDRESS = "help@game-kr.example";
			
		//character name
		itemCodeA0001String="둥둥";
		itemCodeA0002String="우드";
		itemCodeA0003String="토이";
		itemCodeA0004String="닥터핑크";
		itemCodeA0005String="핑";		
		
		//item name
		itemCodeB0001String="무적방패";
		itemCodeB0002String="스타트런";
		itemCodeB0003String="체력충전";
		itemCodeB0004String="바나나 자루";
		// B0005, B0006 and C0004 are left empty, so labels for these codes show nothing.
		itemCodeB0005String="";
		itemCodeB0006String="";		
		
		//weapon name
		itemCodeC0001String="바나나";
		itemCodeC0002String="야자열매";
		itemCodeC0003String="돌맹이";
		itemCodeC0004String="";		

		//coupon name
		itemCodeD0001String="꽃";
		itemCodeD0002String="바나나";
		itemCodeD0003String="코인";
		
		//ui message
		COIN_CHARGE = "[7cebff]코인을 충전[-]하시겠습니까?\n결제창으로 이동합니다.";
		LOGOUT = "[7cebff]로그아웃[-] 하시겠습니까?";
		LOGOUT_RESTART = "[7cebff]로그아웃이 완료되었습니다.[-]\n재시작됩니다.";
		UNREGISTER = "탈퇴하시면,\n코인, 바나나, 업그레이드 등\n계정정보가 삭제되며,\n24시간 동안 재가입 하실 수 없습니다.\n[7cebff]정말 탈퇴하시겠습니까?[-]";
		UNREGISTER_RESTART = "[7cebff]탈퇴 요청이 완료되었습니다.[-]\n24시간 이내에 재접속시 탈퇴가 취소되며,\n그 이후에는 기존에 저장된\n데이터가 소실됩니다.";
		WITHDRAW_CANCEL = "탈퇴를 요청한지\n24시간이 지나지 않았습니다.\n[7cebff]기존 데이터가 복구[-]되며,\n게임이 재시작됩니다.";
		WITHDRAW_REQUEST = "[7cebff]탈퇴한 사용자입니다.[-]\n게임이 재시작됩니다.";
		NEED_FLOWER = "[7cebff]꽃이 부족합니다.[-]\n충전 화면으로 이동하시겠습니까?";
		NEED_BANANA = "[7cebff]바나나가 부족합니다.[-]\n충전 화면으로 이동하시겠습니까?";
		NEED_COIN = "[7cebff]코인이 부족합니다.[-]\n충전 화면으로 이동하시겠습니까?";
		
		// The _1 and _2 parts are separate pieces with line breaks, used apart from the _3 text
		// that AlertView formats.
		BUY_FLOWER_1 = "코인";
		BUY_FLOWER_2 = "개로\n꽃";
		BUY_FLOWER_3 = "개를 구매하시겠습니까?";
		
		BUY_BANANA_1 = "코인";
		BUY_BANANA_2 = "개로\n바나나";
		BUY_BANANA_3 = "개를 구매하겠습니까?";
		
		BUY_COIN_1 = "원으로\n코인";
		BUY_COIN_2 = "개를 구매하시겠습니까?";

		AGREE_TERMS = "모든 약관에 동의해 주세요";
		GUEST_CONFIRM = "Guest Log-in 의 경우\n게임을 종료하거나 디바이스 변경, 탈퇴, 삭제 시 플레이 데이터가 삭제될 수 있습니다.\nGuest로 로그인 하시겠습니까?";
		GUEST_DONTUSE = "Guest로 로그인 한 상태에서는\n이용할 수 없는 메뉴입니다.\n카카오톡으로 로그인 해주세요";
		MISSION_TAKE_COMPLETE = "미션 완료!\n보상이 지급됩니다.";
		INVITE_TAKE_COMPLETE = "초대하기 목표 달성!\n보상이 지급됩니다.";
		
		HEART_BLOCK = "OFF로 설정하시면\n[7cebff]친구들에게 꽃과 메세지를\n받을 수 없습니다.[-]\n그래도 진행하시겠습니까?";
		SEND_HEART_ERROR_16 = "차단한 수신자 입니다.";
		SEND_HEART_ERROR_17 = "차단한 수신자 입니다.";
		SEND_HEART_ERROR_30 = "게임 전체 한도를 초과하였습니다.";
		SEND_HEART_ERROR_31 = "이미 꽃을 보낸 친구입니다.\n꽃 보내기는 3시간 주기로 가능합니다.";
		SEND_HEART_ERROR_32 = "일일 발신 한도를 초과하였습니다.\n내일 다시 시도해 주세요.";
		SEND_HEART_ERROR_CODE_NOT_FOUND = "전송에 오류가 발생하였습니다.";
		// Unlike the Chinese set, this text is filled in, so the Message_Block_User alert shows a
		// message here.
		MESSAGE_BLOCK_USER = "카카오톡 메시지 수신을 거부한 유저입니다.";
		
		SEND_INVITE_YET = "이미 초대를 한 친구입니다.\n친구초대는 31일 주기로 가능합니다.";
		
		HTTP_ERROR = "통신 상태가 원활하지 않습니다.\n게임이 재시작 됩니다";
		PURCHASE_ERROR = "결제 과정에서 오류가 발생하였습니다.\n관리자에게 문의 바랍니다.";
		HTTPREQUEST_WAIT = "서버와 통신 중입니다.\n잠시만 기다려 주세요";
		// AlertView shows these confirm and complete texts after toPlayerName and one space, so
		// they are written to follow the name.
		SEND_FLOWER_CONFIRM = "님에게\n꽃 1개와 카카오톡 메시지를 보냅니다.";
		SEND_INVITE_CONFIRM = "님에게\n카카오톡 메시지를 보냅니다.";
		SEND_PASSMSG_CONFIRM = "님에게\n카카오톡 메시지를 보냅니다.";
		SEND_FLOWER_COMPLETE = "님에게\n꽃이 전송되었어요!";
		SEND_INVITE_COMPLETE = "님에게\n초대 메시지가 전송되었어요!";
		// Send_Passmsg_Complete is not among AlertView's name-prefixed styles, so this text stands
		// alone.
		SEND_PASSMSG_COMPLETE = "자랑하기 메시지가 전송되었어요!";
		// Kakao_Withdraw hides the close button, so this message can be dismissed only with OK.
		KAKAO_WITHDRAW = "카카오 계정과 카카오톡 계정의\n연결이 끊긴 상태입니다.\n카카오톡에서 계정 연동을 하세요";
		NOT_SUPPORTED_DEVICE = "지원하지 않는 device를\n사용하는 이용자 입니다.";
		// The same English text is assigned in the Chinese set.
		NOT_SUPPORTED_CHINA = "It is a function that is not supported by the China version";
		
		
		
		//ui etc
		ESCAPE = "바나나나둥둥을 종료하시겠습니까?";
		//지난사람 (명)
		PEOPLE_COUNT = "명";
		
		//진행중  (Tween)
		ING = "진행중";
		//완료  (Tween)
		COMPLETE = "완료";
		
		PASS_TEXT = "님을\n추월 하셨어요~";
		
		//일
		DAY = "일";
		
		//하트보내기
		TIME_REST = "시간 남음";
		
		//미션
		MISSION_UI_TITLE = "미션";
		// The \n splits the mission message across two lines of the label.
		MISSION_UI_MESSAGE = "미션 보상은 [보상받기] 버튼을 누르면\n즉시 지급 됩니다.";
		MISSION_UI_MISSION_TITLE = "도전과제";
	}
}
