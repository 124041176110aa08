/*
 * Pause panel that publishes itself as the static instance in Awake, shows a portrait picked by
 * the current character number, and destroys its own object when Close is called.
 */
using UnityEngine;

public class MainPause : MonoBehaviour
{
    public static MainPause _instance;
    public Transform But_continue;
    public Transform But_main;
    public Transform But_Setup;
    public UISprite role;

    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {

        role.spriteName = "Pause_role_" + JsonData.Instance.curCharacterIntValue;
    }
    public void Close()
    {
        Destroy(this.gameObject);
    }
}
