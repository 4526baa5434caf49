/*
 * Lets a UI graphic decide, point by point, whether it catches raycasts, through a check function
 * supplied at runtime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIRayCastIgnore : MonoBehaviour, ICanvasRaycastFilter {
    private CheckPosFunc mCheckFunction = null;
    private bool mIgnore = true;

    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        // Without a function every point is rejected, so clicks pass through to whatever lies
        // beneath.
        if (mCheckFunction == null)
        {
            return false;
        }

        return mCheckFunction(screenPoint);
    }

    public void SetCheckFucn(CheckPosFunc func) 
    {
        mCheckFunction = null;
        mCheckFunction = func;    
    }

    public void SetDefaultIgnore(bool ignore)
    {
        mIgnore = ignore;
    }
}
