/*
 * Turns the object in each LateUpdate by the gyroscope's unbiased rotation rate, with X scaled by
 * 75 and Y by 50. A value of 0 negates both axes, 1 keeps them, and any other value leaves the
 * object still. Reset restores rotation as local Euler angles.
 */
using Vuforia;
using UnityEngine;

public class CustomController : MonoBehaviour
{
    public Vector3 rotation;
    public GameObject ARCam;
    public int value;

    private void Start()
    {
        Input.gyro.enabled = true;
    }

    private void LateUpdate()
    {
        if(value == 0)
        transform.Rotate(-Input.gyro.rotationRateUnbiased.x * Time.deltaTime * 75, -Input.gyro.rotationRateUnbiased.y * Time.deltaTime * 50, 0);
        else if(value == 1)
        transform.Rotate(Input.gyro.rotationRateUnbiased.x * Time.deltaTime * 75, Input.gyro.rotationRateUnbiased.y * Time.deltaTime * 50, 0);
        print($"Local Eulers: {transform.localEulerAngles} | Euler: {transform.localEulerAngles} | Rotation: {transform.rotation}");
    }

    public void Reset()
    {
        transform.localEulerAngles = rotation;
    }
}
