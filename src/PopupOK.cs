using UnityEngine;

public class PopupOK : MonoBehaviour
{
    public PopupOK()
    { }

    public void OnClickedOK()
    {
        // Hiding deactivates the whole popup object, so it can be shown again later.
        this.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    { }

    // Update is called once per frame
    void Update()
    { }
}
