/*
 * Shows two kinds of alerts as a scene singleton. Strings beginning with "[#" open a character
 * dialogue panel whose image and layout come from key=value pairs in a header. Clicking that panel
 * hides everything and broadcasts ALERT_PANEL_CLOSE, which DialogController uses to show its next
 * queued line. Other strings spawn a copy of the MessageAlert template. Live copies are kept in
 * mAlertList and removed when their show completes or when the singleton is destroyed.
 */
using System.Collections.Generic;
using DG.Tweening;
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Tools;

public class AlertMessage : MonoSceneSingleton<AlertMessage>
{
    public MessageAlert MessageAlert;
    
    #region 人物提示对话
    public GameObject ImagedMessagePanel;
    public AtlasImage CharacterImage;
    public Image WordBack;
    public Text WordText;
    public Image WordPanel;
    #endregion

    /// <summary>
    /// Alerts currently on screen. Entries compare equal to null once Unity destroys them, and such
    /// entries are pruned when the next plain alert is shown.
    /// </summary>
    private List<MessageAlert> mAlertList = new List<MessageAlert>();

	// Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(ImagedMessagePanel, OnClick);
    }

    void OnClick(GameObject obj, PointerEventData data)
    {
        gameObject.SetActive(false);
        Messenger.Broadcast(PrinceName.ALERT_PANEL_CLOSE);
    }

    public void ShowAlert(string str, MessageAlertType type = MessageAlertType.CENTRE)
    {
        // The header format is "[#key=value#key=value]text": the part between "[#" and the first
        // "]" is split on '#', and each pair is split on '='. For example, "[#img=a#isx=1.5]Hi"
        // loads sprite UIHeroBig/a, sets the image x scale to 1.5 and shows "Hi". Unknown keys are
        // ignored, and absent keys keep the current scale and position.
        if (str.Length > 2 && str.Substring(0, 2) == "[#")
        {// 显示人物提示模式
            int splitIndex = str.IndexOf("]");

            string[] strings = str.Substring(2, splitIndex - 2).Split('#');
            Vector3 toScale = CharacterImage.rectTransform.localScale;
            Vector3 toPos = CharacterImage.rectTransform.anchoredPosition;
            Vector3 toScalePanel = WordBack.rectTransform.localScale;
            Vector3 toPosPanel = WordBack.rectTransform.anchoredPosition;
            for (int i = 0; i < strings.Length; ++i)
            {
                string[] values = strings[i].Split('=');
                if (values[0] == "img")
                {
                    CharacterImage.SpriteBlendName = "UIHeroBig/" + values[1];
                    CharacterImage.SetNativeSize();
                }else
                if (values[0] == "isx")
                {
                    toScale.x = float.Parse(values[1]);
                }else
                if (values[0] == "isy")
                {
                    toScale.y = float.Parse(values[1]);    
                }else
                if (values[0] == "ipx")
                {
                    toPos.x = float.Parse(values[1]);    
                }else
                if (values[0] == "ipy")
                {
                    toPos.y = float.Parse(values[1]);    
                }else
                if (values[0] == "wsx")
                {
                    toScalePanel.x = float.Parse(values[1]);    
                }else
                if (values[0] == "wsy")
                {
                    toScalePanel.y = float.Parse(values[1]);
                }else
                if (values[0] == "wpx")
                {
                    toPosPanel.x = float.Parse(values[1]);    
                }else
                if (values[0] == "wpy")
                {
                    toPosPanel.y = float.Parse(values[1]);    
                }
            }
            CharacterImage.rectTransform.localScale = toScale;
            CharacterImage.rectTransform.anchoredPosition = toPos;
            WordBack.rectTransform.localScale = toScalePanel;
            WordPanel.rectTransform.localPosition = toPosPanel;
            WordText.text = str.Substring(splitIndex + 1);

            gameObject.SetActive(true);
            ImagedMessagePanel.SetActive(true);
        }
        else
        {
            // Plain alerts are dropped while the character panel is visible.
            if (ImagedMessagePanel.activeInHierarchy == false)
            {
                gameObject.SetActive(true);
                ImagedMessagePanel.SetActive(false);
                MessageAlert alert = Instantiate(MessageAlert) as MessageAlert;
                // Before the new alert is added, each live alert is passed to Immediately and
                // destroyed ones are removed; iterating backwards keeps indices valid during
                // RemoveAt.
                for (int i = mAlertList.Count - 1; i >= 0; i--)
                {
                    if (mAlertList[i] != null)
                    {
                        mAlertList[i].Immediately(238.02f);
                    }
                    else
                    {
                        mAlertList.RemoveAt(i);
                    }
                }
                // The copy is parented beside the template so it shares the template's layout
                // container.
                alert.tf.SetParent(MessageAlert.tf.parent);
                mAlertList.Add(alert);
                alert.Show(str, ShowAlertComplete, type);
            }
        }
    }

    void ShowAlertComplete(GameObject go)
    {
        // Matched by instance ID; only the first match is removed.
        for (int i = 0; i < mAlertList.Count; ++i)
        {
            if (mAlertList[i].gameObject.GetInstanceID() == go.GetInstanceID())
            {
                mAlertList.RemoveAt(i);
                break;
            }
        }
    }

    protected override void OnSingletonDestroy()
    {
        // Each remaining alert gets OnDispose, then its MessageAlert component is destroyed and
        // its slot is set to null.
        for (int i = 0; i < mAlertList.Count; ++i)
        {
            if (mAlertList[i] != null)
            {
                mAlertList[i].OnDispose();
                Destroy(mAlertList[i]);
                mAlertList[i] = null;
            }
        }
    }
}
