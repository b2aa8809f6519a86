/*
 * Track prefabs, indexed by TrackId.instance.trackId when menu tracks spawn.
 */
using UnityEngine;

public class MenuSceneTrackCollection : MonoBehaviour {

	public GameObject[] tracks;
}
