/*
 * Latch for the drop button: DropPressed sets it, GetDropPressed reports it, and only Reset clears
 * it.
 */
using UnityEngine;

public class CtrlPlayerDrop :MonoBehaviour {

    public static CtrlPlayerDrop Ins;

    bool isPressed;

    public void DropPressed(){
        Debug.Log("CtrlPlayerDrop : DropPressed");
        isPressed = true;
    }

    public bool GetDropPressed(){
        return isPressed;
    }

    public void Reset(){
        isPressed = false;
    }

    void Awake () {
        Ins = this;
    }

}
