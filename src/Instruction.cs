/*
 * Reveals a tk2d clipped sprite from its centre outward, holds it, then hides it back to the
 * centre. startAnimation and stopAnimation hand off to each other and share clipRegionX,
 * clipRegionW and counter.
 */
using UnityEngine;
using System.Collections;

public class Instruction : MonoBehaviour {
	
	private float clipRegionW;
	private float clipRegionX = 0.5f;
	private float diffWidth = 0.01f;
	private int counter;

	// Use this for initialization
	void Start () {

		transform.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect(clipRegionX,0,clipRegionW,1);
		StartCoroutine (startAnimation());
	
	}


	IEnumerator startAnimation()
	{	
		yield return new WaitForSeconds(0.02f);
		// Starting from x 0.5 and width 0, each 0.02 s step widens the rect by 0.01 and moves x
		// left by 0.005, so after about 100 steps it covers 0 to 1.
		if(clipRegionX >= 0)
		{
			clipRegionW += diffWidth;
			clipRegionX -= diffWidth/2;
		transform.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect(clipRegionX,0,clipRegionW,1);
		StartCoroutine (startAnimation());
		}
		else
		{	counter++;
			StopCoroutine("startAnimation");
			yield return new WaitForSeconds(1f);
			StartCoroutine(stopAnimation());
		}
	}

	IEnumerator stopAnimation()
	{	
		yield return new WaitForSeconds(0.02f);
		if(clipRegionX <= 0.5f)
		{
			clipRegionW -=diffWidth;
			clipRegionX +=diffWidth/2;
			transform.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect(clipRegionX,0,clipRegionW,1);
			StartCoroutine (stopAnimation());
		}
		else
		{
			clipRegionX = 0.5f;
			clipRegionW = 0;
			transform.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect(clipRegionX,0,clipRegionW,1);
			StopCoroutine("stopAnimation");
			// counter is 1 after the first reveal and 2 after the second, so exactly two cycles
			// play.
			if(counter <= 1)
			{
				yield return new WaitForSeconds(1f);
				StartCoroutine (startAnimation());	
			}


		}
	}
}
