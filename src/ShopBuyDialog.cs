/*
 * Confirmation popup for buying bananas (tab 1) or coins (tab 2). Awake raises
 * GlobalData.isOnShopbuydialog and Close lowers it. SetInfo must be called with the tab and item
 * index before OK is pressed, because Buy reads the same two fields to choose the store item code.
 * Buy reports the price to Umeng analytics, starts the purchase and closes at once, so the reward
 * arrives later through Manager._PurchaseSuccess.
 */
using UnityEngine;

public class ShopBuyDialog : MonoBehaviour {
    public static ShopBuyDialog _instance;
    public Transform But_OK;
    public Transform But_Close;
    public UISprite info;
    public UISprite price;
    private int tapNum;

    /// <summary>
    /// Item index 0 to 3 within the tab, set by SetInfo.
    /// </summary>
    private int id;

	void Awake()
	{
         _instance = this;
         GlobalData.isOnShopbuydialog = true;
	}
	// Use this for initialization
	void Start () {
        UIEventListener.Get(But_OK.gameObject).onClick = Buy;
        UIEventListener.Get(But_Close.gameObject).onClick = Close;
	}


    /// <summary>
    /// Picks the info sprite from the tab and index, and a price sprite per index; for example, tab
    /// 1 with index 2 shows buybananainfo_2 and rmb_15.
    /// </summary>
    public void SetInfo(int t, int i)
    {
        tapNum = t;
        id = i;

        if (tapNum == 1)
        {
            info.spriteName = "buybananainfo_" + id;
            switch (id)
            {
                case 0:
                    price.spriteName = "rmb_2";
                    break;
                case 1:
                    price.spriteName = "rmb_8";
                    break;
                case 2:
                    price.spriteName = "rmb_15";
                    break;
                case 3:

                    int getCarrier =  Purchase.getCarrier();
                    price.spriteName = "rmb_20";
                    break;
            }
            
        }
        else
        {
             info.spriteName = "buyiconinfo_" + id;
            switch (id)
            {
                case 0:
                    price.spriteName = "rmb_2";
                    break;
                case 1:
                    price.spriteName = "rmb_6";
                    break;
                case 2:
                    price.spriteName = "rmb_10";
                    break;
                case 3:

                    int getCarrier =  Purchase.getCarrier();
                    price.spriteName = "rmb_20";
                    break;
            }
        }
    }

    void Buy(GameObject obj)
    {
       
        // Index 0 to 3 selects the pack. The analytics amount is the figure in the item code times
        // 100; for example, banana_50000_from_15 reports 1500.
        if (tapNum == 1)
        {
            
            string itemCode = string.Empty; 
            switch (id)
            {
               
                case 0:
                    itemCode = "banana_5000_from_2";
                    Umeng.GA.Pay(200, Umeng.GA.PaySource.AppStore, itemCode, 1, 200);
                    break;
                case 1:
                    itemCode = "banana_25000_from_8";
                     Umeng.GA.Pay(800, Umeng.GA.PaySource.AppStore, itemCode, 1, 800);
                    break;
                case 2:
                    itemCode = "banana_50000_from_15";
                     Umeng.GA.Pay(1500, Umeng.GA.PaySource.AppStore, itemCode, 1, 1500);
                    break;
                case 3:
                    itemCode = "banana_120000_from_30";
                     Umeng.GA.Pay(3000, Umeng.GA.PaySource.AppStore, itemCode, 1, 3000);
                    break;
                default:
                    // An index outside 0 to 3 returns without buying and leaves the dialog open.
                    return;  
            }
             Purchase.BuyItem(itemCode);
        }
        else if(tapNum == 2)
        {
            string itemCode = string.Empty; 
            switch (id)
            {
             
                case 0:
                    itemCode = "coin_20_from_2";
                    Umeng.GA.Pay(200, Umeng.GA.PaySource.AppStore, itemCode, 1, 200);
                    break;
                case 1:
                    itemCode = "coin_70_from_6";
                     Umeng.GA.Pay(600, Umeng.GA.PaySource.AppStore, itemCode, 1, 600);
                    break;
                case 2:
                    itemCode = "coin_140_from_10";
                     Umeng.GA.Pay(1000, Umeng.GA.PaySource.AppStore, itemCode, 1, 1000);
                    break;
                case 3:
                    itemCode = "coin_600_from_30";
                     Umeng.GA.Pay(3000, Umeng.GA.PaySource.AppStore, itemCode, 1, 3000);
                    break;
                default:
                    return;
            }

             Purchase.BuyItem(itemCode);
        }
        // A tab other than 1 or 2 skips buying and only closes the dialog.
        Close(null);
    }

    /// <summary>
    /// Without a title overlay camera, the dialog stays open and the shop flag stays raised.
    /// </summary>
    void Close(GameObject obj)
    {
        if (Manager._instance._titleOverlayCamera != null)
        {
            GlobalData.isOnShopbuydialog = false;
            Destroy(this.gameObject);
        }


    }
}
