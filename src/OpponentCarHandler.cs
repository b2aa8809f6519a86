/*
 * Moves pooled opponent cars and returns them to GamePoolManager's car pool. On each spawn,
 * OnEnable resets a car to drive down at speed 5 and places it between the road boundaries. Update
 * applies its velocity and despawns it once it is far off screen.
 */
using UnityEngine;

public class OpponentCarHandler : MonoBehaviour {

	private Vector2 carVelocity;		
	private float speed = 5;
	private float verticleDistance = -1;

	void OnEnable()
	{       speed = 5;
		carVelocity = -Vector2.up * speed;	// set the velocity of enemy cars
		carVelocity = Utility.GetVectorPosition(carVelocity);
		checkCarPosition();
	}

	void Update()
	{  
		// While the player's CarSpeed is 20 or less, cars switch to driving up at speed 10.
		if(GameManager.Instance.CarSpeed <= 20)
		{
			speed = 10;
			verticleDistance = 1;
			carVelocity = Vector2.up * speed;	// set the velocity of enemy cars
			carVelocity = Utility.GetVectorPosition(carVelocity);
		}
    	rigidbody2D.velocity = carVelocity;	// setting the velocity of the rigidbody component attached to the car
		// A viewport y below -0.55 is past the bottom edge; a y above 3 is two screens above the
		// top.
		if(Camera.main.WorldToViewportPoint(transform.position).y <-0.55f || Camera.main.WorldToViewportPoint(transform.position).y >3 )
		{
			GamePoolManager.Instance.CarPool.Despawn(transform);
		}

	}

	private void checkCarPosition()
	{
		// The mask excludes the car's own layer, so the rays skip the car itself.
		int layerMask = ~(1 << LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer)));
		RaycastHit2D right_ray_check = Physics2D.Raycast(transform.position,Vector3.right,10.0f,layerMask);
		RaycastHit2D left_ray_check = Physics2D.Raycast(transform.position,Vector3.left,10.0f,layerMask);
		// If both 10-unit rays first hit the named boundaries, the car is on the road. Otherwise x
		// is reset to a random value between -1.2 and 1.2.
		if(right_ray_check && left_ray_check && right_ray_check.transform.name == "RightBoundry" && left_ray_check.transform.name == "LeftBoundry")
		{
			transform.renderer.enabled = true;
			checkForOverlap();
		}
		else
		{
			Vector3 startPosition = transform.position;
			startPosition.x = 0;
			float offset = Random.Range(-1.2f,1.2f);
			startPosition.x += offset;
			transform.position = startPosition;
		}
	}

	private void checkForOverlap()
	{
		int layerMask = ~(1 << LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer)));
		Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position,0.5f,layerMask);
		foreach(Collider2D coll in colls)
		{
			// A boundary within 0.5 units pushes the car 2 units inward; any other hit despawns
			// the car.
			if(coll.transform.name == "LeftBoundry")
			{
				Vector3 temp = transform.position;
				temp.x+=2.0f;
				transform.position = temp;
			}
			else if(coll.transform.name == "RightBoundry")
			{
				Vector3 temp = transform.position;
				temp.x-=2.0f;
				transform.position = temp;
			}
			else
			{
				GamePoolManager.Instance.CarPool.Despawn(transform);
			}
		}
	}
}
