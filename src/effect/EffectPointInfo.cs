/*
 * Declares effect movement behaviours and scale types, and, in the player namespace, a struct
 * pairing an animation id with an event name and time.
 */
using UnityEngine;

namespace effect
{
    public enum EEffectBehaviour
    {
        eDefault,       // 缺省模式，不设置
        eLineTrack,      // 直线轨迹移动
        eParabolaTrack,   // 抛物线轨迹移动

    }

    public enum ScaleType
    {
        Normal,
        Time,
    }
}

namespace player
{
    public struct ModelAnimationEventData
    {
        public int idAnimation;
        public float fTime;
        public string strEventName;
    }
}
