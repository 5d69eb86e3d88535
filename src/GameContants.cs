/*
 * Holds game-wide constants and static state shared by the HUD, the loaders and the loading
 * screen: current level, vehicle, scene, game state and coins. The per-level arrays are indexed by
 * currentLevel, from 0 to 9.
 */
using UnityEngine;

public static class GameContants {

    public enum GameStates { Pause, GamePlay };
    /// <summary>
    /// These names become PlayerPrefs keys through string conversion, so the key is the member
    /// name, such as "UNLOCK_LEVEL", and not its number.
    /// </summary>
    public enum PlayPrefNames { UNLOCK_LEVEL, UNLOCK_VEHICLE = 1000, COINS_IN_HAND = 2000 };
    public enum SceneNames { MainMenu, GamePlay, Loading };
    public const string MoreGames = "https://play.google.com/store/apps/developer?id=Sample+Developer";
    public const string RateUS = "market://details?id=com.example.offroadtaxidriver";
    public const string PrivacyPolicy = "https://offroadtaxi.example/privacy";

    public const int Total_Levels = 10;
    public const int Total_Vehicles = 3;

    public const int Default_Coins_In_Hand = 1000;

    public static bool isPrefInitialized = false;
    
    public static int currentLevel = 0;
    public static int currentVehicle = 0;
    public static int currentScene = 0;
    /// <summary>
    /// Stored as an int, where Pause is 0 and GamePlay is 1.
    /// </summary>
    public static int currentGameState = (int)GameStates.GamePlay; //Gameplay = 1,Pause = 0;
    public static int coinsInHand = 0;
    public static int vehicleControls = 0;

    public static int UnlockedLevel = 0;

    public static bool[] UnlockedVehiclesStatus = { true, false, false };

    public static string[] objectivesText = new string[] { "Obj 01", "Obj 02", "Obj 03", "Obj 04", "Obj 05", "Obj 06", "Obj 07", "Obj 08", "Obj 09", "Obj 10" };

    public static string[] vehiclePrices = new string[] { "0", "2,000", "2,500" };

    /// <summary>
    /// Holds one entry per level, matching Total_Levels, and is read by level index.
    /// </summary>
    public static int[] timeRequiredForEachLevel = new int[] {600,600,540,540,480,480,420,420,360,360};
    public const string rateUsText = "Do you want to rate us?";
}
