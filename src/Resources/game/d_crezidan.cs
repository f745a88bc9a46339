/*
 * Spawns "prefabs/zidan_1" as a child of this object, at its position, while its direnai reports
 * ATTACK, at most once per second.
 */
using System;
using UnityEngine;

public class d_crezidan : MonoBehaviour
{
	private direnai sli;
	private direnai.soliderState so_st;
	private float i;
	

	private void Start()
	{
		this.sli = base.gameObject.GetComponent<direnai>();
	}

	private void Update()
	{
		this.so_st = this.sli.getsoliderstate();
		if (this.so_st == direnai.soliderState.ATTACK) {
			// i only grows during ATTACK and starts at 0, so the first shot waits one second.
			if (i >= 1f) {
				czidan();
				i = 0;
			}
			i += Time.deltaTime;
		}
	}
	private void czidan()
	{	
		GameObject zidan = UnityEngine.Object.Instantiate( Resources.Load( "prefabs/zidan_1" ) ) as GameObject;
		zidan.transform.parent = base.gameObject.transform;
		zidan.transform.position = base.gameObject.transform.position;
	}
}
