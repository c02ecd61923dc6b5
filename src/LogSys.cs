/*
 * Forwards log messages to Unity's Debug.Log.
 */
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// 日志输出
    /// </summary>
    public static class LogSys
    {
        public static void Log(string msg)
        {
            Debug.Log(msg);
        }
    }
}
