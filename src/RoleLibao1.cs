/*
 * All-roles bundle popup: OK reports the payment to Umeng analytics and starts the store purchase,
 * and Manager calls UnlockAllRole when it succeeds. Characters whose level1 is negative get level1
 * and level2 set to "1". Each already-owned character except slot 0 adds 60 coins, so owning two
 * others gives 120, and the result is saved before the popup closes.
 */
using UnityEngine;

public class RoleLibao1 : MonoBehaviour
{
    public static RoleLibao1 _instance;

    public Transform But_OK;
    public Transform But_Close;
    public UISprite priceSprite;
    private int haveCount;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
       
        UIEventListener.Get(But_OK.gameObject).onClick = Buy;
        UIEventListener.Get(But_Close.gameObject).onClick = Close;
        int getCarrier =  Purchase.getCarrier();
        priceSprite.spriteName = "rolepack_rmb20";
    }

    void Buy(GameObject obj)
    {
        Umeng.GA.Pay(2500,Umeng.GA.PaySource.AppStore, "unlock_allrole_from_25", 1, 2500);
        Purchase.BuyItem("unlock_allrole_from_25");
    }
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
                if(i!=0)
                {
                    haveCount++;
                }
               
            }
        }
        JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + 60 * haveCount).ToString();
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
        Close(null);
    }
   
    /// <summary>
    /// Does nothing unless the title overlay camera exists; otherwise it returns to role selection,
    /// destroys the popup and clears the open flag.
    /// </summary>
    void Close(GameObject obj)
    {
        if (Manager._instance._titleOverlayCamera != null)
        {
            Manager._instance._titleOverlayCamera.startMC.ShowChooseRole();
            Destroy(this.gameObject);
            TitleNGUIManager._instance.isOpen = false;

        }


    }
}
