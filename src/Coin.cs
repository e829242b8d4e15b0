/*
 * Each frame, bobs the object ±0.05 units around its starting local position on a sine wave and
 * spins it 120 degrees per second.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	
	Transform myChild;
	Vector3 startPos;
	float tVal;
	float bVal;
	
	void Awake() {
		startPos = new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		myChild = transform;
	}	
	
	void Update() {
		tVal += Time.deltaTime;
		
		bVal = Mathf.Sin (tVal * 3) * 0.05f;
		myChild.localPosition = startPos + new Vector3(0, bVal, 0);
		myChild.localEulerAngles = new Vector3(-90, tVal * 120, 0);
	}
}
