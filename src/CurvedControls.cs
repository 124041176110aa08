/*
 * Scrolls a camera forward through a looping strip of land tiles and figures, and pushes one
 * shared offset vector into every listed material so an on-screen slider can bend the scene. Start
 * places the camera, spawns eight tiles and eight figures, then sets the offset. FixedUpdate
 * advances the camera and moves the rearmost tile or figure to the front, so each list keeps the
 * same objects in z order.
 */
using System.Collections;
using UnityEngine;

public class CurvedControls : MonoBehaviour {
    public Material[] Mats;
    public Transform cam, pf_land, man, box;

    ArrayList mapArr, manArr, boxArr;
    Vector2 Offset = Vector2.zero;
    /// <summary>
    /// Starting camera z; the first tile spawns at -30, which puts it 10 units ahead of the camera.
    /// </summary>
    float camPos = -40.0f;

    void Start() {
        Vector3 pos = cam.position;
        pos.z = camPos;
        cam.position = pos;

        mapArr = new ArrayList();
        manArr = new ArrayList();
        boxArr = new ArrayList();

        firstMakeLand();

        Offset.x = 0f;
        Offset.y = -1f;

        foreach (Material m in Mats)
            m.SetVector("_QOffset", Offset);
    }

    void OnGUI() {
        GUILayout.BeginArea(new Rect(5, 40, Screen.width - 10, Screen.height - 10));

        GUILayout.BeginHorizontal();
        GUILayout.Label("xOffset", GUILayout.Width(100));
        Offset.x = GUILayout.HorizontalSlider(Offset.x, -20, 20);
        if (GUILayout.Button("0", GUILayout.Width(30)))
            Offset.x = 0;
        GUILayout.EndHorizontal();

        GUILayout.EndArea();

        foreach (Material m in Mats) {
            m.SetVector("_QOffset", Offset);
        }
    }

    void firstMakeLand() {
        for (int i = 0; i < 8; i++) {
            // Tiles are spaced 18 apart and figures 20 apart, matching the shifts used when they
            // are recycled; tile 7, for example, sits at -30 + 126 = 96.
            Vector3 pos = new Vector3(0, 0, -30 + 18 * (float)i);
            Transform newMap = Instantiate(pf_land, pos, Quaternion.identity) as Transform;
            mapArr.Add(newMap);
            pos = new Vector3(0, 0, -30 + 20 * (float)i);
            Transform newMan = Instantiate(man, pos, Quaternion.identity) as Transform;
            manArr.Add(newMan);
        }
    }

    void FixedUpdate() {
        Vector3 pos = cam.position;
        pos.z += 0.3f;
        cam.position = pos;

        Transform mapfirst = mapArr[0] as Transform;
        // The front tile moves once it falls 18 behind the camera, and at 0.3 per physics step
        // that happens about every 60 steps.
        if (mapfirst.position.z < cam.position.z - 18) {
            Transform maplast = mapArr[mapArr.Count - 1] as Transform;
            mapArr.Remove(mapfirst);
            Vector3 pos0 = maplast.position;
            pos0.z += 18;
            mapfirst.position = pos0;
            mapArr.Add(mapfirst);
        }

        Transform manfirst = manArr[0] as Transform;
        if (manfirst.position.z < cam.position.z - 20) {
            Transform manlast = manArr[manArr.Count - 1] as Transform;
            manArr.Remove(manfirst);
            Vector3 pos0 = manlast.position;
            pos0.z += 20;
            manfirst.position = pos0;
            manArr.Add(manfirst);
        }
    }
}
