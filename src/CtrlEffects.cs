/*
 * Spawns the player crash effect at a given position with no rotation and destroys it five seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class CtrlEffects : MonoBehaviour {
    public static CtrlEffects Instance;
    public GameObject PlayerCrushEffectPrefab;
    public void PlayerCrush(Vector3 pos) {
        if(!PlayerCrushEffectPrefab) {
            Debug.LogError(" PlayerCrushEffectPrefab == null");
            return;

        }
        GameObject g = Instantiate(PlayerCrushEffectPrefab, pos,Quaternion.identity) as GameObject;

        // The timer coroutine runs on this controller, so if the controller is deactivated first,
        // the effect stays in the scene.
        StartCoroutine(DestroyAfterTime(g,5.0f));
    }

    IEnumerator DestroyAfterTime(GameObject obj,float time) {
        yield return new WaitForSeconds(time);
        Destroy(obj);
    }

    void Awake() {
        Instance = this;
    }
}
