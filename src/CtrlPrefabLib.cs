/*
 * Central store of gameplay prefabs; each getter instantiates one at the given transform's
 * position and rotation through insPrefab.
 */
using UnityEngine;

public class CtrlPrefabLib : MonoBehaviour {

    public static CtrlPrefabLib Ins;
    public GameObject BonusStarPrefab;
    public GameObject MessageGamePlay_HitEvery;
    public GameObject MessageGamePlay_YouNeedStar;
    public GameObject HumanOnWaterObj;


    public GameObject GetHumanOnWater(Transform place) {
        return insPrefab(HumanOnWaterObj,place);
    }
    public GameObject GetStar(Transform place) {
        return insPrefab(BonusStarPrefab,place);
    }

    public GameObject GetMessageGamePlay_HitEvery(Transform place) {
        return insPrefab(MessageGamePlay_HitEvery,place);
    }

    public GameObject YouNeedStar(Transform place) {
        return insPrefab(MessageGamePlay_YouNeedStar,place);
    }

    /// <summary>
    /// Returns null and logs when the prefab slot is empty, so callers must handle a null result.
    /// place itself must not be null because its position is read.
    /// </summary>
    GameObject insPrefab(GameObject obj,Transform place) {

        GameObject _g = null;

        if(obj) {
            _g = Instantiate(obj, place.position, place.rotation) as GameObject;
        }else {
            Debug.LogError("obj == null");
        }


        return _g;
    }
    

        void Awake () {
        Ins = this;
    }
    
}
