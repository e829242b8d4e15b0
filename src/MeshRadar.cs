/*
 * Draws a radar from two blip lists. BlipData holds stored world positions keyed by caller ids and
 * carries colour codes. BlipDataCPU follows live Transforms. Each Update takes the player pose
 * from Motorcycle_Controller and, when DoRotate is set, precomputes the heading's sine and cosine.
 * It then places every blip's UI object at the player-relative X/Z offset divided by ZoomLevel,
 * rotated by heading if enabled. RemoveBlip only deactivates entries, so list indices stay stable;
 * ClearBlips empties both lists and destroys all blip objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class StoredBlipData
{
	/// <summary>
	/// Caller-supplied id, distinct from the list index; GetBlipID maps one to the other.
	/// </summary>
	public int BlipID;
	public Vector3 BlipPos;
	/// <summary>
	/// 0 draws gray, 1 green and 2 yellow; any other value leaves the sprite as the template made
	/// it.
	/// </summary>
	public int BlipColor;
	/// <summary>
	/// Turned false by RemoveBlip; inactive entries are skipped by UpdateOtherBlips but stay in the
	/// list.
	/// </summary>
	public bool BlipActive;
	/// <summary>
	/// Mirrors the object's active flag so SetBlipStateAtPos calls SetActive only when the state
	/// changes.
	/// </summary>
	public bool BlipState;
	public GameObject BlipObject;
	
	public StoredBlipData(int inBlipID, Vector3 inBlipPos, int inBlipColor, GameObject inBlipObject)
	{
		BlipID = inBlipID;
		BlipPos = inBlipPos;
		BlipColor = inBlipColor;
		// Matches SetBlip, which creates the object inactive; the first in-range update activates
		// it.
		BlipState = false;
		BlipObject = inBlipObject;
        BlipActive = true;
	}
}

[System.Serializable]
public class StoredBlipDataCPU
{
	public Transform BlipPos;
	public int BlipColor;
	public GameObject BlipObject;
	
	public StoredBlipDataCPU(Transform t, int inBlipColor, GameObject inBlipObject)
	{
		BlipPos = t;
		BlipColor = inBlipColor;
		BlipObject = inBlipObject;
	}
}

public class MeshRadar : MonoBehaviour
{   
    public static MeshRadar Instance;
    public GameObject ParrentForBlipInstances;
    Quaternion DefaultRotation;

    public GameObject BlipTemplate;
    public GameObject BlipTemplateCPU;
    public bool DoRotate = false;

    List<bool> BlipStates = new List<bool>();

    [Header("Debug BlipData - not edit this auto")]
    public List<StoredBlipData> BlipData = new List<StoredBlipData>();
    public List<StoredBlipDataCPU> BlipDataCPU = new List<StoredBlipDataCPU>();

    /// <summary>
    /// Increases on every SetBlip call, including updates, so names follow the call count: the
    /// third call creates "simpleBlip_3" at most.
    /// </summary>
    int blipCount = 0;
    /// <summary>
    /// Refreshed only while DoRotate is set.
    /// </summary>
    float RadarSin = 0;
    float RadarCos = 0;
    /// <summary>
    /// Radar range in world units is ViewDistance * ZoomLevel: 40 at zoom 0.5, 80 at 1 and 120 at
    /// 1.5.
    /// </summary>
    float ViewDistance = 80;
    public float ZoomLevel = 1;

    Vector3 PlayerPos = Vector3.zero;
    Quaternion PlayerRot = Quaternion.identity;

    void Awake()
    {
        Instance = this;
        //rotation
        DefaultRotation = transform.localRotation;
    }

    /// <summary>
    /// Linear search returning the list index, or -1 when no entry has that id.
    /// </summary>
    public int GetBlipID(int BlipID)
    {
        for (int i = 0; i < BlipData.Count; i++)
        {
            if (BlipData[i].BlipID == BlipID)
                return i;
        }
        return -1;
    }

    // CPU blips automatically :)
    public void SetCPU(Transform t)
    {
        // Colour 3 is stored for CPU blips; UpdateCPUblips does not read it.
        SetBlipCPU(t, 3);
    }

    public void SetBlip(int BlipID, Vector3 Position, int BlipColor)
    {   
        Debug.LogError("SET BLIP");
        blipCount++;
        int ID = GetBlipID(BlipID);

        // Only colour and position change here; BlipActive and the object's visibility are left as
        // they are.
        if (ID >= 0) //we have ID on list already, update data array
        {
            //found an existing blip
            BlipData[ID].BlipColor = BlipColor;
            BlipData[ID].BlipPos = Position;
        }
        else //new blip
        {   //counter instead id, id might vary (targets for bomb)
            GameObject go = NGUITools.AddChild(gameObject, BlipTemplate);
            go.name = "simpleBlip_" + blipCount;
            BlipData.Add(new StoredBlipData(BlipID, Position, BlipColor, go));
            // Starts hidden; UpdateOtherBlips shows it once it is in range or pinned to the
            // border.
            go.SetActive(false);
            // Parented under ParrentForBlipInstances so ClearBlips can destroy it with the rest.
            go.transform.parent = ParrentForBlipInstances.transform;
        }
    }

    public void SetBlipCPU(Transform t, int BlipColor)
    {
        GameObject go = NGUITools.AddChild(gameObject, BlipTemplateCPU);
        go.name = "BlipCPU";
        BlipDataCPU.Add(new StoredBlipDataCPU(t, BlipColor, go));
        // CPU blips start visible; UpdateCPUblips then toggles them by distance every frame.
        go.SetActive(true);
        go.transform.parent = ParrentForBlipInstances.transform;
    }

    public void RemoveBlip(int BlipID)
    {
        int ID = GetBlipID(BlipID);
        if (ID >= 0) // Do not delete blips - it will mess up the list
        {
            SetBlipStateAtPos(false, ID);
            BlipData[ID].BlipActive = false;
        }
    }

    public void ClearBlips()
    {
        blipCount = 0;
        for (int i = 0; i < BlipData.Count; i++)
        {
            RemoveBlip(i);
        }

        BlipData.Clear();
        BlipDataCPU.Clear();

        Debug.Log("ClearBlips forced shit transforms...");
        // Destroy takes effect at the end of the frame, so iterating the children while destroying
        // them is allowed.
        foreach (Transform childTransform in ParrentForBlipInstances.transform)
        {
            Destroy(childTransform.gameObject);
        }
    }

    void SetBlipState(bool Active, int ID)
    {
        SetBlipStateAtPos(Active, GetBlipID(ID));
    }

    /// <summary>
    /// Ignores -1 and any index past the end, so lookups that miss do nothing.
    /// </summary>
    void SetBlipStateAtPos(bool Active, int ID)
    {
        if (ID >= 0 && BlipData.Count > ID)
        {
            if (BlipData[ID].BlipState != Active)
            {
                BlipData[ID].BlipObject.SetActive(Active);
                BlipData[ID].BlipState = Active;
            }
        }
    }

    void Update()
    {
        //Player data
        PlayerPos = Vector3.zero;
        if (Motorcycle_Controller.Instance)
        {
            PlayerPos = Motorcycle_Controller.Instance.transform.position;
            PlayerRot = Motorcycle_Controller.Instance.transform.rotation;
        }

        //do rotation
        if (DoRotate)
        {
            // Sine and cosine of the player's yaw, used to rotate every blip offset into the
            // heading frame.
            RadarSin = Mathf.Sin(PlayerRot.eulerAngles.y *Mathf.Deg2Rad);
            RadarCos = Mathf.Cos(PlayerRot.eulerAngles.y * Mathf.Deg2Rad);
        }
        UpdateOtherBlips();
        UpdateCPUblips();
    }

    void UpdateOtherBlips()
    {
        for (int i = 0; i < BlipData.Count; i++)
        {
            if (BlipData[i].BlipActive)
            {
                float distance = Vector3.Distance(PlayerPos, BlipData[i].BlipPos);

                //inside radar view distance
                if (distance <= (ViewDistance * ZoomLevel))
                {   
                    SetBlipStateAtPos(true, i);
                    Vector3 normDir = (BlipData[i].BlipPos - PlayerPos).normalized;
                    // The world X/Z offset divided by ZoomLevel: a blip 40 units east becomes
                    // (40,0) at zoom 1 and (80,0) at zoom 0.5.
                    Vector2 blipDir = new Vector2((normDir * (distance / ZoomLevel)).x, (normDir * (distance / ZoomLevel)).z);

                    if (DoRotate)
                    {
                        float _x = blipDir.x;
                        float _y = blipDir.y;
                        // Standard 2D rotation by yaw: at 90° (sin 1, cos 0), (x,y) becomes
                        // (-y,x), so (0,10) maps to (-10,0).
                        blipDir.x = RadarCos * _x - RadarSin * _y;
                        blipDir.y = RadarSin * _x + RadarCos * _y;
                    }
                   

                    // The Vector2 becomes a local position with z = 0 under the blip's parent.
                    BlipData[i].BlipObject.transform.localPosition = blipDir;

                    //adjust icon color/type
                    UISprite ui = BlipData[i].BlipObject.GetComponent<UISprite>();
                    switch (BlipData[i].BlipColor)
                    {
                        case 0: //enemy
                            ui.spriteName = "dot_white";
                            ui.depth = 2;
                            // Icon size shrinks as zoom grows: 17/1.5 ≈ 11.3 rounds to 11, and
                            // 17/0.5 gives 34.
                            ui.width = Mathf.RoundToInt(17 / ZoomLevel);
                            ui.height = Mathf.RoundToInt(17 / ZoomLevel);
                            ui.color = Color.gray;
                            break;
                        case 1: //friendly
                            ui.spriteName = "dot_white";
                            ui.depth = 2;
                            ui.width = Mathf.RoundToInt(17 / ZoomLevel);
                            ui.height = Mathf.RoundToInt(17 / ZoomLevel);
                            ui.color = Color.green;
                            break;
                        case 2: //objective
                            ui.spriteName = "dot_white";
                            ui.depth = 2;
                            ui.width = Mathf.RoundToInt(17 / ZoomLevel);
                            ui.height = Mathf.RoundToInt(17 / ZoomLevel);
                            ui.color = Color.yellow;
                            break;
                    }
                }
                else //outside view distance - fixed pos on borders 
                {
                    // Out of range, friendly and objective blips are pinned to the border; all
                    // other colours are hidden.
                    if (BlipData[i].BlipColor == 1 || BlipData[i].BlipColor == 2)
                    {
                        SetBlipStateAtPos(true, i);
                        Vector3 normDir = (BlipData[i].BlipPos - PlayerPos).normalized;
                        // ViewDistance * ZoomLevel / ZoomLevel equals ViewDistance, so pinned
                        // blips sit at radius 80, the same edge as the farthest in-range blips.
                        Vector2 blipDir = new Vector2((normDir * (ViewDistance * ZoomLevel / ZoomLevel)).x, (normDir * (ViewDistance * ZoomLevel / ZoomLevel)).z);

                        if (DoRotate)
                        {
                            float _x = blipDir.x;
                            float _y = blipDir.y;
                            blipDir.x = RadarCos * _x - RadarSin * _y;
                            blipDir.y = RadarSin * _x + RadarCos * _y;
                        }
                        BlipData[i].BlipObject.transform.localPosition = blipDir;
                        //adjust icon color/type
                        UISprite ui = BlipData[i].BlipObject.GetComponent<UISprite>();
                        switch (BlipData[i].BlipColor)
                        {
                            case 0: //enemy
                                ui.spriteName = "dot_white";
                                ui.depth = 2;
                                ui.width = Mathf.RoundToInt(17 / ZoomLevel);
                                ui.height = Mathf.RoundToInt(17 / ZoomLevel);
                                ui.color = Color.gray;
                                break;
                            case 1: //friendly
                                ui.spriteName = "dot_white";
                                ui.depth = 2;
                                ui.width = Mathf.RoundToInt(17 / ZoomLevel);
                                ui.height = Mathf.RoundToInt(17 / ZoomLevel);
                                ui.color = Color.green;
                                break;
                            case 2: //objective
                                ui.spriteName = "dot_white";
                                ui.depth = 2;
                                ui.width = Mathf.RoundToInt(17 / ZoomLevel);
                                ui.height = Mathf.RoundToInt(17 / ZoomLevel);
                                ui.color = Color.yellow;
                                break;
                        }
                    }
                    else
                    {
                        SetBlipStateAtPos(false, i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// CPU blips are always repositioned and are shown only within ViewDistance * ZoomLevel; they
    /// have no border pinning or colour styling.
    /// </summary>
    void UpdateCPUblips()
    {
        for (int i = 0; i < BlipDataCPU.Count; i++)
        {   
            float distance = Vector3.Distance(PlayerPos, BlipDataCPU[i].BlipPos.position);
            Vector3 normDir = (BlipDataCPU[i].BlipPos.position - PlayerPos).normalized;
            Vector2 blipDir = new Vector2((normDir * (distance / (ZoomLevel))).x, (normDir * (distance / (ZoomLevel))).z);

            if (DoRotate)
            {
                float _x = blipDir.x;
                float _y = blipDir.y;
                blipDir.x = RadarCos * _x - RadarSin * _y;
                blipDir.y = RadarSin * _x + RadarCos * _y;
            }

            BlipDataCPU[i].BlipObject.transform.localPosition = blipDir;

            if (distance <= (ViewDistance * ZoomLevel))
            {
                BlipDataCPU[i].BlipObject.SetActive(true);
            }
            else
            {
                BlipDataCPU[i].BlipObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starting from 1, the steps keep ZoomLevel among 0.5, 1 and 1.5; ZoomOut widens the world
    /// range shown on the same radar radius.
    /// </summary>
    public void ZoomOut()
    {
        if(ZoomLevel < 1.5f)
            ZoomLevel += 0.5f;
    }

    public void ZoomIn()
    {
        if (ZoomLevel > 0.5f)
            ZoomLevel -= 0.5f;
    }
}
