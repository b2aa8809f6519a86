/*
 * Compile-time values shared by the game: car ids and overtake scores, scene, tag and layer names,
 * speed ranges, and track, camera and background sizes for each device.
 */
using UnityEngine;

public static class Constants
{
	//Car Generation
	public const int CAR_GENERATE_SPEED_LIMIT = 15;	
	 
	
		//Track parameters
	public const float HEIGHT_FACTOR = 19.2f;

	//Fuel
	public const int INITIAL_FUEL = 500;
	
	//Sound index constatnts
	public const int FIXED_SOUND_FOR_CAR_OVERTAKE = 1;

	/// <summary>
	/// Car ids run from 0 to 3. The overtake scores below are listed white, red, blue, which is not
	/// id order, so they cannot be indexed by car id.
	/// </summary>
	public const int RED_CAR_ID = 0;
	public const int SKY_BLUE_CAR_ID = 1;
	public const int WHITE_CAR_ID = 2;
	public const int FUEL_CAR_ID = 3;
	public const int WHITE_CAR_OVERTAKE_SCORE = 50;
	public const int RED_CAR_OVERTAKE_SCORE = 100;
	public const int BLUE_CAR_OVERTAKE_SCORE = 150;
    public const int FUEL_OVERTAKE_SCORE = 1500;

	//Scene names
	public const string MENU_SCENE					= "MenuScene";
	public const string THEME_SELECTION_SCENE		= "ThemeSelectionScene";
	public const string GAME_PLAY_SCENE				= "GamePlay";
	
	
	//Car move parameters
	public const float CAR_MOVEMENT_SPEED			= 1500.0f;				// 1500
	/// <summary>
	/// The low and high speed ranges both start at 0. The high range tops out at 60 against 40 for
	/// the low range.
	/// </summary>
	public const float CAR_MIN_SPEED_LOW			= 0.0f;						//  0
	public const float CAR_MAX_SPEED_LOW			= 40.0f;					// 40
	public const float CAR_MIN_SPEED_HIGH			= 0.0f;						//  0
	public const float CAR_MAX_SPEED_HIGH			= 60.0f;					// 60
	public const float CAR_SPEED_UP					= 1.0f;						//  1
	
	/// <summary>
	/// These hold the same strings as TAG_LOW_SPEED and TAG_HIGH_SPEED, so renaming one pair
	/// without the other makes them disagree.
	/// </summary>
	public const string LOW_SPEED					= "LowSpeed";
	public const string HIGH_SPEED					= "HighSpeed";
	
	//Tag Names
	public const string TAG_PLAYER_CAR				= "PlayerCar";
	public const string TAG_RED_CAR					= "RedCar";
	public const string TAG_SKYBLUE_CAR				= "SkyBlueCar";
	public const string TAG_WHITE_CAR				= "WhiteCar";
	public const string TAG_FUEL_CAR				= "FuelCar";
	public const string TAG_LEFT_BOUNDRY			= "LeftBoundry";
	public const string TAG_RIGHT_BOUNDRY			= "RightBoundry";
	public const string TAG_PIT					    = "Pit";
	public const string TAG_HIGH_SPEED				= "HighSpeed";
	public const string TAG_LOW_SPEED				= "LowSpeed";
	public const string TAG_TRACK					= "Track";
	public const string TAG_INVISIBLE				= "Invisible";
	public const string TAG_SHIELD					= "Shield";
	public const string TAG_CHECK_POINT				= "CheckPoint";
	/// <summary>
	/// Unity keeps tags and layers in separate lists, so each of these strings must also be defined
	/// as a layer in the project settings.
	/// </summary>
	public const string LAYER_LEFT_BOUNDRY			= "LeftBoundry";
	public const string LAYER_RIGHT_BOUNDRY			= "RightBoundry";
		
	public const string LAYER_PLAYER_CAR			= "PlayerCar";
	public const string LAYER_RED_CAR				= "RedCar";
	public const string LAYER_SKYBLUE_CAR			= "SkyBlueCar";
	public const string LAYER_WHITE_CAR				= "WhiteCar";

	//Pool names
	public const string CAR_POOL_NAME				= "CarPool";
	public const string TRACK_POOL_NAME				= "TrackPool";

	/// <summary>
	/// This is the same 19.2 as HEIGHT_FACTOR and WINDOWS_TRACK_HEIGHT.
	/// </summary>
	public const float TRACK_HEIGHT					= 19.2f;

	public const float INVISIBLE_TIME_OUT			= 6.0f;
	//Theme to background value mapping
	public const int JUNGLE_THEME					= 0;
	public const int COUNTRY_SIDE_THEME				= 1;
	public const int BEACH_THEME					= 2;
	public const int SNOW_THEME						= 3;
	
	//Track parameters
	public const float WINDOWS_TRACK_LENGTH			= 57.6f;
	public const float IPAD_TRACK_LENGTH			= 61.44f;
	public const float WINDOWS_TRACK_HEIGHT			= 19.2f;
	public const float IPAD_TRACK_HEIGHT			= 20.48f;
	public const int TOTAL_TRACKS					= 3;


	/// <summary>
	/// A Unity orthographic size is half the visible height, so 9.6 shows 19.2 units, one Windows
	/// track height.
	/// </summary>
	public const float DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE = 9.6f;	
	//Background Graphics parameters	
	public const float IPAD_ASPECT_RATIO			= 1.33f;
	//Outside condition values
	public const int WINDOWS_DEVICE					= 0;
	public const int IPAD_DEVICE					= 1;
	
	public const int BG_960X640_INDEX				= 0;
	public const int BG_1024X600_INDEX				= 1;
	public const int BG_1920X1080_INDEX				= 2;
	public const int BG_1024X768_INDEX				= 3;
	public const int BG_2048X1536_INDEX				= 4;
	public const int BG_500X960_INDEX				= 5;
	
	/// <summary>
	/// These heights are listed in the same order as the indices 0 to 5 above.
	/// </summary>
	public const float BG_HEIGHT_640				= 640.0f;
	public const float BG_HEIGHT_600				= 600.0f;
	public const float BG_HEIGHT_1080				= 1080.0f;
	public const float BG_HEIGHT_768				= 768.0f;
	public const float BG_HEIGHT_1536				= 1536.0f;
	public const float BG_HEIGHT_500				= 500.0f;
}
