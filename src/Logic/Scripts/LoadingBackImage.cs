/*
 * Picks a loading background once at start from the screen's width-to-height ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

 [RequireComponent(typeof(Image))]
public class LoadingBackImage : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Image image = this.gameObject.GetComponent<Image>();
        float ratio = (float)Screen.width / (float)Screen.height;
        // 1100/768 is about 1.432: 1920x1080 gives 1.78 and loads the 1136x640 texture, while
        // 1024x768 gives 1.33 and takes the next branch.
        if (ratio > (1100.0f/768.0f))
        {
            image.sprite = Resources.Load<Sprite>("Textures/loading1136x640");
        }
        else if (ratio < (1024.0f/700.0f))
        {
           image.sprite = Resources.Load<Sprite>("Textures/loading1024x768");
        }
    }
}
