// The host's part, in Unity's place: the scenes built in code, registered in their build order, and
// the start that the main menu's play button would make. The tests start the game through it too.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Registers the scenes, creates the SoundManager and opens the level through Loading.</summary>
    public static void Start(int level, int vehicle)
    {
        // Reset comes first so that a second start, as the tests make, begins without the objects,
        // coroutines and loads of the first.
        Host.Reset();
        Host.Scenes[(int)GameContants.SceneNames.MainMenu] = () => { };
        Host.Scenes[(int)GameContants.SceneNames.GamePlay] = GamePlay;
        Host.Scenes[(int)GameContants.SceneNames.Loading] = Loading;
        GameObject sound = new GameObject("SoundManager");
        // While the object is inactive AddComponent wakes nothing, so SetActive(true) below runs
        // Awake on SoundManager and its AudioSource children with every field set; Awake's
        // DontDestroyOnLoad then lets it outlive scene loads.
        sound.SetActive(false);
        SoundManager manager = sound.AddComponent<SoundManager>();
        manager.musicSource = Make("Music", sound, typeof(AudioSource)).GetComponent<AudioSource>();
        manager.soundSource = Make("Sound", sound, typeof(AudioSource)).GetComponent<AudioSource>();
        // Index 0 is the menu music and 1 the gameplay music, as PlayMusic takes them by index.
        manager.musicClips = new[] { new AudioClip { name = "menu music" }, new AudioClip { name = "gameplay music" } };
        manager.soundClips = new[] { new AudioClip { name = "click" } };
        sound.SetActive(true);
        // These are set before the load because LoadScene builds the Loading scene and runs its
        // behaviours' Awake and OnEnable before it returns.
        GameContants.currentLevel = level;
        GameContants.currentVehicle = vehicle;
        GameContants.currentScene = (int)GameContants.SceneNames.GamePlay;
        SceneManager.LoadScene((int)GameContants.SceneNames.Loading);
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds over FrameTime, rounded: 0.5 gives 25 frames and 1 gives 50,
        // while a wait under half a frame gives none.
        for (int i = 0; i < Math.Round(seconds / Host.FrameTime); i++)
            Host.Frame();
    }

    public static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject made = new GameObject(name, components);
        made.transform.SetParent(parent == null ? null : parent.transform);
        return made;
    }

    static void Loading()
    {
        GameObject loading = new GameObject("Loading", typeof(Text));
        // Host.loading keeps AddComponent from waking anything until the builder returns, so
        // Loading's Awake already sees this Text.
        loading.AddComponent<Loading>().mStart = loading.GetComponent<Text>();
    }

    static void GamePlay()
    {
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
        GameObject hudObject = new GameObject("HUD", typeof(RectTransform), typeof(RCC_MobileButtons));
        HUD hud = hudObject.AddComponent<HUD>();
        // Every public field of HUD typed GameObject gets a child named after the field, with a
        // RectTransform and an Image; the lines below rely on this for dialogPanel, the dialogs,
        // the buttons and parkingCam.
        foreach (FieldInfo field in typeof(HUD).GetFields())
            if (field.FieldType == typeof(GameObject))
                field.SetValue(hud, Make(field.Name, hudObject, typeof(RectTransform), typeof(Image)));
        // Screen is 1920 by 1080, so the panel sits at (960, 540, 0); the dialogs moved under it
        // keep a zero localPosition and so share that position.
        hud.dialogPanel.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
        foreach (GameObject dialog in new[] { hud.levelObjectiveDialog, hud.levelPausedDialog, hud.levelFailedDialog,
            hud.levelCompleteDialog, hud.rateUSDialog })
        {
            dialog.transform.SetParent(hud.dialogPanel.transform);
            dialog.AddComponent<DialogAnimation>();
            // Load wakes only objects active in the hierarchy, so a dialog's DialogAnimation first
            // wakes when the dialog is shown.
            dialog.SetActive(false);
        }
        hud.dialogPanel.SetActive(false);
        hud.objectiveTxt = Make("objectiveTxt", hud.levelObjectiveDialog, typeof(Text)).GetComponent<Text>();
        hud.rateUsTxt = Make("rateUsTxt", hud.rateUSDialog, typeof(Text)).GetComponent<Text>();
        foreach (GameObject button in new[] { hud.steeringBTN, hud.accelerationBTN, hud.rightLeftBTN })
            Make(button.name + "Icon", button, typeof(Image));
        hud.pauseBTN.SetActive(false);
        hud.vehicleControlsPanel.SetActive(false);
        hud.parkingSprite = Make("parkingSprite", hudObject, typeof(Image)).GetComponent<Image>();
        hud.parkingSprite.gameObject.SetActive(false);
        hud.musicOfOnSprites = new[] { new Sprite { name = "musicOff" }, new Sprite { name = "musicOn" } };
        hud.soundOfOnSprites = new[] { new Sprite { name = "soundOff" }, new Sprite { name = "soundOn" } };
        hud.parkingCam.AddComponent<Camera>().enabled = false;

        GameObject vehicles = new GameObject("Vehicles");
        LoadSelectedVehicle loader = vehicles.AddComponent<LoadSelectedVehicle>();
        loader.vehicles = new GameObject[GameContants.Total_Vehicles];
        for (int i = 0; i < loader.vehicles.Length; i++)
        {
            GameObject vehicle = Make("Vehicle" + (i + 1), vehicles, typeof(RCC_CarControllerV3), typeof(Rigidbody), typeof(VehicleController));
            vehicle.tag = "Player";
            vehicle.GetComponent<RCC_CarControllerV3>().enabled = false;
            Transform leftDoor = Make("LeftDoor" + (i + 1), vehicle).transform, rightDoor = Make("RightDoor" + (i + 1), vehicle).transform;
            // OpenDoors takes a negative x as a left door: with openAngle 60 the left door turns
            // to -60 degrees about y and the right one to 60.
            leftDoor.localPosition = new Vector3(-1f, 0f, 0f);
            rightDoor.localPosition = new Vector3(1f, 0f, 0f);
            vehicle.GetComponent<VehicleController>().doors = new[] { leftDoor, rightDoor };
            // Every vehicle starts inactive, so none of its behaviours wake at load and
            // FindGameObjectWithTag("Player") finds none until one is activated.
            vehicle.SetActive(false);
            loader.vehicles[i] = vehicle;
        }
        GameObject positions = new GameObject("VehiclePositions");
        GameObject levels = new GameObject("LevelPrefabs");
        levels.SetActive(false);
        for (int i = 0; i < GameContants.Total_Levels; i++)
        {
            Transform spawnPoint = Make("Spawn" + (i + 1), positions).transform;
            // Spawn points spread out by level: i = 2 (Spawn3) sits at (200, 0, 100), turned 60
            // degrees about y.
            spawnPoint.localPosition = new Vector3(100f * i, 0f, 50f * i);
            spawnPoint.localEulerAngles = new Vector3(0f, 30f * i, 0f);
            loader.levelsArray[i] = Make("Level" + (i + 1), levels).transform;
        }
        loader.vehiclePositions = positions.transform;
        loader.miniCam = new GameObject("MiniCam");
        Make("MiniMap", loader.miniCam, typeof(bl_MiniMap));
        loader.miniCam.SetActive(false);

        GameObject driver = new GameObject("Driver", typeof(RCC_EnterExitCar));
        driver.SetActive(false);
        hudObject.AddComponent<EnterExitHandler>().playerRefrence = driver;
        // Collider is a plain Component, not a Behaviour, so these objects get no Start or Update;
        // physics calls come as typed commands, which can pass an object by name as a Collider
        // argument.
        new GameObject("Pedestrian", typeof(Collider), typeof(Footpathian));
        new GameObject("FootPath1", typeof(Collider)) { tag = "NavPath" }.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        new GameObject("FootPath2", typeof(Collider)) { tag = "NavPath" }.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        new GameObject("Wall", typeof(Collider));
    }
}
