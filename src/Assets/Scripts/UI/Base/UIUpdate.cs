/*
 * Base behaviour with an empty virtual UpDateUIData, shaped like an event handler, that subclasses
 * override to refresh their UI.
 */
using UnityEngine;
using System;
using Common.Base;

public class UIUpdate : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

   /// <summary>
    /// 实时更新UI数据
    /// </summary>
    /// <param name="pk"></param>
    public virtual void UpDateUIData(System.Object sender, EventArgs pk)
    {

    }
    
}
