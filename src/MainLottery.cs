/*
 * Runs a daily draw. Awake clears isLottery for a new day, and Start loops a bounce of the closed
 * Bingxiang. A draw is free when isLottery is 0 and otherwise starts purchase prize_from_20.
 * FufeiSuccess repeats the draw steps without that check. Each draw opens the view, grants one
 * weighted reward through SetReward, plays a five-tick effect, then shows the result panel, and
 * saves the flag and time with saveShooterData.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainLottery : MonoBehaviour
{
	public static MainLottery _instance;
	public Transform But_Close;
	public Transform Bingxiang;
	public Transform Bingxiang_Open;
	public UISprite Reward;
	public UISprite Effect_Hanqi;
	public Transform But_Choujiang;
	public Transform ResultShow;
	public Transform But_Return;
	public Transform But_Again;
	public UISprite rewardIcon;
	
	
	/// <summary>
	/// Index into the two parallel four-entry tables below, giving y offset and z tilt per pose.
	/// </summary>
	int bxJumpNum=0;
	int[] bxJumpPos_Y=new int[]{-30,-15,-5,-30};
	int[] bxJumpRot_Z=new int[]{0,5,-5,0};
	
	/// <summary>
	/// Effect tick counter; ticks one to four choose a sprite, and the fifth ends the effect.
	/// </summary>
	int hanqiNum=0;
	
	/// <summary>
	/// Indexed 0 to 8 by SetReward, in the same order as its random bands.
	/// </summary>
	string[] rewardSpriteName=new string[]{
		"Lottery_Reward_dunpai_5",
		"Lottery_Reward_chongci_5",
		"Lottery_Reward_xiangjiaobaonang_5",
		"Lottery_Reward_yiliaoxiang_5",
		"Lottery_Reward_xianhua_10",
		"Lottery_Reward_coin_50",
		"Lottery_Reward_banana_5000",
		"Lottery_Reward_coin_100",
		"Lottery_Reward_banana_15000"};
	
	
	void Awake()
	{
		_instance = this;
		//Judge date
		if(DateTime.Now.Year>DateTime.Parse(Manager._instance.pd.lotteryTime).Year ||
			DateTime.Now.Month>DateTime.Parse(Manager._instance.pd.lotteryTime).Month||
			DateTime.Now.Day>DateTime.Parse(Manager._instance.pd.lotteryTime).Day)
		{
			// Reached when today's year, month or day number, each compared on its own, is larger
			// than the one parsed from lotteryTime.
			Manager._instance.pd.isLottery=0;
			Manager._instance.filedatamanager.saveShooterData();
		}
		
	}
	
	void Start ()
	{
		UIEventListener.Get(But_Choujiang.gameObject).onClick = DoLottery;
		UIEventListener.Get(But_Close.gameObject).onClick = Close;
		showCOrOpen(true,false);
		// The first pose shows after 0.5 s, then a new pose every 0.3 s.
		InvokeRepeating("ShowBingxiangJump",0.5f,0.3f);
	}
	
	void showCOrOpen(bool b_bx,bool b_bxopen)
	{
		Bingxiang.gameObject.SetActive(b_bx);
		
		Bingxiang_Open.gameObject.SetActive(b_bxopen);
		Reward.gameObject.SetActive(b_bxopen);
		Effect_Hanqi.gameObject.SetActive(b_bxopen);
	}
	
	void ShowBingxiangJump()
	{
		// Wraps before indexing, so only indices 0 to 3 are read, and the counter may rest at 4
		// between calls.
		if(bxJumpNum==4)
		{
			bxJumpNum=0;
		}
		
		Bingxiang.localPosition=new Vector3(Bingxiang.localPosition.x,bxJumpPos_Y[bxJumpNum],0);
		Bingxiang.localEulerAngles=new Vector3(0,0,bxJumpRot_Z[bxJumpNum]);
		
		bxJumpNum++;
		
	}

	void DoLottery(GameObject obj)
	{
		// 0 means today's free draw is unused; a draw sets 1, which stays until Awake finds a
		// later date.
		if(Manager._instance.pd.isLottery==0)
		{
			// Zeroing the index lets ReturnMainLottery restart the bounce from the first pose.
			CancelInvoke("ShowBingxiangJump");
			bxJumpNum=0;

			showCOrOpen(false,true);
			
			SetReward();
			
			InvokeRepeating("ShowEffect_Hanqi",0.1f,0.3f);
			
            Manager._instance.pd.isLottery=1;
            // This format is what Awake later reads back with DateTime.Parse.
            Manager._instance.pd.lotteryTime=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//存当前时间
            Manager._instance.filedatamanager.saveShooterData();
            
		}else{
			Umeng.GA.Pay(200, Umeng.GA.PaySource.AppStore, "prize_from_20", 1, 200);
			Purchase.BuyItem("prize_from_20");
		}
	}
	
    /// <summary>
    /// A paid draw still sets isLottery and the time, so the next press again goes to the purchase
    /// branch.
    /// </summary>
    public void FufeiSuccess()
    {
		CancelInvoke("ShowBingxiangJump");
		bxJumpNum=0;

		showCOrOpen(false,true);
		
		SetReward();
		
		InvokeRepeating("ShowEffect_Hanqi",0.1f,0.3f);

        Manager._instance.pd.isLottery=1;
        Manager._instance.pd.lotteryTime=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//存当前时间
        Manager._instance.filedatamanager.saveShooterData();

    }
    void SetReward()
    {
        // The int overload excludes the upper bound, so rand runs from 1 to 100 and each band's
        // width equals its percent; for example, 85 grants 5000 banana with sprite index 6.
        int rand = UnityEngine.Random.Range(1, 101);
        if(rand>=1&&rand<=20)//1.盾牌+5，概率20%
        {
            Reward.spriteName=rewardSpriteName[0];
            AddGameProp(JsonCommon.Item.itemCodeB0001,5);
        }else if(rand>=21&&rand<=30)//2.充刺+5，概率10%
        {
            Reward.spriteName=rewardSpriteName[1];
            AddGameProp(JsonCommon.Item.itemCodeB0002,5);
        }else if(rand>=31&&rand<=40)//3.香蕉暴囊+5，概率10%
        {
            Reward.spriteName=rewardSpriteName[2];
            AddGameProp(JsonCommon.Item.itemCodeB0004,5);
        }else if(rand>=41&&rand<=50)//4.疫能箱+5，概率10%
        {
            Reward.spriteName=rewardSpriteName[3];
            AddGameProp(JsonCommon.Item.itemCodeB0003,5);
        }else if(rand>=51&&rand<=60)//5.鲜花池+10，概率10%
        {
            Reward.spriteName=rewardSpriteName[4];
            JsonData.Instance.flower = (int.Parse(JsonData.Instance.flower) + 10).ToString();
        }else if(rand>=61&&rand<=80)//6.咚咚币+50，概率20%
        {
            Reward.spriteName=rewardSpriteName[5];
            JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + 50).ToString();
        }else if(rand>=81&&rand<=89)//7.5000陪网费，概率9%
        {
            Reward.spriteName=rewardSpriteName[6];
            JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana) + 5000).ToString();
        }else if (rand>=90 &&rand<=98) {//8.咚咚币100,概率9%
            Reward.spriteName=rewardSpriteName[7];
            JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + 100).ToString();
        }else if(rand>=99)//9.15000陪网费，概率2%
        {
            Reward.spriteName=rewardSpriteName[8];
            JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana) + 15000).ToString();
        }
        // Saved after each draw, once exactly one band has applied its grant.
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA,UserUpdate.Instance.getPrivateData());
    }

	/// <summary>
	/// Works like the copy in MainExchange. The base comes from the last matching entry's level1,
	/// base+addCount is written to every matching entry, and no match writes nothing.
	/// </summary>
	void AddGameProp(string curItemName,int addCount){
		int p=0;
		for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++)
		{
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			if (item == null) {
				continue;		
			}
 			if (curItemName.Equals(item.itemCode))
			{
				p=int.Parse(item.level1);
			}
		}
		for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++)
		{
			JsonData.Item item = JsonData.Instance.arrayHaveItem[i];
			if (item == null) {
				continue;		
			}
			if (curItemName.Equals(item.itemCode))
			{
				item.level1 =string.Format("{0}",p+addCount);
			}
		}
	}
	
	void ShowEffect_Hanqi()
	{
		hanqiNum++;
		// With a 0.1 s delay and a 0.3 s repeat, sprites 1 to 4 appear in turn, and the fifth
		// tick, about 1.3 s in, hides the effect and shows the result.
		if(hanqiNum>=5)
		{
			CancelInvoke("ShowEffect_Hanqi");
			hanqiNum=0;
			Effect_Hanqi.gameObject.SetActive(false);
			ShowResult();
		}else{
			Effect_Hanqi.gameObject.SetActive(true);
			Effect_Hanqi.spriteName="Lottery_effect_hanqi_"+hanqiNum;
			Effect_Hanqi.MakePixelPerfect();
		}
	}
	
	void ShowResult()
	{
		ResultShow.gameObject.SetActive(true);
		rewardIcon.spriteName=Reward.spriteName;
		
		// Assigning onClick replaces the previous delegate, so reassigning on each result does not
		// stack handlers.
		UIEventListener.Get(But_Return.gameObject).onClick = ReturnMainLottery;
		UIEventListener.Get(But_Again.gameObject).onClick = AgainLottery;
		
	}
	
	void ReturnMainLottery(GameObject obj)
	{
		ResultShow.gameObject.SetActive(false);
		showCOrOpen(true,false);
		InvokeRepeating("ShowBingxiangJump",0.5f,0.3f);
	}
	
	void AgainLottery(GameObject obj)
	{
		ResultShow.gameObject.SetActive(false);
		StartCoroutine("DoLotteryAgain");
	}
	
	/// <summary>
	/// Shows the closed Bingxiang for 0.8 s before DoLottery runs. Because isLottery is 1 by then,
	/// Again goes to the purchase branch, and the bounce is not restarted.
	/// </summary>
	IEnumerator DoLotteryAgain()
	{
		showCOrOpen(true,false);

		yield return new WaitForSeconds(0.8f);
		DoLottery(null);
	}
	
	void Close (GameObject obj)
	{
		if (TitleNGUIManager._instance != null) {
			TitleNGUIManager._instance.closeBtnPressed();
		}
	}
}
