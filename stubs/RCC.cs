// Stand-in for the Realistic Car Controller asset (outside Asset Store code): the settings, the car
// controller's engine start, the mobile handbrake button and the driver's exit, as this game calls them.
using System.Collections;
using UnityEngine;

public class RCC_Settings
{
    public enum ControllerType { Keyboard, Mobile }

    /// <summary>Instance and instance are the same settings object.</summary>
    public static readonly RCC_Settings instance = new RCC_Settings();
    public static RCC_Settings Instance { get { return instance; } }

    public ControllerType controllerType;
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning;

    /// <summary>Cranks for a moment, then marks the engine running.</summary>
    public IEnumerator StartEngine()
    {
        yield return new WaitForSeconds(1f);
        engineRunning = true;
    }
}

public class RCC_MobileButtons : MonoBehaviour
{
    public float handbrakeInput;

    public void handBrakePressed() { handbrakeInput = 1f; }
    public void handBrakeReleased() { handbrakeInput = 0f; }
}

public class RCC_EnterExitCar : MonoBehaviour
{
    public bool opened;
    public bool temp;

    /// <summary>The driver leaves the car: the driver's object shows.</summary>
    public void GetOut() { gameObject.SetActive(true); }
}
