/*
 * Animation event targets: one activates the ship when the camera animation ends, the other shows
 * the name object.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour {
    public GameObject ship;
    public GameObject name;

    public void OnCameraAnimationFinish()
    {
        ship.SetActive(true);
    }

    public void ActivateName()
    {
        name.SetActive(true);
    }
}
