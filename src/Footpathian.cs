/*
 * Copies the local rotation of a NavPath trigger onto this object when it enters one.
 */
using UnityEngine;

public class Footpathian : MonoBehaviour
{
    private bool isMoveOnRightPosition = false;
    void OnTriggerEnter(Collider other)
    {  
        if (other.tag == "NavPath" && !isMoveOnRightPosition)
        {
            // The flag stops an overlapping second NavPath from rotating it again. Leaving any
            // NavPath clears the flag.
            isMoveOnRightPosition = true;
            this.transform.localEulerAngles = new Vector3(other.transform.localEulerAngles.x,other.transform.localEulerAngles.y,other.transform.localEulerAngles.z);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "NavPath")
        {
            isMoveOnRightPosition = false;
        }
    }
}
