/*
 * Drives the menu screen's buttons. Awake shows the replay button only while
 * GamescenButtonHandler.RecordingRunning is set. OnEnable finds the background AudioSource and
 * applies the stored "Sound" preference to it and to the toggle sprite. The click handlers load
 * the theme scene, open ads, rating, the leaderboard or the last recording, and flip the
 * preference. The sound field is set only in OnEnable, so the toggle depends on OnEnable having
 * run first.
 */
using UnityEngine;

public class MenuSceneButtonHandler : MonoBehaviour
{
    public SpriteRenderer   soundButton;
    public Sprite           soundOn;
    public Sprite           soundOff;
    
    private AudioSource     sound;
    public GameObject       PlayButton;

    void Update()
    {
        // Escape is also the Android back key, so pressing back on the menu exits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void Awake()
    {
        if (GamescenButtonHandler.RecordingRunning)
        {
            PlayButton.SetActive(true);
        }
        else
        {
            PlayButton.SetActive(false);
        }
    }
    
    void OnEnable()
    {
        sound = GameObject.Find("BackGroundSound").GetComponent<AudioSource>();

        // A missing key is stored as 1 (sound on), so the reads below find a value even on first
        // launch.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        
        // A value other than 0 or 1 matches neither branch and leaves the sprite and the audio as
        // they are.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            soundButton.sprite = soundOff;
            sound.enabled = false;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            soundButton.sprite = soundOn;
            sound.enabled = true;
        }

    }

    public void OnPlayButtonClicked()
    {
        Application.LoadLevel("ThemeSelectionScene");
    }

    public void OnMoreGamesClicked()
    {
        AdsController.MoreGames();
    }
    
    public void OnRateClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.trafficracer");
    }
    
    public void OnGamecenterClicked()
    {
        // Authentication is asynchronous, and the leaderboard opens from ProcessAuthentication
        // only after it reports success.
        Social.localUser.Authenticate(ProcessAuthentication);
    }
    
    void ProcessAuthentication (bool success)
    {
        if (success)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Debug.Log ("Failed to authenticate");
        }
    }
    
    public void OnSoundButtonClicked()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundButton.sprite = soundOn;
            sound.enabled = true;
            // Playback starts only if it is not already running, so a clip that is playing is not
            // restarted from the beginning.
            if (!sound.isPlaying)
            {
                sound.Play();
            }

        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            soundButton.sprite = soundOff;
            sound.enabled = false;
            sound.Stop();
        }
    }
    
    public void OnPlayClicked()
    {
        if (Everyplay.IsRecordingSupported())
        {
            Everyplay.PlayLastRecording();
        }
    }
}
