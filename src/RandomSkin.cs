/*
 * Gives this renderer's material a random texture from skins; an empty array throws.
 */
using UnityEngine;

public class RandomSkin : MonoBehaviour {

    public Texture[] skins;

	// Use this for initialization
	void Start () {
        GetComponent<Renderer>().material.mainTexture = skins[Random.Range(0, skins.Length)];
	}
}
