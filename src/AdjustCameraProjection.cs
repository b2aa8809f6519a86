using UnityEngine;

public class AdjustCameraProjection : MonoBehaviour 
{
	/// <summary>
	/// 100 pixels per unit.
	/// </summary>
	private const float PIXEL_TO_UNIT_RATIO = 0.01f;
	
	/// <summary>
	/// CalculateTrackLength reads CameraOrthographicSize, so it must run after the size is set.
	/// </summary>
	private void Start()
	{
		//check if tk2dcamera component is attached, if yes set OrthographicSize of perspective camera.
		if(IsTk2dCameraExist())
		{
			SetTk2dCameraOrthographicSize();
		}
		else
		{
			SetCameraOrthographicSize();
		}
		//calculate track lenghth
		CalculateTrackLength();
	}
	
	//method for checking tk2dcamera component exist or not
	private bool IsTk2dCameraExist()
	{
		//check tk2dcamera is attached or not
		if(GetComponent<tk2dCamera>())
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Orthographic size is half the height in units, e.g. 1080 px * 0.5 * 0.01 = 5.4.
	/// </summary>
	private void SetTk2dCameraOrthographicSize()
	{
		//get tk2dcamera component
		tk2dCamera tk2dCAM = GetComponent<tk2dCamera>();
		//set target height
		GameManager.Instance.TargetHeight = Screen.height;
		//sprites are in pixel per unit, defined in tk2dsprite import setting
		//for converting pixelperunit into unitperunit multiply it to 0.01f
		//because sprite is in pixel per unit 1.0f=100 pixels
		float cameraSize = GameManager.Instance.TargetHeight / 2 * PIXEL_TO_UNIT_RATIO;
		//set camera orthographic size
		GameManager.Instance.CameraOrthographicSize = cameraSize;
		tk2dCAM.CameraSettings.orthographicSize = cameraSize;
	}
	
	/// <summary>
	/// Uses whatever TargetHeight GameManager already holds rather than the screen height.
	/// </summary>
	private void SetCameraOrthographicSize()
	{
		//sprites are in pixel per unit, defined in tk2dsprite import setting
		//for converting pixelperunit into unitperunit multiply it to 0.01f
		//because sprite is in pixel per unit 1.0f=100 pixels
		float cameraSize = GameManager.Instance.TargetHeight / 2 * PIXEL_TO_UNIT_RATIO;
		//set camera orthographic size
		GameManager.Instance.CameraOrthographicSize = cameraSize;
		camera.orthographicSize = cameraSize;
	}
	
	/// <summary>
	/// Scales the track against a size of 9.6: 57.6 units at size 9.6, or 61.44 on the iPad ratio.
	/// </summary>
	private void CalculateTrackLength()
	{
		if(Utility.IsIpad())
		{
			GameManager.Instance.TrackLength = GameManager.Instance.CameraOrthographicSize*Constants.IPAD_TRACK_LENGTH/Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
		}
		else
		{
			GameManager.Instance.TrackLength = GameManager.Instance.CameraOrthographicSize*Constants.WINDOWS_TRACK_LENGTH/Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;	
		}
 	}
}
