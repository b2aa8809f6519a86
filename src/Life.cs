/*
 * Swaps the life icon at index GameManager.Instance.Life to LifeOff. That index must fall within
 * LifeSprite.
 */
using UnityEngine;

public class Life : MonoBehaviour {
	public Sprite LifeOff;
	private static Life instance;
	public SpriteRenderer[] LifeSprite;
	
	public static Life Instance { get { return instance; } }
	void Awake () {

		instance = this;
	}
	
	public void SetLife()
	{
		LifeSprite[GameManager.Instance.Life].sprite = LifeOff;
	}}
