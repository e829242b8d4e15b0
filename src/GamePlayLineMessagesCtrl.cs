using UnityEngine;
using System.Collections;

/// <summary>
/// One line of text over the gameplay. A new message replaces the one on screen.
/// </summary>
public class GamePlayLineMessagesCtrl : MonoBehaviour 
{
	public static GamePlayLineMessagesCtrl Instance;

	public GameObject MessageRoot;
	public UILabel MessageLabel;

	// stays until the next message or HideAllForce
	public void Show(string text)
	{
		StopAllCoroutines();

		if(MessageLabel)
			MessageLabel.text = text;
		else
			Debug.LogError("GamePlayLineMessagesCtrl : MessageLabel == null");

		if(MessageRoot)
			MessageRoot.SetActive(true);
	}

	public void ShowTimed(string text, float timeSecs)
	{
		Show(text);
		StartCoroutine(HideAfter(timeSecs));
	}

	IEnumerator HideAfter(float timeSecs)
	{
		yield return new WaitForSeconds(timeSecs);
		HideAllForce();
	}

	public void HideAllForce()
	{
		StopAllCoroutines();

		if(MessageRoot)
			MessageRoot.SetActive(false);
	}

	void Awake()
	{
		Instance = this;
	}
}
