/*
 * Receives particle collisions from the spell effect and deals a fixed 5 damage to any
 * Enemy-tagged object hit, through its vCharacter.
 */
using Invector;
using Invector.vCharacterController;
using UnityEngine;

public class OnMagicCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Enemy")
        {
            vDamage d = new vDamage(5);
            d.hitPosition = other.transform.position;
            d.sender = transform;
            other.GetComponent<vCharacter>().TakeDamage(d);
        }
    }
}
