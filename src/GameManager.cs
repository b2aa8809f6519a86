/*
 * Holds the state of one game scene in a single instance that other scripts reach through the
 * static Instance. Awake publishes the instance, resets the time scale and copies the chosen track
 * index from TrackId. Any script that reads Instance in its own Awake, as GameSceneTrackCollection
 * does, relies on this Awake having run first. The properties are plain get and set with no checks
 * or clamping, so range rules live in callers such as GameController.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	private int life = 3;
	[SerializeField]
	public GameSceneTrackCollection trackCollection;
	private bool soundFirstTime=true;
	private int powerUpRange=1500;
	
	
	private float carSpeed;
	private bool isPlayerCarDead;
	private int carCounter;
	private int score;
	private float fuel;
	private int distance;
	private string speedType;

	private bool isShieldPower;
	private bool isInvisiblePower;
    private List<Transform> cars = new List<Transform>();
	
	/// <summary>
	/// Null until Awake runs; a GameManager in a newly loaded scene overwrites it in its own Awake.
	/// </summary>
	private static GameManager instance;
    	private int trackIndex;
    	private float targetHeight;
    	private float cameraOrthographicsSize;
            private float trackLength;

        

    	/// <summary>
    	/// Kept in spawn order: AllocateTrack appends and RemoveTrack recycles index 0, so the
    	/// oldest piece is first.
    	/// </summary>
    	private List<GameObject> allocatedTrackList;
    	
	
	public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }
    
    private void Awake()
    {
        // The time scale is global and outlives scene loads. The pause button sets it to 0, so
        // this undoes a pause carried over from an earlier scene.
        Time.timeScale = 1;
        instance = this;

        allocatedTrackList = new List<GameObject>();
        trackIndex=TrackId.instance.trackId;
    }


    public List<GameObject> AllocatedTrackList
    {
        get
        {
            return allocatedTrackList;
        }
    }

    public int TrackIndex
    {
        get
        {
            return trackIndex;
        }
        set
        {
            trackIndex = value;
        }
    }

    public float CarSpeed
    {
        get
        {
            return carSpeed;
        }
        set
        {
            carSpeed = value;
        }
    }
    
    public bool IsPlayerCarDead
    {
        get
        {
            return isPlayerCarDead;
        }
        set
        {
            isPlayerCarDead = value;
        }
    }
    
    public int CarCounter
    {
        get
        {
            return carCounter;
        }
        set
        {
            carCounter = value;
			
        }
    }
    
    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }
    
    public float Fuel
    {
        get
        {
			return fuel;
        }

        set
        {
            fuel = value;
        }
    }
    
    public int Distance
    {
        get
        {
            return distance;
        }
        set
        {
            distance = value;
        }
    }
    
	
	public int Life
	{
		get
		{
			return life;
		}
		set
		{
			life=value;
		}
	}

     public List<Transform> Cars
     {
         get
         {
             return cars;
         }
     }
	 
	 
	public bool SoundFirstTime
	{
		get
		{
			return soundFirstTime;
		}
		set
		{
			soundFirstTime=value;
		}
	}
	
	public string SpeedType
	{
		get
		{
			return speedType;
		}
		set
		{
			speedType=value;
		}
	}


	public bool IsShieldPower
	{
		get
		{
			return isShieldPower;
		}
		set
		{
			isShieldPower=value;
		}
	}

	
	public bool IsInvisiblePower
	{
		get
		{
			return isInvisiblePower;
		}
		set
		{
			isInvisiblePower=value;
		}
	}
	
	public int PowerUpRange
	{
		get
		{
			return powerUpRange;
		}
		set
		{
			powerUpRange=value;
		}
	}
    
    public float TargetHeight
    {
        get
        {
            return targetHeight;
        }
        set
        {
            targetHeight = value;
        }
    }
    
    public float CameraOrthographicSize
    {
        get
        {
            return cameraOrthographicsSize;
        }
        set
        {
            cameraOrthographicsSize = value;
        }
    }

    public float TrackLength
    {
        get
        {
            return trackLength;
        }
        set
        {
            trackLength = value;
        }
    }
}
