/*
 * Singleton yes/no dialog. DisplayMessage stores an EventManager action and its parameter and
 * shows the question; SelectAction runs the stored action through EventManager on yes, then resets
 * the pending values and hides the box. ForceDisable only hides the box and keeps the pending
 * action.
 */
using UnityEngine;

public class QuestionPop : MonoBehaviour
{
    public static QuestionPop Instance;

    EventManager.ButtonType PendingAction;
    int PendingParam;

    public GameObject MessageBox;
    public UITweener MessageBoxTween;
    public UILabel MessageBoxQuestion;

    EventDelegate RemoveOnFinish;

    void Awake()
    {
        Instance = this;
    }

    public void DisplayMessage(string Message, EventManager.ButtonType YesAction, int AdditionalParam)
    {
        PendingAction = YesAction;
        PendingParam = AdditionalParam;

        MessageBox.SetActive(true);

        MessageBoxQuestion.text = Message;
    }

    public void SelectAction(bool IsYes)
    {
        if(IsYes)
        {
            EventManager.Instance.RunEvent(PendingAction, PendingParam);
        }
        
        // After the reset, a later SelectAction(true) with no new DisplayMessage runs GoMainMenu
        // with parameter 0.
        PendingAction = EventManager.ButtonType.GoMainMenu;
        PendingParam = 0;
        ForceDisable();
    }

    public void ForceDisable()
    {
        MessageBox.SetActive(false);
    }
}
