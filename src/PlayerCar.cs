/*
 * Drives the player car: accelerometer steering and a bottom clamp each physics step, and pickups
 * and crashes through 2D collisions. Hitting a traffic car or pit either uses up an active shield
 * or starts a crash. A crash hides the car, spawns an accident effect, and after coroutine delays
 * takes a life and either respawns at the starting position or shows the game-over object.
 * Invisibility turns off collisions between the car's layer and three traffic layers. State is
 * shared through the GameManager and SoundManager singletons.
 */
using UnityEngine;
using System.Collections;

public class PlayerCar : MonoBehaviour
{

	//for accelerometer
	Vector2 dir = Vector2.zero;

	/// <summary>
	/// Captured in Start; it is the lowest y the car may reach and also the respawn point after a
	/// crash.
	/// </summary>
	Vector3 startingPosition;
	// Invisibility pickups whose 6 seconds still run; only the last to end turns it off.
	int invisibleTimers;
	public GameObject carAccident;

	public GameController gameController;

	public GameObject GameOver;

	public GameObject carShield;
	public tk2dTextMesh flyingScore;

	public GameSceneTrackCollection trackCollectionScript;

	public Sprite CarSprite;

	// Use this for initialization
	void Start ()
	{
		// A stored value of 1 swaps in the alternate sprite; any other value, including a missing
		// key (read as 0), keeps the default.
		if (PlayerPrefs.GetInt ("CarUnlocked") == 1) {
			gameObject.GetComponent <SpriteRenderer> ().sprite = CarSprite;
		}
		// Layer-collision settings are global to Physics2D rather than tied to this object, so
		// they are re-enabled at start.
		resetLayerCollision ();
		transform.FindChild ("FireParticle").renderer.enabled = false;
		transform.FindChild ("ShieldPower").renderer.enabled = false;
		foreach (Transform chield in transform.FindChild("ShieldPower")) {
			chield.renderer.enabled=false;
		}
		transform.FindChild ("Invisible").renderer.enabled = false;
		foreach (Transform chield in transform.FindChild("Invisible")) {
			chield.renderer.enabled=false;
		}
		GameManager.Instance.IsPlayerCarDead = false;
		startingPosition = transform.position;
		SoundManager.Instance.PlayGameStartSound ();
	}
	

	
	void FixedUpdate ()
	{
		//LeftRight Movement
		rigidbody2D.AddForce (new Vector2 (Input.GetAxis ("Horizontal") * 100, 0));
		
		//if player is not dead
		if (!GameManager.Instance.IsPlayerCarDead) {
			// Clamping and steering run only while alive; the horizontal-axis force above still
			// applies after a crash.
			SetCarPosition ();
			ApplyAccelerometerData ();
		}
		
		//fire effect on high speed
		if (GameManager.Instance.SpeedType == "HighSpeed") {
			// A speed type that matches neither string leaves the fire effect as it was.
			transform.FindChild ("FireParticle").renderer.enabled = true;
		}
		if (GameManager.Instance.SpeedType == "LowSpeed") {
			transform.FindChild ("FireParticle").renderer.enabled = false;
		}
	}
	
	private void SetCarPosition()
	{
		//bottom boundary check
		if (transform.position.y < startingPosition.y) {
			Vector3 pos = transform.position;
			pos.y = startingPosition.y;
			transform.position = pos;
		} 
	}
	
	private void ApplyAccelerometerData()
	{
		// When CarSpeed is zero or below, velocity is not overwritten here.
		if (GameManager.Instance.CarSpeed > 0) {
			dir.x = Input.acceleration.x;
			
			//clamp acceleration vector to unit sphere
			if (dir.sqrMagnitude > 1)
				dir.Normalize ();
			//scale by the fixed time step and apply steering power
			dir *= Time.fixedDeltaTime;
			// Velocity is replaced, not added to, and dir.y is never set, so vertical velocity
			// becomes zero; a tilt of 0.5 gives an x velocity of 0.5 × fixedDeltaTime ×
			// CAR_MOVEMENT_SPEED.
			rigidbody2D.velocity = dir * Constants.CAR_MOVEMENT_SPEED;
		}
	}

	void OnCollisionEnter2D (Collision2D other)
	{
		if (other.transform.CompareTag ("WhiteCar") || other.transform.CompareTag ("RedCar")
			|| other.transform.CompareTag ("SkyBlueCar") || other.transform.CompareTag ("Pit")) {
			// A shield absorbs one hit. The other object's tag is changed to one that matches none
			// of these branches, so further contacts with it are ignored until resetTag restores
			// the tag two seconds later.
			if (GameManager.Instance.IsShieldPower) {
				string tagVal = other.transform.tag;
				other.transform.tag = "abc";
				// Speed drops by a twentieth, so 100 becomes 95.
				GameManager.Instance.CarSpeed -= GameManager.Instance.CarSpeed / 20;
				
				GameManager.Instance.IsShieldPower=false;
				
				transform.FindChild ("ShieldPower").renderer.enabled = false;
				foreach (Transform chield in transform.FindChild("ShieldPower")) {
					chield.renderer.enabled=false;
				}
				StartCoroutine (resetTag (tagVal,other.transform.gameObject));
					
			} else {
				destroyCar ();
			}
		} else if (other.transform.CompareTag ("FuelCar")) {
			// Fuel cars go back to the pool rather than being destroyed. The integer overload of
			// Random.Range excludes its upper bound, so fuel rises by 30 to 39.
			GamePoolManager.Instance.CarPool.Despawn (other.transform);
			SoundManager.Instance.PlayFuelCollectSound ();
			tk2dTextMesh flyingScoreClone = (tk2dTextMesh)Instantiate (flyingScore, other.transform.position, Quaternion.identity);
			flyingScoreClone.text = Constants.FUEL_OVERTAKE_SCORE.ToString ();
			int randomVal = UnityEngine.Random.Range (30,40);
			GameManager.Instance.Fuel += randomVal;
			gameController.SetScore (Constants.FUEL_OVERTAKE_SCORE);
			gameController.SetFuel (GameManager.Instance.Fuel);
		} else if (other.transform.CompareTag ("Invisible")) {
			Destroy (other.transform.gameObject);
			handleInvisiblePower();
			
			//stop invisible power after a few seconds
			invisibleTimers++;
			StartCoroutine (stopInvisiblePower ());
		} else if (other.transform.CompareTag ("Shield")) {
			Destroy (other.transform.gameObject);
			HandleShieldPower ();
		}
	}


	void OnTriggerEnter2D (Collider2D otherObject)
	{
		if (otherObject.transform.CompareTag ("CheckPoint")) {
			// Disabling the collider stops this checkpoint from raising further trigger events.
			otherObject.GetComponent<BoxCollider2D> ().enabled = false;
			
			trackCollectionScript.RecycleTrack (otherObject.gameObject);
		}
	}


	IEnumerator stopInvisiblePower ()
	{
		yield return new WaitForSeconds (Constants.INVISIBLE_TIME_OUT);
		// With two pickups two seconds apart, the first timer decrements the count to 1 and
		// returns early; the second reaches 0 and ends the effect.
		if (--invisibleTimers > 0)
			yield break;
		GameManager.Instance.IsInvisiblePower = false;
		transform.FindChild ("Invisible").renderer.enabled = false;
		foreach (Transform chield in transform.FindChild("Invisible")) {
			chield.renderer.enabled=false;
		}
		resetLayerCollision ();
	}


	void resetLayerCollision ()
	{
		int Red = LayerMask.NameToLayer ("RedCar");
		int White = LayerMask.NameToLayer ("WhiteCar");
		int Blue = LayerMask.NameToLayer ("SkyBlueCar");
		//collisions are set from the player's current layer
		Physics2D.IgnoreLayerCollision (gameObject.layer, Red, false);
		Physics2D.IgnoreLayerCollision (gameObject.layer, Blue, false);
		Physics2D.IgnoreLayerCollision (gameObject.layer, White, false);
	}


	void handleInvisiblePower ()
	{
		GameManager.Instance.IsInvisiblePower = true;
		SoundManager.Instance.PlayInvisibleSound ();
		transform.FindChild ("Invisible").renderer.enabled = true;
		foreach (Transform chield in transform.FindChild("Invisible")) {
			chield.renderer.enabled=true;
		}
		
		int Red = LayerMask.NameToLayer ("RedCar");
		int White = LayerMask.NameToLayer ("WhiteCar");
		int Blue = LayerMask.NameToLayer ("SkyBlueCar");
		//collisions are ignored from the player's current layer
		Physics2D.IgnoreLayerCollision (gameObject.layer, Red);
		Physics2D.IgnoreLayerCollision (gameObject.layer, White);
		Physics2D.IgnoreLayerCollision (gameObject.layer, Blue);
	}


	void HandleShieldPower ()
	{
		// Picking up a shield while one is already active only destroys the pickup.
		if (!GameManager.Instance.IsShieldPower) {
			GameManager.Instance.IsShieldPower = true;
			SoundManager.Instance.PlayShieldSound ();
			transform.FindChild ("ShieldPower").renderer.enabled = true;
			foreach (Transform chield in transform.FindChild("ShieldPower")) {
				chield.renderer.enabled=true;
			}
		}
	}


	IEnumerator resetTag (string tag,GameObject car)
	{
		yield return new WaitForSeconds (2f);
		car.transform.tag = tag;
	}

	/// <summary>
	/// The accident effect lasts one second, then the car waits 2.5 seconds more before resetCar
	/// runs, 3.5 seconds in all.
	/// </summary>
	IEnumerator reset (GameObject carAccidentClone)
	{
		yield return new WaitForSeconds (1);
		Destroy (carAccidentClone);
		yield return new WaitForSeconds (2.5f);
		resetCar ();
	}

	void destroyCar ()
	{
		// Setting IsPlayerCarDead stops steering and clamping in FixedUpdate, and unlocking the
		// rotation lets the body spin; resetCar undoes both.
		GameManager.Instance.SpeedType = "LowSpeed";
		SoundManager.Instance.PlayAccidentSound ();
		SoundManager.Instance.stopAll ();
		GameManager.Instance.IsPlayerCarDead = true;
		rigidbody2D.fixedAngle = false;
		
		GameManager.Instance.CarSpeed = 0;
		
		//renderer off
		transform.renderer.enabled = false;
		// The clone is handed to the reset coroutine, which destroys it.
		GameObject carAccidentClone = (GameObject)Instantiate (carAccident, transform.position, Quaternion.identity);
		//colliders off
		transform.GetComponent<CircleCollider2D> ().enabled = false;
		transform.GetComponent<BoxCollider2D> ().enabled = false;
		
		StartCoroutine (reset (carAccidentClone));
	}

	void resetCar ()
	{
		// The life is taken before the check, so a player with 1 life drops to 0 and reaches game
		// over.
		decreaseLife ();
		//if lifes are remaining
		if (GameManager.Instance.Life > 0) {
			GameManager.Instance.IsPlayerCarDead = false;
			
			SoundManager.Instance.PlayGameStartSound ();
			
			// Reverses each change destroyCar made: colliders, rotation lock, orientation,
			// velocity, position and visibility.
			transform.GetComponent<CircleCollider2D> ().enabled = true;
			transform.GetComponent<BoxCollider2D> ().enabled = true;
			
			rigidbody2D.fixedAngle = true;
			
			transform.localEulerAngles = Vector3.zero;
			
			transform.rigidbody2D.velocity = Vector2.zero;
			
			transform.position = startingPosition;
			
			transform.renderer.enabled = true;
			
			GameManager.Instance.CarCounter = 0;
			
			SoundManager.Instance.PlayCarEngineLowSound ();
		} else {
			// The flag stays true, so steering stays off while the game-over object is shown.
			GameManager.Instance.IsPlayerCarDead = true;
			this.GameOver.SetActive (true);
		}
	}


	void decreaseLife ()
	{
		GameManager.Instance.Life--;
		Life.Instance.SetLife ();
	}
}
