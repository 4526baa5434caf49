using UnityEngine;
using UnityEngine.UI;
using Common.Base;

/// <summary>
/// 特效canvas
/// 特效都通过此处播放
/// 因需求需要吧前面的挡住
/// </summary>
public class EffectCanvasController : MonoSceneSingleton<EffectCanvasController>
{

    // Use this for initialization
    void Start()
    {
 
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reparents the effect under this canvas. Only the 2D position is used; z is reset to 0.
    /// </summary>
    public void AddEffect(RectTransform obj, Vector2 anchordPosition)
    {
        obj.SetParent(gameObject.transform);
        obj.anchoredPosition3D = new Vector3(anchordPosition.x, anchordPosition.y, 0);
    }
}
