/*
 * Turns the object from mouse motion every frame, in one of three modes chosen by axes: yaw and
 * pitch together, yaw only, or pitch only. Yaw is read back from the transform each frame, while
 * pitch is built up in its own field. Pitch is limited to the range from minimumY to maximumY.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	
	/// <summary>
	/// Pitch is kept here and not read back from localEulerAngles, which reports 0 to 360, so a
	/// pitch of -10 would come back as 350 and clamping it would snap it to 60.
	/// </summary>
	float rotationY = 0F;

	public float sensitivityX = 15;
	public float sensitivityY = 15;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;

	public RotationAxes axes = RotationAxes.MouseXAndY;

	public enum RotationAxes
	{
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
	}
	
	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			float rotationX = transform.localEulerAngles.y + Input.GetAxis ("Mouse X") * sensitivityX;
			
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			// Example: rotationY 55 plus a mouse step of 0.5 times 15 gives 62.5, which clamps to
			// 60.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// The X angle is negated so that moving the mouse up, which gives a positive
			// rotationY, tilts the view upward.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else if (axes == RotationAxes.MouseX)
		{
			// Turns about the local Y axis by this frame's mouse step, leaving the stored pitch
			// unused.
			transform.Rotate (0, Input.GetAxis ("Mouse X") * sensitivityX, 0);
		}
		else
		{
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// Keeps the current yaw and only replaces the pitch.
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
   		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
}
