/*
 * Scrolls the race track and sets the player's speed from input each frame. detectTouch runs
 * before the move, so the translation uses this frame's speed. Holding the mouse button or a touch
 * eases GameManager.Instance.CarSpeed toward the high maximum with the high engine sound.
 * Releasing it eases the speed toward the low maximum. Distance goes to GameController only while
 * time runs at normal scale.
 */
using UnityEngine;

public class MoveTrack : MonoBehaviour
{
    private GameController  gameControllerScript;

    private bool            high;
    private bool            low;
    private bool            isHighSpeedPressed;
    Vector2                 position;

    private float           verticleDistance = -1.0f;

    public float            speed = -60.0f;

    void Start()
    {
        isHighSpeedPressed  = false;
        gameControllerScript= GameObject.Find("GameController").GetComponent<GameController>();
    }

    void OnDisable()
    {
    }
    
    void Update()
    {
        detectTouch();

        transform.Translate(new Vector3 (0f, verticleDistance * GetSpeed() * Time.deltaTime, 0f));
        
        // When Time.timeScale is anything but 1, for example during a pause, distance is not
        // reported.
        if (Time.timeScale == 1.0f)
        {
            gameControllerScript.SetDistance((int)GameManager.Instance.CarSpeed);
        }
    }
    
    public float GetSpeed()
    {
        // Example: a CarSpeed of 10, with a camera size of 6 against a default of 5, gives 12.
        return GameManager.Instance.CarSpeed * GameManager.Instance.CameraOrthographicSize / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
    }
    
    void detectTouch()
    {
        if (Input.GetMouseButton(0) && !GameManager.Instance.IsPlayerCarDead)
        {
            GameManager.Instance.SpeedType = "HighSpeed";
            
            isHighSpeedPressed = true;
            
            SoundManager.Instance.StopCarEngineLowSound();
            SoundManager.Instance.PlayCarEngineHighSound();
            
            // The lerp factor grows with frame time, so the approach toward the high maximum per
            // second stays about the same at any frame rate.
            GameManager.Instance.CarSpeed = Mathf.Lerp(GameManager.Instance.CarSpeed, Constants.CAR_MAX_SPEED_HIGH, Time.deltaTime * Constants.CAR_SPEED_UP);
        }
        else if (!GameManager.Instance.IsPlayerCarDead && Time.timeScale == 1.0f)
        {
            GameManager.Instance.SpeedType = "LowSpeed";
            
            isHighSpeedPressed = false;

            SoundManager.Instance.StopCarEngineHighSound();
            
            SoundManager.Instance.PlayCarEngineLowSound();
            
            high = true;
            low = false;

            // The high engine sound plays once, on the first frame without input where speed has
            // reached 20, and clearing SoundFirstTime keeps it from repeating.
            if (GameManager.Instance.SoundFirstTime && GameManager.Instance.CarSpeed >= 20.0f)
            {
                GameManager.Instance.SoundFirstTime = false;
                
                SoundManager.Instance.PlayCarEngineHighSound();
            }
            else if (GameManager.Instance.CarSpeed <= 0.0f)
            {
                // A car at zero or negative speed gets a 0.1 push before easing toward the low
                // maximum.
                GameManager.Instance.CarSpeed += 0.1f;
            }

            // Each frame closes a fixed 1% of the remaining gap, so a gap of 20 shrinks by 0.2.
            GameManager.Instance.CarSpeed = Mathf.Lerp(GameManager.Instance.CarSpeed, Constants.CAR_MAX_SPEED_LOW, 0.01f);
        }
    }
}
