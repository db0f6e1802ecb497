/*
 * Level tile in the level grid: it shows the level number or a lock icon and disables the button
 * while locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

    public Text levelText;
    public Image lockIcon;

	// Use this for initialization
	void Start () {
		
	}

    public void SetLevelLocked(bool locked)
    {
        levelText.gameObject.SetActive(!locked);
        lockIcon.gameObject.SetActive(locked);
        GetComponent<Button>().interactable = !locked;
    }

    public void SetLevelID(int id)
    {
        levelText.text = id.ToString();
    }
}
