/*
 * Spins the object about its z axis at 100 degrees per second.
 */
using UnityEngine;

public class StuntPoint : MonoBehaviour
{

    void Update()
    {
        transform.Rotate(0, 0, 100 * Time.deltaTime);
    }
}
