/*
 * Drives the game through its static engine host with xUnit, one test per behaviour of the
 * gameplay HUD, the scene loader, the dialogs, the vehicle and the pedestrian. Each test starts a
 * level with Scenes.Start, advances it with Host.Frame or Scenes.Wait, and then reads objects back
 * by name through Host.Find. Static game settings such as GameContants fields, RCC_Settings and
 * SoundManager are shared by every test, so a test sets the values it relies on before starting a
 * level.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static and shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Starts the level and vehicle by index, then waits 0.1 seconds so that the loading step has
    /// finished and the HUD exists before it is returned.
    /// </summary>
    static HUD Play(int level = 0, int vehicle = 0)
    {
        Scenes.Start(level, vehicle);
        Scenes.Wait(0.1f);
        return Host.Find("HUD").GetComponent<HUD>();
    }

    /// <summary>
    /// Looks up an object by its scene name and returns the component of type T on it.
    /// </summary>
    static T Find<T>(string name) where T : class { return Host.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Joins the sprite names of each button's Image with spaces, so several icons can be checked
    /// in one string comparison.
    /// </summary>
    static string Icons(params GameObject[] buttons)
    {
        return string.Join(" ", buttons.Select(button => button.GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void LoadingCountsAnAdShowsDotsThenLoadsTheCurrentScene()
    {
        // Reads the counter before loading, because it persists from earlier tests.
        int ads = AdsManager.Instance.interstitialCounter;
        Scenes.Start(4, 0);
        // After one frame, the loading screen is up and the level is not yet built.
        Host.Frame();
        Assert.Equal(ads + 1, AdsManager.Instance.interstitialCounter);
        Assert.Equal(" . ", Find<Text>("Loading").text);
        Assert.Null(Host.Find("HUD"));
        // The second frame replaces the loading screen with the HUD and the level.
        Host.Frame();
        Assert.Null(Host.Find("Loading"));
        Assert.NotNull(Host.Find("HUD"));
        // Level clones are named from the index plus one, so index 4 builds "Level5(Clone)".
        Assert.NotNull(Host.Find("Level5(Clone)"));
    }

    [Fact]
    public void HudStartPlaysTheTrackAppliesTheSteeringModeAndShowsTheAudioState()
    {
        // Mode 1 is the tilt mode, so the accelerometer setting should be on and the tilt button's
        // icon hidden.
        GameContants.vehicleControls = 1;
        Scenes.Start(0, 0);
        // Sets the volume to zero before the HUD starts, so the music icons must show "off" while
        // sound, left at full volume, shows "on".
        SoundManager.Instance.musicSource.volume = 0f;
        Scenes.Wait(0.1f);
        HUD hud = Find<HUD>("HUD");
        Assert.Equal("gameplay music", SoundManager.Instance.musicSource.clip.name);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(hud.accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.Equal("musicOff musicOff soundOn soundOn", Icons(hud.musicBTN, hud.music2BTN, hud.soundBTn, hud.sound2BTN));
    }

    [Fact]
    public void ObjectiveDialogShowsTheLevelsObjectiveAndPauses()
    {
        HUD hud = Play(3);
        // A zero delay sets the paused state at once, but the dialog only becomes visible after
        // the next frame.
        hud.showLevelObjectiveDialogWithDelay(0f);
        Assert.Equal((int)GameContants.GameStates.Pause, GameContants.currentGameState);
        Host.Frame();
        Assert.True(hud.dialogPanel.activeSelf && hud.levelObjectiveDialog.activeSelf);
        // Index 3 shows the objective text "Obj 04", which is numbered from one like the level
        // clones.
        Assert.Equal("Obj 04", hud.objectiveTxt.text);
    }

    [Fact]
    public void PausedAndFailedDialogsShowAloneAndPause()
    {
        HUD hud = Play();
        hud.showLevelPausedDialogWithDelay(0f);
        Host.Frame();
        Assert.True(hud.dialogPanel.activeSelf && hud.levelPausedDialog.activeSelf);
        // Returns the state to gameplay, so the pause checked below must come from the failed
        // dialog and not from the earlier paused one.
        GameContants.currentGameState = (int)GameContants.GameStates.GamePlay;
        hud.showLevelFailedDialogWithDelay(0f);
        Host.Frame();
        Assert.True(hud.levelFailedDialog.activeSelf);
        Assert.False(hud.levelPausedDialog.activeSelf);
        Assert.Equal((int)GameContants.GameStates.Pause, GameContants.currentGameState);
    }

    [Fact]
    public void CompletingTheHighestUnlockedLevelPaysAndUnlocksOnce()
    {
        // Makes index 3 the highest unlocked level, so completing it should pay and raise the
        // unlock.
        GameContants.UnlockedLevel = 3;
        GameContants.coinsInHand = 100;
        HUD hud = Play(3);
        hud.showLevelCompleteDialogWithDelay(0f);
        Host.Frame();
        Assert.True(hud.levelCompleteDialog.activeSelf);
        Assert.False(hud.rateUSDialog.activeSelf);
        // The saved prefs file must hold 100 + 500 = 600 coins and unlock level 4. The lines are
        // sorted so that the order of the file does not matter.
        Assert.Equal(new[] { "COINS_IN_HAND=600", "UNLOCK_LEVEL=4" }, File.ReadAllLines("PlayerPrefs.txt").OrderBy(line => line));
        // currentLevel is now 3, below the new unlock of 4, so a second completion adds neither
        // coins nor an unlock.
        hud.showLevelCompleteDialog();
        // Level 9 is also the last level, as the next-level test shows, so completing it adds no
        // coins and leaves the unlock at 9.
        GameContants.currentLevel = GameContants.UnlockedLevel = 9;
        hud.showLevelCompleteDialog();
        Assert.Equal(600, GameContants.coinsInHand);
        Assert.Equal(9, GameContants.UnlockedLevel);
    }

    [Fact]
    public void CompletingLevelIndexTwoOpensRateUsOnTop()
    {
        // Only completing index 2 stacks the rate-us dialog on the completion dialog; index 3
        // above does not.
        HUD hud = Play(2);
        hud.showLevelCompleteDialog();
        Assert.True(hud.levelCompleteDialog.activeSelf && hud.rateUSDialog.activeSelf);
    }

    [Fact]
    public void RateUsClosesItsDialogAndOpensTheStore()
    {
        HUD hud = Play();
        // Opens the backing panel first, since the rate-us dialog is shown inside it.
        hud.dialogPanel.SetActive(true);
        hud.showLevelRateUsDialog();
        Assert.Equal(GameContants.rateUsText, hud.rateUsTxt.text);
        // The host writes opened URLs to the console, so stdout is captured to see the store link.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        hud.RateUs(hud.rateUSDialog);
        Assert.Contains("OpenURL " + GameContants.RateUS, output.ToString());
        Assert.False(hud.rateUSDialog.activeSelf);
    }

    [Fact]
    public void ResumeHidesEveryDialogAndPlaysAgain()
    {
        HUD hud = Play(2);
        // Index 2 opens both the completion and rate-us dialogs, so resuming has to close them
        // both.
        hud.showLevelCompleteDialogWithDelay(0f);
        Host.Frame();
        hud.gameResumed();
        Assert.All(new[] { hud.dialogPanel, hud.levelCompleteDialog, hud.rateUSDialog }, dialog => Assert.False(dialog.activeSelf));
        Assert.Equal((int)GameContants.GameStates.GamePlay, GameContants.currentGameState);
    }

    [Fact]
    public void SceneButtonsGoThroughLoadingToTheRightSceneAndLevel()
    {
        // Restarting index 5 goes through the loading screen and rebuilds the same level,
        // "Level6(Clone)".
        Play(5).gameRestart();
        Assert.NotNull(Host.Find("Loading"));
        Scenes.Wait(0.1f);
        Assert.NotNull(Host.Find("Level6(Clone)"));
        Find<HUD>("HUD").showNextLevel();
        Scenes.Wait(0.1f);
        Assert.NotNull(Host.Find("Level7(Clone)"));
        // Going to the next level from index 9 ends gameplay and leaves no HUD.
        Play(9).showNextLevel();
        Scenes.Wait(0.1f);
        Assert.Null(Host.Find("HUD"));
        Play(1).showHomeScreen();
        Scenes.Wait(0.1f);
        // The home screen keeps the current level index instead of resetting it.
        Assert.Equal(1, GameContants.currentLevel);
        Assert.Null(Host.Find("HUD"));
    }

    [Fact]
    public void CloseHidesTheDialogGiven()
    {
        HUD hud = Play();
        hud.showLevelPausedDialog();
        hud.CloseCurrentDialog(hud.levelPausedDialog);
        Assert.False(hud.levelPausedDialog.activeSelf);
    }

    [Fact]
    public void ParkingIndicatorFillsWhileThereIsAValue()
    {
        HUD hud = Play();
        // Fills by value over maximum: 2 / 8 = 0.25. A value of zero hides the indicator.
        hud.FilledParkingSprite(2f, 8f);
        Assert.True(hud.parkingSprite.gameObject.activeSelf);
        Assert.Equal(0.25f, hud.parkingSprite.fillAmount);
        hud.FilledParkingSprite(0f, 8f);
        Assert.False(hud.parkingSprite.gameObject.activeSelf);
    }

    [Fact]
    public void DoorsOpenWithTheCarHeldAndCloseReleasingIt()
    {
        HUD hud = Play();
        hud.StartVehicleEngine();
        // Gathers the kinematic flag, handbrake, door angles, control panel and parking camera
        // into one tuple, so each door state is checked in a single comparison by value.
        Func<object> state = () => (hud.currentVehicle.GetComponent<Rigidbody>().isKinematic, Find<RCC_MobileButtons>("HUD").handbrakeInput,
            string.Join(" ", hud.currentVehicle.GetComponent<VehicleController>().doors.Select(door => door.localEulerAngles.y)),
            hud.vehicleControlsPanel.activeSelf, hud.parkingCam.GetComponent<Camera>().enabled);
        hud.showDoorOpenBTN();
        // Opening holds the car and puts on the handbrake, swings the doors to -60 and 60 degrees,
        // hides the controls and enables the parking camera; closing undoes each of these.
        Assert.Equal((true, 1f, "-60 60", false, true), state());
        hud.showDoorCloseBTN();
        Assert.Equal((false, 0f, "0 0", true, false), state());
    }

    [Fact]
    public void StartEngineFindsTheSelectedVehicleAndRunsIt()
    {
        // Vehicle index 2 selects the object named "Vehicle3".
        HUD hud = Play(0, 2);
        hud.StartVehicleEngine();
        Assert.Same(Find<RCC_CarControllerV3>("Vehicle3"), hud.currentVehicle);
        Assert.True(hud.currentVehicle.enabled);
        Assert.True(hud.pauseBTN.activeSelf && hud.vehicleControlsPanel.activeSelf);
        Assert.False(hud.startEngineBTN.activeSelf);
        // The engine is only running after a short wait, not at once.
        Scenes.Wait(1.1f);
        Assert.True(hud.currentVehicle.engineRunning);
    }

    [Fact]
    public void MusicAndSoundTogglesSwitchTheVolumeAndBothIcons()
    {
        HUD hud = Play();
        // Each call toggles: the first mutes and sets both music icons to off, the second restores
        // volume 1 and the on icons.
        hud.MusicOnOffBTN(true);
        Assert.Equal((0f, "musicOff musicOff"), (SoundManager.Instance.musicSource.volume, Icons(hud.musicBTN, hud.music2BTN)));
        hud.MusicOnOffBTN(true);
        Assert.Equal((1f, "musicOn musicOn"), (SoundManager.Instance.musicSource.volume, Icons(hud.musicBTN, hud.music2BTN)));
        hud.SoundOnOffBTN(true);
        Assert.Equal((0f, "soundOff soundOff"), (SoundManager.Instance.soundSource.volume, Icons(hud.soundBTn, hud.sound2BTN)));
    }

    [Theory]
    [InlineData(0, true, false, 0)]
    [InlineData(1, false, true, 1)]
    [InlineData(2, false, false, 2)]
    public void SteeringModesSetTheSettingsAndHideTheSelectedIcon(int mode, bool wheel, bool tilt, int hiddenIcon)
    {
        HUD hud = Play();
        hud.ChangeVehicleControls(mode);
        Assert.Equal(wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(tilt, RCC_Settings.Instance.useAccelerometerForSteering);
        GameObject[] buttons = { hud.steeringBTN, hud.accelerationBTN, hud.rightLeftBTN };
        // The icon inside each of the three steering buttons is hidden only for the selected mode,
        // so index i is enabled exactly when i differs from the mode.
        Assert.Equal(Enumerable.Range(0, 3).Select(i => i != hiddenIcon),
            buttons.Select(button => button.transform.GetChild(0).GetComponent<Image>().enabled));
        // An out-of-range mode is still stored but leaves the tilt setting as the valid mode set
        // it.
        hud.ChangeVehicleControls(7);
        Assert.Equal(7, GameContants.vehicleControls);
        Assert.Equal(tilt, RCC_Settings.Instance.useAccelerometerForSteering);
    }

    [Fact]
    public void ParkingCutSceneTurnsTheCameraOnAndOff()
    {
        HUD hud = Play();
        hud.showCutSceneOnParking();
        Assert.True(hud.parkingCam.GetComponent<Camera>().enabled);
        hud.hideCutSceneOnParking();
        Assert.False(hud.parkingCam.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void DialogSlidesInFromAnEdgeAndOutBeforeHiding()
    {
        HUD hud = Play();
        Vector3 centre = hud.dialogPanel.transform.position;
        hud.showLevelPausedDialogWithDelay(0f);
        Host.Frame();
        Vector3 start = hud.levelPausedDialog.transform.position;
        // The dialog starts its slide exactly on one edge of the screen.
        Assert.True(start.x == 0f || start.x == Screen.width || start.y == 0f || start.y == Screen.height);
        Scenes.Wait(2.1f);
        // After 2.1 seconds it has come to rest at the panel's centre.
        Assert.Equal(centre, hud.levelPausedDialog.transform.position);
        hud.levelPausedDialog.GetComponent<DialogAnimation>().exitAnimation();
        Scenes.Wait(1.3f);
        Vector3 end = hud.levelPausedDialog.transform.position;
        // On exit it moves out to twice the screen width or height before it is deactivated.
        Assert.True(Math.Abs(end.x) == 2 * Screen.width || Math.Abs(end.y) == 2 * Screen.height);
        Assert.False(hud.levelPausedDialog.activeSelf);
    }

    [Fact]
    public void DriverGetsOutOnlyOnTheMobileController()
    {
        Play();
        RCC_EnterExitCar driver = Find<RCC_EnterExitCar>("Driver");
        // Both flags are set so that the test can see whether getting out clears them.
        driver.opened = driver.temp = true;
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Keyboard;
        Find<EnterExitHandler>("HUD").GetOutFromCar();
        Assert.False(driver.gameObject.activeSelf);
        // With the keyboard controller, the driver stays hidden and the flags are untouched.
        Assert.True(driver.opened && driver.temp);
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
        Find<EnterExitHandler>("HUD").GetOutFromCar();
        Assert.True(driver.gameObject.activeSelf);
        Assert.False(driver.opened || driver.temp);
    }

    [Fact]
    public void PedestrianTakesTheFirstFootPathsHeadingUntilItLeaves()
    {
        Play();
        GameObject pedestrian = Host.Find("Pedestrian");
        // Sends a trigger message to the pedestrian with the named object's collider, as the
        // physics engine would.
        Action<string, string> touch = (message, other) => pedestrian.SendMessage(message, Find<Collider>(other));
        touch("OnTriggerEnter", "FootPath1");
        // Entering a second path while still on the first does not change the heading, which stays
        // at 90 degrees.
        touch("OnTriggerEnter", "FootPath2");
        Assert.Equal(90f, pedestrian.transform.localEulerAngles.y);
        touch("OnTriggerExit", "FootPath1");
        // After leaving the first path, the next path entered sets the heading, here 180 degrees.
        touch("OnTriggerEnter", "FootPath2");
        Assert.Equal(180f, pedestrian.transform.localEulerAngles.y);
        touch("OnTriggerExit", "Wall");
        touch("OnTriggerEnter", "FootPath1");
        touch("OnTriggerExit", "FootPath2");
        // After these enter and exit events, including those on the wall, the heading is still 180
        // degrees.
        touch("OnTriggerEnter", "Wall");
        Assert.Equal(180f, pedestrian.transform.localEulerAngles.y);
    }

    [Fact]
    public void SelectedVehicleAloneIsPlacedAtTheLevelsSpawnPointAndFollowed()
    {
        Play(4, 1);
        // Vehicle index 1 leaves only "Vehicle2" active, and the minimap follows it.
        Assert.Equal(new[] { false, true, false }, new[] { "Vehicle1", "Vehicle2", "Vehicle3" }.Select(name => Host.Find(name).activeSelf));
        Assert.Same(Host.Find("Vehicle2"), Find<bl_MiniMap>("MiniMap").m_Target);
        Transform spawnPoint = Host.Find("Spawn5").transform;
        // The vehicles parent takes the position and rotation of the spawn point for index 4,
        // "Spawn5".
        Assert.Equal(spawnPoint.localPosition, Host.Find("Vehicles").transform.localPosition);
        Assert.Equal(spawnPoint.localEulerAngles, Host.Find("Vehicles").transform.localEulerAngles);
        Assert.Single(Host.Objects, found => found.name == "Level5(Clone)");
        // The level is the only cloned object, so no earlier level is left behind.
        Assert.Single(Host.Objects, found => found.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void LevelLoaderMovesToTheSpawnPointTurnsTheVehicleAndMakesTheLevel()
    {
        Play();
        GameContants.currentLevel = 6;
        GameObject root = new GameObject("Loader");
        // Keeping the object inactive lets the fields be assigned before the component's start-up
        // runs on activation.
        root.SetActive(false);
        LevelLoader loader = root.AddComponent<LevelLoader>();
        loader.currentVehicle = Scenes.Make("Car", root).transform;
        loader.vehiclePositions = Host.Find("VehiclePositions").transform;
        loader.levelsArray = Find<LoadSelectedVehicle>("Vehicles").levelsArray;
        root.SetActive(true);
        // One frame runs the loader for currentLevel 6, which picks "Spawn7" and builds
        // "Level7(Clone)".
        Host.Frame();
        Transform spawnPoint = Host.Find("Spawn7").transform;
        Assert.Equal(spawnPoint.localPosition, root.transform.localPosition);
        Assert.Equal(spawnPoint.localEulerAngles, loader.currentVehicle.localEulerAngles);
        // The root only takes the spawn position. The spawn rotation goes to the vehicle, and the
        // root keeps a zero rotation.
        Assert.Equal(new Vector3(), root.transform.localEulerAngles);
        Assert.NotNull(Host.Find("Level7(Clone)"));
    }
}
