/*
 * Spawns one background prefab at scene start, chosen by the persistent TrackId.trackId.
 */
using UnityEngine;

public class LoadThemeBackground : MonoBehaviour {
	public GameObject[] bgPrefs;
	void Start () {
		LoadBackgroundInstace();
	}
	
	void LoadBackgroundInstace(){
		// Ids 0 to 5 index bgPrefs directly; any other id spawns nothing.
		switch(TrackId.instance.trackId){
		case 0:
			Instantiate(bgPrefs[0]);
			break;
		case 1:
			Instantiate(bgPrefs[1]);
			break;
		case 2:
			Instantiate(bgPrefs[2]);
			break;
		case 3:
			Instantiate(bgPrefs[3]);
			break;
		case 4:
			Instantiate(bgPrefs[4]);
			break;
		case 5:
			Instantiate(bgPrefs[5]);
			break;
		
		}
	}
}
