/*
 * Lets the left mouse button drag this object across the horizontal plane. OnMouseDown runs as a
 * coroutine that records the grab offset, then moves the object under the cursor once per
 * fixed-update step while the button stays down.
 */
using System.Collections;
using UnityEngine;

public class mousetuo : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private IEnumerator OnMouseDown()
	{
		Vector3 screenvv = Camera.main.WorldToScreenPoint( base.transform.position );
		// Offset between the object and the cursor's world point at the object's screen depth, so
		// the object keeps its grab point instead of jumping to the cursor.
		Vector3 dist = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, screenvv.z ) );
		while (Input.GetMouseButton( 0 )) {
			Vector3 nowscreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenvv.z);
			Vector3 nowpos = Camera.main.ScreenToWorldPoint( nowscreen ) + dist;
			// Height is pinned at 1, the same y that the enemy scripts clamp to.
			base.gameObject.transform.position = new Vector3( nowpos.x, 1f, nowpos.z );
			yield return new WaitForFixedUpdate();
		}
	}
}
