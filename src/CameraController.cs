using UnityEngine;

public class CameraController : MonoBehaviour {

    public GameObject CameraCenter;

    [HideInInspector]
    public Vector3 TargetPosition;

    // Use this for initialization
    void Start () {
        TargetPosition = CameraCenter.transform.position;
    }

    // Update is called once per frame
    void Update () {
        // Covers 20% of the remaining distance each frame, so the camera eases in, and how fast it
        // settles depends on frame rate.
        CameraCenter.transform.position = Vector3.Lerp(CameraCenter.transform.position, TargetPosition, 0.2f);
    }
}
