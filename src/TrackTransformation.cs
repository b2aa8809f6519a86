/*
 * On start, scales track pieces by a camera-size ratio while keeping z. AdjustPosition is public
 * but is not called from Start. The size helper halves any excess above the default; at or below
 * the default, it may double the size depending on the tk2d camera's resolutions.
 */
using UnityEngine;

public class TrackTransformation : MonoBehaviour
{



	// Use this for initialization
	void Start ()
	{
		AdjustScale ();
	}

	public void AdjustPosition()
	{
		Vector3 position = gameObject.transform.position;
		float beforeGoZ = position.z;
		position = GetObjectPosition ();
		position.z = beforeGoZ;
		
		gameObject.transform.position = position;
	}
	
	public void AdjustScale()
	{
		Vector3 localScale = gameObject.transform.localScale;
		float beforeScaleZ = localScale.z;
		localScale *= GetCameraOrthographicSize () / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		localScale.z = beforeScaleZ;
		
		gameObject.transform.localScale = localScale;
	}
	
	float GetCameraOrthographicSize ()
	{
		if (GameManager.Instance.CameraOrthographicSize > Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE) {
			float diffOrtho = Mathf.Abs(GameManager.Instance.CameraOrthographicSize - Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE)*0.5f;
			return Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE + diffOrtho;
		}
		Vector2 mNativeResolution = Camera.main.GetComponent<tk2dCamera> ().NativeResolution;
		Vector2 mTargetResolution = Camera.main.GetComponent<tk2dCamera> ().TargetResolution;

		// At or below the default, the plain size is used when the native and target widths match
		// or the target width is 1536. Any other target doubles it, so a ratio of 0.8 becomes 1.6.
		if (mNativeResolution.x == mTargetResolution.x || mTargetResolution.x == 1536) {
			return GameManager.Instance.CameraOrthographicSize;
		} else {
			return GameManager.Instance.CameraOrthographicSize * 2;
		}

	}
	
	Vector3 GetObjectPosition ()
	{
		Vector3 position = gameObject.transform.position;
		position.x *= GetCameraOrthographicSize () / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		position.y *= GetCameraOrthographicSize () / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		return position;
	}
}
