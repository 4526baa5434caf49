using System;
using System.Collections;
using UnityEngine;

namespace Common.Base
{
    /// <summary>Helpers that need a live MonoBehaviour: delayed calls, and the screen-to-UI scale of the game's 1136-wide canvases.</summary>
    public class MonoUtil : MonoSingleton<MonoUtil>
    {
        private const float ReferenceWidth = 1136f;

        public float GetExpandFactor()
        {
            return ReferenceWidth / Screen.width;
        }

        public void DelayedExcuteFunction(Action<object[]> function, float delaySeconds, object[] param)
        {
            StartCoroutine(CallLater(function, delaySeconds, param));
        }

        private IEnumerator CallLater(Action<object[]> function, float delaySeconds, object[] param)
        {
            yield return new WaitForSeconds(delaySeconds);
            function(param);
        }
    }
}
