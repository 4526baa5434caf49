/*
 * Fills one feedback row with the player's question and the reply, showing string 19643 when the
 * reply is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class FeedBackItem : MonoBehaviour
{
    public Text TextPlayerQuestion;
    public Text TextGMAnswer;

    public void InitFeedBackItem(FeedBackData value)
    {
        TextPlayerQuestion.text = value.feedback;
        TextGMAnswer.text = value.respond;
        if (value.respond == string.Empty)
        {
            TextGMAnswer.text = Lang.GetUIString(19643);
        }
    }

}
