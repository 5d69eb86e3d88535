using UnityEngine;

/// <summary>
/// Swings the vehicle's doors open about their hinges, left doors one way and right doors the other,
/// and shuts them again. Each door transform is its hinge, at rest when shut.
/// </summary>
public class VehicleController : MonoBehaviour {
    public Transform[] doors;
    public float openAngle = 60f;

    public void OpenDoors()
    {
        foreach (Transform door in doors)
        {
            SwingDoor(door, door.localPosition.x < 0f ? -openAngle : openAngle);
        }
    }

    public void CloseDoors()
    {
        foreach (Transform door in doors)
        {
            SwingDoor(door, 0f);
        }
    }

    private void SwingDoor(Transform door, float angle)
    {
        door.localEulerAngles = new Vector3(door.localEulerAngles.x, angle, door.localEulerAngles.z);
    }
}
