/*
 * Loops three menu animations started in Start: a drifting title, a pulsing glitter and a bobbing
 * play button. Each coroutine tweens with iTween, waits, tweens back and then starts a new copy of
 * itself. The loops run until the object is destroyed or deactivated.
 */
using UnityEngine;
using System.Collections;

public class MenuSceneAnimation : MonoBehaviour {

	public GameObject title;
	public GameObject glitter;
	public GameObject playButton;
	public GameObject Track1;
	void Start () {

		StartCoroutine(TitleAnimation());	
		StartCoroutine(glitterAnimation());   
		StartCoroutine(playButtonAnimation());
	}

	void InitializeFirstTrack()
	{
		Instantiate(Track1);
	}
	IEnumerator TitleAnimation()
	{
		// Fresh offsets each cycle: x within -0.5 to 0.5 and y within 0 to 0.8, so the first move
		// always takes the title down by yDiff.
		float xDiff = Random.Range(-0.5f, 0.5f);
		float yDiff = Random.Range(0,0.8f);
		yield return new WaitForSeconds(0.5f);
		Vector3 targetPosition = new Vector3(title.transform.position.x+xDiff,title.transform.position.y-yDiff,title.transform.position.z);
		iTween.MoveTo(title,targetPosition,1);
		yield return new WaitForSeconds(0.5f);
		// The return target is measured from where the title is halfway through the first
		// one-second tween, not from where it started.
		Vector3 targetUpPosition = new Vector3(title.transform.position.x-xDiff,title.transform.position.y+yDiff,title.transform.position.z);
		iTween.MoveTo(title,targetUpPosition,1);
		StartCoroutine(TitleAnimation());
	}

	IEnumerator glitterAnimation()
	{
		yield return new WaitForSeconds(0.4f);
		iTween.ScaleTo(glitter,new Vector3(0.7f,0.7f,1.0f),0.5f);
		yield return new WaitForSeconds(0.45f);
		iTween.ScaleTo(glitter,new Vector3(1.0f,1.0f,1.0f),0.5f);
		StartCoroutine(glitterAnimation());

	}

	IEnumerator playButtonAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		Vector3 playButtonPos=playButton.transform.position;
		Vector3 targetPos = new Vector3(playButtonPos.x,playButtonPos.y+0.2f,playButtonPos.z);
		iTween.MoveTo(playButton,targetPos,1);
		yield return new WaitForSeconds(0.5f);
		Vector3 targetDownPos = new Vector3(targetPos.x,targetPos.y-0.2f,targetPos.z);
		iTween.MoveTo(playButton,targetDownPos,1);
		StartCoroutine(playButtonAnimation());
	}

	float GetCameraOrthographicSize()
	{
		return GameManager.Instance.CameraOrthographicSize;
	}
}
