/*
 * Spawns the next menu track at this track's EndPoint once it scrolls below one threshold, and
 * destroys itself below a lower one.
 */
using UnityEngine;

public class MenuSceneTrackAllocation : MonoBehaviour {

	private bool firstTime;
	private GameObject carCollection;
	// Use this for initialization
	void Start () {
	
		firstTime = true;
	}
	
	// Update is called once per frame
	void Update () {

		float instantiatePosition = -19.2f;
		instantiatePosition = Utility.GetPosition(instantiatePosition);
		// firstTime limits each segment to spawning one next track. The prefab is chosen by
		// TrackId.instance.trackId.
		if(transform.position.y < instantiatePosition && firstTime)
		{
			firstTime = false;
			GameObject currentTrack = GameObject.Find("MenuSceneTrackCollection").GetComponent<MenuSceneTrackCollection>().tracks[TrackId.instance.trackId];
			Instantiate(currentTrack,transform.FindChild("EndPoint").position,Quaternion.identity);
		}

		float despawnPosition = -57.6f;
		despawnPosition = Utility.GetPosition(despawnPosition);
		if(transform.position.y < despawnPosition)
		{
			Destroy(this.gameObject);
		}
	
	}
}
