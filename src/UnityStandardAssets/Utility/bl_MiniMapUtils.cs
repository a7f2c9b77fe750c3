using UnityEngine;
using System.Collections;

public static class bl_MiniMapUtils
{
    /// <summary>
    /// Use this funcion to make the reference of the position from the minimap
    /// Where the UI anchor you want to make the current reference
    /// i.e fit inside a Image UI called Maxmap
    /// so here we set the position of the target (transform) i.e player in Maxmap space
    /// </summary>
    public static Vector3 CalculateMiniMapPosition(Vector3 viewPoint, RectTransform maxAnchor)
    {
        // Viewport point (0..1) becomes an offset from the anchor's centre. With sizeDelta
        // 200x100, (0.5,0.5) gives (0,0), (1,1) gives (100,50) and (0,0) gives (-100,-50). The
        // result passes through a Vector2, so z is always 0.
        viewPoint = new Vector2((viewPoint.x * maxAnchor.sizeDelta.x) - maxAnchor.sizeDelta.x * 0.5f, (viewPoint.y * maxAnchor.sizeDelta.y) - maxAnchor.sizeDelta.y * 0.5f);
        return viewPoint;
    }
}

namespace UnityStandardAssets.Utility
{
    /// <summary>
    ///  Bob 左右摇摆
    /// </summary>
    [System.Serializable]
    public class bl_LerpControlledBob
    {
        public float BobDuration;
        public float BobAmount;

        private float m_Offset = 0f;


        // provides the offset that can be used
        public float Offset()
        {
            return m_Offset;
        }

        /// <summary>
        /// Offset rises from 0 to BobAmount over BobDuration, then falls back over the same time.
        /// If BobDuration is 0, both loops are skipped.
        /// </summary>
        public IEnumerator DoBobCycle()
        {
            // make the camera move down slightly
            float t = 0f;
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            // make it move back to neutral位置恢复到中间位置
            t = 0f;
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            // The last lerp inside each loop runs with t below BobDuration, so it never reaches
            // the end value; this sets the exact neutral offset.
            m_Offset = 0f;
        }
    }
}
