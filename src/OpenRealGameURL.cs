/*
 * On click, opens the store listing built from IAS_Manager's bundle ID.
 */
using UnityEngine;

public class OpenRealGameURL : MonoBehaviour
{
    void OnClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + IAS_Manager.Instance.BundleID);
    }
}
