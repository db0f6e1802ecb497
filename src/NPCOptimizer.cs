/*
 * Saves work on off-screen NPCs: the sibling SphereSensor and the root Animator start disabled and
 * are switched on only while this object's renderer is visible to a camera.
 */
using UnityEngine;

public class NPCOptimizer : MonoBehaviour
{

    public GameObject rootObject;
    private GameObject sphereSensor;
    // Use this for initialization
    void Start()
    {
        sphereSensor = transform.parent.Find("SphereSensor").gameObject;
        SetComponentsEnabled(false);
    }

    void OnBecameVisible()
    {
        SetComponentsEnabled(true);
    }

    private void OnBecameInvisible()
    {
        SetComponentsEnabled(false);
    }

    void SetComponentsEnabled(bool isEnabled)
    {
        sphereSensor.SetActive(isEnabled);
        rootObject.GetComponent<Animator>().enabled = isEnabled;
       
    }
}
