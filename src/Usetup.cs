/*
 * Builds and runs a settings popup loaded from a SWF movie clip and added to a shared Stage, with
 * seven buttons whose clicks all go through btClick by numeric id. initPage builds the clip once
 * per opening, scales and centres it, and sets the sound and effect toggle frames from global
 * flags. Toggle clicks are saved to PlayerPrefs and global state. The close button detaches the
 * handlers and returns control to the in-game or title camera, chosen by isGame. Logout and
 * unregister run as a chain: confirmation alert, an async Kakao or server call, then a restart
 * alert whose OK reloads the logo scene.
 */
using UnityEngine;
using System.Collections;

using pumpkin.display;
using pumpkin.text;

public class Usetup
{
		/// <summary>
		/// Holds the CmyInstButton wrappers made in makeBT so that clear can detach btClick from
		/// each one; it stays null until initPage runs.
		/// </summary>
		private ArrayList btArray;
		public MovieClip mainMC;	
		/// <summary>
		/// Only one of the two parents is used, chosen by isGame: mparent on the title screen and
		/// mparent_game in game.
		/// </summary>
		private titleOverlayCamera mparent;
		private myOverlayCamera mparent_game;
		private Stage baseMC;
    private Vector2 scale;
		/// <summary>
		/// Blocks initPage from building a second clip while one is shown; initPage sets it after
		/// the buttons are wired, and the close branch of btClick resets it.
		/// </summary>
		public bool isOpen;
    private bool isGame;
		
    public Usetup(Stage _baseMC, titleOverlayCamera _parent, myOverlayCamera _parent_game, Vector2 _scale, bool _isgame)
		{
			baseMC = _baseMC;
			mparent = _parent;
      mparent_game = _parent_game;
      scale = _scale;
      isGame = _isgame;
		}
		
		public void initPage()
		{
				if (isOpen == false) {
            if (JsonData.Instance.loginMode == LoginMode.China)
            {
                mainMC = new MovieClip("mySWF/common_china.swf:m_setup");
            }
            else
            {
                mainMC = new MovieClip("mySWF/common.swf:m_setup");
            }
					
            // The smaller axis scale keeps the 640-wide layout's aspect ratio; for example, scale
            // (1.5, 2) gives 1.5, and on a 1080-wide screen x = |1080 - 960| / 2 = 60.
            float p_scale = Mathf.Min(scale.x, scale.y);

            mainMC.scaleX = mainMC.scaleY = p_scale;
            mainMC.x = Mathf.Abs((Screen.width - (640 * p_scale)) / 2);
						// The vertical offset uses scale.y alone rather than p_scale, so it
						// follows screen height.
						mainMC.y = 85 * scale.y;

						baseMC.addChild (mainMC);

						btArray = new ArrayList ();
						// closeBT gets id -1 so that btClick takes its close branch; b0 to b5 get
						// ids equal to their name suffix, which btClick relies on when it looks up
						// "b" + id.
						makeBT (mainMC, "closeBT", -1);
						makeBT (mainMC, "b0", 0);
						makeBT (mainMC, "b1", 1);
						for (int i = 2; i <= 5; i++) makeBT (mainMC, "b" + i, i);

						isOpen = true;

            if (JsonData.Instance.loginMode == LoginMode.Kakao)
            {
                // These text fields are filled only in Kakao login mode; in other modes they keep
                // the clip's own content.
                TextField tf_textfieldkakaoid = mainMC.getChildByName<TextField>("textfieldkakaoid");
                tf_textfieldkakaoid.text = KakaoGameUserInfo.Instance.user_id;
            }
            else
            {

            }

            TextField tf_textfieldversion = mainMC.getChildByName<TextField>("textfieldversion");
            if (JsonData.Instance.loginMode == LoginMode.Kakao)
            {
                tf_textfieldversion.text = KakaoGameInfo.Instance.current_version_for_android;

                AndroidAPIManager.Instance.getPushInfo();
            }
            else
            {

            }

						// On both toggles, frame 1 means on and frame 2 means off; only b0 (sound)
						// and b1 (effect) are set here.
						for (int i = 0; i < 2; i++) {
								MovieClip p_mc = mainMC.getChildByName<MovieClip> ("b" + i);
                if (i == 0)
                {
                    if (GlobalFunction.Instance.isSound)
                    {
                        p_mc.gotoAndStop(1);
                    }
                    else
                    {
                        p_mc.gotoAndStop(2);
                    }
                }
                else if (i == 1)
                {
                    if (GlobalFunction.Instance.isEffect)
                    {
                        p_mc.gotoAndStop(1);
                    }
                    else
                    {
                        p_mc.gotoAndStop(2);
                    }
                }
        }
				}
		}
		
		/// <summary>
		/// Needs initPage to have created mainMC first.
		/// </summary>
		public void setVisible(bool res)
		{
				mainMC.visible = res;
		}
		
		/// <summary>
		/// Wraps the named child clip; the wrapper's mh event calls btClick with the id given here.
		/// </summary>
		private void makeBT(MovieClip _parent, string _name, int _id)
		{
				MovieClip mc = _parent.getChildByName <MovieClip>(_name);
		  		CmyInstButton buf = new CmyInstButton(mc);
		  		buf.id = _id;
				buf.mh += new myHnd(btClick);
				btArray.Add(buf);
		}
		
		public void btClick(int id)
		{
        // While an alert is on screen, every click is ignored, so the popup cannot be closed or a
        // second dialog opened under a pending confirmation.
        if (GlobalData.IS_ALERTVIEW_SHOW)
        {
            return;
        }

        // For the close button this looks up "b-1"; p_mc is used only in the branches for ids 0 to
        // 2.
        MovieClip p_mc = mainMC.getChildByName<MovieClip>("b" + id);

        if (id == 0)
        {
            bool p_bool = !GlobalFunction.Instance.isSound;

            // Saved as 1 or 0 under "isSound" so the choice survives restarts.
            PlayerPrefs.SetInt("isSound", (p_bool) ? 1 : 0);
            GlobalFunction.Instance.isSound = p_bool;

            if (p_bool)
            {
                if (isGame)
                {
                    GlobalFunction.Instance.isSound = true;

                    // Both in-game branches make the same playBG call with the track at index
                    // rSnd; they differ only in the isSound value set just before it.
                    mparent_game.main.playBG(mparent_game.main.bgSounds[mparent_game.main.rSnd]);
                }
                else
                {
                    mparent.main.bgPlay();
                }

                p_mc.gotoAndStop(1);
            }
            else
            {
                if (isGame)
                {
                    GlobalFunction.Instance.isSound = false;

                    mparent_game.main.playBG(mparent_game.main.bgSounds[mparent_game.main.rSnd]);
                }
                else
                {
                    // On the title screen, turning sound off stops the main audio source directly
                    // instead of going through a play call.
                    mparent.main.audio.Stop();
                }

                p_mc.gotoAndStop(2);
            }
        }
        else if (id == 1)
        {
            bool p_bool = !GlobalFunction.Instance.isEffect;

            GlobalFunction.Instance.isEffect = p_bool;
            PlayerPrefs.SetInt("isEffect", (p_bool) ? 1 : 0);

            if (p_bool)
            {
                p_mc.gotoAndStop(1);
            }
            else
            {
                p_mc.gotoAndStop(2);
            }
        }
        else if (id == 2)
        {
            if (JsonData.Instance.loginMode == LoginMode.Kakao)
            {
                // The push flag is toggled locally first, then the frame is updated and the new
                // value is passed to setPushRegist.
                GlobalData.isPushToken = !GlobalData.isPushToken;

                if (GlobalData.isPushToken)
                {
                    p_mc.gotoAndStop(1);
                }
                else
                {
                    p_mc.gotoAndStop(2);
                }

                Debug.Log("setPushRegist : " + GlobalData.isPushToken);
                AndroidAPIManager.Instance.setPushRegist(GlobalData.isPushToken);
            }
            else
            {

            }
        }
        else if (id == 3)
        {
            if (JsonData.Instance.loginMode == LoginMode.Kakao)
            {
                // Logout happens only after confirmation; alertViewClickButtonIndex receives the
                // user's choice.
                GameObject obj_alertview = GlobalFunction.Instance.findAlertView();
                obj_alertview.GetComponent<AlertView>().showAlertView(AlertViewStyle.Logout, new AlertView.alertViewDelegate(alertViewClickButtonIndex));
            }
            else
            {

            }
        }
        else if (id == 4)
        {
            // Unlike ids 2, 3 and 5, which do nothing outside Kakao mode, email sending runs in
            // every login mode.
            AndroidAPIManager.Instance.emailSend();
        }
        else if (id == 5)
        {
            if (JsonData.Instance.loginMode == LoginMode.Kakao)
            {
                GameObject obj_alertview = GlobalFunction.Instance.findAlertView();
                obj_alertview.GetComponent<AlertView>().showAlertView(AlertViewStyle.Unregister, new AlertView.alertViewDelegate(alertViewClickButtonIndex));
            }
            else
            {
                
            }
        }
			    else if (id == -1) {
            // The order is: mark closed, detach the button handlers, remove the clip, then notify
            // the parent, so a later initPage builds a fresh clip.
            isOpen = false;
            clear();

            baseMC.removeChild(mainMC);

            if (isGame)
            {
                mparent_game.resumeClick(null);
            }
            else
            {
                mparent.closePop();
            }
        }
		}

    /// <summary>
    /// Shared callback for all four alert styles, and only the OK button acts: Logout starts a
    /// Kakao logout, Unregister starts a server withdraw, and both restart styles reload the logo
    /// scene.
    /// </summary>
    private void alertViewClickButtonIndex(AlertView alertView)
    {
        Debug.Log(string.Format("Style:{0} / buttonIndex:{1}", alertView.alertViewStyle, alertView.buttonIndex));

        if (alertView.buttonIndex == GlobalData.ALERTVIEW_OK)
        {
            if (alertView.alertViewStyle == AlertViewStyle.Logout)
            {
                KakaoNativeExtension.Instance.Logout(
                    new KakaoResponseHandler.delegateLogoutComplete(onLogoutComplete),
                    new KakaoResponseHandler.delegateLogoutError(onLogoutError)
                );
            }
            else if (alertView.alertViewStyle == AlertViewStyle.Unregister)
            {
                // The server withdraw runs first; the Kakao unregister is reached only from
                // jsonWithdrawComplete, after it succeeds.
                JsonRequestHandler.Instance.Withdraw(JsonCommon.User.withdraw,
                    new JsonResponseHandler.delegateWithdrawComplete(jsonWithdrawComplete),
                    new JsonResponseHandler.delegateWithdrawError(jsonWithdrawError)
                );
            }
            else if (alertView.alertViewStyle == AlertViewStyle.Logout_Restart)
            {                
                Application.LoadLevel(GlobalData.SCENE_NAME_LOGO);
            }
            else if (alertView.alertViewStyle == AlertViewStyle.Unregister_Restart)
            {                                
                Application.LoadLevel(GlobalData.SCENE_NAME_LOGO);
            }
        }
    }
		
		public void clear()
		{
				// Removing a handler with a new myHnd instance still works, because delegate
				// equality compares the target object and the method.
				foreach (CmyInstButton item in btArray) {
						item.clear();
						item.mh -= new myHnd(btClick);
				}
				
				// Emptying the list makes a repeated clear call do nothing.
				btArray.Clear();
		}

    private void onLogoutComplete()
    {
        Debug.Log("userUpdateSuccessForKakao Success!");

        // Sends the logout log, then shows a restart alert whose OK, handled by
        // alertViewClickButtonIndex, reloads the logo scene.
        AdminLog.Instance.SendLog(LogType.LogOut, null);

        GameObject obj_alertview = GlobalFunction.Instance.findAlertView();
        obj_alertview.GetComponent<AlertView>().showAlertView(AlertViewStyle.Logout_Restart,
            new AlertView.alertViewDelegate(alertViewClickButtonIndex));
    }

    /// <summary>
    /// The failure is only logged; no alert is shown and the popup stays open.
    /// </summary>
    private void onLogoutError(string status, string message)
    {
        Debug.Log("onLogoutError! status : " + status + ", message : " + message);
    }

    private void jsonWithdrawComplete()
    {
        Debug.Log("jsonWithdrawComplete Success!");

        // Second step of withdrawal: the Kakao account is unregistered only after the server
        // accepted the withdraw.
        KakaoNativeExtension.Instance.Unregister(
            new KakaoResponseHandler.delegateUnregisterComplete(onUnregisterComplete),
            new KakaoResponseHandler.delegateUnregisterError(onUnregisterError)
        );
    }

    private void jsonWithdrawError(string message)
    {
        Debug.Log("jsonWithdrawError Error! : " + message);
    }

    private void onUnregisterComplete()
    {
        Debug.Log("onUnregisterComplete Success!");

        // Sends the withdraw log, then shows the Unregister_Restart alert, whose OK reloads the
        // logo scene.
        AdminLog.Instance.SendLog(LogType.WithDrawRequest, null);

        GameObject obj_alertview = GlobalFunction.Instance.findAlertView();
        obj_alertview.GetComponent<AlertView>().showAlertView(AlertViewStyle.Unregister_Restart,
            new AlertView.alertViewDelegate(alertViewClickButtonIndex));
    }

    /// <summary>
    /// Like the other error callbacks, this only logs; the user gets no feedback.
    /// </summary>
    private void onUnregisterError(string status, string message)
    {
        Debug.Log("onUnregisterError! status : " + status + ", message : " + message);
    }
}
