/*
 * Toggle button that flips a private locked flag on each click and tints its lock icon red when
 * locked and white when not.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockOnButton : MonoBehaviour
{
    private bool isLocked;
    public Image lockIcon;

    void Start()
    {

    }

    public void OnClick()
    {
        isLocked = !isLocked;
        if (isLocked)
        {
            lockIcon.color = Color.red;
        }
        else
        {
            lockIcon.color = Color.white;
        }
    }
}
