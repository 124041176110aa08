/*
 * Builds and runs a start screen made from SWF movie clips. initPage loads the layout and turns
 * named clips into buttons, and every button reports to btClick with a numeric id. It then fills
 * in panels for the shown character and for four consumable items. The shown character index
 * charshowNum maps to the item code "A000" + (index + 1), which is looked up in
 * JsonData.Instance.arrayHaveCharacter, where a negative level1 marks the character as locked. In
 * Kakao mode, upgrades and purchases go through ItemWithMoneyUpdate and refresh in its completion
 * callback. In China mode they edit the local records, save them through PlayerPrefsX and refresh
 * straight away. initPage must run first because every other method uses mainMC.
 */
using UnityEngine;
using pumpkin.display;
using System.Collections;
using pumpkin.text;
using System.Linq;
using LitJson;
using System;

public class Ustart
{
    /// <summary>
    /// Holds every CmyInstButton created by makeBT, so that clear can detach btClick from each one.
    /// </summary>
    ArrayList						btArray;
    /// <summary>
    /// Root clip of the screen, added to the stage in initPage; every lookup by child name goes
    /// through it.
    /// </summary>
    MovieClip                       mainMC;
    /// <summary>
    /// Parent screen, used for popups (makePop), state refresh (displayState), page changes and
    /// starting the game.
    /// </summary>
    titleOverlayCamera					mparent;
    /// <summary>
    /// The character clip currently inside charBox; displayChar keeps it so it can remove the old
    /// clip before adding the next.
    /// </summary>
    MovieClip 						charMC;
    /// <summary>
    /// Index 0 to 3 of the selected item slot; it picks the price from GlobalData.itemPrice and the
    /// frames for name and description, and slot buttons 10 to 13 set it to id minus 10.
    /// </summary>
    int 							curFocusItem;

    public bool isrolelibao1 = false;

    /// <summary>
    /// Lock overlay, shown when the displayed character's level1 is negative.
    /// </summary>
    private MovieClip InfolockBg;
    /// <summary>
    /// Index of the displayed character; for example 2 gives item code "A0003" and clip "char_2";
    /// the arrow buttons keep it within 0 to 4.
    /// </summary>
    public int charshowNum;

    /// <summary>
    /// Set to true when one of the unlock buttons (id 104) is clicked; nothing in this class reads
    /// it.
    /// </summary>
    public bool unlockplayerIsfromMain = false;
    
    /// <summary>
    /// Builds the screen under baseMC, registers all buttons, draws the saved current character and
    /// selects item slot 0; the other methods depend on the fields set here.
    /// </summary>
    public void initPage(Stage baseMC, titleOverlayCamera _parent, Vector2 scale)
    {
        mparent = _parent;
        // China login uses its own SWF for the main layout; every other mode uses common.swf.
        if (JsonData.Instance.loginMode == LoginMode.China)
        {
            mainMC = new MovieClip("mySWF/common_china.swf:m_start");
        }
        else
        {
            mainMC = new MovieClip("mySWF/common.swf:m_start");
        }

        // One uniform scale, the smaller of the two axes, keeps the aspect ratio; for example
        // scale (1.5, 1.2) gives 1.2 for both axes.
        float ss = Mathf.Min(scale.x, scale.y);
        mainMC.scaleX = mainMC.scaleY = ss;
        // Centers the clip horizontally from the screen width minus width times ss; Abs keeps the
        // offset from going negative when the scaled clip is wider than the screen.
        mainMC.x = Mathf.Abs((Screen.width - (mainMC.width * ss)) / 2);
        // The top margin of 85 is scaled by the vertical factor only.
        mainMC.y = 85 * scale.y;
        baseMC.addChild(mainMC);

        MovieClip icon = mainMC.getChildByName<MovieClip>("kind");
        icon.gotoAndStop(1);

        // Button ids read by btClick: 0 and 1 raise the two character levels, 3 buys the focused
        // item, 4 starts the game, 5 and 6 open the character and weapon screens, and 10 to 13
        // select item slots.
        btArray = new ArrayList();
        makeBT(mainMC, "levUp_0", 0);
        makeBT(mainMC, "levUp_1", 1);
        makeBT(mainMC, "gbuyBT", 3);
        makeBT(mainMC, "startBT", 4);

        makeBT(mainMC, "charBT", 5);
        makeBT(mainMC, "weaponeBT", 6);
        makeBT(mainMC, "i0", 10);
        makeBT(mainMC, "i1", 11);
        makeBT(mainMC, "i2", 12);
        makeBT(mainMC, "i3", 13);
        
        // Id 103 opens the one-key upgrade dialog; the four unlock buttons below all share id 104,
        // and SetUnlockPlayerBTShow decides which of them is visible.
        makeBT(mainMC, "onekeyLevelupBT", 103);

        makeBT(mainMC, "unlockPlayerBT_3", 104);
        makeBT(mainMC, "unlockPlayerBT_5", 104);
        makeBT(mainMC, "unlockPlayerBT_8", 104);
        makeBT(mainMC, "unlockPlayerBT_12", 104);
        
        // Starts with only the one-key button visible; displayChar then switches to an unlock
        // button if the character is locked.
        SetUnlockPlayerBTShow(0);
        
        Debug.Log("************====" + JsonData.Instance.curCharacterIntValue);
        // The saved character index becomes the first one displayed; displayChar also sets
        // charshowNum and InfolockBg.
        displayChar(JsonData.Instance.curCharacterIntValue);
        curFocusItem = 0;
        setItem();

        // The chooser arrows always come from the China SWF, whatever the login mode; their ids
        // 101 and 102 step charshowNum down and up.
        MovieClip choosePlayerMC = new MovieClip("mySWF/common_china.swf:choosePlayer");
        mainMC.addChild(choosePlayerMC);
        choosePlayerMC.x = 32;
        choosePlayerMC.y = 100;
        makeBT(choosePlayerMC, "choosePlayerLeftBT", 101);
        makeBT(choosePlayerMC, "choosePlayerRightBT", 102);
    }

    /// <summary>
    /// Makes one of five buttons visible and hides the other four: n = 0 shows the one-key upgrade
    /// button, and 3, 5, 8 or 12 show the matching unlock button. Any other n leaves the current
    /// visibility unchanged. displayChar passes the negated character price; for example a price
    /// entry of -5 gives 5 and shows unlockPlayerBT_5.
    /// </summary>
    public void SetUnlockPlayerBTShow(int n)
    {
        switch(n)
        {
            case 0:
                mainMC.getChildByName("onekeyLevelupBT").visible = true;
                mainMC.getChildByName("unlockPlayerBT_3").visible = false;
                mainMC.getChildByName("unlockPlayerBT_5").visible = false;
                mainMC.getChildByName("unlockPlayerBT_8").visible = false;
                mainMC.getChildByName("unlockPlayerBT_12").visible = false;
                break;
            case 3:
                mainMC.getChildByName("onekeyLevelupBT").visible = false;
                mainMC.getChildByName("unlockPlayerBT_3").visible = true;
                mainMC.getChildByName("unlockPlayerBT_5").visible = false;
                mainMC.getChildByName("unlockPlayerBT_8").visible = false;
                mainMC.getChildByName("unlockPlayerBT_12").visible = false;
                break;
            case 5:
                mainMC.getChildByName("onekeyLevelupBT").visible = false;
                mainMC.getChildByName("unlockPlayerBT_3").visible = false;
                mainMC.getChildByName("unlockPlayerBT_5").visible = true;
                mainMC.getChildByName("unlockPlayerBT_8").visible = false;
                mainMC.getChildByName("unlockPlayerBT_12").visible = false;
                break;
            case 8:
                mainMC.getChildByName("onekeyLevelupBT").visible = false;
                mainMC.getChildByName("unlockPlayerBT_3").visible = false;
                mainMC.getChildByName("unlockPlayerBT_5").visible = false;
                mainMC.getChildByName("unlockPlayerBT_8").visible = true;
                mainMC.getChildByName("unlockPlayerBT_12").visible = false;
                break;
            case 12:
                mainMC.getChildByName("onekeyLevelupBT").visible = false;
                mainMC.getChildByName("unlockPlayerBT_3").visible = false;
                mainMC.getChildByName("unlockPlayerBT_5").visible = false;
                mainMC.getChildByName("unlockPlayerBT_8").visible = false;
                mainMC.getChildByName("unlockPlayerBT_12").visible = true;
                break;
        }
    }

    /// <summary>
    /// Refreshes the four item slots i0 to i3 and the price, name and description for curFocusItem.
    /// Call it after curFocusItem or the item counts change.
    /// </summary>
    public void setItem()
    {
        for (int i = 0; i < 4; i++)
        {
            MovieClip itemMC = mainMC.getChildByName<MovieClip>("i" + i);
            MovieClip iconMC = itemMC.getChildByName<MovieClip>("icon");
            MovieClip focusMC = itemMC.getChildByName<MovieClip>("focus");
            TextField txtF = itemMC.getChildByName<TextField>("txt");

            int tInt = 0;
            // In Kakao and China modes, slot i reads arrayHaveItem[i] by position, not by item
            // code, so the list needs at least four entries in that order; Guest mode and any
            // other mode show 0.
            if (JsonData.Instance.loginMode == LoginMode.Kakao)
            {
                Debug.Log("arrayHaveItem count : " + JsonData.Instance.arrayHaveItem.Count);
                JsonData.Item ji = JsonData.Instance.arrayHaveItem[i];
                tInt = int.Parse(ji.level1);
            }
            else if (JsonData.Instance.loginMode == LoginMode.China)
            {
                Debug.Log("arrayHaveItem count : " + JsonData.Instance.arrayHaveItem.Count);
                JsonData.Item ji = JsonData.Instance.arrayHaveItem[i];
                tInt = int.Parse(ji.level1);
            }
            else if (JsonData.Instance.loginMode == LoginMode.Guest)
            {
                tInt = 0;
            }

            // The displayed count is capped at 999; for example 1234 shows as "999".
            if(tInt >= 999)
            {
                txtF.text = "999";
            }
            else
            {
                txtF.text = tInt.ToString();
            }

            // Frames are 1-based, so slot 0 shows icon frame 1.
            iconMC.gotoAndStop(i + 1);

            // Only the focused slot shows its focus highlight.
            if (i == curFocusItem)
            {
                focusMC.visible = true;
            }
            else
            {
                focusMC.visible = false;
            }
        }

        // The price text and the name and description frames all follow curFocusItem; for example
        // focus 2 shows itemPrice[2] and frame 3.
        TextField gpriceTxtF = mainMC.getChildByName<TextField>("gprice");
        gpriceTxtF.text = GlobalData.itemPrice[curFocusItem].ToString();
        MovieClip inameMC = mainMC.getChildByName<MovieClip>("iname");
        inameMC.gotoAndStop(curFocusItem + 1);
        MovieClip itxtMC = mainMC.getChildByName<MovieClip>("itxt");
        itxtMC.gotoAndStop(curFocusItem + 1);
    }

    public void setVisible(bool res)
    {
        mainMC.visible = res;
    }
    /// <summary>
    /// Swaps in the clip for character num, then sets the lock overlay and the unlock or one-key
    /// button from that character's level1, and finally redraws the level panels through
    /// displayCharInfo.
    /// </summary>
    public void displayChar(int num)
    {
        InfolockBg = mainMC.getChildByName<MovieClip>("lockInfoBg");
        charshowNum = num;
        MovieClip charBoxMC = mainMC.getChildByName<MovieClip>("charBox");
        // Crops the character box to 280 by 250 so the scaled character clip does not spill
        // outside it.
        charBoxMC.clipRect = new Rect(0, 0, 280, 250);

        // Removes the previous character clip first, so only one is ever inside charBox.
        if (charMC != null)
        {
            charBoxMC.removeChild(charMC);
        }
        charMC = new MovieClip("mySWF/common_china.swf:char_" + num);
        charMC.scaleX = charMC.scaleY = 0.8f;
        charMC.x = 147;
        charMC.y = 254;
        charBoxMC.addChild(charMC);
        
        // If no record matches the code, the overlay and buttons keep whatever state they had
        // before.
        string itemCode = "A000" + (charshowNum + 1);
        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
        {
            JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
            if (ji == null) continue;
            if (itemCode.Equals(ji.itemCode))
            {
                // A level1 of zero or more means owned or unlocked; a negative value means locked,
                // and the unlock button for the character's price is shown.
                if (int.Parse(ji.level1) >= 0)
                {
                    InfolockBg.visible = false;
                    SetUnlockPlayerBTShow(0);
                }
                else
                {
                    InfolockBg.visible = true;
                    SetUnlockPlayerBTShow(GlobalData.characterPrice[charshowNum] * -1);
                }

            }
        }

        displayCharInfo(num);
    }

    /// <summary>
    /// Fills in the level texts, upgrade costs and stat bonuses for character num, using level1 as
    /// tBLev and level2 as tPLev.
    /// </summary>
    public void displayCharInfo(int num)
    {
        // The check skips hiding the coconut object when the NGUI manager has not been created.
        if (TitleNGUIManager._instance != null)
        {
            TitleNGUIManager._instance.coconut.SetActive(false);
        }

        // Both levels stay 0 if no record matches; a locked character's negative level1 flows into
        // the texts and costs below as negative numbers.
        int tBLev = 0;
        int tPLev = 0;

        string itemCode = "A000" + (num + 1);
        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
        {
            JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
            if (ji == null) continue;
            if (itemCode.Equals(ji.itemCode))
            {
                tBLev = int.Parse(ji.level1);
                tPLev = int.Parse(ji.level2);

                Debug.Log(tBLev + "   dengji  " + tPLev);
            }
        }

        TextField bLevTxtF = mainMC.getChildByName<TextField>("bLev");
        bLevTxtF.text = tBLev.ToString();
        TextField pLevTxtF = mainMC.getChildByName<TextField>("pLev");
        pLevTxtF.text = tPLev.ToString();

        MovieClip charNameMC = mainMC.getChildByName<MovieClip>("charName");
        charNameMC.gotoAndStop(num + 1);

        MovieClip levUp_0 = mainMC.getChildByName<MovieClip>("levUp_0");
        MovieClip icon0 = levUp_0.getChildByName<MovieClip>("kind");
        icon0.gotoAndStop(1);

        TextField CUprice_0 = levUp_0.getChildByName<TextField>("txt");
        // Upgrade cost is the current level times CHARACTER_UPGRADE_TERM, so level 0 costs
        // nothing; btClick uses the same formula to check funds.
        int p0 = tBLev * GlobalData.CHARACTER_UPGRADE_TERM;
        CUprice_0.text = p0.ToString();

        MovieClip levUp_1 = mainMC.getChildByName<MovieClip>("levUp_1");
        MovieClip icon1 = levUp_1.getChildByName<MovieClip>("kind");
        icon1.gotoAndStop(1);

        TextField CUprice_1 = levUp_1.getChildByName<TextField>("txt");
        int p1 = tPLev * GlobalData.CHARACTER_UPGRADE_TERM;
        CUprice_1.text = p1.ToString();

        MovieClip bonusMC = mainMC.getChildByName<MovieClip>("bonus");
        TextField bonusPre0 = bonusMC.getChildByName<TextField>("pre0");
        TextField bonusNext0 = bonusMC.getChildByName<TextField>("next0");

        // Bonus is 5 per level level1; for example level 3 shows 15 now and 20 at the next level.
        int p21 = tBLev * 5;
        int p211 = (tBLev + 1) * 5;
        bonusPre0.text = p21.ToString();
        bonusNext0.text = p211.ToString();
        Debug.Log(bonusPre0.text + "   **   " + bonusNext0.text);

        MovieClip lifeMC = mainMC.getChildByName<MovieClip>("life");
        TextField lifePre0 = lifeMC.getChildByName<TextField>("pre0");
        TextField lifeNext0 = lifeMC.getChildByName<TextField>("next0");

        // Life uses the same 5-per-level rule with level2.
        int p31 = tPLev * 5;
        int p311 = (tPLev + 1) * 5;
        lifePre0.text = p31.ToString();
        lifeNext0.text = p311.ToString();
    }

    /// <summary>
    /// Wraps the named child clip as a button, gives it an id, subscribes btClick and stores it for
    /// clear. All buttons share one handler and differ only in id.
    /// </summary>
    void makeBT(MovieClip _parent, string _name, int _id)
    {
        MovieClip mc = _parent.getChildByName<MovieClip>(_name);
        Debug.Log(mc.name);
        CmyInstButton bu = new CmyInstButton(mc);
        bu.id = _id;
        bu.mh += new myHnd(btClick);
        btArray.Add(bu);
    }

    /// <summary>
    /// Handles every button. It leaves early while the unlock dialog or an alert is open, and in
    /// Guest mode it allows only the start button (4) and shows a guest alert for everything else.
    /// It then acts by id; the item-slot and navigation ids are checked in a second chain that runs
    /// after the first.
    /// </summary>
    public void btClick(int id)
    {
        if (GlobalData.isOnUnlockbuydialog)
        {
            return;
        }
        Debug.Log("biu biu biu ,bu lun dian ji na ge an niu   +++++   " + id);
        if (GlobalData.IS_ALERTVIEW_SHOW) return;
        if (JsonData.Instance.loginMode == LoginMode.Guest && id != 4)
        {
            GameObject _alertView = GlobalFunction.Instance.findAlertView();
            _alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.Guest_DontUse, alertViewClickButtonIndex);
            return;
        }

        //界面切换		
        if (id == 5 || id == 6 || id == 104)
        {
            TitleNGUIManager._instance.setMoreBut(false);
        }

        Debug.Log("id : " + id);

        // Both current levels of the shown character are read here, so a Kakao upgrade can resend
        // the level that is not changing.
        int curLevelB = 0;
        int curLevelP = 0;
        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
        {
            JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
            if (ji == null) continue;
            if (("A000" + (charshowNum + 1)).Equals(ji.itemCode))
            {
                curLevelB = int.Parse(ji.level1);
                curLevelP = int.Parse(ji.level2);
            }
        }

        // Raises level1 while it is below CHARACTER_UPGRADE_MAX. Kakao sends the new level to the
        // server and refreshes in itemWithMoneyUpdateComplete. China increments the record, saves
        // and refreshes here.
        if (id == 0) // 业务技能 0业务技能 <0锁定
        {
            int lev = 0;
            string itemCode = "A000" + (charshowNum + 1);
            for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
            {
                JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
                if (ji == null) continue;
                if (itemCode.Equals(ji.itemCode))
                {
                    lev = int.Parse(ji.level1);
                }
            }
            if (lev < GlobalData.CHARACTER_UPGRADE_MAX)
            {
                int price = lev * GlobalData.CHARACTER_UPGRADE_TERM;
                // checkMoney is given the cost as a negative amount; when it rejects that amount,
                // the parent's makePop runs instead.
                if (ItemWithMoneyUpdate.Instance.checkMoney(-price, 0) == true)
                {
                    if (JsonData.Instance.loginMode == LoginMode.Kakao)
                    {
                        ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(itemCode, lev + 1, curLevelP, itemWithMoneyUpdateComplete, itemWithMoneyUpdateError);
                    }
                    else if (JsonData.Instance.loginMode == LoginMode.China)
                    {
                        // Local path: the level string is parsed, incremented and written back;
                        // for example "4" becomes "5". The whole private data is then saved.
                        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
                        {
                            JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
                            if (ji == null) continue;

                            if (itemCode.Equals(ji.itemCode))
                            {
                                ji.level1 = string.Format("{0}", int.Parse(ji.level1) + 1);
                            }
                        }
                        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
                        displayCharInfo(charshowNum);
                        mparent.displayState();
                        setItem();

                    }
                }
                else
                {
                    mparent.makePop();
                }
            }
            else
            {
                // At max level only an alert is shown; its callback does nothing.
                GameObject _alertView = GlobalFunction.Instance.findAlertView();
                _alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.MAXLEVEL, _alertViewClickButtonIndex);
            }
        }
        else if (id == 1) // 生存技能 0业务技能 <0锁定
        {
            // Same flow as id 0, but it raises level2 and sends the unchanged level1 (curLevelB)
            // with it.
            int lev = 0;
            string itemCode = "A000" + (charshowNum + 1);
            for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
            {
                JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
                if (ji == null) continue;
                if (itemCode.Equals(ji.itemCode))
                {
                    lev = int.Parse(ji.level2);
                }
            }
            if (lev < GlobalData.CHARACTER_UPGRADE_MAX)
            {
                int price = lev * GlobalData.CHARACTER_UPGRADE_TERM;
                if (ItemWithMoneyUpdate.Instance.checkMoney(-price, 0) == true)
                {
                    if (JsonData.Instance.loginMode == LoginMode.Kakao)
                    {
                        ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(itemCode, curLevelB, lev + 1, itemWithMoneyUpdateComplete, itemWithMoneyUpdateError);
                    }
                    else if (JsonData.Instance.loginMode == LoginMode.China)
                    {
                        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
                        {
                            JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
                            if (ji == null) continue;

                            if (itemCode.Equals(ji.itemCode))
                            {
                                ji.level2 = string.Format("{0}", int.Parse(ji.level2) + 1);
                            }
                        }
                        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
                        displayCharInfo(charshowNum);
                        mparent.displayState();
                        setItem();
                    }
                }
                else
                {
                    mparent.makePop();
                }
            }
            else
            {
                GameObject _alertView = GlobalFunction.Instance.findAlertView();
                _alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.MAXLEVEL, _alertViewClickButtonIndex);
            }

        }
        else if (id == 3) // 购买道具
        {
            // Buys one of the focused item. The item code comes from curFocusItem (0 to 3), and
            // the new count is the owned level1 plus one.
            int price = GlobalData.itemPrice[curFocusItem];
            if (ItemWithMoneyUpdate.Instance.checkMoney(-price, 0) == true)
            {
                Debug.Log("shi zhe li me ???");

                int level = 0;
                string itemCode = string.Empty;

                switch (curFocusItem)
                {
                    case 0: itemCode = JsonCommon.Item.itemCodeB0001; break;
                    case 1: itemCode = JsonCommon.Item.itemCodeB0002; break;
                    case 2: itemCode = JsonCommon.Item.itemCodeB0003; break;
                    case 3: itemCode = JsonCommon.Item.itemCodeB0004; break;
                }

                // If no owned record matches, level stays 0: Kakao then requests a count of 1,
                // while the China loop finds nothing to update.
                for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++)
                {
                    JsonData.Item ji = JsonData.Instance.arrayHaveItem[i];
                    if (ji == null) continue;
                    if (itemCode.Equals(ji.itemCode))
                    {
                        level = int.Parse(ji.level1);
                    }
                }

                if (JsonData.Instance.loginMode == LoginMode.Kakao)
                {
                    ItemWithMoneyUpdate.Instance.itemWithMoneyUpdate(itemCode, level + 1, 0, itemWithMoneyUpdateComplete, itemWithMoneyUpdateError);
                }
                else if (JsonData.Instance.loginMode == LoginMode.China)
                {
                    for (int i = 0; i < JsonData.Instance.arrayHaveItem.Count; i++)
                    {
                        JsonData.Item ji = JsonData.Instance.arrayHaveItem[i];
                        if (ji == null) continue;

                        if (itemCode.Equals(ji.itemCode))
                        {
                            ji.level1 = string.Format("{0}", level + 1);
                        }
                    }
                    PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
                    displayCharInfo(charshowNum);
                    mparent.displayState();
                    setItem();
                }
            }
            else
            {
                mparent.makePop();
            }
        }
        else if (id == 4) // 出击！
        {
            // With zero or fewer flowers the game does not start; control passes to the parent's
            // button 0, the same action the Need_Flower alert triggers.
            if (int.Parse(JsonData.Instance.flower) <= 0)
            {
                mparent.btClick(0); ;
                return;
            }

            string itemCode = "A000" + (charshowNum + 1);
            for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
            {
                JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
                if (ji == null) continue;
                if (itemCode.Equals(ji.itemCode))
                {
                    // A locked character opens the role purchase page instead of starting, and
                    // sets a flag telling that page not to change the character.
                    if (int.Parse(ji.level1) < 0)
                    {
                        GlobalData.isNotButtoChangeChar = true;

                        mparent.popBack();
                        mparent.titleNGUIManager.initPage(Title_Page.Title_Page_RoleLibao2);
                        return;
                    }
                    // Commits the shown character as the current one, saves, tears down both
                    // screens' buttons and starts the game; nothing happens if no record matches.
                    JsonData.Instance.curCharacterIntValue = charshowNum;    // 出击改变角色

                    // save
                    PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
                    clear();
                    mparent.clear();
                    TitleNGUIManager._instance.setMoreBut(false);
                    mparent.main.startGame();
                }

            }
        }
        else if (id == 5)  // 更换角色
        {
            for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
            {
                JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
                if (ji == null) continue;
            }

            // The character chooser is parent page 0 and the weapon screen (id 6) is page 1.
            ShowChooseRole();
        }
        else if (id == 6) // 更换武器界面
        {
            mparent.changeChar(1);
        }

        //道具文字提示更换
        if (id >= 10 && id < 99)    // 道具选择
        {
            id -= 10;
            curFocusItem = id;
            setItem();
        }
        else if (id == 101)
        {
            // The left arrow stops at index 0 and the right arrow stops at 4, so charshowNum stays
            // in 0 to 4 and matches clips char_0 to char_4.
            if (charshowNum > 0)
            {
                displayChar(charshowNum - 1);
            }
        }
        else if (id == 102)
        {
            if (charshowNum < 4)
            {
                displayChar(charshowNum + 1);
            }
        }
        else if (id == 103)	// Onekey升级
        {
            string itemCode = "A000" + (charshowNum + 1);

            for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
            {
                JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
                if (ji == null) continue;
                if (itemCode.Equals(ji.itemCode))
                {
                    if (int.Parse(ji.level1) >= GlobalData.CHARACTER_UPGRADE_MAX)
                    {
                        GameObject _alertView = GlobalFunction.Instance.findAlertView();
                        _alertView.GetComponent<AlertView>().showAlertView(AlertViewStyle.MAXLEVEL, _alertViewClickButtonIndex);
                        return;
                    }
                }
            }

            TitleNGUIManager._instance.initPage(Title_Page.Title_Page_UnlockBuyDiaog);
            if (UnlockBuyDialog._instance != null)
            {
                UnlockBuyDialog._instance.SetInfo(3, charshowNum, 0);
            }
        }
        else if (id==104)
        {
            //打开角色购买界面2
            unlockplayerIsfromMain = true;
            // Sets both flags, then returns to the parent and opens the role purchase page.
            GlobalData.isFromMainToBuyRole2 = true;
            mparent.popBack();
            mparent.titleNGUIManager.initPage(Title_Page.Title_Page_RoleLibao2);
        }
    }

    /// <summary>
    /// Marks the shown character as unlocked at level 1, makes it the current character by item
    /// code, saves and redraws. displayChar then re-checks level1, so the lock overlay hides and
    /// the one-key button returns.
    /// </summary>
    public void UnlockPlayer()
    {
        string itemCode = "A000" + (charshowNum + 1);

        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
        {
            JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];
            if (ji == null) continue;
            if (itemCode.Equals(ji.itemCode))
            {
                ji.level1 = "1";
            }
        }
        JsonData.Instance.curCharacter = itemCode;

        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
        displayChar(charshowNum);
        mparent.displayState();
        setItem();
    }

    /// <summary>
    /// Empty callback for max-level alerts, where no follow-up action is needed.
    /// </summary>
    private void _alertViewClickButtonIndex(AlertView alertView)
    {
    }

    /// <summary>
    /// Sets both levels of the shown character to CHARACTER_UPGRADE_MAX, but only if it is already
    /// unlocked (level1 zero or more), then saves and redraws everything.
    /// </summary>
    public void onKeyMaxLevel()
    {
        string itemCode = "A000" + (charshowNum + 1);

        for (int i = 0; i < JsonData.Instance.arrayHaveCharacter.Count; i++)
        {
            JsonData.Item ji = JsonData.Instance.arrayHaveCharacter[i];

            if (ji == null) continue;
            if (itemCode.Equals(ji.itemCode))
            {
                if (int.Parse(ji.level1) >= 0)
                {
                    ji.level1 = string.Format("{0}", GlobalData.CHARACTER_UPGRADE_MAX);
                    ji.level2 = string.Format("{0}", GlobalData.CHARACTER_UPGRADE_MAX);
                }
            }
        }

        PlayerPrefsX.SetString(Define.LocalSaveData.PRIVATE_DATA, UserUpdate.Instance.getPrivateData());
        displayChar(charshowNum);
        mparent.displayState();
        setItem();
    }

    #region ShowChooseRole
    public void ShowChooseRole()
    {
        mparent.changeChar(0);
    }
    #endregion

    /// <summary>
    /// Callback for the guest alert; it acts only when OK is pressed on a Need_Flower alert, by
    /// sending the player to buy flowers.
    /// </summary>
    private void alertViewClickButtonIndex(AlertView alertView)
    {
        Debug.Log(string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));
        if (alertView.buttonIndex == GlobalData.ALERTVIEW_OK)
        {
            switch (alertView.alertViewStyle)
            {
                case AlertViewStyle.Need_Flower:
                    mparent.btClick(0);      // 去购买花
                    break;
            }
        }
    }

    /// <summary>
    /// Success path for Kakao upgrades and purchases; it redraws the same three views that the
    /// China path refreshes directly.
    /// </summary>
    private void itemWithMoneyUpdateComplete()
    {
        Debug.Log("itemWithMoneyUpdateComplete Success!");
        displayCharInfo(charshowNum);
        mparent.displayState();
        setItem();
    }

    /// <summary>
    /// On failure it only logs; the displayed levels and counts are left unchanged.
    /// </summary>
    private void itemWithMoneyUpdateError(string message)
    {
        Debug.Log("itemWithMoneyUpdateError Error! : " + message);
    }

	/// <summary>
	/// Detaches btClick from every registered button. Removing a new delegate works because C#
	/// delegates built from the same target and method compare equal. btArray itself is not
	/// emptied.
	/// </summary>
	public void clear(){
		foreach(CmyInstButton bt in btArray)
		{
			bt.clear();
			bt.mh -= new myHnd(btClick);
		}
	}
}
