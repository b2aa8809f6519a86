// Stand-in for the tk2d toolkit's text mesh, progress bar, camera and clipped sprite: they hold
// the values the game sets; tk2dCamera sizes its Camera.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class tk2dUIProgressBar : MonoBehaviour
{
    public float Value;
}

public class tk2dClippedSprite : MonoBehaviour
{
    public Rect ClipRect;
}

public class tk2dCamera : MonoBehaviour
{
    public Vector2 NativeResolution;

    public Vector2 TargetResolution => new Vector2(Screen.width, Screen.height);

    public tk2dCameraSettings CameraSettings => new tk2dCameraSettings { camera = GetComponent<Camera>() };
}

public class tk2dCameraSettings
{
    internal Camera camera;

    public float orthographicSize
    {
        get => camera.orthographicSize;
        set => camera.orthographicSize = value;
    }
}
