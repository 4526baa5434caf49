/*
 * Chat bubble for the player's own message that also shows the message's send state. InitChatData
 * stores the data and text, and a coroutine sizes the bubble, then shows the icon for ChatState.
 * While alive, the item listens for FRIEND_SEND_CHAT_RESULT and updates the icons and ChatState
 * when the ID matches its message. Clicking the failed icon swaps it for the resend icon. Clicking
 * that marks the message Sending and broadcasts FRIEND_RESEND_CHAT with the same data.
 */
using Common.Base;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ChatSeltListItem : MonoBehaviour
{
    public Common.Tools.AtlasImage ImageSelfIcon;
    public Image ImageChatBg;
    public Text TextChatContent;
    public Text TextTestLenth;
    private float mLengthLimit;
    public Image ImageSendingIcon;
    public Image ImageFailedIcon;
    public Image ImageResendingIcon;

    /// <summary>
    /// The message shown; its ID is matched against send results and its ChatState selects the
    /// icons.
    /// </summary>
    private FrdChatData mChatData;

    void Start()
    {
        mLengthLimit = TextChatContent.GetComponent<RectTransform>().rect.width;
        // InitChatData must run before any result arrives, because the handler reads mChatData.ID.
        Messenger.AddListener<ulong, bool>("FRIEND_SEND_CHAT_RESULT", OnSendChatResultCome);
        EventTriggerManager.SetClickHandler(ImageFailedIcon.gameObject, OnFailedIconClick);
        EventTriggerManager.SetClickHandler(ImageResendingIcon.gameObject, OnResendingIconClick);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<ulong, bool>("FRIEND_SEND_CHAT_RESULT", OnSendChatResultCome);
        EventTriggerManager.SetClickHandler(ImageFailedIcon.gameObject, null);
        EventTriggerManager.SetClickHandler(ImageResendingIcon.gameObject, OnResendingIconClick);
    }

    public void InitChatData(FrdChatData fChatdata) {
        //初始化玩家Icon，TextChatContent内容
        mChatData = fChatdata;
        // Uses the player's own photo ID from PlayerManager rather than a passed-in icon.
        ImageSelfIcon.spriteName = Common.Base.Singleton<PlayerManager>.GetInstance().PhotosDic[Common.Base.Singleton<PlayerManager>.GetInstance().PhotoID];
        TextChatContent.text = fChatdata.sentence;
        TextTestLenth.text = fChatdata.sentence;
        StartCoroutine(IEComputeRect());
        //计算对话框大小
    }

    IEnumerator IEComputeRect()
    {
        yield return new WaitForFixedUpdate();
        //测试文本的长度
        float testLength = TextTestLenth.GetComponent<RectTransform>().rect.width;
        if (testLength >= mLengthLimit)
        {
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mLengthLimit + 45f);
        }
        else
        {
            // Unlike the friend bubble, a short message also narrows TextChatContent to the
            // measured width.
            TextChatContent.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, testLength);
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, testLength + 45f);
        }
        //计算数值
        float testHeight = TextChatContent.GetComponent<RectTransform>().rect.height;
        float resultHeight = testHeight + 12f;
        this.ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, resultHeight);
        this.GetComponent<LayoutElement>().preferredHeight = resultHeight;
        // States other than Failed, Sending and Success leave the icons unchanged.
        switch (mChatData.ChatState)
        {
            case FrdChatState.Failed:
                this.ImageSendingIcon.gameObject.SetActive(false);
                this.ImageFailedIcon.gameObject.SetActive(true);
                this.ImageResendingIcon.gameObject.SetActive(false);
                break;
            case FrdChatState.Sending:
                this.ImageSendingIcon.gameObject.SetActive(true);
                this.ImageFailedIcon.gameObject.SetActive(false);
                this.ImageResendingIcon.gameObject.SetActive(false);
                break;
            case FrdChatState.Success:
                this.ImageSendingIcon.gameObject.SetActive(false);
                this.ImageFailedIcon.gameObject.SetActive(false);
                this.ImageResendingIcon.gameObject.SetActive(false);
                break;
        }

        //因为设置完对话框的和大小，Text显示对话框的时候不是按左对齐，需要执行这一个步骤
        yield return new WaitForEndOfFrame();
        TextChatContent.alignment = TextAnchor.MiddleLeft;
        yield return null;
    }

    void OnSendChatResultCome(ulong arg1, bool arg2)
    {
        // Results for other messages are ignored; true hides all icons and marks Success, false
        // shows the failed icon and marks Failed.
        if (arg1 == this.mChatData.ID)
        {
            if (arg2)
            {
                this.ImageSendingIcon.gameObject.SetActive(false);
                this.ImageFailedIcon.gameObject.SetActive(false);
                this.ImageResendingIcon.gameObject.SetActive(false);
                this.mChatData.ChatState = FrdChatState.Success;
            }
            else {
                this.ImageSendingIcon.gameObject.SetActive(false);
                this.ImageFailedIcon.gameObject.SetActive(true);
                this.ImageResendingIcon.gameObject.SetActive(false);
                this.mChatData.ChatState = FrdChatState.Failed;
            }
        }
    }

    /// <summary>
    /// Shows the sending icon at once; the later FRIEND_SEND_CHAT_RESULT for this ID sets the final
    /// icon.
    /// </summary>
    void OnResendingIconClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        this.ImageSendingIcon.gameObject.SetActive(true);
        this.ImageFailedIcon.gameObject.SetActive(false);
        this.ImageResendingIcon.gameObject.SetActive(false);
        this.mChatData.ChatState = FrdChatState.Sending;
        //执行重新发送
        Messenger.Broadcast<FrdChatData>("FRIEND_RESEND_CHAT", this.mChatData);
    }

    /// <summary>
    /// Only swaps the failed icon for the resend icon; resending needs a second click on that icon.
    /// </summary>
    void OnFailedIconClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        this.ImageSendingIcon.gameObject.SetActive(false);
        this.ImageFailedIcon.gameObject.SetActive(false);
        this.ImageResendingIcon.gameObject.SetActive(true);
    }
}
