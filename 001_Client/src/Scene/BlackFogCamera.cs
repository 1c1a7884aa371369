/*
 * Keeps this camera 1000.5 units above the main camera, with the same rotation, every frame.
 */
using UnityEngine;

public class BlackFogCamera : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        transform.position = Camera.main.transform.position + 1000.5f * Vector3.up;
        transform.localEulerAngles = Camera.main.transform.localEulerAngles;
    }
}
