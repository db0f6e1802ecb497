/*
 * Spinning pickup. When the player touches it, it either passes max health to the controller's
 * ChangeHealth or refills mana through UseMagicButton, then removes itself.
 */
using Invector.vCharacterController;
using UnityEngine;

public class PotionItem : MonoBehaviour {

    public enum PotionType
    {
        Health,
        Mana
    }

    public PotionType type;

    /// <summary>
    /// Guards against a second trigger before Destroy takes effect, because Unity defers Destroy to
    /// the end of the frame.
    /// </summary>
    private bool collected;

    // Use this for initialization
    void Start () {
        LeanTween.rotateAround(gameObject, Vector3.up, 360, 3.0f).setLoopClamp();
	}

    private void OnTriggerEnter(Collider other)
    {
        if (collected)
        {
            return;
        }
        if (other.tag == "Player")
        {
            if (type == PotionType.Health)
            {
                other.GetComponent<vThirdPersonController>().ChangeHealth(other.GetComponent<vThirdPersonController>().maxHealth);
                
            }
            else if (type == PotionType.Mana)
            {
                UseMagicButton.Instance.RestoreMana();

            }

            collected = true;

            LeanTween.cancel(gameObject);

            Destroy(gameObject);
        }
    }
}
