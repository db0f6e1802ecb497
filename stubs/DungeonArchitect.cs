// Stand-in for the Dungeon Architect level generator: lays out the floor cells of a level from its seed.
using UnityEngine;

namespace DungeonArchitect
{
    public class DungeonConfig
    {
        public uint Seed;
    }

    public class Dungeon : MonoBehaviour
    {
        public DungeonConfig Config = new();

        public void Build()
        {
            foreach (var cell in transform.children.ToArray())
            {
                Destroy(cell.gameObject);
            }
            var random = new System.Random((int)Config.Seed);
            for (var i = 0; i < 30; i++)
            {
                var cell = new GameObject("Floor");
                cell.transform.parent = transform;
                cell.transform.localPosition = new Vector3(random.Next(-8, 8) * 4, 0, random.Next(-8, 8) * 4);
            }
        }
    }
}
