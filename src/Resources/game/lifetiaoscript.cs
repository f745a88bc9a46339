/*
 * Creates a bar from prefabv and a name object from nickname at Start, then keeps both on screen
 * over this object. Each frame it projects a world point through Camera.main and back through the
 * NGUI camera for the bar's layer, with the name 2 up and 1 forward in z. When the bar's
 * UIProgressBar reaches exactly 0, it destroys the parent object and both created objects. Other
 * scripts reach the two objects through gettiao and getming.
 */
using System;
using UnityEngine;

public class lifetiaoscript : MonoBehaviour
{
	public GameObject prefabv;

	public GameObject nickname;
	
	private GameObject tiaotiao;

	private GameObject mingming;

	private Vector3 post;

	private Vector3 post2;
	
	private UIProgressBar uipro;

	private GameObject fa;

	private void Start()
	{
		this.post = base.transform.position;
		// Same offset that Update applies every frame, so the name starts where it will be drawn.
		this.post2 = new Vector3(this.post.x, this.post.y + 2f, this.post.z + 1f);
		this.tiaotiao = (GameObject)UnityEngine.Object.Instantiate( this.prefabv, this.post, Quaternion.identity );
		this.mingming = (GameObject)UnityEngine.Object.Instantiate( this.nickname, this.post2, Quaternion.identity );
	}

	private void Update()
	{
		this.tiaotiao.transform.position = this.worldtoui(base.transform.position);
		this.mingming.transform.position = this.worldtoui(new Vector3( base.transform.position.x,  base.transform.position.y + 2f , base.transform.position.z + 1f));
		this.jiance();
	}
	
	public Vector3 worldtoui(Vector3 pos)
	{
		Vector3 screenpos = Camera.main.WorldToScreenPoint( pos );
		// The depth is dropped before converting back through the UI camera.
		screenpos.z = 0f;
		return NGUITools.FindCameraForLayer( this.tiaotiao.layer ).ScreenToWorldPoint( screenpos );
	}
	
	public GameObject gettiao()
	{
		return this.tiaotiao;
	}
	public GameObject getming()
	{
		return this.mingming;
	}
	
	private void jiance()
	{
		this.uipro = this.tiaotiao.GetComponent<UIProgressBar>();
		// Tested for exactly 0, so any positive value leaves everything alive.
		if (this.uipro.value == 0f) {
			// The parent is destroyed rather than this object, and destroying a parent also
			// destroys its children.
			this.fa = base.gameObject.transform.parent.gameObject;

			this.desall();
		}
	}
	
	
	private void desall()
	{
		UnityEngine.Object.Destroy( this.fa );
		UnityEngine.Object.Destroy( this.tiaotiao );
		UnityEngine.Object.Destroy( this.mingming );

	}
}
