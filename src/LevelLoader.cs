/*
 * In Awake, moves this object to the spawn point for GameContants.currentLevel and turns
 * currentVehicle to that point's rotation. In Start, it spawns that level's prefab at the world
 * origin.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {

    public Transform currentVehicle;
    public Transform vehiclePositions;
    public Transform[] levelsArray = new Transform[GameContants.Total_Levels];
    // Use this for initialization
    void Awake () {
        // vehiclePositions needs a child for each level index, since GetChild(currentLevel) throws
        // when the index is out of range.
        this.transform.localPosition = new Vector3(vehiclePositions.GetChild(GameContants.currentLevel).localPosition.x,
            vehiclePositions.GetChild(GameContants.currentLevel).localPosition.y,
            vehiclePositions.GetChild(GameContants.currentLevel).localPosition.z);
        currentVehicle.localEulerAngles = new Vector3(vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles.x,
           vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles.y,
           vehiclePositions.GetChild(GameContants.currentLevel).localEulerAngles.z);
    }

    void Start()
    {
        Instantiate(levelsArray[GameContants.currentLevel], new Vector3(0f, 0f, 0f), Quaternion.identity);
    }
}
