/*
 * Registers the Camera on this object with CamerasCtrl in Start, into the slot chosen by camType,
 * so the controller can switch it along with the other cameras; none registers nothing.
 * CamerasCtrl sets its Instance in Awake, which Unity runs before Start for objects loaded
 * together, and each setter re-applies the current view at once.
 */
using UnityEngine;

public class CurrentCameraSetToCamSwitcher : MonoBehaviour
{
    public enum CameraType
    {
        none, 
        HangarCamera, 
        GamePlayPlaneCamera,
        SkyBoxCamera,
        MapCamera
    }
    public CameraType camType;

	// Use this for initialization
	void Start () {
        Camera cam = transform.GetComponent<Camera>();
        if(!cam){
            Debug.LogError("Cant get camera on Me ;(");
            return;
        }
        if(CamerasCtrl.Instance) {
            switch (camType) {
                case CameraType.none:
                    
                break;
                case CameraType.HangarCamera:
                    CamerasCtrl.Instance.SetHangarCamera(cam);
                break;
                case CameraType.GamePlayPlaneCamera:
                    CamerasCtrl.Instance.SetGamePlayPlaneCamera(cam);
                break;
                case CameraType.SkyBoxCamera:
                    CamerasCtrl.Instance.SetSkyBoxCamera(cam);
                break;   
                case CameraType.MapCamera:
                    CamerasCtrl.Instance.SetMapCamera(cam);
                break;
            }
        }else{
            Debug.LogError("amerasCtrl.Instance == null");
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
