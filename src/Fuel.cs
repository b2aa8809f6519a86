/*
 * Resets fuel and score on enable, then drains 15 to 19 fuel every 3 to 5 seconds while the player
 * is alive. At zero fuel it stops the car, marks the player dead and shows the game-over object.
 */
using UnityEngine;
using System.Collections;

public class Fuel : MonoBehaviour {

	//Reference to the Components
	public GameController gameController;

	public GameObject gameOver;

	void OnEnable()
	{
		GameManager.Instance.Fuel = Constants.INITIAL_FUEL;
		gameController.SetFuel (GameManager.Instance.Fuel);

		GameManager.Instance.Score = 0;

		StartCoroutine (startFuelDecrement ());
	}

	IEnumerator startFuelDecrement()
	{
		// Checked before the wait, so empty fuel is noticed only at the start of the following
		// cycle.
		if(GameManager.Instance.Fuel<=0.0f)
		{
			//Player is Dead
			GameManager.Instance.CarSpeed=0.0f;
			GameManager.Instance.IsPlayerCarDead=true;

			gameOver.SetActive(true);
			yield break;

		}

		yield return new WaitForSeconds(Random.Range(3,6));

		if(!GameManager.Instance.IsPlayerCarDead)
		{
			//Fuel will Decrement
			int fuelDecrement=Random.Range(15,20);

			GameManager.Instance.Fuel-=fuelDecrement;

			GameObject.Find("GameController").GetComponent<GameController>().SetFuel(GameManager.Instance.Fuel);
		}

		//Recursion
		StartCoroutine (startFuelDecrement ());
	}
}
