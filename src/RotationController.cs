/*
 * Sets a given transform's local rotation to this object's Awake-time rotation, turned angle
 * degrees about Y.
 */
using UnityEngine;

public class RotationController : MonoBehaviour
{
    private Quaternion restRotation;

    void Awake()
    {
        restRotation = transform.localRotation;
    }

    public void setRotation(Transform content, float angle)
    {
        content.localRotation = restRotation * Quaternion.Euler(0f, angle, 0f);
    }
}
