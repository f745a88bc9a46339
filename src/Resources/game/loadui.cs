/*
 * Component with empty Start and Update; it has no behaviour of its own.
 */
using UnityEngine;

public class loadui : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
