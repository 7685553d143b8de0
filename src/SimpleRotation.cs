/*
 * Spins the object about its local z axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour
{
    public float rotationSpeed = 20.0f;

    private void Update()
    {
        gameObject.transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
    }
}
