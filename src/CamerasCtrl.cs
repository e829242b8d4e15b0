/*
 * Switches which cameras render between a hangar view, a gameplay view and a gameplay view driven
 * by an override camera, and moves one audio listener after the camera a view selects. Cameras can
 * be assigned in the inspector or registered later through the Set...Camera methods. Each
 * registration re-applies the stored CurrentView, so a camera that arrives after the view was
 * chosen still gets the right enabled state. Start applies the inspector's view once, and Update
 * eases the listener toward the followed transform every frame.
 */
using UnityEngine;

public class CamerasCtrl : MonoBehaviour
{
    public enum currentView
    {
        hangar,
        gameplay,
        ovveridedCamGamePlay
    }
    public currentView CurrentView;
    public static CamerasCtrl Instance;

    public Camera HangarCamera;
    public Camera OveridedCamera;
    public Camera GamePlayPlaneCamera;
    public Camera SkyBoxCamera;
    public Camera MapCamera;
    public AudioListener Listener;
    /// <summary>
    /// Transform the listener chases. Only the hangar and gameplay views set it, so the override
    /// view keeps the previous target.
    /// </summary>
    Transform followSondListen;

    public void SetViewHangar() {
        if(GamePlayPlaneCamera)GamePlayPlaneCamera.enabled=false;
        if(SkyBoxCamera)SkyBoxCamera.enabled=false;
        if(MapCamera) MapCamera.enabled=false;
        if(HangarCamera){ 
            HangarCamera.gameObject.SetActive(true);
            HangarCamera.enabled=true;
            followSondListen = HangarCamera.gameObject.transform;
        }
    }

    public void SetViewOvveridedGamePlay() {
        if(HangarCamera)HangarCamera.enabled=false;
        if(HangarCamera)HangarCamera.gameObject.SetActive(false);
        if(SkyBoxCamera)SkyBoxCamera.enabled=true;
        if(MapCamera)MapCamera.enabled=true;
        if(GamePlayPlaneCamera)GamePlayPlaneCamera.enabled=false;
        if(OveridedCamera)OveridedCamera.enabled = true;

    }

    public void SetViewGame() {
         if(OveridedCamera)OveridedCamera.enabled=false;
        if(HangarCamera)HangarCamera.enabled=false;
         if(HangarCamera)HangarCamera.gameObject.SetActive(false);
        if(SkyBoxCamera)SkyBoxCamera.enabled=true;
        if(MapCamera)MapCamera.enabled=true;
        if(GamePlayPlaneCamera) {
            GamePlayPlaneCamera.enabled=true;
            followSondListen = GamePlayPlaneCamera.gameObject.transform;
        }
    }

    public void SetHangarCamera(Camera cam) {
        HangarCamera = cam;
        RefreshCurentView();
    }

    public void SetGamePlayPlaneCamera(Camera cam) {
        GamePlayPlaneCamera = cam;
        RefreshCurentView();
    }

    public void SetSkyBoxCamera(Camera cam) {
        SkyBoxCamera = cam;
        RefreshCurentView();
    }

    public void SetMapCamera(Camera cam) {
        MapCamera=cam;
        RefreshCurentView();
    }

    public void SetOvveridedCamera(Camera cam) {
        OveridedCamera = cam;
        RefreshCurentView();
    }

    /// <summary>
    /// Re-applies whichever view CurrentView names; it is called after every camera registration
    /// and from Start.
    /// </summary>
    void RefreshCurentView() {
        if(CurrentView == currentView.gameplay) SetViewGame();
        if(CurrentView == currentView.hangar) SetViewHangar();
        if(CurrentView == currentView.ovveridedCamGamePlay) SetViewOvveridedGamePlay();
    }

    void Awake() {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        RefreshCurentView();
	}
	
	// Update is called once per frame
	void Update () {
        if(Listener && followSondListen){
            // The lerp factor is deltaTime times 10: at 60 fps about 0.17 of the remaining gap is
            // closed each frame, and below 10 fps the factor reaches 1 and the listener snaps to
            // the target.
            Listener.transform.position = Vector3.Lerp(Listener.transform.position,followSondListen.transform.position,Time.deltaTime*10.0f);
        }
	}
}
