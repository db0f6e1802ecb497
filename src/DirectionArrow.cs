/*
 * Turns a UI arrow to point at the object tagged LevelGoal, measured in the main camera's local
 * space; it stays idle until Init finds the tagged objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirectionArrow : MonoBehaviour
{

    private Transform player;
    private Transform finish;
    private bool isInited;

    private RectTransform rt;
    // Use this for initialization
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isInited)
        {
            var dir = Camera.main.transform.InverseTransformPoint(finish.position);
            // Example: a goal directly to the camera's right gives dir (1, 0), Atan2 returns 90°,
            // and the Z angle becomes -180.
            var angl = -Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg - 90f;
            transform.eulerAngles = new Vector3(45, 0, angl);
        }
    }

    public void Init()
    {
        player = GameObject.FindWithTag("Player").transform;
        finish = GameObject.FindWithTag("LevelGoal").transform;
        isInited = true;
    }
}
