/*
 * Drives a theme selection screen where clicks on 3D colliders either load a scene or pick a
 * theme, which updates the preview sprite, the button highlights and the saved "Theme" preference.
 * On enable it restores the saved theme and applies the saved sound setting to the BackGroundSound
 * object's audio.
 */
using UnityEngine;

public class ThemeSelectionButtonHandler : MonoBehaviour {
	public GameObject[] buttons;
	public Sprite[] selectedButton,unSelectedButton;
	public Sprite[] selectedTheme;
	public SpriteRenderer themeSprite;
	void Update () {
		detectTouch();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MenuScene");
		}
	}

	void OnEnable(){
		// A Sound value other than 0 or 1 leaves the audio source as it is.
		ChangeSprite(PlayerPrefs.GetInt("Theme"));
		if(PlayerPrefs.GetInt("Sound")==0){
			GameObject.Find("BackGroundSound").GetComponent<AudioSource>().enabled=false;

		}else if(PlayerPrefs.GetInt("Sound")==1){
			AudioSource backGroundMusic = GameObject.Find("BackGroundSound").GetComponent<AudioSource>();
			backGroundMusic.enabled = true;
			if(!backGroundMusic.isPlaying){
				backGroundMusic.Play();
			}

		}
	}
	void detectTouch(){
		Ray ray;
		RaycastHit rayHit;
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (ray, out rayHit)) {

			if (Input.GetMouseButtonDown(0)) {
				if(rayHit.transform.name=="Go"){
					Application.LoadLevel("GamePlay");

				}else if(rayHit.transform.name=="Back"){
					Application.LoadLevel("MenuScene");
				}else{

					// Any other hit object must be named with a theme index, e.g. "2", which is
					// parsed and selected.
					ChangeSprite(int.Parse(rayHit.transform.name));

				}


			}
		}
		
	}
	void ChangeSprite(int selectedId){
		themeSprite.sprite = selectedTheme[selectedId];
		// Only ids equal to one of the four theme constants are saved; others still change the
		// sprites.
		if(selectedId == Constants.JUNGLE_THEME){
			PlayerPrefs.SetInt("Theme",Constants.JUNGLE_THEME);			//jungle 


		}else if(selectedId == Constants.COUNTRY_SIDE_THEME){
			PlayerPrefs.SetInt("Theme",Constants.COUNTRY_SIDE_THEME);			// countree siad

		}else if(selectedId == Constants.BEACH_THEME){
			PlayerPrefs.SetInt("Theme",Constants.BEACH_THEME);		//baech
			
		}
		else if(selectedId == Constants.SNOW_THEME){
			PlayerPrefs.SetInt("Theme",Constants.SNOW_THEME);		//snow				
		}
		for(int i=0;i<4;i++){
			if(i == selectedId){
				buttons[i].transform.GetComponent<SpriteRenderer>().sprite= selectedButton[i];
			}else{
				buttons[i].transform.GetComponent<SpriteRenderer>().sprite= unSelectedButton[i];
			}
		}
	}
}
