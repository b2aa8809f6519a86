/*
 * Picks one background prefab from bgPrefs by comparing the screen's width-to-height ratio and a
 * few pixel-size cases, then spawns it and records its track id and target height on shared
 * singletons. Start runs three steps in order: the screen ratio is computed, the per-prefab ratio
 * table is filled, then the chosen index drives the spawn.
 */
using UnityEngine;

public class LoadBackground : MonoBehaviour {
	
	/// <summary>
	/// Indexed in step with bgAspectRatioArray; needs at least six entries, since both the table
	/// and the switch address indices 0 to 5.
	/// </summary>
	public GameObject[] bgPrefs;
	
	private float[] bgAspectRatioArray;
	private float currentAspectRatio;
	
	#region UnityMonoBehaviourMethodes
	// Use this for initialization
	void Start () 
	{
		CalculateCurrentResolutionAspectRatio();
		
		StoreBackgroundAspectRatio();
		
		LoadBackgroundInstace();
		
	}
	
	#endregion
	
	#region LoadBackgroundMethodes
	
	private void CalculateCurrentResolutionAspectRatio()
	{
		currentAspectRatio = (Screen.width * 1.0f) / Screen.height;
	}
	
	private void StoreBackgroundAspectRatio()
	{
		bgAspectRatioArray = new float[bgPrefs.Length];
		
		bgAspectRatioArray[0]=0.6666667f;
		bgAspectRatioArray[1]=0.5859375f;
		bgAspectRatioArray[2]=0.5625f;
		bgAspectRatioArray[3]=0.75f;
		bgAspectRatioArray[4]=0.75f;
		bgAspectRatioArray[5]=0.5208333f;
	}
	
	/// <summary>
	/// Screen-size checks come first and win over the ratio search: height above 2000 gives 4,
	/// width below 600 gives 5, width 601 to 767 gives 1; width exactly 600, or 768 and up, falls
	/// to the nearest-ratio loop.
	/// </summary>
	private int GetNearestAspectRatioIndex()
	{
		int index=0;
		float nearestAspectRatioDiff = GetAspectRatioDiff(0);
		
		if(Screen.height > 2000) // For 1536
		{
			index = 4;
		}
		
		else if(Screen.width < 600) // For 500
		{
			index = 5;
		}
		
		else if(Screen.width > 600 && Screen.width < 768) // For 600
		{
			index=1;
		}
		
		else
		{
			// Strict comparison keeps the earlier index on ties, so index 4, sharing index 3's
			// ratio, is only reached by the height check. Example: 768x1024 gives 0.75; diff to
			// index 0 is about 0.083, to index 3 is 0, so 3 wins.
			for(int i=1;i<bgAspectRatioArray.Length;i++)
			{
				if(nearestAspectRatioDiff > GetAspectRatioDiff(i))
				{
					nearestAspectRatioDiff = GetAspectRatioDiff(i);
					index=i;
				}
			}
		}
		
			
		
		return index;
	}
	
	private float GetAspectRatioDiff(int index)
	{
		return Mathf.Abs(currentAspectRatio - bgAspectRatioArray[index]);
	}
	
	private void LoadBackgroundInstace()
	{
		switch(GetNearestAspectRatioIndex())
		{
			case 0:
			//set track id for planet tank
			TrackId.instance.trackId = 0;
			// AdjustCameraProjection's non-tk2d path derives the orthographic size from this
			// TargetHeight.
			GameManager.Instance.TargetHeight = 640;
			Instantiate(bgPrefs[0]);
			break;
			
			case 1:
			//set track id for for treasure island
			TrackId.instance.trackId = 1;
			GameManager.Instance.TargetHeight = 600;
			Instantiate(bgPrefs[1]);
			
			break;
			
			case 2:
			//set track id for thunder storm
			TrackId.instance.trackId = 2;
			GameManager.Instance.TargetHeight = 1080;
			Instantiate(bgPrefs[2]);
			break;
			
			case 3:
			//set track id for dinosaur race
			TrackId.instance.trackId = 3;
			GameManager.Instance.TargetHeight = 768;
			Instantiate(bgPrefs[3]);
			break;
			
			case 4:
			//set track id for pirate cove
			TrackId.instance.trackId = 4;
			GameManager.Instance.TargetHeight = 1536;
			Instantiate(bgPrefs[4]);
			break;
			
			case 5:
			//set track id for planet tank
			TrackId.instance.trackId = 5;
			GameManager.Instance.TargetHeight = 500;
			Instantiate(bgPrefs[5]);
			break;
		}
	}
	
	#endregion
}
