/*
 * Holds the panel prefabs and registers itself with Manager on Start. ShowUIPrefab clones a
 * prefab, names it, parents it to p and places it at pos in p's local space with unit or given
 * scale. It then sets the clone's active state and returns it; a null prefab returns null.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private int angle = 0;
  
    public Transform MainSigin;
    public Transform MainLottery;
    public Transform MainSettle;
    public Transform MainDialog;
    public Transform MainFristResurrection;
    public Transform MainPause;

    // Use this for initialization
    void Start()
    {
        Manager.instance.uimanager = this;
    }

    public GameObject ShowUIPrefab(Transform t, string _name, Transform p, Vector3 pos, bool show)
    {
        if (t != null)
        {
            GameObject go = Instantiate(t.gameObject) as GameObject;

            go.name = _name;
            // The parent is set first so that the local position, rotation and scale that follow
            // are relative to p.
            go.transform.parent = p;
            go.transform.localPosition = pos;
            go.transform.localScale = new Vector3(1, 1, 1);

            go.SetActive(show);
            return go;
        }
        return null;
    }


    public GameObject ShowUIPrefab(Transform t, string _name, Transform p, Vector3 pos, Quaternion rot, Vector3 sca, bool show)
    {
        if (t != null)
        {
            GameObject go = Instantiate(t.gameObject) as GameObject;

            go.name = _name;
            go.transform.parent = p;
            go.transform.localPosition = pos;
            go.transform.localRotation = rot;
            go.transform.localScale = sca;

            go.SetActive(show);
            return go;
        }
        return null;
    }
}
