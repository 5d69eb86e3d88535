/*
 * Sets up the chosen vehicle for the current level. It activates vehicles[currentVehicle], points
 * the minimap at it, and moves and rotates this object to that level's spawn child; Start then
 * spawns the level prefab.
 */
using UnityEngine;

public class LoadSelectedVehicle : MonoBehaviour {

    public GameObject[] vehicles;
    public GameObject miniCam;
    public Transform vehiclePositions;
    public Transform[] levelsArray = new Transform[GameContants.Total_Levels];

    // Use this for initialization
    void Awake ()
    {
        vehicles[GameContants.currentVehicle].SetActive(true);
        miniCam.SetActive(true);
        // Both array lookups use GameContants indexes, so vehicles needs an entry for each vehicle
        // index and levelsArray one for each level.
        miniCam.GetComponentInChildren<bl_MiniMap>().m_Target = vehicles[GameContants.currentVehicle];
        this.transform.localPosition = new Vector3(vehiclePositions.GetChild(GameContants.currentLevel).localPosition.x, vehiclePositions.GetChild(GameContants.currentLevel).localPosition.y, vehiclePositions.GetChild(GameContants.currentLevel).localPosition.z);
        this.transform.localEulerAngles = new Vector3(vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles.x, vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles.y, vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles.z);
    }
	
    void Start()
    {
        Instantiate(levelsArray[GameContants.currentLevel], new Vector3(0f, 0f, 0f), Quaternion.identity);
    }
}
