/*
 * On start, moves the object and then scales it, multiplying x and y of both position and local
 * scale by a ratio of camera size to default size while keeping z. Both adjustments use the same
 * damped size helper.
 */
using UnityEngine;

public class ObjectTransformation : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		AdjustPosition ();
		AdjustScale ();
	}

	public void AdjustPosition()
	{
		Vector3 position = gameObject.transform.position;
		float beforeGoZ = position.z;
		// The position is scaled from the current one, so each call compounds: calling this twice
		// applies the ratio twice.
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
		// Sizes above the default grow by only half the excess: if the default were 5 and the
		// camera 7, this returns 6, a ratio of 1.2.
		if (GameManager.Instance.CameraOrthographicSize > Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE) {
			float diffOrtho = Mathf.Abs(GameManager.Instance.CameraOrthographicSize - Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE)*0.5f;
			return Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE + diffOrtho;
		}
		return GameManager.Instance.CameraOrthographicSize;
	}

	Vector3 GetObjectPosition ()
	{
		Vector3 position = gameObject.transform.position;
		position.x *= GetCameraOrthographicSize () / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		position.y *= GetCameraOrthographicSize () / Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		return position;
	}
}
