/*
 * Handles the in-game buttons: pause and resume through the global time scale, restart and menu
 * scene loads, and the review prompt's answers. A record button cycles a gameplay recording
 * through start, pause and resume. Two static flags carry recording state from GameOver and across
 * reloads, and Update polls one of them to show the play button. Recording events are subscribed
 * in Awake and unsubscribed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class GamescenButtonHandler : MonoBehaviour {
   
    public GameObject playerCar;
    public Sprite pauseSprite;
    public Sprite playSprite;
    public SpriteRenderer pauseButton;
    public GameObject ReviewPopUP;
    public GameObject Gameover;
    public GameObject StatsTexts;
    /// <summary>
    /// Static, so once a recording has started, Start keeps the play button visible in later
    /// scenes.
    /// </summary>
    public  static bool RecordingRunning=false;
    public static bool RecordingFinished;
    public Sprite[] EventsSprite;
    public GameObject[] EveryPlayButtons;
    string thumbnailPath;
    public int RecVal;
    void Awake()
    {
        RecVal=0;
           // These events are static, so the matching removals in OnDestroy stop them from holding
           // a destroyed handler after a scene change.
           Everyplay.RecordingStarted += RecordingStartedDelegate;
           Everyplay.RecordingStopped += RecordingStoppedDelegate;
           Everyplay.ThumbnailReadyAtFilePath += ThumbnailReadyAtFilePathDelegate;

    }

    void Start()
    {

        if (Everyplay.IsRecordingSupported())
           {
               EveryPlayButtons[0].GetComponent<SpriteRenderer>().sprite=EventsSprite[0];
               foreach(GameObject obj in EveryPlayButtons)
               obj.SetActive(true);
               if(!RecordingRunning)
               EveryPlayButtons[1].SetActive(false);

           }else{

               foreach(GameObject obj in EveryPlayButtons){
               obj.SetActive(false);
           }
           }
     }





    public void OnPauseButtonClicked()
    {
        // Only a time scale of exactly 0 counts as paused; any other value pauses on click.
        if (Time.timeScale==0)
        {
            Time.timeScale = 1;
            pauseButton.sprite = pauseSprite;
            // Pausing hides the fire effect at any speed, so it is shown again only at high speed.
            if (GameManager.Instance.SpeedType == "HighSpeed")
            {
                playerCar.transform.FindChild("FireParticle").renderer.enabled = true;
            }
        }

        else
        {
            Time.timeScale = 0;
            playerCar.transform.FindChild("FireParticle").renderer.enabled = false;
            pauseButton.sprite = playSprite;
        }

        

    }
    public void OnRestartButtonClicked()
    {

        // Restores normal time first so a restart from the paused state does not load a frozen
        // scene.
        Time.timeScale = 1;
        Application.LoadLevel("GamePlay");
    }

    public void OnMenuButtonClicked()
    {               
        Application.LoadLevel("MenuScene");
    }




    // ReviewPopUp Button Callback

    public void OnUnlockButtonClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
        ReviewPopUP.SetActive(false);
        // Reactivating the game-over panel runs its OnEnable, which returns early while its review
        // flag is set.
        Gameover.SetActive(true);
        StatsTexts.SetActive(true);
        // Setting this, like NeverAsk in OnDontAskClicked, stops GameOver from showing the review
        // prompt again.
        PlayerPrefs.SetInt("CarUnlocked", 1);
    }

    public void OnNotNowClicked()
    {

        ReviewPopUP.SetActive(false);
        Gameover.SetActive(true);
        StatsTexts.SetActive(true);
        
    }

    public void OnDontAskClicked()
    {
        ReviewPopUP.SetActive(false);
        Gameover.SetActive(true);
        StatsTexts.SetActive(true);
        PlayerPrefs.SetInt("NeverAsk", 1);
    }


    public void OnMoreGamesClicked()
    {
        AdsController.MoreGames();
    }

    public void OnReviewClicked()
    {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }

    public void OnRecordClicked()
    { 
               // RecVal runs 1, 2, 3 and back to 1. The first click starts recording, then clicks
               // alternate pause at 2 and resume at 3, which resets it to 1, so EventsSprite needs
               // at least three sprites.
               RecVal++  ;
               if(RecVal==1){
                   RecordingRunning=true;
                   Everyplay.StartRecording();
                   EveryPlayButtons[0].GetComponent<SpriteRenderer>().sprite=EventsSprite[1];
               }
               else if(RecVal==2){
                   EveryPlayButtons[0].GetComponent<SpriteRenderer>().sprite=EventsSprite[2];
                   Everyplay.PauseRecording();
               }
               else if(RecVal==3)
               {
                   RecVal=1;
                   EveryPlayButtons[0].GetComponent<SpriteRenderer>().sprite=EventsSprite[1];
                   Everyplay.ResumeRecording();
               }
              
                  
               
           }
           

    private IEnumerator StopRecording()
    {
       // WaitForSeconds uses scaled time, so this wait does not finish while the game is paused.
       yield return new WaitForSeconds(1);
       Everyplay.SetMetadata("score", GameManager.Instance.Score);
       Everyplay.PauseRecording();
        StopCoroutine("StopRecording");
    }
    

    public void OnPlayClicked()
    {
                       Everyplay.PlayLastRecording();
    }

    void Update()
    {
        if (RecordingFinished)
        {
            // GameOver sets this flag when it stops a recording; clearing it here activates the
            // button once.
            RecordingFinished = false;

            EveryPlayButtons[1].SetActive(true);
        }
    }
    void OnDestroy()
       {
           Everyplay.ThumbnailReadyAtFilePath -= ThumbnailReadyAtFilePathDelegate;
           Everyplay.RecordingStarted -= RecordingStartedDelegate;
           Everyplay.RecordingStopped -= RecordingStoppedDelegate;
       }

    public void RecordingStartedDelegate(){}

    public void RecordingStoppedDelegate()
       {
           Debug.Log ("Recording ended");
       }

        public void ThumbnailReadyAtFilePathDelegate(string path)
    {
    }

    public void SendMail()
    {
        Debug.Log("Open mail");
        Application.OpenURL("mailto:support@studio.example?subject=Email&body=from Unity");
    }
}
