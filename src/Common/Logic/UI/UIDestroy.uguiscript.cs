/*
 * Destroys its own GameObject when the player touches or clicks outside it. Each frame it checks
 * touches on touch devices and on Windows Phone and Store players, and mouse release in the
 * editors and those same players. UserGuideWhiteList.IfCanClick must allow the object before any
 * destroy happens.
 */
using UnityEngine;

public class UIDestroy : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Util.IsOnTouchDevice() || Application.platform == RuntimePlatform.WP8Player
            || Application.platform == RuntimePlatform.WSAPlayerARM
            || Application.platform == RuntimePlatform.WSAPlayerX64
            || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            // The check runs every frame while a touch is held, not only when the touch begins, so
            // a held finger outside the object is enough.
            if (Input.touchCount == 1)
            {
                Touch tou0 = Input.GetTouch(0);
                if (!Util.IsPointerClickUIObjectOrChild(tou0.position, this.gameObject.transform))
                {
                    if (!UserGuideWhiteList.IfCanClick(gameObject)) return;
                    Object.Destroy(this.gameObject);
                }
            }
            else if (Input.touchCount > 1)
            {
                // With several touches only the first two are tested, and either one landing
                // outside the object triggers the destroy.
                Touch tou0 = Input.GetTouch(0);
                Touch tou1 = Input.GetTouch(1);
                if (!Util.IsPointerClickUIObjectOrChild(tou0.position, this.gameObject.transform) 
                    || !Util.IsPointerClickUIObjectOrChild(tou1.position, this.gameObject.transform))
                {
                    if (!UserGuideWhiteList.IfCanClick(gameObject)) return;
                    Object.Destroy(this.gameObject);
                }
            }
        }

        // The Windows Phone and Store players appear in both blocks, so on those players either a
        // touch or a mouse release can close the object.
        if(Application.platform==RuntimePlatform.OSXEditor||Application.platform==RuntimePlatform.WindowsEditor 
            || Application.platform == RuntimePlatform.WP8Player 
            || Application.platform == RuntimePlatform.WSAPlayerARM
            || Application.platform == RuntimePlatform.WSAPlayerX64
            || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            if(Input.GetMouseButtonUp(0))
            {
                if (!UserGuideWhiteList.IfCanClick(gameObject)) return;
                if (!Util.IsPointerClickUIObjectOrChild(Input.mousePosition, this.gameObject.transform))
                {
                    Object.Destroy(this.gameObject);
                }
            }
        }
    }
}
