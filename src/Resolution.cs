/*
 * Forces the main camera to a 1.78 width-to-height aspect at start.
 */
using UnityEngine;

public class Resolution : MonoBehaviour {
   public Camera mainCamera;
    void Start()
    {
        mainCamera = Camera.main;
        mainCamera.aspect = 1.78f;
    }
	
}
