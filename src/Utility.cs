/*
 * Static helpers that test whether the screen ratio matches IPAD_ASPECT_RATIO and rescale
 * design-space values by CameraOrthographicSize divided by DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE.
 */
using UnityEngine;

public class Utility : MonoBehaviour {
	
	//method to calculate resolution
	public static bool IsIpad()
	{
		// Height over width is rounded to two decimals by formatting and reparsing, e.g. 1024/768
		// = 1.3333 becomes 1.33, before the exact comparison.
		float resolution = (float)Screen.height / Screen.width;
		resolution = float.Parse(resolution.ToString("#.##"));
		if(resolution == Constants.IPAD_ASPECT_RATIO)
		{
			return true;
		}
		return false;
	}
	
	public static Vector3 GetVectorPosition(Vector3 position)
	{
		position.x = position.x * GameManager.Instance.CameraOrthographicSize/Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		position.y = position.y * GameManager.Instance.CameraOrthographicSize/Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		return position;
		
	}
	
	public static Vector2 GetCarVelocity(Vector2 velocity)
	{
		// Only x is scaled; y passes through unchanged.
		velocity.x = velocity.x * GameManager.Instance.CameraOrthographicSize/Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		return velocity;
	}
	
	public static float GetPosition(float position)
	{
		position = position * GameManager.Instance.CameraOrthographicSize /Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		return position;
	}
}
