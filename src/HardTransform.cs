/*
 * Copies local scale, rotation and position from self onto this object at Start and whenever Load
 * is called.
 */
using UnityEngine;

public class HardTransform : MonoBehaviour
{
    public GameObject self;

    void Start()
    {
        Load();
    }

    public void Load()
    {
        transform.localScale = self.transform.localScale;
        transform.localRotation = self.transform.localRotation;
        transform.localPosition = self.transform.localPosition;
    }
}
