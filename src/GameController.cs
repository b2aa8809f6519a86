/*
 * Relays game events into the shared GameManager counters and mirrors them on the HUD labels.
 * SetScore and SetDistance add to the stored totals. SetFuel clamps the stored fuel and then
 * refreshes the low-fuel sound, the progress bar and the fuel label. Start switches to game-scene
 * music, turns off the BackGroundSound audio source and keeps the screen awake.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
   

    public tk2dTextMesh scoreText;
    public tk2dTextMesh fuelText;
    public tk2dTextMesh distanceText;
    public tk2dUIProgressBar scoreProgressBar;

    public GameObject[] ThemeFirstTracks;
    // Use this for initialization
    private void Start()
    {
        SoundManager.Instance.PlayGameSceneBackSound();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameObject.Find("BackGroundSound").GetComponent<AudioSource>().enabled = false;
    }

    public void SetScore(int score)
    {
        SoundManager.Instance.PlayScoreSound();
        GameManager.Instance.Score += score;
		scoreText.text=GameManager.Instance.Score.ToString();
    }

    public void SetFuel(float fuel)
    {
        // Keeps the stored fuel within 0 to 500, the same 500 that SetScoreProgress divides by.
        GameManager.Instance.Fuel = Mathf.Clamp(GameManager.Instance.Fuel, 0, 500);
        playFuelWarningSound();
        SetScoreProgress();
        fuelText.text = GameManager.Instance.Fuel.ToString();

    }

    public void SetDistance(int distance)
    {
        // Each call adds at most 1: a passed 5 becomes 1, and a negative value becomes 0.
        distance = Mathf.Clamp(distance, 0, 1);
        GameManager.Instance.Distance += distance;
		distanceText.text=GameManager.Instance.Distance.ToString();
    }

    private void playFuelWarningSound()
    {
        // Exactly one of the two tests below holds, so each call either plays or stops the
        // warning.
        if (GameManager.Instance.Fuel <= 20)
        {
            SoundManager.Instance.PlayFuelWarningSound();
        }

        if (GameManager.Instance.Fuel > 20)
        {
            SoundManager.Instance.StopFuelWarningSound();
        }
    }


    private void SetScoreProgress()
    {
        // The bar fills with fuel out of 500, so a fuel of 250 gives 0.5.
        scoreProgressBar.Value = GameManager.Instance.Fuel / 500;
    }
}
