// Stand-in for Unity's WWW: fetches an http:// URL (System.Net.Http) or a file:// URL in the background;
// isDone, error and texture as in Unity, and a coroutine can yield it until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Client = new HttpClient();
        readonly Task<byte[]> m_Task;

        public WWW(string url)
        {
            m_Task = Task.Run(() => url.StartsWith("file://")
                ? File.ReadAllBytesAsync(new Uri(url).LocalPath)
                : s_Client.GetByteArrayAsync(url));
        }

        public override bool keepWaiting { get { return !isDone; } }
        public bool isDone { get { return m_Task.IsCompleted; } }

        /// <summary>Null while loading and after success, else the failure's message.</summary>
        public string error
        {
            get { return m_Task.IsFaulted ? m_Task.Exception.InnerException.Message : null; }
        }

        /// <summary>A new texture from the loaded bytes, or null while loading or after a failure.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Task.Status != TaskStatus.RanToCompletion) return null;
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(m_Task.Result);
                return tex;
            }
        }
    }
}
