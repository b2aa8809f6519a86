/*
 * On start, multiplies this object's local x and y scale by the game manager's camera orthographic
 * size over the default size, leaving z scale unchanged.
 */
using UnityEngine;

public class DynamicObjectsTransformation : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		AdjustScale ();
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
		return GameManager.Instance.CameraOrthographicSize;
	}
	
}
