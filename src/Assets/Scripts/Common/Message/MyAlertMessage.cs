/*
 * Shows in-game alerts in one of two forms. Text that starts with a bracketed header is shown as
 * character dialogue: the header's settings place and scale a portrait and a speech panel, and the
 * rest of the text becomes the spoken line. Any other text becomes a floating MessageAlert cloned
 * from a template. Before each new one appears, every alert still on screen is told to leave at
 * once, and each alert removes itself from mAlertList through ShowAlertComplete when it finishes.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;




using Common.Tools;

public class MyAlertMessage : MonoBehaviour
{
    public MessageAlert MessageAlert;

    public GameObject ImagedMessagePanel;

    public AtlasImage CharacterImage;
    public Image WordBack;
    public Text WordText;
    public Image WordPanel;

    /// <summary>
    /// Alerts cloned so far; destroyed entries can stay in the list until the next ShowAlert prunes
    /// them.
    /// </summary>
    private List<MessageAlert> mAlertList = new List<MessageAlert>();
    // Use this for initialization
    void Start()
    {

    }

    public void ShowAlert(string str, MessageAlertType type = MessageAlertType.CENTRE)
    {

        // Header format is [#key=value#key=value]text. For "[#isx=1.5#wpy=-20]Hi" the portrait's x
        // scale becomes 1.5, the panel's y becomes -20 and the spoken text is "Hi"; keys not
        // listed keep the values already read from the transforms, and unknown keys are ignored.
        if (str.Length > 2 && str.Substring(0, 2) == "[#")
        {
            int end = str.IndexOf("]");
            string[] keystr = str.Substring(2, end - 2).Split('#');


            Vector3 characterScale = CharacterImage.rectTransform.localScale;
            Vector3 characterPos = CharacterImage.rectTransform.anchoredPosition;

            //默认值
            Vector3 wordBackScale = WordBack.rectTransform.localScale;
            Vector3 wordPanelPos = WordBack.rectTransform.anchoredPosition;

            for (int i = 0; i < keystr.Length; i++)
            {
                string[] key = keystr[i].Split('=');
                if (key[0] == "img")
                {//图片
                    // Loads the portrait by name from the UIHeroBig folder and resets it to the
                    // sprite's own size before any scale from the header is applied.
                    CharacterImage.SpriteBlendName = "UIHeroBig/" + key[1];
                    CharacterImage.SetNativeSize();
                }
                else if (key[0] == "isx")
                {//图片缩放
                    characterScale.x = float.Parse(key[1]);
                }
                else if (key[0] == "isy")
                {//图片缩放
                    characterScale.y = float.Parse(key[1]);
                }
                else if (key[0] == "ipx")
                {//图片位置
                    characterPos.x = float.Parse(key[1]);
                }
                else if (key[0] == "ipy")
                {//图片位置
                    characterPos.y = float.Parse(key[1]);
                }
                else if (key[0] == "wsx")
                {//对话框缩放
                    wordBackScale.x = float.Parse(key[1]);
                }
                else if (key[0] == "wsy")
                {//对话框缩放
                    wordBackScale.y = float.Parse(key[1]);
                }
                else if (key[0] == "wpx")
                {//对话框位置
                    wordPanelPos.x = float.Parse(key[1]);
                }
                else if (key[0] == "wpy")
                {//对话框位置
                    wordPanelPos.y = float.Parse(key[1]);
                }
            }

            CharacterImage.rectTransform.localScale = characterScale;
            CharacterImage.rectTransform.anchoredPosition = characterPos;

            WordBack.rectTransform.localScale = wordBackScale;
            WordPanel.rectTransform.localPosition = wordPanelPos;

            WordText.text = str.Substring(end + 1);

            this.gameObject.SetActive(true);
            ImagedMessagePanel.SetActive(true);
            return;
        }

        this.gameObject.SetActive(true);
        ImagedMessagePanel.SetActive(false);



        MessageAlert newAlert = Instantiate<MessageAlert>(MessageAlert);
        // Walks backwards so RemoveAt does not skip entries; a destroyed alert compares equal to
        // null in Unity and is dropped.
        for (int i = mAlertList.Count - 1; i >= 0; i--)
        {
            if (mAlertList[i] != null)
            {
                mAlertList[i].Immediately();
            }
            else
            {
                mAlertList.RemoveAt(i);
            }
        }

        // Parents the clone beside the template so it lays out in the same container.
        newAlert.tf.SetParent(MessageAlert.transform.parent);
        mAlertList.Add(newAlert);
        newAlert.Show(str, ShowAlertComplete, type);
    }

    private void ShowAlertComplete(GameObject go)
    {
        for (int i = 0; i < mAlertList.Count; i++)
        {
            // Matches by GameObject instance ID; the callback runs before the alert destroys
            // itself, so the entry is still live here.
            if (mAlertList[i].gameObject.GetInstanceID() == go.GetInstanceID())
            {
                mAlertList.RemoveAt(i);
                break;
            }
        }
    }



    private void OnDestroy()
    {
        for (int i = 0; i < mAlertList.Count; i++)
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
