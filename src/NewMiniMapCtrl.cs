/*
 * Draws a mini map with markers for the start, the finish and the player, plus a line tracing
 * where the player has been. Update moves the player marker every frame, while a coroutine started
 * in Start appends one path point per second. OnMapShow places the start and finish markers from
 * scene objects found by name, hides other airport markers near them and rescales everything to
 * the orthographic camera's size. AddLineSegment and CleanUp share the path list, and CleanUp
 * empties it once the motorcycle controller is gone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewMiniMapCtrl : MonoBehaviour 
{
	
	public static NewMiniMapCtrl Instance;
	
	public GameObject PlayerMarker;
	public GameObject FromMarker;
	public GameObject ToMarker;
	public GameObject LayerPosForLinePath;
	
	public LineRenderer LineRendererObject;
	
	public List<GameObject> OtherAirPortMarkers;
	
	public void OnMapShow()
	{
		RefreshStartPoint();
		RefreshToPoint();
		HideStartFinishSmalMarkers();
		RefreshScales();
	}
	
	private void HideStartFinishSmalMarkers()
	{
		// Reactivate every marker first, so markers hidden on an earlier show come back before the
		// distance test runs.
		foreach(GameObject oneOtherPos in OtherAirPortMarkers)
		{
			oneOtherPos.SetActive(true);
		}
		
		foreach(GameObject oneOtherPos in OtherAirPortMarkers)
		{
			float dist = 0.0f;
			
			dist = Vector3.Distance(oneOtherPos.transform.position, this.FromMarker.transform.position);
				
			// The limit is 500 world units, measured in 3D; a marker within that radius of either
			// the start or the finish marker is hidden.
			if(dist<500.0f)
			{
				oneOtherPos.SetActive(false);
			}
			
			
			float distTwo = 0.0f;
			
			distTwo = Vector3.Distance(oneOtherPos.transform.position, this.ToMarker.transform.position);
				
			if(distTwo<500.0f)
			{
				oneOtherPos.SetActive(false);
			}
		}
	}
	
	
	public void Refresh()
	{
		if(PlayerMarker==null)
		{
			return;
		}
		
		RefreshPlayer();
	}	
	
	
	
	public Camera OrtoMapCamera;
	public void RefreshScales()
	{
		if(OrtoMapCamera==null)	{return;}
		
			// Marker scale is the orthographic size divided by 5. For example, size 50 gives
			// markers a scale of 10, a line width of 1 and other airports 10/1.5 ≈ 6.67, so
			// markers keep a steady screen size as the map zooms.
			float ortScale = OrtoMapCamera.orthographicSize;
			ortScale = ortScale/5.0f;
			if(FromMarker)
			{			
				FromMarker.transform.localScale = new Vector3(ortScale, ortScale, ortScale);
			}
			
			if(ToMarker)
			{			
				ToMarker.transform.localScale = new Vector3(ortScale, ortScale, ortScale);
			}
			
			if(this.PlayerMarker)
			{			
				this.PlayerMarker.transform.localScale = new Vector3(ortScale, ortScale, ortScale);
			}
			
			if(LineRendererObject)
			{
				LineRendererObject.SetWidth(ortScale/10.0f, ortScale/10.0f);
			}
			
			this.RefreshScaleOtherAirports(ortScale/1.5f);
	}
	
	private void RefreshScaleOtherAirports(float value)
	{
		foreach(GameObject oneOtherPos in OtherAirPortMarkers)
		{
			oneOtherPos.transform.localScale = new Vector3(value, value, value);
		}	
	}
	
	
	private IEnumerator LineRefresh()
	{
		while(true)
		{
			// The wait comes first, so the first path point is added one second after Start.
			yield return new WaitForSeconds(1.0f);
			
			AddLineSegment();
		}
	}
	
	List<Vector3> PlayerPathPointsList = new List<Vector3>();
	private void AddLineSegment()
	{
		if(LineRendererObject==null)
		{
			Debug.LogError("NewMiniMapCtrl : AddLineSegment : LineRendererObject == null");
			return;
		}
		
		// Without a motorcycle controller there is nothing to track, so the recorded path is
		// wiped.
		if(Motorcycle_Controller.Instance==null)
		{
			CleanUp();
			return;
		}
		
		// Get pos
		
		float height=0;
		if(LayerPosForLinePath!=null)
		{
			height = LayerPosForLinePath.transform.position.y;
		}
		else
		{
			Debug.LogError("LayerPosForLinePath == null cant setup line up pos");
		}
			
		Vector3 newPosForPointInMap = Motorcycle_Controller.Instance.body.transform.position;
		// The point is flattened to the LayerPosForLinePath height (0 when that object is missing)
		// so the line lies on the map layer.
		newPosForPointInMap.y = height;
		
		// Add to array
		PlayerPathPointsList.Add(newPosForPointInMap);
		
		// Add point to Line render
		
		LineRendererObject.SetVertexCount(PlayerPathPointsList.Count);
		
		// Every point is rewritten on each tick, so the cost grows with the path length at one
		// point per second.
		for (int i = 0; i < PlayerPathPointsList.Count; i++)
		{
			LineRendererObject.SetPosition(i, PlayerPathPointsList[i]);
		}
		
	}
	
	public void CleanUp()
	{
		LineRendererObject.SetVertexCount(0);
		if(PlayerPathPointsList.Count>0)
		{
			PlayerPathPointsList.Clear();
		}
	}
	
	private void RefreshPlayer()
	{
		if(PlayerMarker==null)
		{
			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint : PlayerMarker == null setup marker in inspector to NewMiniMapCtrl");
			return;
		}
		
		if(Motorcycle_Controller.Instance)
		{		
			Vector3 pos = Motorcycle_Controller.Instance.body.transform.position;
			Vector3 rot = Motorcycle_Controller.Instance.body.transform.eulerAngles;
			
			// The marker keeps its own height and takes only the body's horizontal position and
			// its full rotation.
			pos.y = PlayerMarker.transform.position.y;
			
			PlayerMarker.transform.position = pos;
			PlayerMarker.transform.eulerAngles=rot;
		}
		
		
	}
	
	private void RefreshStartPoint()
	{
		if(FromMarker==null)
		{
			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint : FromMarker == null setup marker in inspector to NewMiniMapCtrl");
			return;
		}
		
		GameObject startObj = GameObject.Find("startpointHolder");
		if(startObj)
		{
			Vector3 pos = startObj.transform.position;
			
			pos.y = FromMarker.transform.position.y;
			
			FromMarker.transform.position = pos;
		}else
		{
			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint cant find obj with name = startpointHolder");
		}
		
	}
	
	private void RefreshToPoint()
	{
		if(ToMarker==null)
		{
			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint : ToMarker == null setup marker in inspector to NewMiniMapCtrl");
			return;
		}
		
		GameObject startObj = GameObject.Find("loop_finish");
		if(startObj)
		{
			Vector3 pos = startObj.transform.position;
			
			// Height is taken from FromMarker, so both end markers sit at the same level; this
			// line needs FromMarker to be assigned.
			pos.y = FromMarker.transform.position.y;
			
			ToMarker.transform.position = pos;
		}else
		{
			Debug.LogError("NewMiniMapCtrl : RefreshToPoint cant find obj with name = loop_finish");
		}		
		
	}
	
	void Awake()
	{
		NewMiniMapCtrl.Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(LineRefresh());
	}
	
	// Update is called once per frame
	void Update () 
	{
		Refresh();
	}
}
