/*
 * Drives a red car relative to the player: when the player first comes within a scaled distance,
 * it locks in a sideways velocity matching the sign of the player's horizontal velocity, and when
 * the player passes beside it, it plays a near-miss or overtake sound and awards a flying score.
 * OnEnable resets the per-encounter flags, so each enable gives one swerve choice and at most one
 * score.
 */
using UnityEngine;
using System.Collections;

public class RedCar : MonoBehaviour {
	
	private GameObject playerCar;
	private float distance;
	/// <summary>
	/// Cleared after the first side hit, so the overtake score is awarded at most once per enable.
	/// </summary>
	private bool rayCastFirstTime = false;
	private bool firstTime = false;
	private GameObject gameController;
	
	private Vector2 redCarVelocity;
	
	public tk2dTextMesh flyingScore;
	
	// Use this for initialization
	void OnEnable () 
	{
		firstTime = true;
		redCarVelocity = Vector2.zero;
		playerCar = GameObject.FindGameObjectWithTag("PlayerCar");
		rayCastFirstTime = true;
		gameController = GameObject.Find("GameController");
	}
	
	void FixedUpdate()
	{
		if(playerCar)
		{
			applyVelocity();
			addOverTakeScore();
		}
	}
	
	private void applyVelocity()
	{
		//applying redCare velocity
		distance = Vector3.Distance(transform.position, playerCar.transform.position);
		
		float distanceConstant = 5;
		
		distanceConstant = Utility.GetPosition(distanceConstant);
		
		
		// Direction is chosen only once: zero or negative player x velocity gives -2.5, positive
		// gives 2.5, each scaled by the camera ratio; y keeps the red car's current vertical
		// speed.
		if(distance <= distanceConstant && firstTime)
		{
			firstTime=false;
			Vector2 tempVelocity = playerCar.rigidbody2D.velocity;
			if(tempVelocity.x <= 0)
			{
				redCarVelocity.x = -2.5f;
				
				redCarVelocity.x = Utility.GetPosition(redCarVelocity.x);
				redCarVelocity.y = transform.rigidbody2D.velocity.y;
			}
			else if(tempVelocity.x > 0)
			{
				redCarVelocity.x = 2.5f;
				
				redCarVelocity.x = Utility.GetPosition(redCarVelocity.x);
				redCarVelocity.y = transform.rigidbody2D.velocity.y;
				
			}
		}
		// Applied each physics step after the choice, but only while CarSpeed is at least 15 and
		// the raw distance is within 5 units.
		if(!firstTime && GameManager.Instance.CarSpeed >= 15 && distance <= 5)
		{
			transform.rigidbody2D.velocity = redCarVelocity;
		}
		
	}
	
	private void addOverTakeScore()
	{
		// Converting the layer to its name and back yields the same layer, so the mask hits every
		// layer except the red car's own.
		int layerMask = ~(1 << (LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer))));
		RaycastHit2D hitLeft = Physics2D.Raycast(transform.position , Vector3.left , 5, layerMask);
		RaycastHit2D hitRight = Physics2D.Raycast(transform.position , Vector3.right , 5, layerMask);
		
		//raycast for left car
		if(hitLeft && hitLeft.transform.name == "PlayerCar" && rayCastFirstTime)
		{
			float distance = Vector3.Distance(hitLeft.transform.position , transform.position);
			distance = Utility.GetPosition(distance);
			float sideSaftyDistance = 0.75f;
			sideSaftyDistance = Utility.GetPosition(sideSaftyDistance);
			
			if(distance < sideSaftyDistance)
			{
				SoundManager.Instance.PlayJustSavedSound();	
			}
			else
			{
				SoundManager.Instance.PlayOverTakeSound();
			}
			StartCoroutine(FlyScore(hitLeft.transform));
			rayCastFirstTime = false;
		}
		
		//raycast for right car
		if(hitRight && hitRight.transform.name == "PlayerCar" && rayCastFirstTime)
		{
			float distance = Vector3.Distance(hitRight.transform.position , transform.position);
			distance = Utility.GetPosition(distance);
			float sideSaftyDistance = 0.75f;
			
			// On screens taller than 1000 pixels the right-side near-miss threshold widens to 0.8
			// before scaling.
			if(Screen.height > 1000)
			{
				sideSaftyDistance = 0.8f;
			}
			
			sideSaftyDistance = Utility.GetPosition(sideSaftyDistance);
			
			if(distance < sideSaftyDistance)
			{
				SoundManager.Instance.PlayJustSavedSound();	
			}
			else
			{
				SoundManager.Instance.PlayOverTakeSound();
			}
			StartCoroutine(FlyScore(hitRight.transform));
			rayCastFirstTime = false;
		}
	}
	
	IEnumerator FlyScore(Transform car)
	{
		yield return new WaitForSeconds(0.3f);
		
		// The score is skipped if the player died during the 0.3 second delay; otherwise a red
		// label spawns at the player's position and GameController adds RED_CAR_OVERTAKE_SCORE.
		if(GameManager.Instance.IsPlayerCarDead == false)
		{
			tk2dTextMesh flyingScoreClone = (tk2dTextMesh)Instantiate(flyingScore , car.position , Quaternion.identity);
			flyingScoreClone.color = Color.red;
			gameController.GetComponent<GameController>().SetScore(Constants.RED_CAR_OVERTAKE_SCORE);
			flyingScoreClone.text = Constants.RED_CAR_OVERTAKE_SCORE.ToString();
		}
	}
}
