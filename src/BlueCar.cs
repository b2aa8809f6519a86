/*
 * Drives a car that slides sideways once the player car comes within range, and rewards the player
 * once for passing it. OnEnable resets the per-spawn flags and looks up the player car and the
 * game controller. Each FixedUpdate, while the player car exists, applyVelocity steers and
 * addOverTakeScore scans for the player. Boundary collisions reverse the sideways direction. The
 * first ray hit on the player plays a sound and starts FlyScore, which awards the score after a
 * short delay.
 */
using UnityEngine;
using System.Collections;

public class BlueCar : MonoBehaviour {

	//Private variables
	private GameObject playerCar;

	private float distance;

	private float xVelocity;

	/// <summary>
	/// Cleared the first time the player moves left while in range, so the switch to leftward
	/// happens at most once per enable.
	/// </summary>
	private bool firstTime=true;
	/// <summary>
	/// Makes the overtake reward fire only once per enable, even if both rays or later frames still
	/// hit the player.
	/// </summary>
	private bool rayCastFirstTime=true;

	private int layerMask;

	GameObject gameController;

	//Public Variables
	public tk2dTextMesh flyingScore;
	
	
	// Use this for initialization
	void OnEnable () {

		playerCar = GameObject.FindGameObjectWithTag ("PlayerCar");

		xVelocity = 3.0f;

		firstTime = true;
		rayCastFirstTime = true;

		//Layermask
		layerMask = ~(1<<LayerMask.NameToLayer (LayerMask.LayerToName (gameObject.layer)));

		gameController = GameObject.Find ("GameController");
	
	}//OnEnable END
	
	void FixedUpdate(){
		
		if(playerCar){

			applyVelocity();

			addOverTakeScore();
			
		}
		
	}//FixedUpdate END
	
	void OnCollisionEnter2D(Collision2D other){
		
		if(other.transform.name=="RightBoundry"){
			// A boundary sends the car back the other way at speed 3; any other hit only zeroes
			// the sideways speed and keeps the vertical one.
			xVelocity=-3.0f;
		}else if(other.transform.name=="LeftBoundry"){
			xVelocity=3.0f;
		}else{
			Vector2 velocity=transform.rigidbody2D.velocity;
			velocity.x=0;
			transform.rigidbody2D.velocity=velocity;
		}
		
	}//OnCollisionEnter2D END
	
	

	//For Applying the velocity to the Bluecar
	void applyVelocity(){

		distance = Vector3.Distance (transform.position, playerCar.transform.position);

		float positionCheck=8.0f;
		positionCheck = Utility.GetPosition (positionCheck);

		// Steers only within the 8-unit range after Utility.GetPosition; outside it the rigidbody
		// velocity is left untouched.
		if (distance <= positionCheck && distance >= 0)
		{
			if (playerCar.transform.rigidbody2D.velocity.x < 0 && firstTime) {
				firstTime = false;
				xVelocity = -3.0f;
			}

			Vector2 carVelocity = new Vector2 (xVelocity, transform.rigidbody2D.velocity.y);
			carVelocity = Utility.GetCarVelocity (carVelocity);

			transform.rigidbody2D.velocity = carVelocity;
		}

	}//applyVelocity END

	//To check for OverTaking Score
	void addOverTakeScore(){

		RaycastHit2D leftHit = Physics2D.Raycast (transform.position, Vector3.left, 5f, layerMask);
		RaycastHit2D rightHit = Physics2D.Raycast (transform.position, Vector3.right, 5f, layerMask);
		
		if (leftHit) {

			if(leftHit.transform.name == "PlayerCar" && rayCastFirstTime)
			{
				float d=Vector3.Distance(leftHit.transform.position,transform.position);
				d=Utility.GetPosition(d);

				float nearMissDistance=0.75f;
				nearMissDistance=Utility.GetPosition(nearMissDistance);

				// A near miss is when the scaled distance to the player is under the scaled 0.75;
				// otherwise the normal overtake sound plays.
				if(d<nearMissDistance)
				{
					//Play JUST SAVED SOUND
					SoundManager.Instance.PlayJustSavedSound();
				}
				else
				{
					//Play OVERTAKE SOUND
					SoundManager.Instance.PlayOverTakeSound();
				}

				StartCoroutine(FlyScore(leftHit.transform));
				rayCastFirstTime = false;
			}
			
		} 
		
		if (rightHit) {
			
			if(rightHit.transform.name == "PlayerCar" && rayCastFirstTime)
			{
				float d=Vector3.Distance(rightHit.transform.position,transform.position);
				d=Utility.GetPosition(d);

				float nearMissDistance=0.75f;
				nearMissDistance=Utility.GetPosition(nearMissDistance);
				
				if(d<nearMissDistance)
				{
					//Play JUST SAVED SOUND
					SoundManager.Instance.PlayJustSavedSound();
				}
				else
				{
					//Play OVERTAKE SOUND
					SoundManager.Instance.PlayOverTakeSound();
				}

				StartCoroutine(FlyScore(rightHit.transform));
				rayCastFirstTime = false;
			}
		}
		
	}//addOverTakeScore END

	//Due to Delay in Flyling Score with CarTag
	IEnumerator FlyScore(Transform car)
	{
		//Fly The Score
		yield return new WaitForSeconds(0.3F);

		// Skipped if the player died during the 0.3 second wait, so no score is awarded after
		// death.
		if(!GameManager.Instance.IsPlayerCarDead)
		{
			tk2dTextMesh flyingScoreClone=(tk2dTextMesh)Instantiate(flyingScore,car.position,Quaternion.identity);
			flyingScoreClone.color=Color.cyan;
			gameController.GetComponent<GameController>().SetScore(Constants.BLUE_CAR_OVERTAKE_SCORE);
			flyingScoreClone.text="150";
		}

	}//FlyScore END
	
}//ClASS END
