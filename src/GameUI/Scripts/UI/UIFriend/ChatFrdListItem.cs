/*
 * Chat bubble for a friend's message. InitChatData sets the friend's avatar sprite and the text,
 * then starts a coroutine that sizes the background to the text. A second copy of the text in
 * TextTestLenth is measured for the text's width. That width is capped at the width
 * TextChatContent had at Start.
 */
using Common.Base;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChatFrdListItem : MonoBehaviour
{
    public Common.Tools.AtlasImage ImageFrdIcon;
    public Image ImageChatBg;
    public Text TextChatContent;
    public Text TextTestLenth;
    private float mLengthLimit;

    void Start()
    {
        mLengthLimit = TextChatContent.GetComponent<RectTransform>().rect.width;
    }

    public void InitChatData(FrdChatData fChatdata,int fHeadIcon) {
        ImageFrdIcon.spriteName = Common.Base.Singleton<PlayerManager>.GetInstance().PhotosDic[fHeadIcon];
        TextChatContent.text = fChatdata.sentence;
        TextTestLenth.text = fChatdata.sentence;
        StartCoroutine(IEComputeRect());
    }

    IEnumerator IEComputeRect()
    {
        // Waits one fixed update before reading the measured text's width.
        yield return new WaitForFixedUpdate();
        float testLength = TextTestLenth.GetComponent<RectTransform>().rect.width;
        // The bubble width is the text width plus 45, capped at limit plus 45. For example, a
        // limit of 300 and text of 120 gives 165; the height is text height plus 12.
        if (testLength >= mLengthLimit)
        {
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mLengthLimit + 45f);
        }
        else
        {
            ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, testLength + 45f);
        }

        float testHeight = TextChatContent.GetComponent<RectTransform>().rect.height;
        float resultHeight = testHeight + 12f;
        this.ImageChatBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, resultHeight);
        this.GetComponent<LayoutElement>().preferredHeight = resultHeight;
        yield return null;
    }
}
