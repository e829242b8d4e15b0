using UnityEngine;

/// <summary>
/// A box with a title and a text; its PopupOK button closes it.
/// </summary>
public class MessagePop : MonoBehaviour
{
	public static MessagePop Instance;

	public GameObject MessageBox;
	public UILabel MessageBoxTitle;
	public UILabel MessageBoxText;

	public void DisplayMessage(string Title, string Message)
	{
		MessageBox.SetActive(true);

		MessageBoxTitle.text = Title;
		MessageBoxText.text = Message;
	}

	void Awake()
	{
		Instance = this;
	}
}
