/*
 * Slides the attached UI object in from a random screen edge each time it is enabled.
 * exitAnimation slides it out along a random direction and then deactivates it, so the next
 * activation plays the entrance again.
 */
using UnityEngine;

public class DialogAnimation : MonoBehaviour {

    private void OnEnable()
    {
        playAnimation();
    }

    private void playAnimation()
    {
        // The int overload of Random.Range excludes 10000, giving 1..9999, and % 4 picks the
        // direction: for example 4997 % 4 = 1, and remainder 0 takes the else branch.
        int randomNo = Random.Range(1, 10000) % 4;
        // Resetting to the local origin first makes the centre the end point that MoveFrom
        // animates back to.
        gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0f,0f,0f);
        if (randomNo == 1 )
        {   
           iTween.MoveFrom(this.gameObject, iTween.Hash("x", 0f, "time", 2f));
        }
        else if (randomNo == 2)
        {
            iTween.MoveFrom(this.gameObject, iTween.Hash("y", 0f, "time", 2f));
        }
        else if (randomNo == 3)
        {
            iTween.MoveFrom(this.gameObject, iTween.Hash("y", Screen.height, "time", 2f));
        }
        else
        {
            iTween.MoveFrom(this.gameObject, iTween.Hash("x", Screen.width, "time", 2f));
        }
    }

    public void exitAnimation()
    {
        int randomNo = Random.Range(1, 10000) % 4;
        if (randomNo == 1)
        {
            // iTween calls hideObject by name when the tween ends, so renaming that method leaves
            // the dialog active after it leaves the screen.
            iTween.MoveTo(this.gameObject, iTween.Hash("x", Screen.width * 2, "time", 1.25f, "oncomplete", "hideObject"));
        }
        else if (randomNo == 2)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -(Screen.height * 2), "time", 1.25f, "oncomplete", "hideObject"));
        }
        else if (randomNo == 3)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("y", Screen.height * 2, "time", 1.25f, "oncomplete", "hideObject"));
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -(Screen.width * 2), "time", 1.25f, "oncomplete", "hideObject"));
        }
    }

    public void hideObject()
    {
        this.gameObject.SetActive(false);
    }
}
