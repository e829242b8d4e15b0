using UnityEngine;

/// <summary>
/// Distance over the ground (y left out) from the active plane's body to the goal that the last
/// ring gave Persistent.
/// </summary>
public class DistanceFromDest : MonoBehaviour
{
	public static DistanceFromDest Instance;

	public float PlaneDistanceNoY
	{
		get
		{
			Rigidbody body = null;
			if(Cockpit_PlaneScript.Instance)
				body = Cockpit_PlaneScript.Instance.body;
			else if(Motorcycle_Controller.Instance)
				body = Motorcycle_Controller.Instance.body;

			if(!body)
			{
				Debug.LogError("DistanceFromDest : no plane");
				return 0f;
			}

			Vector3 planePos = body.transform.position;
			Vector3 goalPos = Persistent.Instance.GoalPosition;
			planePos.y = 0f;
			goalPos.y = 0f;

			return Vector3.Distance(planePos, goalPos);
		}
	}

	void Awake()
	{
		Instance = this;
	}
}
