/*
 * Drives the in-level interface: the objective, pause, failed, complete and rate-us dialogs,
 * starting the engine, the steering modes, the music and sound icons, and the door and
 * parking-camera sequence. Each dialog request sets GameContants.currentGameState to Pause and
 * goes through showDialogWithDelay, which activates dialogPanel and then the chosen dialog;
 * gameResumed undoes both. Every scene change here loads the Loading scene, which then loads
 * GameContants.currentScene, so callers set that value first. The door methods use currentVehicle,
 * which StartVehicleEngine fills from the Player tag when it is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour {
    public RCC_CarControllerV3 currentVehicle;
	public  enum Dialogs{Objective,Paused,Failed,Complete,RateUs};
   
    public Dialogs currentDialog;
    public GameObject dialogPanel;
    public GameObject levelCompleteDialog;
    public GameObject levelFailedDialog;
    public GameObject levelPausedDialog;
    public GameObject levelObjectiveDialog;
    public GameObject rateUSDialog;
    public Text objectiveTxt;
    public Text rateUsTxt;
    public GameObject pauseBTN;
    public GameObject startEngineBTN;
    public GameObject doorOpenBTN;
    public GameObject doorCloseBTN;
    public GameObject vehicleControlsPanel;
    public GameObject parkingCam;
    public GameObject musicBTN;
    public GameObject music2BTN;
    public GameObject soundBTn;
    public GameObject sound2BTN; 
    public GameObject steeringBTN;
    public GameObject accelerationBTN;
    public GameObject rightLeftBTN;
    public Image parkingSprite;
    public Sprite[] musicOfOnSprites;
    public Sprite[] soundOfOnSprites;
	// Use this for initialization
	void Start () {
        SoundManager.Instance.PlayMusic(1);
        // Reapplies the control mode stored in GameContants, so the choice carries over from
        // earlier scenes.
        ChangeVehicleControls(GameContants.vehicleControls);
        // Passing false refreshes both icon pairs from the current settings without toggling
        // anything.
        MusicOnOffBTN(false);
        SoundOnOffBTN(false);
    }
	
	// Update is called once per frame
	void Update () {
       
        
	}
    public void showLevelObjectiveDialogWithDelay(float delay)  {
      GameContants.currentGameState = (int)GameContants.GameStates.Pause;
      StartCoroutine(showDialogWithDelay(0f,Dialogs.Objective));
    }
    public void showLevelPausedDialogWithDelay(float delay)
    {
        SoundManager.Instance.PlaySound(0);
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        StartCoroutine(showDialogWithDelay(0f, Dialogs.Paused));
    }
    public void showLevelFailedDialogWithDelay(float delay)
    {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        StartCoroutine(showDialogWithDelay(0f, Dialogs.Failed));
    }
    public void showLevelCompleteDialogWithDelay(float delay)
    {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        StartCoroutine(showDialogWithDelay(0f, Dialogs.Complete));
    }
    public void showLevelRateUsDialogWithDelay(float delay)
    {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        StartCoroutine(showDialogWithDelay(0f, Dialogs.RateUs));
    }
    /// <summary>
    /// Shared by every show...WithDelay method. It waits the given seconds, activates the backdrop
    /// panel, then dispatches to the matching show method.
    /// </summary>
    private IEnumerator showDialogWithDelay(float delay,Dialogs ID)
    {
        yield return new WaitForSeconds(delay);
        dialogPanel.SetActive(true);
        switch (ID)
        {
            case Dialogs.Objective:
                showLevelObjectiveDialog();
                break;
            case Dialogs.Paused:
                showLevelPausedDialog();
                break;
            case Dialogs.Failed:
                showLevelFailedDialog();
                break;
            case Dialogs.Complete:
                showLevelCompleteDialog();
                break;
            case Dialogs.RateUs:
                showLevelRateUsDialog();
                break;

        }
    }

    public void showLevelObjectiveDialog()
    {
        // Hides every other dialog first so only one is visible. The objective text comes from the
        // array indexed by currentLevel.
        levelFailedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelPausedDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        objectiveTxt.text = GameContants.objectivesText[GameContants.currentLevel];
        levelObjectiveDialog.SetActive(true);
    }

    public void showLevelPausedDialog()
    {
        // The pause, failed and complete dialogs each go through AdsManager's interstitial counter
        // before they appear.
        AdsManager.Instance.showInterstitialAdsInCounter();
        levelFailedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelPausedDialog.SetActive(true);
    }
    public void showLevelFailedDialog()
    {
        AdsManager.Instance.showInterstitialAdsInCounter();
        levelPausedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelFailedDialog.SetActive(true);
    }

    public void showLevelCompleteDialog()
    {
        AdsManager.Instance.showInterstitialAdsInCounter();
        levelPausedDialog.SetActive(false);
        levelFailedDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        // Rewards only a clear of the furthest unlocked level, and never past index 9. With
        // currentLevel 3 and UnlockedLevel 3, UnlockedLevel becomes 4 and coins rise by 500;
        // replaying level 1 afterwards changes nothing.
        if (GameContants.currentLevel >= GameContants.UnlockedLevel  && GameContants.currentLevel < 9)
        {
            GameContants.UnlockedLevel++;
            GameContants.coinsInHand = GameContants.coinsInHand + 500;
            // Writes coins and unlock progress under the enum-name keys, and Save flushes them at
            // once.
            PlayerPrefs.SetInt("" + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.coinsInHand);
            PlayerPrefs.SetInt("" + GameContants.PlayPrefNames.UNLOCK_LEVEL, GameContants.UnlockedLevel);
            PlayerPrefs.Save();
        }
        levelCompleteDialog.SetActive(true);
        // On the third level (index 2), the rate-us dialog opens on top of the complete dialog.
        if(GameContants.currentLevel == 2)
        {
            showLevelRateUsDialog();
        }
    }

    public void showLevelRateUsDialog()
    {
        // Unlike the other show methods it hides nothing, so it overlays whatever dialog is
        // already showing.
        rateUsTxt.text = GameContants.rateUsText;
        rateUSDialog.SetActive(true);
    }
    public void gameResumed()
    {
        SoundManager.Instance.PlaySound(0);
        // Returns to gameplay and closes every dialog along with the backdrop panel.
        GameContants.currentGameState = (int)GameContants.GameStates.GamePlay;
        levelPausedDialog.SetActive(false);
        levelFailedDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        dialogPanel.SetActive(false);
    }

    public void gameRestart()
    {
        SoundManager.Instance.PlaySound(0);
        // currentScene is left unchanged, so the loading scene reloads the same scene.
        SceneManager.LoadScene((int)GameContants.SceneNames.Loading);
    }

    public void showHomeScreen()
    {
        SoundManager.Instance.PlaySound(0);
        GameContants.currentScene = (int)GameContants.SceneNames.MainMenu;
        SceneManager.LoadScene((int)GameContants.SceneNames.Loading);
    }

    public void showNextLevel()
    {
        SoundManager.Instance.PlaySound(0);
        // Advances up to the last index, 9. Finishing that level sends the player to the main menu
        // instead and leaves currentLevel unchanged.
        if (GameContants.currentLevel < 9)
        {
            GameContants.currentLevel++;
        }
        else
        {
            GameContants.currentScene = (int)GameContants.SceneNames.MainMenu;
        }

        SceneManager.LoadScene((int)GameContants.SceneNames.Loading);
    }

    /// <summary>
    /// Closes only the given dialog; the game state and the backdrop panel stay as they are.
    /// </summary>
    public void CloseCurrentDialog(GameObject currentDialog)
    {
        SoundManager.Instance.PlaySound(0);
        currentDialog.SetActive(false);
    }

    public void RateUs(GameObject currentDialog)
    {
        SoundManager.Instance.PlaySound(0);
        CloseCurrentDialog(currentDialog);
        Application.OpenURL(GameContants.RateUS);
    }

    /// <summary>
    /// Shows parking progress as a fill ratio: val 1.5 with maxVal 3 gives fillAmount 0.5. A val of
    /// zero or less hides the image.
    /// </summary>
    public void FilledParkingSprite(float val,float maxVal)
    {
        if(val>0)
        {
            parkingSprite.gameObject.SetActive(true);
            parkingSprite.fillAmount = val / maxVal; 
        }
        else
        {
            parkingSprite.gameObject.SetActive(false);
        }
    }

    public void showDoorOpenBTN()
    {
        this.parkingSprite.gameObject.SetActive(false);
        // Making the body kinematic freezes the car in place while the doors open and the parking
        // camera takes over.
        currentVehicle.GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<RCC_MobileButtons>().handBrakePressed();
        currentVehicle.GetComponent<VehicleController>().OpenDoors();
        vehicleControlsPanel.SetActive(false);
        parkingCam.GetComponent<Camera>().enabled = true;
    }

    public void showDoorCloseBTN()
    {
        // Reverses showDoorOpenBTN. Physics is turned back on last, after the handbrake is
        // released and the controls return.
        GetComponent<RCC_MobileButtons>().handBrakeReleased();
        currentVehicle.GetComponent<VehicleController>().CloseDoors();
        vehicleControlsPanel.SetActive(true);
        parkingCam.GetComponent<Camera>().enabled = false;
        currentVehicle.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void StartVehicleEngine()
    {
        SoundManager.Instance.PlaySound(0);
        if (currentVehicle == null)
        {
            // The object tagged Player must carry RCC_CarControllerV3, or the next line fails.
            currentVehicle = (GameObject.FindGameObjectWithTag("Player")).GetComponent<RCC_CarControllerV3>();
        }
        currentVehicle.enabled = true;
        // StartEngine returns an iterator, so it only runs when started as a coroutine on this
        // component.
        StartCoroutine(currentVehicle.StartEngine());
        // Swaps the start button for the pause button and shows the driving controls once the
        // engine starts.
        pauseBTN.SetActive(true);
        startEngineBTN.SetActive(false);
        vehicleControlsPanel.SetActive(true);
    }

    public void MusicOnOffBTN(bool isToggleRequrired)
    {
        SoundManager.Instance.PlaySound(0);
        // When toggling, ToggleMusicVolum's return value indexes the sprite array directly.
        // Otherwise -1 selects the branch that reads the current state, using sprite 1 for on and
        // 0 for off, and both buttons stay in step.
        int musicStatusBTNID = isToggleRequrired ? SoundManager.Instance.ToggleMusicVolum() : -1;
        if (musicStatusBTNID >= 0)
        {
            musicBTN.GetComponent<Image>().sprite = musicOfOnSprites[musicStatusBTNID];
            music2BTN.GetComponent<Image>().sprite = musicOfOnSprites[musicStatusBTNID];
        }
        else if (musicStatusBTNID == -1)
        {
            musicBTN.GetComponent<Image>().sprite = SoundManager.Instance.isMusicOnOff() ? musicOfOnSprites[1] : musicOfOnSprites[0];
            music2BTN.GetComponent<Image>().sprite = SoundManager.Instance.isMusicOnOff() ? musicOfOnSprites[1] : musicOfOnSprites[0];
        }
        else
        {
            musicBTN.GetComponent<Image>().sprite = musicOfOnSprites[musicStatusBTNID];
            music2BTN.GetComponent<Image>().sprite = musicOfOnSprites[musicStatusBTNID];
        }
    }

    public void SoundOnOffBTN(bool isToggleRequrired)
    {
        SoundManager.Instance.PlaySound(0);
        // Follows the same scheme as MusicOnOffBTN, using the sound toggle and the sound sprites.
        int soundStatusBTNID = isToggleRequrired ? SoundManager.Instance.ToggleSoundVolum() : -1;
        if (soundStatusBTNID >= 0)
        {
            soundBTn.GetComponent<Image>().sprite = soundOfOnSprites[soundStatusBTNID];
            sound2BTN.GetComponent<Image>().sprite = soundOfOnSprites[soundStatusBTNID];
        }
        else if (soundStatusBTNID == -1)
        {
            soundBTn.GetComponent<Image>().sprite = SoundManager.Instance.isSoundOnOff() ? soundOfOnSprites[1] : soundOfOnSprites[0];
            sound2BTN.GetComponent<Image>().sprite = SoundManager.Instance.isSoundOnOff() ? soundOfOnSprites[1] : soundOfOnSprites[0];
        }
        else
        {
            soundBTn.GetComponent<Image>().sprite = soundOfOnSprites[soundStatusBTNID];
            sound2BTN.GetComponent<Image>().sprite = soundOfOnSprites[soundStatusBTNID];
        }
    }

    public void ChangeVehicleControls(int controlID)
    {
        SoundManager.Instance.PlaySound(0);
        // Stored globally so that Start in the next gameplay scene reapplies it.
        GameContants.vehicleControls = controlID;
        // In each case one button's first child image is disabled and the other two are enabled:
        // steering for 0, acceleration for 1, rightLeft for 2. Any other ID only stores the value.
        switch (controlID)
        {
            case 0: //Steering Mode

                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                RCC_Settings.instance.useAccelerometerForSteering = false;
                steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;
                accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
                rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;

                break;

            case 1: //Tilt Mode

                RCC_Settings.instance.useAccelerometerForSteering = true;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
                accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;
                rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
                break;

            case 2: //Buttons Mode

                RCC_Settings.instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                steeringBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
                accelerationBTN.transform.GetChild(0).GetComponent<Image>().enabled = true;
                rightLeftBTN.transform.GetChild(0).GetComponent<Image>().enabled = false;
                break;


        }
    }

    public void showCutSceneOnParking()
    {
        // Enables only the parking camera, without the vehicle and control changes of
        // showDoorOpenBTN.
        parkingCam.GetComponent<Camera>().enabled = true;
    }

    public void hideCutSceneOnParking()
    {
        parkingCam.GetComponent<Camera>().enabled = false;
    }


}
