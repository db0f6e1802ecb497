using DungeonArchitect;
using UnityEngine;

public class MakeLevel : MonoBehaviour 
{
    public Dungeon dungeon;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Randomize the seed and build the dungeon
        dungeon.Config.Seed = (uint)Random.Range(0, 150000);
        // Build must come after the seed assignment to use it. Seeds fall in 0 to 149999.
        dungeon.Build();

    }
 
    // Update is called once per frame
    void Update () 
	{
		
	}
}
