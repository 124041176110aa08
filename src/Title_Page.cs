/*
 * Pages passed to TitleNGUIManager.initPage. Title_Page_DailyCheck is 0, the default value.
 */

public enum Title_Page : int
{
	Title_Page_DailyCheck, 
	Title_Page_Ranking, 
	Title_Page_Invite, 
	Title_Page_RecMessage, 
	Title_Page_Mission, 
	Title_Page_PassRank, 
	Title_Page_MainSigin, 
	Title_Page_MainLottery, 
	Title_Page_MainExchange, 
	Title_Page_MainSuperworth, 
	Title_Page_RoleLibao1, 
	Title_Page_RoleLibao2, 
	Title_Page_MainJuhuasuan, 
	Title_Page_ShopBuyDialog, 
	Title_Page_UnlockBuyDiaog, 
	Title_Page_XinshouPack, 
	Title_But_More, 
	Title_Page_MainAbout
}
