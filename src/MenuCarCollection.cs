/*
 * Holds one track prefab reference, assigned in the Inspector.
 */
using UnityEngine;

public class MenuCarCollection : MonoBehaviour {

	public GameObject track;
}
