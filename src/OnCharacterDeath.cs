/*
 * Death handling. An enemy may drop a random bonus, plays a death sound chosen by its size and is
 * destroyed after three seconds. The player plays its character's death sound and ends the game as
 * a loss.
 */
using UnityEngine;

public class OnCharacterDeath : MonoBehaviour {

    public GameObject[] bonusPrefabs;

    public bool isEnemy = true;
    public bool isBig = true;
	// Use this for initialization
	void Start () {
		
	}


    public void Actions()
    {
       
        if (isEnemy)
        {

            // The four extra slots give the no-drop chance; with three prefabs, rand is 0 to 6 and
            // a drop happens 3 times in 7.
            int rand = Random.Range(0, bonusPrefabs.Length + 4);
            if (rand < bonusPrefabs.Length)
            {
                Instantiate(bonusPrefabs[rand], transform.position + 0.5f * Vector3.up, Quaternion.identity);
            }
            if (isBig)
            {
                SoundController.Instance.PlayRandomSound(SoundController.Instance.largeMonsterDeathSounds);
            }
            else
            {
                SoundController.Instance.PlayRandomSound(SoundController.Instance.smallMonsterDeathSounds);
            }
            Destroy(gameObject, 3.0f);
        }
        else
        {
            int characterId = PlayerPrefs.GetInt("character", 1);
            SoundController.Instance.PlaySound(SoundController.Instance.characterDeathSounds[characterId - 1]);
            GameController.Instance.GameOver(false);
        }
    }
}
