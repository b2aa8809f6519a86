/*
 * Runs the game-over panel each time it is enabled. It stops any running recording, silences sound
 * and hides the in-game score and distance. It then saves new bests to PlayerPrefs, fills the four
 * labels, reports the score to the leaderboard and picks an ad or review prompt from a static
 * game-over count. When the review prompt hides this panel, the review buttons in
 * GamescenButtonHandler reactivate it, and reviewShown makes that second OnEnable return at once.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    public tk2dTextMesh highScore;
    public tk2dTextMesh yourScore;
    public tk2dTextMesh highDistance;
    public tk2dTextMesh yourDistance;
    public GameObject gameSceneScore;
    public GameObject gameSceneDistance;
    public GameObject ReviewPopUP;
    public GameObject StatsTexts;
    static System.Action<bool> bt;
    /// <summary>
    /// Static, so it counts game overs across scene reloads; ShowAds resets it to 0 at the eighth.
    /// </summary>
    private static int AdsCount = 0;
    /// <summary>
    /// Set while the review prompt hides this panel, so showing it again counts no new game over.
    /// </summary>
    private bool reviewShown;

    void Awake() { HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS); }
	void OnEnable () {
        if (reviewShown) { reviewShown = false; return; }
if(Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
            // These static flags let GamescenButtonHandler keep the play button visible after a
            // reload and show it on its next Update.
            GamescenButtonHandler.RecordingRunning = true;
            GamescenButtonHandler.RecordingFinished = true;
            GameObject.Find("Buttons").GetComponent<GamescenButtonHandler>().EveryPlayButtons[1].SetActive(true);
        }


        SoundManager.Instance.stopAll();
        gameSceneDistance.SetActive(false);
        gameSceneScore.SetActive(false);
        // A missing key reads as 0 and ties count as new bests, so a first game with non-negative
        // values stores them.
        if (GameManager.Instance.Distance >= PlayerPrefs.GetInt("HighDistance"))
        {
            PlayerPrefs.SetInt("HighDistance", GameManager.Instance.Distance);
        }

        if (GameManager.Instance.Score >= PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", GameManager.Instance.Score);
        }
        PlayerPrefs.Save();
        highScore.text = PlayerPrefs.GetInt("HighScore").ToString();
        yourScore.text = GameManager.Instance.Score.ToString();
        highDistance.text = PlayerPrefs.GetInt("HighDistance").ToString();
        yourDistance.text = GameManager.Instance.Distance.ToString(); AdsCount++;
        ReportScore(GameManager.Instance.Score, "YOUR_LEADERBOARD_ID");
        ShowAds(AdsCount);


        
	}

    void ReportScore(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        // Reporting is asynchronous; the callback only logs whether it succeeded.
        Social.ReportScore(score, leaderboardID, success =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }


    void ShowAds(int gameOverCount)
    { 
        // With the count cycling 1 to 8, a video ad is shown at 2 and 6 and an interstitial at 4
        // and 8, both on Android only and only when available. A review prompt appears at 5, and
        // other counts show nothing.
        switch (gameOverCount)
        {
            case 2: if (Application.platform == RuntimePlatform.Android)
                    if (HZVideoAd.isAvailable("default"))
                    { HZVideoAd.show("default"); }

                    break;
            case 4: if (Application.platform == RuntimePlatform.Android)
                    if (HZInterstitialAd.isAvailable("default"))
                    { HZInterstitialAd.show("default"); }

                    break;
            case 5: if (PlayerPrefs.GetInt("NeverAsk") != 1 && PlayerPrefs.GetInt("CarUnlocked") != 1)
                    {
                        StatsTexts.SetActive(false);
                        // Hides this panel while the prompt shows; the prompt's buttons show it again.
                        reviewShown = true;
                        this.gameObject.SetActive(false);
                        ReviewPopUP.SetActive(true);
                    }

                    break;
            case 6: if (Application.platform == RuntimePlatform.Android)
                    if (HZVideoAd.isAvailable("default"))
                    { HZVideoAd.show("default"); }

                    break;
            case 8: if (Application.platform == RuntimePlatform.Android)
                    if (HZInterstitialAd.isAvailable("default"))
                    { HZInterstitialAd.show("default"); }
                    // This runs on every platform, so the next game over counts from 1 again.
                    AdsCount = 0;

                    break;


        }
    
    
    }
}
