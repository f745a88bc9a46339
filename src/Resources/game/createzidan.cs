/*
 * Spawns "prefabs/zidan" as a child of this object, at its position, while its soliderai reports
 * ATTACK, at most once every 0.5 s.
 */
using System;
using UnityEngine;

public class createzidan : MonoBehaviour
{
	private soliderai sli;
	private soliderai.soliderState so_st;
	private float i;
	

	private void Start()
	{
		this.sli = base.gameObject.GetComponent<soliderai>();
	}

	private void Update()
	{
		this.so_st = this.sli.getsoliderstate();
		if (this.so_st == soliderai.soliderState.ATTACK) {
			// i only grows during ATTACK and starts at 0, so the first shot comes 0.5 s into the
			// attack.
			if (i >= 0.5f) {
				czidan();
				i = 0;
			}
			i += Time.deltaTime;
		}
	}
	private void czidan()
	{	
		GameObject zidan = UnityEngine.Object.Instantiate( Resources.Load( "prefabs/zidan" ) ) as GameObject;
		zidan.transform.parent = base.gameObject.transform;
		zidan.transform.position = base.gameObject.transform.position;
	}
}
