using UnityEngine;

namespace Scene
{
    /// <summary>
    /// 场景的基类
    /// </summary>
    public class BaseScene : MonoBehaviour
    {
    }
}
