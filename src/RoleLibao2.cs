/*
 * Role pack popup offering either every role or only the one currently shown in the start menu
 * (charshowNum). Purchases start here and finish when Manager calls UnlockAllRole or UnlockOneRole
 * on success. GlobalData.isBuyRoleOnMain acts as a lock: BuyOne sets it, both buy handlers refuse
 * while it is set, and Manager clears it when the purchase succeeds or fails.
 */
using UnityEngine;

public class RoleLibao2 : MonoBehaviour {
    public static RoleLibao2 _instance;

    public Transform But_Close;
    public Transform But_OKAll;
    public Transform But_OK;
    public UISprite role;
    public UISprite priceSprite;
    private int haveCount;


    void Awake()
    {
        _instance = this;
    }
	// Use this for initialization
	void Start () {
        UIEventListener.Get(But_OKAll.gameObject).onClick = BuyAll;
        UIEventListener.Get(But_OK.gameObject).onClick = BuyOne;
        UIEventListener.Get(But_Close.gameObject).onClick = Close;

        // SetRole runs here, so the shown character must be set before the popup starts.
        SetRole();
        int getCarrier = Purchase.getCarrier();

        priceSprite.spriteName = "rolepack_rmb20";
	}
    void BuyAll(GameObject obj)
    {
        if (GlobalData.isBuyRoleOnMain)
        {
            return;
        }
        Umeng.GA.Pay(2500,Umeng.GA.PaySource.AppStore, "unlock_allrole_from_25", 1, 2500);
        Purchase.BuyItem("unlock_allrole_from_25");
    }

    /// <summary>
    /// Same unlock and 60-coins-per-owned-role grant as RoleLibao1, but it also makes the shown
    /// character the current one before saving.
    /// </summary>
    public void UnlockAllRole()
    {
        
        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
        {
            JsonData.Item bodyItem = JsonData.Instance.arrayHaveCharacter[i];
            if (bodyItem == null)
                continue;
            if (int.Parse(bodyItem.level1) < 0) // 还没采用过
            {
                bodyItem.level1 = "1";
                bodyItem.level2 = "1";
            }
            else
            {
                if (i != 0)
                {
                    haveCount++;
                }

            }
        }
        JsonData.Instance.curCharacterIntValue = Manager._instance._titleOverlayCamera.startMC.charshowNum;
        JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + 60 * haveCount).ToString();
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
        Close(null);
       
    }

    /// <summary>
    /// Only the entry whose index equals charshowNum starts a purchase. Indices 1 to 4 map to the
    /// wood, toy, pink and ping unlock codes, with analytics amounts of 300, 500, 800 and 1200.
    /// </summary>
    void BuyOne(GameObject obj)
    {
        if (GlobalData.isBuyRoleOnMain)
        {
            return;
        }
        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
        {
            JsonData.Item bodyItem = JsonData.Instance.arrayHaveCharacter[i];
            if (bodyItem == null)
                continue;
         
            if (i == Manager._instance._titleOverlayCamera.startMC.charshowNum)
            {
                GlobalData.isBuyRoleOnMain = true;
                switch (i)
                {
                    case 1:
                        Umeng.GA.Pay(300, Umeng.GA.PaySource.AppStore, "unlock_wood_from_3", 1, 300);
                        Purchase.BuyItem("unlock_wood_from_3");
                        break;
                    case 2:
                        Umeng.GA.Pay(500, Umeng.GA.PaySource.AppStore, "unlock_toy_from_5", 1, 500);
                        Purchase.BuyItem("unlock_toy_from_5");
                        break;
                    case 3:
                        Umeng.GA.Pay(800, Umeng.GA.PaySource.AppStore, "unlock_pink_from_8", 1, 800);
                        Purchase.BuyItem("unlock_pink_from_8");
                        break;
                    case 4:
                        Umeng.GA.Pay(1200, Umeng.GA.PaySource.AppStore, "unlock_ping_from_12", 1, 1200);
                        Purchase.BuyItem("unlock_ping_from_12");
                        break;
                }
               
            }
        }
    }

    /// <summary>
    /// Manager has already unlocked the role through the start menu before this runs, so this only
    /// closes the pack.
    /// </summary>
    public void UnlockOneRole()
    {
        Close(null);
    }

    /// <summary>
    /// Shown characters 1 to 4 select the matching rolelibao_ sprite; any other number leaves only
    /// the prefix.
    /// </summary>
    public void SetRole()
    {
        int num = Manager._instance._titleOverlayCamera.startMC.charshowNum;
        string ss = string.Empty;
        switch (num)
        {
            case 1:
                ss = "wood";
                break;
            case 2:
                ss = "toy";
                break;
            case 3:
                ss = "pink";
                break;
            case 4:
                ss = "ping";
                break;
        }
        role.spriteName = "rolelibao_" + ss;
    }

    /// <summary>
    /// Button clicks pass the button object while unlock callbacks pass null, so only a manual
    /// close calls startMC.btClick(5), and not when isFromMainToBuyRole2 is set. That flag is
    /// cleared on every close.
    /// </summary>
    void Close(GameObject obj)
    {
        if (TitleNGUIManager._instance != null)
        {
            TitleNGUIManager._instance.closeBtnPressed();
        }

        if (obj != null && !GlobalData.isFromMainToBuyRole2)
        {
            GlobalData.isNotButtoChangeChar = false;
            Manager._instance._titleOverlayCamera.startMC.btClick(5);
        }

        if (GlobalData.isFromMainToBuyRole2)
        {
            GlobalData.isFromMainToBuyRole2 = false;
        }

        
    }
}
