/*
 * Per-frame AI for one enemy unit with a separate weapon Animator on its "weapon" child. Update
 * refreshes the "friend" list and clamps position to x in [-24,16], z in [-8,16] and y=1. It then
 * steps a state machine gated by contrlgame's phase: LOAD disables the SphereCollider, schedules
 * it back on after 3 s and stops the weapon's "attack"; HIT chases the nearest friend in SOUSUO
 * and faces the target in ATTACK. After the state step, xianzhidis keeps the unit at least 4 units
 * from any current target in every phase, and the state is logged each frame.
 */
using UnityEngine;

public class er_diren : MonoBehaviour
{
	private bool bool_zy;

	public Animator anni;

	private contrlgame cg;

	private contrlgame.gamestate gs;

	private GameObject[] alldi;

	public Vector3 drpos;

	private GameObject dr_go;
	
	private GameObject lessdi;

	/// <summary>
	/// Set by OnTriggerEnter; STAND checks it to choose between ATTACK and SOUSUO.
	/// </summary>
	private Collider cccol;

	private lifetiaoscript lifet;

	private zidanscript zdc;

	/// <summary>
	/// Set while a friend's BoxCollider stays inside this trigger; nothing in this class clears it.
	/// </summary>
	private Collider stayco;

	private float w;

	private GameObject obaani;

	private int xmax = 16;

	private int zmax = 16;

	private int xmin = -24;

	private int zmin = -8;

	private bool bool_qh = true;

	public er_diren.soliderState solider_state;

	/// <summary>
	/// Animator on the "weapon" child; its "attack" bool is true only in ATTACK and is cleared in
	/// SOUSUO and during LOAD.
	/// </summary>
	private Animator weapani;

	public er_diren.soliderState getsoliderstate()
	{
		return this.solider_state;
	}

	public void setsoliderstate(er_diren.soliderState ss)
	{
		this.solider_state = ss;
	}

	private void Awake()
	{
		GameObject go = GameObject.Find( "gamemanager" );
		this.cg = go.GetComponent<contrlgame>();
		this.anni = base.gameObject.GetComponent<Animator>();
		this.alldi = GameObject.FindGameObjectsWithTag( "friend" );
		this.weapani = base.transform.FindChild( "weapon" ).GetComponent<Animator>();
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.alldi = GameObject.FindGameObjectsWithTag( "friend" );
		this.fanweixianzhi();
		this.soliderupdate();
		// Runs after the state step every frame, not only in ATTACK, and is guarded against a
		// missing target.
		this.xianzhidis();
		Debug.Log(this.solider_state);
	}

	private void soliderupdate()
	{
		this.gs = this.cg.getgamestate();
		
		if (this.gs == contrlgame.gamestate.READY) {
			switch (this.solider_state) {
				case er_diren.soliderState.STAND:
					break;
				case er_diren.soliderState.SOUSUO:
					break;
				case er_diren.soliderState.ATTACK:
					break;
			}
		}
		// This runs on every LOAD frame, so a new Invoke is queued and the collider is disabled
		// again each frame. It stays on only once LOAD has ended and a pending call fires.
		if (this.gs == contrlgame.gamestate.LOAD) {
			base.transform.GetComponent<SphereCollider>().enabled = false;
			base.Invoke( "changecollider", 3f );
			this.weapani.SetBool(  "attack" , false );
		}
		if (this.gs == contrlgame.gamestate.HIT) {
			switch (this.solider_state) {
			// STAND is left within one HIT frame: ATTACK if a friend has entered the trigger,
			// otherwise SOUSUO.
			case er_diren.soliderState.STAND:
				if (this.cccol != null) {
					this.solider_state = er_diren.soliderState.ATTACK;
				}
				else {
					this.solider_state = er_diren.soliderState.SOUSUO;
				}
				break;
			case er_diren.soliderState.SOUSUO:
				// Adopts the staying collider as the target only if none is set yet; otherwise it
				// keeps moving.
				if ( this.stayco != null && this.dr_go == null) {
					this.dr_go = this.stayco.gameObject;
					this.solider_state = er_diren.soliderState.ATTACK;
				}
				else {
					this.changesolider( this.solider_state );
				}
				break;
			case er_diren.soliderState.ATTACK:
				this.changesolider( this.solider_state );
				break;
			}
		}
	}

	private void changesolider(er_diren.soliderState sls)
	{
		this.solider_state = sls;
		if (sls == er_diren.soliderState.STAND) {
			this.anni.SetBool(  "run" , false );
			this.anni.SetBool(  "standattack" , false );
		}
		// Chasing sets "run" and "atos", clears the weapon's "attack" and "nosou", then takes one
		// movement step.
		if (sls == er_diren.soliderState.SOUSUO) {
			this.anni.SetBool(  "run" , true );
			this.anni.SetBool(  "atos" , true );
			this.weapani.SetBool(  "attack" , false );
			this.anni.SetBool(  "nosou" , false );
			this.yidong();
		}
		// Without a staying collider the state falls back to SOUSUO for the next frame, but this
		// frame still sets the attack bools and turns toward dr_go.
		if (sls == er_diren.soliderState.ATTACK) {
			if (stayco == null) {
				this.solider_state = er_diren.soliderState.SOUSUO;
			}
			this.anni.SetBool(  "atos" , false );
			this.anni.SetBool(  "run" , false );
			this.anni.SetBool(  "nosou" , true );
			base.transform.LookAt( this.dr_go.transform.position );
			this.weapani.SetBool(  "attack" , true );
		}
	}

	/// <summary>
	/// Moves one step per call toward the nearest friend at 8 units/s on each axis. QIAN moves -x
	/// and HOU moves +x; YOU moves +z and ZUO moves -z. Each while loop runs once, and the flags
	/// are left so the next call starts with x again. With deltaTime 0.02 the unit moves 0.16 on x
	/// and 0.16 on z.
	/// </summary>
	private void yidong()
	{
		int speed = 8;
		GameObject lessdi = this.findlessdi();
		er_diren.fangweiqh fa = this.qoh( lessdi );
		er_diren.fangweizy fz = this.zoy( lessdi );
		while (this.bool_qh) {

			if (fa == er_diren.fangweiqh.QIAN) {
				base.transform.Translate( Vector3.left * speed * Time.deltaTime, Space.World );
				this.bool_qh = false;
				this.bool_zy = true;
			}
			if (fa == er_diren.fangweiqh.HOU) {
				base.transform.Translate( Vector3.right * speed * Time.deltaTime, Space.World );
				this.bool_qh = false;
				this.bool_zy = true;
			}
		}
		while (this.bool_zy) {
			if (fz == er_diren.fangweizy.YOU) {
				base.transform.Translate( Vector3.forward * speed * Time.deltaTime, Space.World );
				this.bool_qh = true;
				this.bool_zy = false;
			}
			if (fz == er_diren.fangweizy.ZUO) {
				base.transform.Translate( Vector3.back * speed * Time.deltaTime, Space.World );
				this.bool_qh = true;
				this.bool_zy = false;
			}
		}
	}

	public GameObject findlessdi()
	{
		// Linear scan for the closest friend. Because the test uses <=, ties go to the later
		// index. If alldi is null, the previous lessdi is returned.
		if (this.alldi != null) {
			float minnum = 100000f;
			int lessnum = 0;
			for (int i = 0; i < this.alldi.Length; i++) {
				float dis = Vector3.Distance( base.gameObject.transform.position, this.alldi[i].transform.position );
				if (dis <= minnum) {
					minnum = dis;
					lessnum = i;
				}
			}
			this.lessdi = this.alldi[lessnum];
		}
		return this.lessdi;
	}

	private er_diren.fangweiqh qoh(GameObject tar)
	{
		er_diren.fangweiqh result = er_diren.fangweiqh.QIAN;
		// On an equal x neither test matches, so the default QIAN applies and the unit steps
		// toward -x.
		if (tar.transform.position.x > base.transform.position.x) {
			result = er_diren.fangweiqh.HOU;
		}
		if (tar.transform.position.x < base.transform.position.x) {
			result = er_diren.fangweiqh.QIAN;
		}
		return result;
	}

	private er_diren.fangweizy zoy(GameObject tar)
	{
		// On an equal z the default YOU applies, so the unit steps toward +z.
		er_diren.fangweizy result = er_diren.fangweizy.YOU;
		if (tar.transform.position.z > base.transform.position.z) {
			result = er_diren.fangweizy.YOU;
		}
		if (tar.transform.position.z < base.transform.position.z) {
			result = er_diren.fangweizy.ZUO;
		}
		return result;
	}

	private void fanweixianzhi()
	{
		// Example: a position of (20,3,-10) becomes (16,1,-8).
		base.transform.position = new Vector3(Mathf.Clamp( base.transform.position.x, this.xmin, this.xmax ),1f, Mathf.Clamp( base.transform.position.z, this.zmin, this.zmax ));
	}

	private void OnTriggerEnter(Collider coll)
	{
		// Only a friend's BoxCollider counts, matched by type name. Entering sets the target and
		// switches straight to ATTACK.
		if (coll.tag == "friend" && coll.GetType().Name == "BoxCollider") {
			this.cccol = coll;
			this.drpos = coll.transform.position;
			this.dr_go = coll.gameObject;
			this.solider_state = er_diren.soliderState.ATTACK;
		}
	}

	private void OnTriggerStay(Collider coll)
	{
		if (coll.tag == "friend" && coll.GetType().Name == "BoxCollider") {
			this.stayco = coll;
		}
	}

	private void OnTriggerExit(Collider coll)
	{
	}

	private float getxue(Collider coll)
	{
		// Reads a friend's health as the UIProgressBar value of the bar created by the friend's
		// em_xuetiao lifetiaoscript.
		GameObject xue = coll.transform.FindChild( "em_xuetiao" ).gameObject;
		this.lifet = xue.GetComponent<lifetiaoscript>();
		GameObject tiao = this.lifet.gettiao();
		UIProgressBar uipb = tiao.GetComponent<UIProgressBar>();
		return uipb.value;
	}

	private void changecollider()
	{	
		
		base.transform.GetComponent<SphereCollider>().enabled = true;
	}

	private void xianzhidis()
	{
		float dis = 4f;
		// If the target is closer than 4 units, the unit is pushed out along the target-to-self
		// direction to exactly 4. Example: self at (1,1,0) and target at (0,1,0) gives distance 1
		// and a new position of (4,1,0).
		if (this.dr_go != null && Vector3.Distance(base.gameObject.transform.position,this.dr_go.transform.position)<dis)
      {
          Vector3 v1 = (base.gameObject.transform.position - this.dr_go.transform.position).normalized;
          v1 *=dis;
          base.gameObject.transform.position=this.dr_go.transform.position+v1;
      }
  }

	public enum soliderState
	{
		STAND,
		SOUSUO,
		ATTACK,
		DEAD
	}
	private enum fangweiqh
	{
		QIAN,
		HOU
	}
	private enum fangweizy
	{
		ZUO,
		YOU
	}
}
