/*
 * Homing bullet that must be spawned as a child of a soliderai unit. Start locks onto the parent's
 * nearest enemy and schedules self-destruction, and Update steers toward that enemy. A hit on the
 * enemy's box collider lowers its health bar and destroys the bullet.
 */
using UnityEngine;

public class zidanscript : MonoBehaviour {

    private soliderai si;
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
        si = fu.GetComponent<soliderai>();
        lessdi = si.findlessdi();
        // Timed cleanup, so a bullet that never reaches its target is removed after 1.5 seconds.
        Invoke("des_z", 1.5f);
	}
	
	private void Update () {
        if(lessdi!=null)
        {
            transform.LookAt(lessdi.transform.position);
            // Moves 2 units along its own forward axis each frame, not per second.
            transform.Translate(Vector3.forward * 2);
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        if(coll.GetType().Name == "BoxCollider")
        {
            if(lessdi!=null)
            {
                // Only the target picked at Start counts; other colliders the bullet passes
                // through are ignored.
                if(coll.transform==lessdi.transform)
                {
                    ch_xutiao = coll.transform.FindChild("em_xuetiao").gameObject;
                    lfsc = ch_xutiao.GetComponent<lifetiaoscript>();
                    truetiao = lfsc.gettiao();
                    uipb = truetiao.GetComponent<UIProgressBar>();
                    // Each hit lowers the bar by 0.2 of its range.
                    uipb.value -= 0.2f;
                    if (uipb.value <= 0)
                    {
                        // An emptied bar sends the shooter back to SOUSUO so it searches for a new
                        // target.
                        si.solider_state = soliderai.soliderState.SOUSUO;
                    }
                    Destroy(gameObject);
                }
            }
            
        }
    }
    private void des_z()
    {
        Destroy(gameObject);
    }
}
