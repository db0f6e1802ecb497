/*
 * Player-side spell casting, reached through the static Instance set in Awake. Enabling starts the
 * cast animation, the particle effect and its sound, and freezes movement by zeroing the
 * controller's walk, run and sprint speeds; disabling reverses each step. The original speeds are
 * cached in Start, so enabling before Start runs would leave zeros cached.
 */
using Invector.vCharacterController;
using UnityEngine;

public class MagicAttack : MonoBehaviour
{
    public static MagicAttack Instance;
    public GameObject castObject;
    private float walkSpeed;
    private float runSpeed;
    private float sprintSpeed;
    /// <summary>
    /// Mana drained per frame while casting; UseMagicButton copies this value in its Start.
    /// </summary>
    public float manaCost = 0.5f;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        walkSpeed = GetComponent<vThirdPersonController>().freeSpeed.walkSpeed;
        runSpeed = GetComponent<vThirdPersonController>().freeSpeed.runningSpeed;
        sprintSpeed = GetComponent<vThirdPersonController>().freeSpeed.sprintSpeed;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetAttackEnabled(bool enabled)
    {
        if (enabled)
        {
            GetComponent<Animator>().SetBool("cast", true);
            Vector3 dir = castObject.transform.parent.forward;
            // Flattening the direction keeps the effect level; for example, a parent forward of
            // (0, 0.5, 0.87) aims along (0, 0, 0.87).
            dir.y = 0;
            castObject.transform.forward = dir;
            castObject.GetComponent<ParticleSystem>().Play(true);
            GetComponent<vThirdPersonController>().freeSpeed.walkSpeed = 0;
            GetComponent<vThirdPersonController>().freeSpeed.runningSpeed = 0;
            GetComponent<vThirdPersonController>().freeSpeed.sprintSpeed = 0;
            SoundController.Instance.PlaySound(SoundController.Instance.magicSound);
        }
        else
        {

            GetComponent<Animator>().SetBool("cast", false);
            castObject.GetComponent<ParticleSystem>().Stop(true);
            GetComponent<vThirdPersonController>().freeSpeed.walkSpeed = walkSpeed;
            GetComponent<vThirdPersonController>().freeSpeed.runningSpeed = runSpeed;
            GetComponent<vThirdPersonController>().freeSpeed.sprintSpeed = sprintSpeed;
            SoundController.Instance.StopSound(SoundController.Instance.magicSound);
        }
    }
}
