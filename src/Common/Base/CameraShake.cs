using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// 挂在主相机上的震屏：Shake(名称) 后 Duration 秒内相机在原位置附近随机抖动，幅度逐渐减小
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        public float Duration = 0.3f;
        public float Amplitude = 10f;

        private float mTimeLeft;
        private Vector3 mOffset;

        public void Shake(string shakeId)
        {
            if (string.IsNullOrEmpty(shakeId) || shakeId == "-1")
            {
                return;
            }
            mTimeLeft = Duration;
        }

        void LateUpdate()
        {
            transform.localPosition -= mOffset;
            mOffset = Vector3.zero;
            if (mTimeLeft <= 0f)
            {
                return;
            }
            mTimeLeft -= Time.deltaTime;
            float amplitude = Amplitude * Mathf.Max(0f, mTimeLeft) / Duration;
            mOffset = new Vector3(Random.Range(-amplitude, amplitude), Random.Range(-amplitude, amplitude), 0f);
            transform.localPosition += mOffset;
        }
    }
}
