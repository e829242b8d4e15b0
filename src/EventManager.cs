using UnityEngine;

/// <summary>
/// Runs the action a button or a QuestionPop answer names.
/// </summary>
public class EventManager : MonoBehaviour
{
	public static EventManager Instance;

	public enum ButtonType
	{
		GoMainMenu
	}

	public void RunEvent(ButtonType Action, int AdditionalParam)
	{
		Debug.Log("EventManager : RunEvent " + Action + " param = " + AdditionalParam);

		if(!WndCtrl.Instance)
		{
			Debug.LogError("EventManager : WndCtrl.Instance == null");
			return;
		}

		switch(Action)
		{
			case ButtonType.GoMainMenu:
				WndCtrl.Instance.ShowStartAppWnd();
				break;
		}
	}

	void Awake()
	{
		Instance = this;
	}
}
