/*
 * On Start, registers this GameObject with CtrlPursuit as the CPU opponent, or logs an error.
 */
using UnityEngine;

//!!to drag on cpu
public class OnCPUInstanced : MonoBehaviour 
{
	void Start () 
	{
		SetToPursuiotModule();
	}

	void SetToPursuiotModule()
	{
		if(CtrlPursuit.Ins)
			CtrlPursuit.Ins.SetCPU(transform.gameObject);
		else
			Debug.LogError("CtrlPursuit.Ins  == NULL");
	}

}
