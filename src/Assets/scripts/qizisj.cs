/*
 * Acts on the piece picked through the clickshengjiqizi component on "uihuchu". Start caches that
 * piece and its position, and the create methods spawn zhanshipra or youxiapra there, turned -90
 * degrees about y. xsjqz removes the "shengjiqizi(Clone)" object, and desqizi destroys the piece
 * along with the two objects its lifetiaoscript returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class qizisj : MonoBehaviour {

    private GameObject uihu;
    private clickshengjiqizi cksj;
    private Vector3 clickpos;

    public GameObject zhanshipra,youxiapra;

    private GameObject buf;
    private GameObject clickqizi;
    private lifetiaoscript liftsc;

	// Use this for initialization
	void Start () {
        chushihua();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void createzhanshi()
    {
        GameObject.Instantiate(zhanshipra, clickpos, Quaternion.Euler(new Vector3(0, -90, 0)));
    }
    public void createyouxia()
    {
        GameObject.Instantiate(youxiapra, clickpos, Quaternion.Euler(new Vector3(0, -90, 0)));
    }

    public void xsjqz()
    {
        buf = GameObject.Find("shengjiqizi(Clone)");
        GameObject.DestroyObject(buf);
    }

    public void desqizi()
    {
        liftsc = clickqizi.GetComponentInChildren<lifetiaoscript>();
        Destroy(liftsc.gettiao());
        Destroy(liftsc.getming());
        Destroy(clickqizi);
    }

    private void chushihua()
    {
        uihu = GameObject.Find("uihuchu");
        cksj = uihu.GetComponent<clickshengjiqizi>();
        clickqizi = cksj.getqizigm();
        clickpos = clickqizi.transform.position;
    }
}
