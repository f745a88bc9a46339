/*
 * Same homing bullet for a direnai parent. Its target comes from the parent's findlessdi at Start,
 * and it expires after 1.5 seconds. A box-collider hit on that target lowers its "em_xuetiao" bar
 * by 0.2 and destroys the bullet.
 */
using UnityEngine;

public class zidanscript_d : MonoBehaviour {

    private direnai si;
    private GameObject lessdi;
    private GameObject fu;
    private GameObject ch_xutiao;
    private lifetiaoscript lfsc;
    private GameObject truetiao;
    private UIProgressBar uipb;
    public bool issi;
    private float xueliang;

	private void Start () {
        fu = gameObject.transform.parent.gameObject;
        si = fu.GetComponent<direnai>();
        lessdi = si.findlessdi();
        Invoke("des_z", 1.5f);
    }
	
	private void Update () {
        // Re-aims every frame, so the bullet follows the target as it moves.
        transform.LookAt(lessdi.transform.position);
        transform.Translate(Vector3.forward * 2);
    }

    private void OnTriggerEnter(Collider coll)
    {
        if(coll.GetType().Name == "BoxCollider")
        {
            // Box colliders other than the chosen target's are ignored.
            if(coll.transform==lessdi.transform)
            {
                ch_xutiao = coll.transform.FindChild("em_xuetiao").gameObject;
                lfsc = ch_xutiao.GetComponent<lifetiaoscript>();
                truetiao = lfsc.gettiao();
                uipb = truetiao.GetComponent<UIProgressBar>();
                uipb.value -= 0.2f;
                if (uipb.value <= 0)
                {
                    // An emptied target bar sends the shooter back to SOUSUO.
                    si.solider_state = direnai.soliderState.SOUSUO;
                }
                Destroy(gameObject);
            }
        }
    }
    private void des_z()//一定时间烧毁
    {
        Destroy(gameObject);
    }
}
