using UnityEngine;

/// <summary>
/// Billboards the health display so it always faces the camera.
/// </summary>
public class HealthLook : MonoBehaviour
{
    public Camera main_camera;	//camera to look at. we set it to main_camera

    private void Update()
    {
        // Uses the camera's rotation rather than its position, so every bar is parallel to the
        // screen instead of tilted toward the camera point.
        transform.LookAt(transform.position + main_camera.transform.rotation * Vector3.back, main_camera.transform.rotation * Vector3.up);	//health looks at the main camera always
    }//update
}//healthlook
