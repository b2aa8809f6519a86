/*
 * Spawns the next track piece once this track drops below a fixed height. The prefab set comes
 * from the saved theme and GameManager.Instance.TrackIndex, a weighted random pick chooses one of
 * its first three prefabs, and the clone is placed above this track's EndPoint child.
 */
using UnityEngine;

public class TrackAllocation : MonoBehaviour
{
	/// <summary>
	/// Set in Start and cleared after the first spawn, so each instance spawns at most one
	/// follower.
	/// </summary>
	bool firstTime;
	void Start(){
		firstTime = true;
	}
	void Update(){
		checkTrackBottomPosition();
	}

	void checkTrackBottomPosition(){
		// Fixed world height; the check runs every frame, so the spawn happens on the first frame
		// the y position is below 19.2.
		float TrackBottomPosition = 19.2f;
		if((transform.position.y) < TrackBottomPosition && firstTime)
		{
			firstTime = false;
			generateNewTrack();
		}
	}

	void generateNewTrack(){
		GameObject trackPrefab = null;
		// Stays null if the theme or TrackIndex matches none of the branches below.
		GameObject[] availableTracks = null;
		// Integer Random.Range excludes the maximum, so this yields 0 to 9.
		int randomTrackNumber = Random.Range(0,10);
		if(PlayerPrefs.GetInt("Theme")==Constants.JUNGLE_THEME){
			if(GameManager.Instance.TrackIndex==0){
				availableTracks = GameManager.Instance.trackCollection.jungleTracks_640_960;
			}else if(GameManager.Instance.TrackIndex==1){
				availableTracks = GameManager.Instance.trackCollection.jungleTracks_600_1024;
			}else if(GameManager.Instance.TrackIndex==2){
				availableTracks = GameManager.Instance.trackCollection.jungleTracks_1080_1920;
			}else if(GameManager.Instance.TrackIndex==3){
				availableTracks = GameManager.Instance.trackCollection.jungleTracks_768_1024;
			}else if(GameManager.Instance.TrackIndex==4){
				availableTracks = GameManager.Instance.trackCollection.jungleTracks_1536_2048;
			}else if(GameManager.Instance.TrackIndex==5){

				availableTracks = GameManager.Instance.trackCollection.jungleTracks_500_960;
			}
		}else if(PlayerPrefs.GetInt("Theme")==Constants.COUNTRY_SIDE_THEME){
			if(GameManager.Instance.TrackIndex==0){
				availableTracks = GameManager.Instance.trackCollection.countrySideTracks_640_960;
			}else if(GameManager.Instance.TrackIndex==1){
				availableTracks = GameManager.Instance.trackCollection.countrySideTracks_600_1024;
			}else if(GameManager.Instance.TrackIndex==2){
				availableTracks = GameManager.Instance.trackCollection.countrySideTracks_1080_1920;
			}else if(GameManager.Instance.TrackIndex==3){
				availableTracks = GameManager.Instance.trackCollection.countrySideTracks_768_1024;
			}else if(GameManager.Instance.TrackIndex==4){
				availableTracks = GameManager.Instance.trackCollection.countrySideTracks_1536_2048;
			}else if(GameManager.Instance.TrackIndex==5){

				availableTracks = GameManager.Instance.trackCollection.countrySideTracks_500_960;
			}
		}else if(PlayerPrefs.GetInt("Theme")==Constants.BEACH_THEME){
			if(GameManager.Instance.TrackIndex==0){
				availableTracks = GameManager.Instance.trackCollection.beachTracks_640_960;
			}else if(GameManager.Instance.TrackIndex==1){
				availableTracks = GameManager.Instance.trackCollection.beachTracks_600_1024;
			}else if(GameManager.Instance.TrackIndex==2){
				availableTracks = GameManager.Instance.trackCollection.beachTracks_1080_1920;
			}else if(GameManager.Instance.TrackIndex==3){
				availableTracks = GameManager.Instance.trackCollection.beachTracks_768_1024;
			}else if(GameManager.Instance.TrackIndex==4){
				availableTracks = GameManager.Instance.trackCollection.beachTracks_1536_2048;
			}else if(GameManager.Instance.TrackIndex==5){

				availableTracks = GameManager.Instance.trackCollection.beachTracks_500_960;
			}
		}else if(PlayerPrefs.GetInt("Theme")==Constants.SNOW_THEME){
			if(GameManager.Instance.TrackIndex==0){
				availableTracks = GameManager.Instance.trackCollection.snowTracks_640_960;
			}else if(GameManager.Instance.TrackIndex==1){
				availableTracks = GameManager.Instance.trackCollection.snowTracks_600_1024;
			}else if(GameManager.Instance.TrackIndex==2){
				availableTracks = GameManager.Instance.trackCollection.snowTracks_1080_1920;
			}else if(GameManager.Instance.TrackIndex==3){
				availableTracks = GameManager.Instance.trackCollection.snowTracks_768_1024;
			}else if(GameManager.Instance.TrackIndex==4){
				availableTracks = GameManager.Instance.trackCollection.snowTracks_1536_2048;
			}else if(GameManager.Instance.TrackIndex==5){

				availableTracks = GameManager.Instance.trackCollection.snowTracks_500_960;
			}
		}


		// Weighted pick: 0 to 7 (80%) selects prefab 0, 8 (10%) prefab 1, 9 (10%) prefab 2; e.g. a
		// roll of 8 fails the first test and takes availableTracks[1].
		if(randomTrackNumber <= 7)
		{
			trackPrefab = availableTracks[0];
		}
		else if(randomTrackNumber <= 8)
		{
			trackPrefab = availableTracks[1];
		}
		else if(randomTrackNumber <= 9)
		{
			trackPrefab = availableTracks[2];
		}
		
		// Spawned at the origin, then moved once the target position is known.
		GameObject clone = (GameObject)Instantiate(trackPrefab,Vector3.zero,Quaternion.identity);
		Vector3 position = transform.FindChild("EndPoint").position;
		// The EndPoint position and the 9.400001 offset both pass through Utility helpers before
		// the offset is added to y.
		position = Utility.GetVectorPosition(position);
		float yPosition = 9.400001f;
		yPosition = Utility.GetPosition(yPosition);
		position.y += yPosition;
		clone.transform.position = position;
	}

	/// <summary>
	/// Returns -19.2 minus the y of the first active object tagged Track, e.g. y = -10 gives -9.2;
	/// returns 0 if no tagged object is active.
	/// </summary>
	float GetActiveTrackVariance()
	{
		GameObject[] tracks = GameObject.FindGameObjectsWithTag("Track");
		foreach (GameObject track in tracks) {
			if(track.activeSelf)
				return -19.2f - (track.transform.position.y);
		}
		return 0;
	}
}
