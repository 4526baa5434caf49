/*
 * Fight-only overlay plane sized to the building grid. It stays hidden until SHOW_SKILL_RANGE is
 * sent with true, and while shown it pulses the _AlphaFactor shader value. In any other scene type
 * it destroys itself.
 */
using UnityEngine;
using System;
using Common.Base;

public class SkillRangePlane : MonoBehaviour
{
    private Renderer mRenderer;
    // Use this for initialization
    void Start()
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() != SceneType.Fight)
        {
            Destroy(gameObject);
            return;
        }
        mRenderer = gameObject.GetComponent<Renderer>();
        Messenger.AddListener<bool>("SHOW_SKILL_RANGE", OnShowSkillRange);

        Vector3 TempPos = gameObject.transform.localPosition;
        TempPos.y = Singleton<GlobalConfig>.GetInstance().SceneGridPlaneYOffset;
        gameObject.transform.localPosition = TempPos;

        // The listener is registered before deactivation and stays registered while the plane is
        // inactive, so the message can show the plane again. Update, and therefore the pulse, runs
        // only while the plane is shown.
        gameObject.SetActive(false);

        Vector3 TempScale = Vector3.one;
        TempScale.x = GridPlane.GetXGridCountForBuilding() * 10;
        TempScale.z = GridPlane.GetZGridCountForBuilding() * 10;
        gameObject.transform.localScale = TempScale;
    }

    // Update is called once per frame
    void Update()
    {
        SetPlaneAlpha();

    }

    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("SHOW_SKILL_RANGE", OnShowSkillRange);
    }

    private void OnShowSkillRange(bool isShow)
    {
        if (gameObject.activeSelf == isShow)
        {
            return;
        }
        gameObject.SetActive(isShow);
    }

    private void SetPlaneAlpha()
    {
        // sin in -1..1, plus 0.5, then halved gives -0.25..0.75. Multiplied by 0.5 and plus 0.5,
        // that becomes 0.375..0.875, with a period of 4/3 s.
        float temp = (float)((Math.Sin(System.Math.PI * Time.time * 1.5) + 0.5) / 2 * 0.5 + 0.5);
        mRenderer.material.SetFloat("_AlphaFactor", temp);
    }
}
