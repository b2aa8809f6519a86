/*
 * Holds the selected track id in a static instance that survives scene loads.
 */
using UnityEngine;


public class TrackId : MonoBehaviour {
	public static TrackId instance;
	public int trackId;
	void Awake(){
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
