/*
 * Shows a message in a dialog reached through a static instance. With the mission flag, showing
 * the dialog destroys the mission board, and closing it rebuilds the board from the manager's
 * prefab under the dialog's parent before the dialog destroys itself.
 */
using UnityEngine;

public class MainDialog : MonoBehaviour {
    public enum Flag { MAINMISSION = 1, MAINEXCHANGE = 2 };
    public static MainDialog _instance;
    Flag curFlag;
    public Transform But_Close,But_OK;
    public UILabel info;

    void Awake() {
        _instance = this;
    }

    void Start() {
        UIEventListener.Get(But_Close.gameObject).onClick = Close;
        UIEventListener.Get(But_OK.gameObject).onClick = Close;
    }

    public void SetInfo(string str,Flag flag) {
        info.text = str;
        curFlag = flag;
        switch (curFlag) {
            case Flag.MAINMISSION: {
                Destroy(MainMission._instance.gameObject);
            } break;
            default: break;
        }
    }

    void Close(GameObject obj) {
        switch (curFlag) {
            case Flag.MAINMISSION: {
                // If a board still exists, this returns before the Destroy call below, so the
                // dialog stays open.
                if (MainMission._instance != null)
                    return;
                Transform reBoard = Instantiate(TitleNGUIManager._instance._MainMissionPrefab) as Transform;
                // Parenting the board under the dialog's own parent puts it back in the same UI
                // tree.
                reBoard.parent = this.transform.parent;
                reBoard.localPosition = new Vector3(0, 0, -5);
                reBoard.localScale = new Vector3(1, 1, 1);
            }break;
        }
        Destroy(gameObject);
    }
}
