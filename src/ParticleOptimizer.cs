/*
 * Keeps a particle system and its children paused while off-screen and plays them only while its
 * renderer is visible.
 */
using UnityEngine;

public class ParticleOptimizer : MonoBehaviour {
    private ParticleSystem ps;

    // Use this for initialization
    void Start () {
        ps = GetComponent<ParticleSystem>();
        ps.Pause(true);
    }

    void OnBecameVisible () {
        ps.Play(true);
	}

    private void OnBecameInvisible()
    {
        ps.Pause(true);
    }
}
