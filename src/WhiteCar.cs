/*
 * Awards an overtake score when the player car passes this car: each physics step it casts short
 * rays left and right, and on the first PlayerCar hit since enable it plays a near-miss or
 * overtake sound, then adds points and shows a flying score after a delay.
 */
using UnityEngine;
using System.Collections;

public class WhiteCar : MonoBehaviour
{
	private bool firstTime, rayCastFirstTime;

	GameObject gameController;
	
	public tk2dTextMesh flyingScore;
	void OnEnable()
	{
		rayCastFirstTime = true;
		gameController = GameObject.Find("GameController");
		
	}

	void FixedUpdate()
	{
			addOverTakeScore();
	}

	void addOverTakeScore()
	{
		// Mask of all layers except this object's own, so the rays skip its own collider.
		int layerMask = ~(1 << LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer)));
		RaycastHit2D rayHitLeft = Physics2D.Raycast(transform.position, Vector3.left, 5f, layerMask);
		RaycastHit2D rayHitRight = Physics2D.Raycast(transform.position, Vector3.right, 5f, layerMask);

		// The left branch clears the flag first, so a right hit in the same step is skipped.
		if(rayHitLeft && rayHitLeft.transform.name.Equals("PlayerCar") && rayCastFirstTime)
		{
			float dis=Vector3.Distance(rayHitLeft.transform.position,transform.position);
			dis=Utility.GetPosition(dis);
			float compareDist= 0.75f;
			compareDist=Utility.GetPosition(compareDist);
			if(dis<compareDist){
				SoundManager.Instance.PlayJustSavedSound();
			}else{
				SoundManager.Instance.PlayOverTakeSound();
			}
			StartCoroutine(FlyScore(rayHitLeft.transform));
			rayCastFirstTime = false;
		}

		if(rayHitRight && rayHitRight.transform.name.Equals("PlayerCar") && rayCastFirstTime)
		{
			
			float dis=Vector3.Distance(rayHitRight.transform.position,transform.position);
			dis=Utility.GetPosition(dis);
			float compareDist= 0.75f;
			// On the right side, screens taller than 1000 pixels use 0.8 as the near-miss
			// distance.
			if(Screen.height>1000){
				compareDist = 0.8f;
			}
			compareDist=Utility.GetPosition(compareDist);
			if(dis<compareDist){
				SoundManager.Instance.PlayJustSavedSound();
			}else{
				SoundManager.Instance.PlayOverTakeSound();
			}
			StartCoroutine(FlyScore(rayHitRight.transform));
			rayCastFirstTime = false;
		}
	}

	IEnumerator FlyScore(Transform car)
	{
		yield return new WaitForSeconds(.3f);
		// After 0.3 seconds, nothing is spawned or scored if the player car has died.
		if(!GameManager.Instance.IsPlayerCarDead){
			tk2dTextMesh flyingScoreClone = (tk2dTextMesh)Instantiate(flyingScore,car.position,Quaternion.identity);
			gameController.GetComponent<GameController>().SetScore(Constants.WHITE_CAR_OVERTAKE_SCORE);
			flyingScoreClone.text = Constants.WHITE_CAR_OVERTAKE_SCORE.ToString();
		}
	}


}
