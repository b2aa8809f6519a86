/*
 * Every half second, checks whether the run distance has reached PowerUpRange; if so it raises the
 * range by 1500 and, once per crossing, spawns one of the first two power prefabs at a random
 * spot.
 */
using UnityEngine;
using System.Collections;

public class PowerUpGenerator : MonoBehaviour {

	public GameObject[] powers;
	private bool firstTime = true;
	// Use this for initialization
	void Start () {
		StartCoroutine(generatePowerUp());
	}
	
	IEnumerator generatePowerUp()
	{
		yield return new WaitForSeconds(0.5f);

		if(GameManager.Instance.Distance >= GameManager.Instance.PowerUpRange)
		{
			GameManager.Instance.PowerUpRange += 1500;
			
			if(firstTime)
			{
				firstTime = false;
				// Integer Random.Range excludes its max, so x and y fall in -6 to 5, then y is
				// raised by 19.2.
				Vector3 pos = new Vector3(Random.Range(-6,6),Random.Range(-6,6),0);
				pos.y+=16*1.2f;
				int randomPower = Random.Range(0,2);
				Instantiate(powers[randomPower], pos, Quaternion.identity);
			}
		}
		else
		{
			firstTime = true;
		}

		StartCoroutine(generatePowerUp());

	}
}
