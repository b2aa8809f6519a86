// The host's part: the game's three scenes built in code, as Unity's scene files would hold them,
// laid out for the reference camera size 9.6 the scripts scale from. Art is a named placeholder.
using System.Linq;
using UnityEngine;

/// <summary>
/// Each public method builds one level and is registered in Engine.Levels by Host.Start.
/// Engine.Load runs it with loading set, then wakes the objects it added to the scene in the order
/// they were made, so the builders only need to wire the fields between scripts.
/// </summary>
public static class Scenes
{
    // Each screen set's track art is drawn at the width and length that the game's scale rules
    // (TrackTransformation, AdjustCameraProjection) bring to TrackLength on its screens under the
    // native 768x1024: half size where the scale counts double, longer on the iPad ratio, where
    // TrackLength is 61.44 at size 9.6, and longer still at 1536 wide, where only half the size
    // above 9.6 counts.
    static readonly (string name, float width, float length)[] ScreenSets =
    {
        ("640_960", 0.5f, 0.5f), ("600_1024", 0.5f, 0.5f), ("1080_1920", 0.5f, 0.5f),
        ("768_1024", 1, 1.0667f), ("1536_2048", 1, 1.1011f), ("500_960", 0.5f, 0.5f)
    };

    /// <summary>
    /// The parent is set before localPosition, so x and y are taken in the parent's space. With no
    /// parent they give the object's place in the scene.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Each added component gets a new object of its own, named and placed as in Make.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new() => Make(name, parent, x, y).AddComponent<T>();

    /// <summary>
    /// A sprite carries only its name here. Host.Show prints that name, so the name is what
    /// identifies a piece of art.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static SpriteRenderer Picture(string name, string art, Transform parent = null, float x = 0, float y = 0)
    {
        SpriteRenderer picture = Add<SpriteRenderer>(name, parent, x, y);
        picture.sprite = Art(art);
        return picture;
    }

    /// <summary>
    /// Texts start at "0" rather than the empty text a tk2dTextMesh begins with.
    /// </summary>
    static tk2dTextMesh Text(string name, Transform parent)
    {
        tk2dTextMesh text = Add<tk2dTextMesh>(name, parent);
        text.text = "0";
        return text;
    }

    /// <summary>
    /// The camera sits at z -10, in front of the sprites at z 0. It carries the MainCamera tag so
    /// that Camera.main finds it, as Host.Tap needs. NativeResolution 768x1024 is the native size
    /// the scale rules start from, and the stub tk2dCamera gives the screen size as
    /// TargetResolution.
    /// </summary>
    static void Camera()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dCamera>().NativeResolution = new Vector2(768, 1024);
        camera.AddComponent<AdjustCameraProjection>();
    }

    // In the order of LoadBackground's indices.
    static GameObject[] Backgrounds() =>
        new[] { "960x640", "1024x600", "1920x1080", "1024x768", "2048x1536", "960x500" }
            .Select(size => Engine.MakePrefab(Picture("Background", "background_" + size).gameObject)).ToArray();

    public static void Menu()
    {
        // Objects are woken in the order they were made, so TrackId and GameManager get Awake and
        // OnEnable ahead of the menu scripts made after them.
        Add<TrackId>("TrackId");
        Add<GameManager>("GameManager");
        Camera();
        MenuSceneButtonHandler buttons = Add<MenuSceneButtonHandler>("MenuSceneButtonHandler");
        buttons.soundOn = Art("sound_on");
        buttons.soundOff = Art("sound_off");
        // The sound button starts with the same sound_on art that soundOn holds.
        buttons.soundButton = Picture("SoundButton", "sound_on", null, 2.5f, 4);
        buttons.PlayButton = Picture("PlayButton", "replay", null, 2.5f, 3).gameObject;
        GameObject music = Make("BackGroundSound");
        music.AddComponent<MenuSceneSound>();
        AudioSource source = music.AddComponent<AudioSource>();
        // With playOnAwake the music starts when the source wakes on load, and loop keeps it
        // repeating.
        source.loop = source.playOnAwake = true;
        Add<LoadBackground>("LoadBackground").bgPrefs = Backgrounds();
        // Six track pieces, ids 0 to 5, become prefabs, out of the scene and never woken. The
        // MenuTrack(0) on the next line is a separate live piece, the one in place when the menu
        // loads.
        Add<MenuSceneTrackCollection>("MenuSceneTrackCollection").tracks = Enumerable.Range(0, 6).Select(i => Engine.MakePrefab(MenuTrack(i))).ToArray();
        MenuTrack(0);
        MenuSceneAnimation animation = Add<MenuSceneAnimation>("MenuSceneAnimation");
        animation.title = Picture("Title", "title", null, 0, 3).gameObject;
        animation.glitter = Picture("Glitter", "glitter", null, 1, 3.5f).gameObject;
        animation.playButton = Picture("Play", "play", null, 0, -1).gameObject;
        // Three cars in a row at y -3, with x = 1.5·i − 1.5, that is -1.5, 0 and 1.5.
        Add<MenuSceneCars>("MenuSceneCars").cars = Enumerable.Range(0, 3).Select(i => Picture("MenuCar" + i, "menu_car", null, 1.5f * i - 1.5f, -3).gameObject).ToArray();
    }

    // A road piece 19.2 long whose EndPoint is where the next one starts.
    static GameObject MenuTrack(int id)
    {
        GameObject piece = Picture("MenuTrack", "menu_track_" + id).gameObject;
        piece.AddComponent<MenuSceneMoveTrack>();
        piece.AddComponent<MenuSceneTrackAllocation>();
        // EndPoint sits 19.2 above the piece's root, twice the reference orthographic size 9.6,
        // which is one screen height.
        Make("EndPoint", piece.transform, 0, 19.2f);
        return piece;
    }

    public static void ThemeSelection()
    {
        Add<GameManager>("GameManager");
        Camera();
        ThemeSelectionButtonHandler handler = Add<ThemeSelectionButtonHandler>("ThemeSelectionButtonHandler");
        // Theme buttons are named "0" to "3" and spaced 1.5 apart, centred on 0: x = 1.5·i − 2.25
        // gives -2.25, -0.75, 0.75 and 2.25. With colliders 1.2 wide, neighbours leave a 0.3 gap.
        handler.buttons = Enumerable.Range(0, 4).Select(i => Button(i.ToString(), "theme_button_" + i, 1.5f * i - 2.25f, 0)).ToArray();
        // These three arrays are indexed like buttons: entry i holds button i's on and off art and
        // theme i's picture.
        handler.selectedButton = Enumerable.Range(0, 4).Select(i => Art("theme_button_" + i + "_on")).ToArray();
        handler.unSelectedButton = Enumerable.Range(0, 4).Select(i => Art("theme_button_" + i + "_off")).ToArray();
        handler.selectedTheme = Enumerable.Range(0, 4).Select(i => Art("theme_" + i)).ToArray();
        // The theme picture starts on theme 0's art.
        handler.themeSprite = Picture("ThemePicture", "theme_0", null, 0, 2.5f);
        // No field of the handler holds Go or Back; they sit below the theme row, 3 apart.
        Button("Go", "go", 1.5f, -3);
        Button("Back", "back", -1.5f, -3);
        Add<LoadThemeBackground>("LoadThemeBackground").bgPrefs = Backgrounds();
    }

    /// <summary>
    /// Buttons get a 3D BoxCollider, 1.2 by 1.2 across, while the gameplay objects below use 2D
    /// colliders.
    /// </summary>
    static GameObject Button(string name, string art, float x, float y)
    {
        GameObject button = Picture(name, art, null, x, y).gameObject;
        button.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 1);
        return button;
    }

    public static void GamePlay()
    {
        GameManager manager = Add<GameManager>("GameManager");
        Camera();
        Make("Tracks");
        Sounds();
        GameController controller = Add<GameController>("GameController");
        // The three texts and the fuel bar are children of the controller's object.
        controller.scoreText = Text("Score", controller.transform);
        controller.fuelText = Text("Fuel", controller.transform);
        controller.distanceText = Text("Distance", controller.transform);
        controller.scoreProgressBar = Add<tk2dUIProgressBar>("FuelBar", controller.transform);

        // The review popup and the GameOver panel, with the stats texts under it, are made
        // inactive. Engine.Wake skips inactive objects, so Load's wake pass leaves them, and their
        // Awake and OnEnable come only when something activates them.
        GameObject review = Make("ReviewPopUP");
        review.SetActive(false);
        GameObject panel = Make("GameOver");
        panel.SetActive(false);
        GameOver gameOver = panel.AddComponent<GameOver>();
        GameObject stats = Make("StatsTexts", panel.transform);
        gameOver.highScore = Text("HighScore", stats.transform);
        gameOver.yourScore = Text("YourScore", stats.transform);
        gameOver.highDistance = Text("HighDistance", stats.transform);
        gameOver.yourDistance = Text("YourDistance", stats.transform);
        gameOver.gameSceneScore = controller.scoreText.gameObject;
        gameOver.gameSceneDistance = controller.distanceText.gameObject;
        gameOver.ReviewPopUP = review;
        gameOver.StatsTexts = stats;

        // One flying-score prefab is shared by the three opponent cars and the player car.
        tk2dTextMesh flyingScore = Engine.MakePrefab(Text("FlyingScore", null).gameObject).GetComponent<tk2dTextMesh>();
        Add<GamePoolManager>("GamePoolManager");
        CarGeneratorPool generator = Add<CarGeneratorPool>("CarGeneratorPool");
        // Opponent cars take their tag and art from one name, and that name is also their layer.
        // The fuel car is the exception: it is tagged FuelCar on the Default layer. The car layer
        // names are the ones Host.Start adds.
        GameObject white = Car("WhiteCar", "WhiteCar"), red = Car("RedCar", "RedCar"), blue = Car("SkyBlueCar", "SkyBlueCar");
        white.AddComponent<WhiteCar>().flyingScore = flyingScore;
        red.AddComponent<RedCar>().flyingScore = flyingScore;
        blue.AddComponent<BlueCar>().flyingScore = flyingScore;
        // Each car gets its behaviour while live, then MakePrefab takes it out of the scene before
        // Load's wake pass, so the prefabs themselves never run.
        generator.whiteCar = Engine.MakePrefab(white).transform;
        generator.redCar = Engine.MakePrefab(red).transform;
        generator.skyBlueCar = Engine.MakePrefab(blue).transform;
        generator.fuelCar = Engine.MakePrefab(Car("FuelCar", "Default")).transform;

        GameSceneTrackCollection tracks = Add<GameSceneTrackCollection>("GameSceneTrackCollection");
        // Fills 24 fields by name, four themes by six screen sets. For beach and ("768_1024", 1,
        // 1.0667), the field beachTracks_768_1024 gets tracks beach_768_1024_0 to _2 at scale (1,
        // 1.0667). A name with no public field gives null from GetField, and SetValue on null
        // throws.
        foreach (string theme in new[] { "jungle", "countrySide", "beach", "snow" })
            foreach (var set in ScreenSets)
                typeof(GameSceneTrackCollection).GetField(theme + "Tracks_" + set.name).SetValue(tracks, TrackSet(theme + "_" + set.name, set.width, set.length));
        // The iPad set keeps the default scale of 1 both across and along the road.
        tracks.iPadTracks = TrackSet("iPad");
        manager.trackCollection = tracks;

        // The player car starts 6 below the camera centre, inside the 9.6 half height.
        GameObject car = Make("PlayerCar", null, 0, -6);
        car.tag = "PlayerCar";
        car.layer = LayerMask.NameToLayer("PlayerCar");
        car.AddComponent<ObjectTransformation>();
        car.AddComponent<SpriteRenderer>().sprite = Art("player_car");
        // fixedAngle keeps the body from rotating; the opponents' bodies leave it unset.
        car.AddComponent<Rigidbody2D>().fixedAngle = true;
        car.AddComponent<CircleCollider2D>();
        // The box is 1 by 2, the same size as the opponent cars' boxes.
        car.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        PlayerCar player = car.AddComponent<PlayerCar>();
        // The effects are children of the car: fire 1.2 behind it, the shield with its glow under
        // it, and the invisible sprite with its own glow.
        Picture("FireParticle", "fire", car.transform, 0, -1.2f);
        SpriteRenderer shield = Picture("ShieldPower", "shield", car.transform);
        Picture("ShieldGlow", "shield_glow", shield.transform);
        Picture("InvisibleGlow", "invisible_glow", Picture("Invisible", "invisible", car.transform).transform);
        // The accident picture is made a prefab, out of the scene.
        player.carAccident = Engine.MakePrefab(Picture("CarAccident", "accident").gameObject);
        player.gameController = controller;
        player.GameOver = panel;
        player.carShield = shield.gameObject;
        player.flyingScore = flyingScore;
        player.trackCollectionScript = tracks;
        player.CarSprite = Art("unlocked_car");

        Fuel fuel = Add<Fuel>("Fuel");
        fuel.gameController = controller;
        fuel.gameOver = panel;
        Life life = Add<Life>("Life");
        life.LifeOff = Art("life_off");
        // Three life icons, Life1 to Life3, all start on life_on under the Life object; LifeOff
        // holds the other art.
        life.LifeSprite = Enumerable.Range(1, 3).Select(i => Picture("Life" + i, "life_on", life.transform)).ToArray();
        // Two power-up prefabs, tagged and drawn by the names Shield and Invisible.
        Add<PowerUpGenerator>("PowerUpGenerator").powers = new[] { PowerUp("Shield"), PowerUp("Invisible") };
        GameObject instruction = Picture("Instruction", "instruction", null, 0, 2).gameObject;
        instruction.AddComponent<tk2dClippedSprite>();
        instruction.AddComponent<Instruction>();

        GamescenButtonHandler buttons = Add<GamescenButtonHandler>("Buttons");
        buttons.playerCar = car;
        buttons.pauseSprite = Art("pause");
        buttons.playSprite = Art("play");
        buttons.pauseButton = Picture("PauseButton", "pause", buttons.transform);
        buttons.ReviewPopUP = review;
        buttons.Gameover = panel;
        buttons.StatsTexts = stats;
        // Three sprites, in the order record, recording, record_paused.
        buttons.EventsSprite = new[] { Art("record"), Art("recording"), Art("record_paused") };
        buttons.EveryPlayButtons = new[] { Picture("RecordButton", "record", buttons.transform).gameObject, Picture("ReplayButton", "replay", buttons.transform).gameObject };
    }

    static void Sounds()
    {
        SoundManager sounds = Add<SoundManager>("SoundManager");
        // Every source is a child of the SoundManager object. Loop is set only for the two engine
        // sounds, the background and the fuel warning.
        AudioSource Source(string name, bool loop = false)
        {
            AudioSource source = Add<AudioSource>(name, sounds.transform);
            source.loop = loop;
            return source;
        }
        // Makes three numbered sources, such as Crash1, Crash2 and Crash3.
        AudioSource[] Sources(string name) => Enumerable.Range(1, 3).Select(i => Source(name + i)).ToArray();
        sounds.accidentSound = Source("Accident");
        sounds.crashedSounds = Sources("Crash");
        sounds.carEngineHigh = Source("CarEngineHigh", true);
        sounds.carEngineLow = Source("CarEngineLow", true);
        sounds.carSelf = Source("CarSelf");
        sounds.gameSceneBg = Source("GameSceneBackground", true);
        sounds.fuelWarning = Source("FuelWarning", true);
        sounds.fuelCollect = Source("FuelCollect");
        sounds.gameStartSounds = Sources("GameStart");
        sounds.justSavedSounds = Sources("NearMiss");
        sounds.overTakeSounds = Sources("Overtake");
        sounds.PowerUpSounds = new[] { Source("ShieldPowerUp"), Source("InvisiblePowerUp") };
        sounds.ScoreSound = Source("ScoreSound");
    }

    static GameObject Car(string tag, string layer)
    {
        GameObject car = Picture(tag, tag).gameObject;
        car.tag = tag;
        car.layer = LayerMask.NameToLayer(layer);
        // Unlike the player car's, this body has no fixedAngle set.
        car.AddComponent<Rigidbody2D>();
        car.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        car.AddComponent<DynamicObjectsTransformation>();
        car.AddComponent<OpponentCarHandler>();
        return car;
    }

    /// <summary>
    /// The power-up's BoxCollider2D keeps its default size, and the whole object is returned as a
    /// prefab.
    /// </summary>
    static GameObject PowerUp(string tag)
    {
        GameObject power = Picture(tag, tag).gameObject;
        power.tag = tag;
        power.AddComponent<Rigidbody2D>();
        power.AddComponent<BoxCollider2D>();
        power.AddComponent<DynamicObjectsTransformation>();
        power.AddComponent<MovePowerUp>();
        return Engine.MakePrefab(power);
    }

    /// <summary>
    /// Three tracks per set: "snow_640_960" gives snow_640_960_0 to _2, drawn with art
    /// track_snow_640_960_0 to _2.
    /// </summary>
    static GameObject[] TrackSet(string set, float width = 1, float length = 1) => Enumerable.Range(0, 3).Select(i => Track(set + "_" + i, width, length)).ToArray();

    // Three screens long (57.6) from 9.6 below its root, the road 7 wide between boundaries wide
    // enough that a car steering at full tilt does not cross them in one step. The CheckPoint is
    // passed before the top edge comes into view, and the next track is laid TrackLength above.
    // A set's art scales it by width across and length along the road.
    static GameObject Track(string name, float width, float length)
    {
        GameObject track = Picture(name, "track_" + name).gameObject;
        // The set's width and length become the x and y scale of the whole track, children
        // included.
        track.transform.localScale = new Vector3(width, length, 1);
        track.tag = "Track";
        track.AddComponent<Track>();
        track.AddComponent<MoveTrack>();
        track.AddComponent<TrackTransformation>();
        foreach (string side in new[] { "LeftBoundry", "RightBoundry" })
        {
            // In local numbers, the boundaries are centred at x ±5.5 and are 4 wide, so each spans
            // 3.5 to 7.5 from the middle. Centred at 19.2 and 57.6 long, they run from -9.6 to 48
            // along the road.
            GameObject boundary = Make(side, track.transform, side == "LeftBoundry" ? -5.5f : 5.5f, 19.2f);
            boundary.tag = side;
            boundary.layer = LayerMask.NameToLayer(side);
            boundary.AddComponent<BoxCollider2D>().size = new Vector2(4, 57.6f);
        }
        GameObject checkPoint = Make("CheckPoint", track.transform, 0, 19.2f);
        checkPoint.tag = "CheckPoint";
        BoxCollider2D gate = checkPoint.AddComponent<BoxCollider2D>();
        // The gate is 12 wide, from -6 to 6, reaching past both boundaries' inner edges at ±3.5.
        // As a trigger it reports the crossing without blocking it.
        gate.size = new Vector2(12, 1);
        gate.isTrigger = true;
        checkPoint.AddComponent<TrackChild>();
        // The pit sits at x 2 and 38.4 up, four times 9.6. Its BoxCollider2D keeps the default
        // size and is not a trigger.
        GameObject pit = Make("Pit", track.transform, 2, 38.4f);
        pit.tag = "Pit";
        pit.AddComponent<BoxCollider2D>();
        // Made a prefab, so the track is never found or woken until a copy of it is made.
        return Engine.MakePrefab(track);
    }
}
