/*
 * Chooses, pools and spawns the scrolling track pieces for the current game. Awake reads the saved
 * theme, pools the prefabs of the one array matching that theme and GameManager's TrackIndex, and
 * spawns the first piece at the origin. Each RecycleTrack call recycles the oldest spawned piece
 * once two exist and spawns a new one a TrackLength above the piece that triggered it. With only
 * these calls, GameManager.AllocatedTrackList settles at two pieces. CreateTracksPool and
 * AllocateTrack map theme and TrackIndex to arrays the same way, and the two must stay in step.
 */
using UnityEngine;

public class GameSceneTrackCollection : MonoBehaviour
{
    /// <summary>
    /// TrackIndex 0 to 5 selects each theme's arrays in declaration order, from the _640_960 array
    /// to the _500_960 one. Index 0 of an array is spawned about 80% of the time and indices 1 and
    /// 2 about 10% each, so every array in use needs at least three prefabs.
    /// </summary>
    public GameObject[] jungleTracks_640_960;
    public GameObject[] jungleTracks_600_1024;
    public GameObject[] jungleTracks_1080_1920;
    public GameObject[] jungleTracks_768_1024;
    public GameObject[] jungleTracks_1536_2048;
    public GameObject[] jungleTracks_500_960;

    public GameObject[] countrySideTracks_640_960;
    public GameObject[] countrySideTracks_600_1024;
    public GameObject[] countrySideTracks_1080_1920;
    public GameObject[] countrySideTracks_768_1024;
    public GameObject[] countrySideTracks_1536_2048;
    public GameObject[] countrySideTracks_500_960;

    public GameObject[] beachTracks_640_960;
    public GameObject[] beachTracks_600_1024;
    public GameObject[] beachTracks_1080_1920;
    public GameObject[] beachTracks_768_1024;
    public GameObject[] beachTracks_1536_2048;
    public GameObject[] beachTracks_500_960;

    public GameObject[] snowTracks_640_960;
    public GameObject[] snowTracks_600_1024;
    public GameObject[] snowTracks_1080_1920;
    public GameObject[] snowTracks_768_1024;
    public GameObject[] snowTracks_1536_2048;
    public GameObject[] snowTracks_500_960;

    /// <summary>
    /// Read only by CreateTracksPool, which on an iPad pools these as well as the theme set.
    /// </summary>
    public GameObject[] iPadTracks;

    /// <summary>
    /// The saved theme, compared against the Constants theme values; a missing PlayerPrefs key
    /// reads as 0.
    /// </summary>
    private int selectedTrack;

    private void Awake()
    {
        selectedTrack = PlayerPrefs.GetInt("Theme");

        // vSync is turned off because Unity ignores targetFrameRate while vSyncCount is above 0.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        // Pools must exist before the first spawn. This reads GameManager.Instance, so
        // GameManager's Awake must already have run.
        CreateTracksPool();
     
        // The first piece goes at the origin; every later one is placed by GenerateTrack relative
        // to an existing piece.
        AllocateTrack(Vector3.zero);
    }


    /// <summary>
    /// Creates pools for only the one array matching theme and TrackIndex, and on an iPad for
    /// iPadTracks; the other arrays stay unpooled. A theme outside 0 to 3 or an index outside 0 to
    /// 5 pools no theme array.
    /// </summary>
    private void CreateTracksPool()
    {
        // The iPad set is pooled besides the theme's, which AllocateTrack spawns from.
        if (Utility.IsIpad())
        {
            foreach (GameObject track in iPadTracks)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        // Theme and TrackIndex are tested together, so exactly one branch below runs for a valid
        // pair and none runs otherwise.
        if (selectedTrack == Constants.JUNGLE_THEME && GameManager.Instance.TrackIndex==0)
        {
          
            foreach (GameObject track in jungleTracks_640_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.JUNGLE_THEME && GameManager.Instance.TrackIndex==1)
        {
        
            foreach (GameObject track in jungleTracks_600_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.JUNGLE_THEME && GameManager.Instance.TrackIndex==2)
        {
           
            foreach (GameObject track in jungleTracks_1080_1920)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.JUNGLE_THEME && GameManager.Instance.TrackIndex==3)
        {
          
            foreach (GameObject track in jungleTracks_768_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.JUNGLE_THEME && GameManager.Instance.TrackIndex == 4)
        {
            
            foreach (GameObject track in jungleTracks_1536_2048)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.JUNGLE_THEME && GameManager.Instance.TrackIndex == 5)
        {
                       
            foreach (GameObject track in jungleTracks_500_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.COUNTRY_SIDE_THEME && GameManager.Instance.TrackIndex == 0)
        {
           
            // The country side theme follows, with the same six-way TrackIndex split as jungle.
            foreach (GameObject track in countrySideTracks_640_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.COUNTRY_SIDE_THEME && GameManager.Instance.TrackIndex == 1)
        {
           
            foreach (GameObject track in countrySideTracks_600_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.COUNTRY_SIDE_THEME && GameManager.Instance.TrackIndex == 2)
        {
           
            foreach (GameObject track in countrySideTracks_1080_1920)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.COUNTRY_SIDE_THEME && GameManager.Instance.TrackIndex == 3)
        {
            
            foreach (GameObject track in countrySideTracks_768_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.COUNTRY_SIDE_THEME && GameManager.Instance.TrackIndex == 4)
        {
           
            foreach (GameObject track in countrySideTracks_1536_2048)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.COUNTRY_SIDE_THEME && GameManager.Instance.TrackIndex == 5)
        {
  
            foreach (GameObject track in countrySideTracks_500_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.BEACH_THEME && GameManager.Instance.TrackIndex == 0)
        {
           
            // The beach theme follows, with the same six-way TrackIndex split.
            foreach (GameObject track in beachTracks_640_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.BEACH_THEME && GameManager.Instance.TrackIndex == 1)
        {
          
            foreach (GameObject track in beachTracks_600_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.BEACH_THEME && GameManager.Instance.TrackIndex == 2)
        {
         
            foreach (GameObject track in beachTracks_1080_1920)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.BEACH_THEME && GameManager.Instance.TrackIndex == 3)
        {
       
            foreach (GameObject track in beachTracks_768_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.BEACH_THEME && GameManager.Instance.TrackIndex == 4)
        {
          
            foreach (GameObject track in beachTracks_1536_2048)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.BEACH_THEME && GameManager.Instance.TrackIndex == 5)
        {
           
            foreach (GameObject track in beachTracks_500_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.SNOW_THEME && GameManager.Instance.TrackIndex == 0)
        {
     
            // The snow theme follows, with the same six-way TrackIndex split.
            foreach (GameObject track in snowTracks_640_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.SNOW_THEME && GameManager.Instance.TrackIndex == 1)
        {
           
            foreach (GameObject track in snowTracks_600_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.SNOW_THEME && GameManager.Instance.TrackIndex == 2)
        {
           
            foreach (GameObject track in snowTracks_1080_1920)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.SNOW_THEME && GameManager.Instance.TrackIndex == 3)
        {
         
            foreach (GameObject track in snowTracks_768_1024)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.SNOW_THEME && GameManager.Instance.TrackIndex == 4)
        {
          
            foreach (GameObject track in snowTracks_1536_2048)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
        else if (selectedTrack == Constants.SNOW_THEME && GameManager.Instance.TrackIndex == 5)
        {
  
            foreach (GameObject track in snowTracks_500_960)
            {
                track.GetComponent<Track>().CreatePool();
            }
        }
    }

    public void AllocateTrack(Vector3 position)
    {
        int randomIndex = 0;
        // Randomly select different tracks
        int randomNum = Random.Range(0, 10);
        // The integer Random.Range excludes its upper bound, so randomNum is 0 to 9. Values 0 to 7
        // pick index 0, 8 picks index 1 and 9 picks index 2, so the last test always passes.
        if (randomNum <= 7)
        {
            randomIndex = 0;
        }
        else if (randomNum <= 8)
        {
            randomIndex = 1;
        }
        else if (randomNum <= 9)
        {
           randomIndex = 2;
        }

        // Stays null if the theme matches none of the four constants or TrackIndex is outside 0 to
        // 5, and then the parent assignment below throws.
        Track track=null;
        // TrackIndex picks among the theme's six arrays in the same order CreateTracksPool uses,
        // so a piece is only spawned from an array that was pooled.
        if (selectedTrack == Constants.JUNGLE_THEME)
        {
            
            // Spawn is called on the prefab's Track component; the Track it returns is the one
            // whose object is parented and listed below.
            if(GameManager.Instance.TrackIndex==0)
                track = jungleTracks_640_960[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==1)
                track = jungleTracks_600_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==2)
                track = jungleTracks_1080_1920[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==3)
                track = jungleTracks_768_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==4)
                track = jungleTracks_1536_2048[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==5)
                track = jungleTracks_500_960[randomIndex].GetComponent<Track>().Spawn(position);
        }
        else if (selectedTrack == Constants.COUNTRY_SIDE_THEME)
        {
          
            if(GameManager.Instance.TrackIndex==0)
                track = countrySideTracks_640_960[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==1)
                track = countrySideTracks_600_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==2)
                track = countrySideTracks_1080_1920[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==3)
                track = countrySideTracks_768_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==4)
                track = countrySideTracks_1536_2048[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==5)
                track = countrySideTracks_500_960[randomIndex].GetComponent<Track>().Spawn(position);
        }
        else if (selectedTrack == Constants.BEACH_THEME)
        {
           
            if(GameManager.Instance.TrackIndex==0)
                track = beachTracks_640_960[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==1)
                track = beachTracks_600_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==2)
                track = beachTracks_1080_1920[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==3)
                track = beachTracks_768_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==4)
                track = beachTracks_1536_2048[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==5)
                track = beachTracks_500_960[randomIndex].GetComponent<Track>().Spawn(position);
        }
        else if (selectedTrack == Constants.SNOW_THEME)
        {
           
            if(GameManager.Instance.TrackIndex==0)
                track = snowTracks_640_960[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==1)
                track = snowTracks_600_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==2)
                track = snowTracks_1080_1920[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==3)
                track = snowTracks_768_1024[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==4)
                track = snowTracks_1536_2048[randomIndex].GetComponent<Track>().Spawn(position);
            else if(GameManager.Instance.TrackIndex==5)
                track = snowTracks_500_960[randomIndex].GetComponent<Track>().Spawn(position);
        }


        // The Tracks object is looked up by name on every spawn, so the scene must contain an
        // object with that name.
        track.transform.parent = GameObject.Find("Tracks").transform;
        // Appending at the end keeps the list oldest-first for RemoveTrack.
        GameManager.Instance.AllocatedTrackList.Add(track.gameObject);
    }


    /// <summary>
    /// Example: after Awake the list holds A. The first call skips removal, since the count is 1,
    /// and adds B. The next call recycles A and adds C, leaving B and C, so from then on each call
    /// keeps two pieces.
    /// </summary>
    public void RecycleTrack(GameObject trackObject)
    {
        // This check keeps the first piece from being recycled before a second one exists.
        if (GameManager.Instance.AllocatedTrackList.Count > 1)
        {
            RemoveTrack();
        }
        // Runs even when nothing was removed, so each call adds exactly one piece.
        GenerateTrack(trackObject);
    }

    private void RemoveTrack()
    {
        // Index 0 is the oldest live piece; the list briefly holds one piece until GenerateTrack
        // appends the next.
        GameObject recyclingTrack = GameManager.Instance.AllocatedTrackList[0];
        recyclingTrack.GetComponent<Track>().Recycle();
        GameManager.Instance.AllocatedTrackList.Remove(recyclingTrack);
    }

    private void GenerateTrack(GameObject trackObject)
    {
        // The new piece is placed relative to the parent of trackObject, so the caller must pass a
        // child of the piece's root.
        Transform parent = trackObject.transform.parent;
        // Vector3 is a struct, so changing y on this copy does not move the parent.
        Vector3 spawnPosition = parent.position;
        // Stacks the new piece directly above: a parent at y 40 with a TrackLength of 20 gives a
        // spawn at y 60, with x and z unchanged.
        spawnPosition.y += GameManager.Instance.TrackLength;
        AllocateTrack(spawnPosition);
    }
}
