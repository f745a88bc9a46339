/*
 * Runs a repeating round cycle through the gamestate values READY, LOAD, HIT and END, with two
 * countdowns written to the "daojishi" label. Update finds every object tagged "diren" and
 * "friend" each frame. When no "diren" is left during HIT, the cycle moves to END. END destroys
 * every "friend" with its bar and name objects, raises num_guan and re-enters READY. READY reopens
 * the UI prefabs and, from the second round on, rebuilds friends from the positions and names
 * saved at LOAD. LOAD spawns the enemy layout for num_guan, and changestate calls itself for
 * chained transitions.
 */
using System;
using UnityEngine;

public class contrlgame : MonoBehaviour
{

	public GameObject pra_youxia;

	public GameObject pra_zhanshi;

	public GameObject pra_di_yuan;

	public GameObject pra_di_jin;

	private GameObject up_ob;

	public contrlgame.gamestate game_state;
	private GameObject daojishiob;
	private UILabel dao_ui;
	/// <summary>
	/// First READY countdown in seconds; daoji resets it to 15, so every later round waits 15 s
	/// instead of 20.
	/// </summary>
	private float time_g = 20f;
	/// <summary>
	/// LOAD countdown in seconds, reset to 5 each time it expires.
	/// </summary>
	private float time_l = 5f;
	private bool load_time;
	private GameObject[] alldiren;
	private GameObject[] allziji;
	/// <summary>
	/// Filled at LOAD together with savena; the two arrays are index-aligned, so savepos[i] belongs
	/// to savena[i].
	/// </summary>
	private Vector3[] savepos;
	private Vector3[] savezspos;
	private string[] savena;
	private GameObject[] allyouxia;
	private GameObject[] allzhanshi;
	private int int_youxia;
	private int int_zhanshi;
	private bool start_time = true;
	/// <summary>
	/// Base spawn point for Awake's two "ch_qizi" objects, giving (8,1,-8) and (8,1,0).
	/// </summary>
	private Vector3 cv3 = new Vector3(8f, 1f, -8f);
	/// <summary>
	/// Round counter starting at 1; numguanqia uses it to choose the enemy layout and changestate
	/// uses it to decide whether to rebuild friends.
	/// </summary>
	private int num_guan = 1;

	public  contrlgame.gamestate getgamestate()
	{
		return this.game_state;
	}

	
	private void Awake()
	{
		// Applies the inspector's starting state, so a READY start opens the UI and starts the
		// countdown before the first frame.
		this.changestate( this.game_state );
		for (int i = 0; i < 2; i++) {
			this.open_prefab( "ch_qizi", new Vector3( cv3.x , cv3.y, cv3.z + 8 * i ) );
		}
	}

	private void Start()
	{
		
	}

	private void Update()
	{
		// Refreshed every frame; changestate(LOAD) snapshots allziji as it was left here.
		this.alldiren = GameObject.FindGameObjectsWithTag( "diren" );
		this.allziji = GameObject.FindGameObjectsWithTag( "friend" );
		if (this.alldiren.Length == 0 && this.game_state == contrlgame.gamestate.HIT) {
			this.changestate( contrlgame.gamestate.END );
		}
		if (this.start_time) {
			this.daoji();
		}
		if (this.load_time) {
			this.loaddaoji();
		}
	}

	private void upgame()
	{
		switch (this.game_state) {
		case contrlgame.gamestate.READY:
			this.changestate( this.game_state );
			break;
		case contrlgame.gamestate.HIT:
			this.changestate( this.game_state );
			break;
		case contrlgame.gamestate.END:
			this.changestate( this.game_state );
			break;
		}
	}

	public  void changestate(contrlgame.gamestate state)
	{
		this.game_state = state;
		// READY: rebuild saved friends, open the round UI and restart the first countdown.
		if (this.game_state == contrlgame.gamestate.READY) {
			// The saved arrays are only filled at a LOAD, which has not yet happened in round 1,
			// so rebuilding starts from round 2.
			if(this.num_guan>1){
				this.createfriend(this.savepos , this.savena);
			}
			this.openui("upui_2");
			openintro("introduce");
			openui( "buff" );
			this.start_time = true;
		}
		// LOAD: swap the upui_2 clone for waitui_2, start the load countdown, snapshot friend
		// positions and names, then spawn this round's enemies.
		if (this.game_state == contrlgame.gamestate.LOAD) {
			this.up_ob = GameObject.Find( "upui_2(Clone)" );
			UnityEngine.Object.DestroyObject( this.up_ob );
			this.openui("waitui_2");
			this.load_time = true;
			this.savepos = this.getfripos( this.allziji );
			this.savena = this.getfriname(this.allziji);
			this.numguanqia();
			
		}
		// HIT: remove the waiting UI so the fight runs without it.
		if (this.game_state == contrlgame.gamestate.HIT) {
			this.up_ob = GameObject.Find( "waitui_2(Clone)" );
			UnityEngine.Object.DestroyObject( this.up_ob );
			if (this.alldiren == null) {
				this.changestate( contrlgame.gamestate.END );
			}
		}
		if (this.game_state == contrlgame.gamestate.END  ) {
			this.allziji = GameObject.FindGameObjectsWithTag( "friend" );
			// Each friend's bar and name are separate instances made by its lifetiaoscript, so
			// they are destroyed explicitly before the friend itself.
			foreach(GameObject ziji in allziji) {
				GameObject xue = ziji.transform.FindChild("em_xuetiao").gameObject;
				lifetiaoscript lifet = xue.GetComponent<lifetiaoscript>();
				UnityEngine.Object.Destroy( lifet.gettiao() );
				UnityEngine.Object.Destroy( lifet.getming() );
				UnityEngine.Object.Destroy(ziji);
			}
			this.num_guan++;
			// Recursing here means END never stays visible; within one call the game is already in
			// READY for the next round.
			this.changestate( contrlgame.gamestate.READY );
		}
	}

	private void numguanqia(){
		// Round 1 spawns 2 enemies, round 2 spawns 3 and round 3 spawns 4. Spawns at x=-8 use
		// pra_di_jin and spawns at x=-24 use pra_di_yuan. Any other round number spawns nothing.
		switch(this.num_guan){
			case 1:
				this.creatediren(this.pra_di_jin , new Vector3(-8f, 0, 0f) );
				this.creatediren(this.pra_di_yuan , new Vector3(-24f, 0, 0f) );
				break;
			case 2:
				this.creatediren(this.pra_di_jin , new Vector3(-8f, 0, 0f) );
				this.creatediren(this.pra_di_yuan , new Vector3(-24f, 0, 0f) );
				this.creatediren(this.pra_di_yuan , new Vector3(-24f, 0, 8f) );
				break;
			case 3:
				this.creatediren(this.pra_di_jin , new Vector3(-8f, 0, 0f) );
				this.creatediren(this.pra_di_jin , new Vector3(-8f, 0, 8f) );
				this.creatediren(this.pra_di_yuan , new Vector3(-24f, 0, 0f) );
				this.creatediren(this.pra_di_yuan , new Vector3(-24f, 0, 8f) );
				break;
			case 4:
				break;
			case 5:
				break;
		}
	}

	public void openui(string uiname)
	{
		// Loads "prefabs/"+uiname from Resources and parents it under the object named "main",
		// then resets scale and local position so it sits at the parent's origin.
		GameObject ui = UnityEngine.Object.Instantiate( Resources.Load( "prefabs/" + uiname ) ) as GameObject;
		ui.transform.parent = GameObject.Find( "main" ).transform;
		ui.transform.localScale = Vector3.one;
		ui.transform.localPosition = Vector3.zero;
	}
	private void openintro(string uiname)
	{
		GameObject ui = UnityEngine.Object.Instantiate( Resources.Load( "prefabs/" + uiname ) ) as GameObject;
		ui.transform.parent = GameObject.Find( "main" ).transform;
		ui.transform.localScale = Vector3.one;
		// Same as openui except for a fixed local offset of (330,80,0) from the "main" origin.
		ui.transform.localPosition = new Vector3(330f,80f,0);
	}

	private void daoji()
	{
		this.daojishiob = GameObject.Find( "daojishi" );
		this.dao_ui = this.daojishiob.GetComponent<UILabel>();
		this.time_g -= Time.deltaTime;
		// The label shows the truncated whole seconds, so a time_g of 19.7 displays "19".
		this.dao_ui.text = string.Empty + (int)this.time_g;
		if (this.time_g <= 0f) {
			this.start_time = false;
			// Resetting before changestate matters, because the READY reached later in this chain
			// sets start_time again and reads this value.
			this.time_g = 15f;
			this.changestate( contrlgame.gamestate.LOAD );
		}
	}
	private void loaddaoji()
	{
		this.daojishiob = GameObject.Find( "daojishi" );
		this.dao_ui = this.daojishiob.GetComponent<UILabel>();
		// Mirrors daoji with time_l; when it expires the round enters HIT.
		this.time_l -= Time.deltaTime;
		this.dao_ui.text = string.Empty + (int)this.time_l;
		if (this.time_l <= 0f) {
			this.load_time = false;
			this.time_l = 5f;
			this.changestate( contrlgame.gamestate.HIT );
		}
	}

	public  void open_prefab(string pra_name, Vector3 pos)
	{
		GameObject go = UnityEngine.Object.Instantiate( Resources.Load( "prefabs/" + pra_name ) ) as GameObject;
		go.transform.position = pos;
	}

	private GameObject[] findyouxia()
	{
		// Packs the allziji entries on layer 8 at the front of an array of the same length.
		// int_youxia holds how many were found, and the rest stay null. For example, 3 friends
		// with one on layer 8 give [a,null,null] and int_youxia=1.
		GameObject[] array = new GameObject[this.allziji.Length];
		this.int_youxia = 0;
		GameObject[] array2 = this.allziji;
		for (int i = 0; i < array2.Length; i++) {
			GameObject gameObject = (GameObject)array2[i];
			if (gameObject.layer == 8) {
				array[this.int_youxia] = gameObject;
				this.int_youxia++;
			}
		}
		return array;
	}

	private Vector3[] getfripos(GameObject[] friends){
		// Keeps input order so each index lines up with getfriname's result for the same array.
		Vector3[] pos = new Vector3[friends.Length];
		for(int i = 0; i < friends.Length; i++){
			pos[i]=friends[i].transform.position;
		}
		return pos;
	}
	private string[] getfriname(GameObject[] friends){
		string[] names = new string[friends.Length];
		for(int i = 0; i < friends.Length; i++){
			names[i]=friends[i].name;
		}
		return names;
	}
	private void createfriend(Vector3[] pos , string[] names){
		for(int i = 0; i < pos.Length; i++){
			// Only the names "fire(Clone)" and "zhanshi(Clone)" are rebuilt; any other saved name
			// is skipped.
			if(names[i]== "fire(Clone)"){
				// Friends are turned -90° about y, while creatediren turns enemies +90°, so the
				// two sides face opposite ways.
				GameObject.Instantiate(this.pra_youxia , pos[i] , Quaternion.Euler(new Vector3(0,-90,0)));
			}
			if(names[i]== "zhanshi(Clone)"){
				GameObject.Instantiate(this.pra_zhanshi , pos[i] , Quaternion.Euler(new Vector3(0,-90,0)));
			}
		}
	}
	private void creatediren(GameObject godi , Vector3 vedi){
		GameObject.Instantiate(godi , vedi , Quaternion.Euler(new Vector3(0,90,0)));
	}



	public enum gamestate
	{
		READY,
		LOAD,
		HIT,
		END
		
	}
}
