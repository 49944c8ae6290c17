/*
 * Swings an obstacle about its Y axis: sin(±1 × time) × 70 gives up to 70° either side of a random
 * start angle from 0 to 199°. In random levels the obstacle is also enlarged by 6%.
 */
using UnityEngine;

public class ObstacleRot : MonoBehaviour {
    private int _startRotation;
    float angle;
    private int _speed = 1;

    void Start () {
        if (Assets._GameAssets.Scripts.GameManager.instance._randomLevelOn)
        {
            transform.localScale *= 1.06f;
        }
        _startRotation = Random.Range(0, 200);
        _speed = Random.Range(0, 2) == 0 ? -1 : 1;
    }
	
	// Update is called once per frame
	void Update () {
        angle = Mathf.Sin(_speed * Time.time) * 70;
        transform.localRotation = Quaternion.AngleAxis(angle + _startRotation, Vector3.up);
	}
}
