/*
 * Scene-wide hub that keeps references to the player data, the save, UI and sign-in managers, and
 * the title overlay camera, and turns store purchase results into game rewards. Purchase callbacks
 * arrive by item code. _PurchaseSuccess grants bananas, coins, role or weapon unlocks, or forwards
 * the result to whichever offer panel is open. Both success and failure finish by saving shooter
 * data and the private data string. Balances are kept as strings in JsonData, so every grant
 * parses the value, adds to it and writes it back.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
    public static Manager _instance;
    public PlayerData pd;
    public FileDataManager filedatamanager;
    public UIManager uimanager;
    public SiginManager siginmanager;
    public int getCarrier;
    public titleOverlayCamera _titleOverlayCamera;


    /// <summary>
    /// Returns the instance set in Awake, or finds one in the scene if Awake has not run yet.
    /// </summary>
    public static Manager instance
    {
        get
        {
            if(_instance==null)
            {
                _instance = FindObjectOfType(typeof(Manager))as Manager;
            }
            return _instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        print("dongdongkaishi");
        _instance = this;
        // Creates a fresh PlayerData each time this object wakes.
        pd = new PlayerData();
        getCarrier = Purchase.getCarrier();//获得运营商 
    }
    void Update()
    {
        // Pressing Z deletes the saved private data and every PlayerPrefs key, then flushes the
        // change to disk.
        if(Input.GetKeyDown(KeyCode.Z))
        {
            PlayerPrefsX.DeleteKey(Define.LocalSaveData.PRIVATE_DATA);
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Clears GlobalData.isOnUnlockbuydialog 0.1 seconds later instead of at once; the CancelInvoke
    /// in the callback also drops any other pending call of the same name.
    /// </summary>
    public void setIsOnUnlockbuydialog()
    {
        Invoke("setIsUnlockdiaFlase", 0.1f); ;
    }
    void setIsUnlockdiaFlase()
    {
        GlobalData.isOnUnlockbuydialog = false;
        CancelInvoke("setIsUnlockdiaFlase");
    }

    //购买成功
    public void _PurchaseSuccess(string itemCode)
    {
        // Each case matches an exact item code; a code with no matching case changes no balance
        // but is still saved below.
        switch (itemCode)
        {
            // Amounts are fixed per code: 5000, 25000, 50000 and 120000 bananas; 20, 70, 140 and
            // 600 coins.
            case "banana_5000_from_2":
                UstoreBuyBanana(5000);
                break;
            case "banana_25000_from_8":
                UstoreBuyBanana(25000);
                break;
            case "banana_50000_from_15":
                // While the sign-in panel is showing, this pack goes to that panel instead of the
                // balance; if the panel's instance is gone, nothing is granted.
                if (GlobalData.isShowSigin)
                {
                    if (MainSigin2._instance != null)
                    {
                        MainSigin2._instance.BuyBananaAtSigin();
                    }
                }
                else
                {
                UstoreBuyBanana(50000);
                }
               
                break;
            case "banana_120000_from_30":
                UstoreBuyBanana(120000);
                break;
            case "coin_20_from_2":
                UstoreBuyCoin(20);
                break;
            case "coin_70_from_6":
                UstoreBuyCoin(70);
                break;
            case "coin_140_from_10":
                if (GlobalData.isShowSigin)
                {
                    if (MainSigin2._instance != null)
                    {
                        MainSigin2._instance.BuyCoinAtSigin();
                    }
                }
                else
                {
                UstoreBuyCoin(140);
                }
                break;
            case "coin_600_from_30":
                UstoreBuyCoin(600);
                break;
            case "cost_effective_from_5":
                if (MainJuhuasuan._instance != null)
                {
                    MainJuhuasuan._instance.AddJuhuasuan();
                }
                break;

            //解锁角色 
            case "unlock_wood_from_3":
            case "unlock_toy_from_5":
            case "unlock_pink_from_8":
            case "unlock_ping_from_12":
                // Releases the lock that RoleLibao2.BuyOne sets, so another role purchase can
                // start.
                GlobalData.isBuyRoleOnMain = false;
               
                // Unlocks through the start menu when the purchase came from there or the role
                // pack is open, and closes that pack; otherwise the board's character panel
                // completes the purchase.
                if (_titleOverlayCamera.startMC.unlockplayerIsfromMain || RoleLibao2._instance != null)
                {
                    _titleOverlayCamera.startMC.unlockplayerIsfromMain = false;
                    _titleOverlayCamera.startMC.UnlockPlayer();
                    if(RoleLibao2._instance!=null)
                    {
                        RoleLibao2._instance.UnlockOneRole();
                    }
                   
                } 
                else
                {
                _titleOverlayCamera.boardMC.mchar.BuyRole();
                }
                break;
            case "onekey_fulllevel_for_monkey_from_20":
            _titleOverlayCamera.startMC.onKeyMaxLevel();
                break;

            //解锁武器
            case "unlock_coconut_from_2":
            case "unlock_stone_from_5":
            
            // Both weapon codes call weaponBuyForChina with 1.
            _titleOverlayCamera.boardMC.mweapone.weaponBuyForChina(1);
                break;
            case "onekey_fulllevel_for_banana_from_6":
             _titleOverlayCamera.boardMC.mweapone.OneKeyLevelFull();
                break;
            case "unlock_allrole_from_25":
                // RoleLibao1 takes priority when both bundle panels exist.
                if (RoleLibao1._instance != null)
                {
                    RoleLibao1._instance.UnlockAllRole();
                }
                else if (RoleLibao2._instance != null)
                {
                    RoleLibao2._instance.UnlockAllRole();

                }
                break;
            case "newuser_gift_from_3":
                if (XinshouPack._instance != null)
                {
                    XinshouPack._instance.BuyXinshoulibaoSuccess();
                }

                break;
            case "hyper_gift_from_10":
                if (MainSuperworth._instance != null)
                {
                    MainSuperworth._instance.BuySuccess();
                }
                break;
            case "daily_recover_from_01":
                if (MainFristResurrection._instance != null)
                {
                    MainFristResurrection._instance.BuySuccessTofuhuo();
                }
                break;
            case "prize_from_20":
                if (MainLottery._instance != null)
                {
                    MainLottery._instance.FufeiSuccess();
                }
                break;
        }
        // Saved after every callback, including unknown codes that match no case.
        filedatamanager.saveShooterData();
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
    }

    /// <summary>
    /// Adds num to the string balance (for example, "1200" plus 5000 gives "6200"), saves it, and
    /// refreshes the title display if one is set; int.Parse throws if the stored balance is not a
    /// number.
    /// </summary>
    void UstoreBuyBanana(int num)
    {
        JsonData.Instance.banana = (int.Parse(JsonData.Instance.banana) + num).ToString();
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
        if (_titleOverlayCamera != null)
        {
            _titleOverlayCamera.displayState();
        }
    }
    /// <summary>
    /// Same as UstoreBuyBanana, but for the coin balance.
    /// </summary>
    void UstoreBuyCoin(int num)
    {
        JsonData.Instance.coin = (int.Parse(JsonData.Instance.coin) + num).ToString();
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
        if (_titleOverlayCamera != null)
        {
            _titleOverlayCamera.displayState();
        }
    }

    //购买失败
    public void _PurchaseFail(string itemCode)
    {
        // Most failures change nothing. Role codes clear the purchase lock, and the daily
        // resurrection panel is told the purchase failed; the data is saved either way.
        switch (itemCode)
        {
            case "banana_5000_from_2":
                break;
            case "banana_25000_from_8":
                break;
            case "banana_50000_from_15":
                break;
            case "banana_120000_from_30":
                break;
            case "coin_20_from_2":
                break;
            case "coin_70_from_6":
                break;
            case "coin_140_from_10":
                break;
            case "coin_600_from_30":
                break;
            case "cost_effective_from_5":
                break;

            //解锁角色 
            case "unlock_wood_from_3":
            case "unlock_toy_from_5":
            case "unlock_pink_from_8":
            case "unlock_ping_from_12":
                GlobalData.isBuyRoleOnMain = false;
                break;
            case "onekey_fulllevel_for_monkey_from_20":
            case "onekey_fulllevel_for_wood_from_20":
            case "onekey_fulllevel_for_toy_from_20":
            case "onekey_fulllevel_for_pink_from_20":
            case "onekey_fulllevel_for_ping_from_20":
                break;

            //解锁武器
            case "unlock_coconut_from_2":
            case "unlock_stone_from_5":
                break;
            case "onekey_fulllevel_for_banana_from_6":
            case "onekey_fulllevel_for_coconut_from_6":
            case "onekey_fulllevel_for_stone_from_6":
                break;
            case "unlock_allrole_from_25":
                break;
            case "newuser_gift_from_3":
                break;
            case "hyper_gift_from_10":
                break;
            case "daily_recover_from_01":
                if (MainFristResurrection._instance != null)
                {
                    MainFristResurrection._instance.BuyFail();
                }
                break;

        }
        filedatamanager.saveShooterData();
        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
    }
}
