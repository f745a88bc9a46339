/*
 * dao lowers a 40-second timer by frame time and writes its whole-second part to the UILabel on
 * the same object.
 */
using UnityEngine;

public class daojishi : MonoBehaviour
{
	private UILabel daoui;

	private float time_g = 40f;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void dao()
	{
		this.time_g -= Time.deltaTime;
		this.daoui = base.gameObject.GetComponent<UILabel>();
		this.daoui.text = string.Empty + (int)this.time_g;
	}
}
