/*
 * Player feedback panel with two views: GameObject0 is a form for a question, an optional phone
 * number and contact lines, and GameObject1 lists earlier questions and replies. Opening the panel
 * always shows the form. The answers button swaps to the list and rebuilds it, and the list's
 * close button swaps back. Submitting sends message 10017 and locks the screen;
 * OnSendFeedBackRespongse, registered for message 20017, unlocks it and passes a successful result
 * to FeedBackManager. Handlers added in AddEventHandlers are removed in RemoveEventHandlers, which
 * OnDestroy also calls.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using UnityEngine.UI;
using NetProto;

public class FeedBackCanvas : UIPanel
{
    public GameObject ImageBackBg;
    public GameObject ImageFrontBg;

    public GameObject GameObject0;
    public Button ButtonClose0;
    public InputField InputFieldQuestion;
    public Text TextQuestionLetters;
    public Button ButtonAnswers;
    public Button ButtonSummit;
    public InputField InputFieldPhone;
    public Text TextWeiXin;
    public Text TextNPhone;
    public Text TextVphone;

    public GameObject GameObject1;
    public Button ButtonClose1;
    public Transform Grids;

    /// <summary>
    /// The limit counts UTF-8 bytes rather than characters, since input is cut with CutStringByte
    /// and measured with GetByteCount.
    /// </summary>
    private int mLettersLimit = 250;


    void OnDestroy()
    {
        RemoveEventHandlers();

    }

    protected override void OnOpenPanel()
    {
        GameObject0.gameObject.SetActive(true);
        GameObject1.gameObject.SetActive(false);
        Init0();
    }

    protected override void OnClosePanel()
    {
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose0.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ImageFrontBg.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageBackBg.gameObject, ClosePanel);

        EventTriggerManager.SetClickHandler(ButtonClose1.gameObject, OnButtonClose1Click);
        EventTriggerManager.SetClickHandler(ButtonAnswers.gameObject, OnButtonAnswersClick);
        EventTriggerManager.SetClickHandler(ButtonSummit.gameObject, OnButtonSummitClick);

        NetMsgQueue.AddHandler(20017, OnSendFeedBackRespongse);


    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose0.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageFrontBg.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageBackBg.gameObject, null);

        EventTriggerManager.SetClickHandler(ButtonClose1.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonAnswers.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSummit.gameObject, null);

        NetMsgQueue.RemoveHandler(20017, OnSendFeedBackRespongse);


    }

    //*****************************************************panel0 method

    void Init0()
    {
        InputFieldQuestion.text = string.Empty;
        InputFieldPhone.text = string.Empty;
        // Each contact line is left blank when FeedBackManager returns an empty string for that
        // type; otherwise it is formatted into its own UI string.
        if (FeedBackManager.GetInstance().GetContectByType(ContectType.wexin) == string.Empty)
        {
            TextWeiXin.text = string.Empty;
        }
        else
        {
            TextWeiXin.text = string.Format(Lang.GetUIString(19630), FeedBackManager.GetInstance().GetContectByType(ContectType.wexin));
        }

        if (FeedBackManager.GetInstance().GetContectByType(ContectType.n_kefu) == string.Empty)
        {
            TextNPhone.text = string.Empty;
        }
        else
        {
            TextNPhone.text = string.Format(Lang.GetUIString(19631), FeedBackManager.GetInstance().GetContectByType(ContectType.n_kefu));
        }

        if (FeedBackManager.GetInstance().GetContectByType(ContectType.v_kefu) == string.Empty)
        {
            TextVphone.text = string.Empty;
        }
        else
        {
            TextVphone.text = string.Format(Lang.GetUIString(19632), FeedBackManager.GetInstance().GetContectByType(ContectType.v_kefu));
        }

        // The counter starts at the full limit to match the emptied question field.
        TextQuestionLetters.text = string.Format(Lang.GetUIString(19603), mLettersLimit);
    }

    //****************************************************panel1 method

    void Init1()
    {
        // Existing items are destroyed first so that reopening the list does not duplicate rows.
        Clean1Grid();

        var tag = Util.LoadResource<GameObject>("Prefab/Control/FeedBackItem");
        Dictionary<uint, FeedBackData> dic = FeedBackManager.GetInstance().GetFeedBackDatas();
        Dictionary<uint, FeedBackData>.Enumerator enumer = dic.GetEnumerator();
        while (enumer.MoveNext())
        {
            GameObject tobj = Instantiate(tag);
            tobj.transform.SetParent(Grids);
            tobj.transform.localPosition = Vector3.zero;
            tobj.transform.localScale = Vector3.one;
            tobj.transform.localRotation = Quaternion.identity;
            // One FeedBackItem is built per stored entry and placed under Grids at zero position,
            // unit scale and no rotation.
            tobj.GetComponent<FeedBackItem>().InitFeedBackItem(enumer.Current.Value);
        }
        FeedBackManager.GetInstance().SetIfHaveReadToLocal();



    }

    void OnButtonClose1Click(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        Clean1Grid();

        GameObject0.gameObject.SetActive(true);
        GameObject1.gameObject.SetActive(false);
    }

    void OnButtonAnswersClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        GameObject1.gameObject.SetActive(true);
        GameObject0.gameObject.SetActive(false);
        Init1();
    }


    public void OnInputFieldWritingWords()
    {
        // Trims to the byte limit, then shows the bytes left; ten ASCII letters plus two Chinese
        // characters use 10 + 6 = 16 bytes, leaving 234 of 250.
        InputFieldQuestion.text = Util.CutStringByte(InputFieldQuestion.text, 0, mLettersLimit);
        TextQuestionLetters.text = string.Format(Lang.GetUIString(19603), -System.Text.Encoding.UTF8.GetByteCount(InputFieldQuestion.text) + mLettersLimit);
    }


    public void OnInputFIeldEndWords()
    {
        // Applies the same trim and count when editing ends.
        InputFieldQuestion.text = Util.CutStringByte(InputFieldQuestion.text, 0, mLettersLimit);
        TextQuestionLetters.text = string.Format(Lang.GetUIString(19603), -System.Text.Encoding.UTF8.GetByteCount(InputFieldQuestion.text) + mLettersLimit);
        if (InputFieldQuestion.text == string.Empty)
        {
        }
    }


    void Clean1Grid()
    {
        foreach (var item in Grids.GetComponentsInChildren<FeedBackItem>())
        {
            Destroy(item.gameObject);
        }
    }

    void OnButtonSummitClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        // An empty question shows an alert and sends nothing; the phone field may stay empty.
        if (InputFieldQuestion.text == string.Empty)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(19650), MessageAlertType.CENTRE);
            return;
        }
        SendFeedBackToServer();
    }

    void SendFeedBackToServer()
    {
        msg_c2g_user_feedback_send pk = new msg_c2g_user_feedback_send();
        pk.guid = PlayerManager.GetInstance().Guid;
        pk.telephone = InputFieldPhone.text;
        pk.feedback = InputFieldQuestion.text;
        NetController.Send(10017, pk, true);
        // The screen stays locked until the response handler runs.
        LockCanvasManager.GetInstance().LockScreen();
    }

    void OnSendFeedBackRespongse(object sender, System.EventArgs pk)
    {
        // Unlocks before reading the package, whatever the result.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_user_feedback_send Package = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_user_feedback_send>();
        if (Package.result == 0)
        {
            // Only result 0 is recorded, together with the question field's text as it stands when
            // the response arrives.
            FeedBackManager.GetInstance().OnUser_feedback_send_Response(Package, InputFieldQuestion.text);
        }

        // The server timestamp is applied for every response, successful or not.
        ServerTimer.GetInstance().UpdateTime(Package.server_timestampms);
    }
}
