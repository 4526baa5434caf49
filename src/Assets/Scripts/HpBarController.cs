using UnityEngine;
using UnityEngine.UI;

public class HpBarController : MonoBehaviour
{
    public Slider slider;

    public Text Name;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// At p &lt;= 0 the whole bar is hidden. The slider is shown only once p drops below 1, so full
    /// health shows no slider.
    /// </summary>
    public void SetHpPercent(float p)
    {
        slider.value = p;
        if(p<=0)
        {
            gameObject.SetActive(false);
        }
        else if (p<1  && !slider.gameObject.activeSelf)
        {
            slider.gameObject.SetActive (true);
        }
    }
}
