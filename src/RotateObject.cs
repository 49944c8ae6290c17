/*
 * Spins the object every frame at per-axis speeds in degrees per second, scaled by frame time so
 * the speed does not depend on frame rate.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public float RotateSpeedX;
    public float RotateSpeedY;
    public float RotateSpeedZ;

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate((Time.deltaTime * RotateSpeedX), (Time.deltaTime * RotateSpeedY), (Time.deltaTime * RotateSpeedZ));
    }
}
