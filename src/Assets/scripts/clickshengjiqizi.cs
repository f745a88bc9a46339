/*
 * When mouse button 0 goes down, casts a ray from the main camera through the pointer. If the ray
 * hits an object named ch_qizi(Clone), it keeps that object for getqizigm and has contrlgame open
 * shengjiqizi.
 */
using UnityEngine;

public class clickshengjiqizi : MonoBehaviour {//点击棋子 打开升级棋子界面

    private GameObject qizigm;
    private RaycastHit hit;

	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.name == "ch_qizi(Clone)")
            {
                qizigm = hit.collider.gameObject;
                GameObject.Find("gamemanager").GetComponent<contrlgame>().openui("shengjiqizi");
            }
        }
	}

    public GameObject getqizigm()
    {
        return qizigm;
    }
}
