using UnityEngine;

/// <summary>
/// Sits on the camera, a child of the player. Mouse X turns the player and Mouse Y tilts the
/// camera, only while playerCanLookAround.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 200f;
    public bool playerCanLookAround;
    float xRotation;

    void Update()
    {
        if (playerCanLookAround)
        {
            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

            // Moving the mouse up tilts the view up.
            xRotation -= mouseY;
            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
            transform.parent.Rotate(Vector3.up * mouseX);
        }
    }
}
