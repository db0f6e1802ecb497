/*
 * Goal trigger: when the Player-tagged object enters, it plays the chest's open animation and ends
 * the game as a win.
 */
using UnityEngine;

public class LevelExit : MonoBehaviour {

    public Animation chest;

	// Use this for initialization
	void Start () {
		
	}
	

    private void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.CompareTag("Player"))
        {
            chest.Play("open");
            GameController.Instance.GameOver(true);
        }
    }
}
