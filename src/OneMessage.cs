using UnityEngine;

public class OneMessage : MonoBehaviour {

	/// <summary>
	/// This default text shows whenever no message is set in the inspector.
	/// </summary>
	public string MessageText="Not setuped OneMessage";
	public string GetMessageText()
	{
		return MessageText;
	}
}
