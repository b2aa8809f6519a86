/*
 * Turns its own BoxCollider2D back on each time the object is enabled.
 */
using UnityEngine;

public class TrackChild : MonoBehaviour
{
	void OnEnable(){
		transform.GetComponent<BoxCollider2D>().enabled = true;
	}
}
