/*
 * Every frame while UI_effect_ronghe is playing, Play is called on the particle systems of the
 * other two effect objects, looked up with GetComponent each time.
 */
using UnityEngine;

public class UiEffectRonghe : MonoBehaviour
{
    public ParticleSystem UI_effect_ronghe;
    public GameObject ui_effect_mofazhen;
    public GameObject ui_effect_xiaotaiyang;
    
    // Update is called once per frame
    void Update()
    {
        if (UI_effect_ronghe.isPlaying)
        {
            ui_effect_mofazhen.GetComponent<ParticleSystem>().Play();

            ui_effect_xiaotaiyang.GetComponent<ParticleSystem>().Play();
        }
    }
}
