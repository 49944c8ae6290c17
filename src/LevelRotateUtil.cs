/*
 * Turns every direct child of each configured level object to a random angle around its Y axis
 * when RotateLevel is called.
 */
using UnityEngine;

public class LevelRotateUtil : MonoBehaviour
{
    [Header("LEVEL ROTATE")]
    public GameObject[] LevelsToRotate;
    public GameObject RotateLevelButton;

    void Start()
    {
    }

    public void RotateLevel()
    {
        if (LevelsToRotate.Length == 0)
        {
            Debug.Log("Insert levels to rotate");
            return;
        }
        
        for (int i = 0; i < LevelsToRotate.Length; i++)
        {
            var level = LevelsToRotate[i];

            foreach (Transform child in level.transform)
            {
                // The turn is added to the child's current rotation. The integer Random.Range
                // gives whole degrees from 0 to 359.
                child.Rotate(0,Random.Range(0,360),0);
            }
        }
        Debug.Log("ROTATE LEVELS COMPLETED");
    }
}
