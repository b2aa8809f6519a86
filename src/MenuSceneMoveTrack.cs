/*
 * Scrolls the menu track down each frame at 20 units per second, scaled by the camera's
 * orthographic size against the default so the speed follows the visible height.
 */
using UnityEngine;

public class MenuSceneMoveTrack : MonoBehaviour
{
    private float           verticleDistance = -1.0f;

    void Start()
    {
    }

    void OnDisable()
    {
    }
    
    void Update()
    {
        float   speed = verticleDistance * 20.0f * Time.deltaTime;
        
        speed = speed * GameManager.Instance.CameraOrthographicSize / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
        
        transform.Translate(new Vector3 (0, speed, 0));
    }
}
