/*
 * Downloads a file through one shared HttpClient on a worker task while a coroutine polls the task
 * each frame. On success the coroutine decodes the bytes as an image, writes them to savePath and
 * calls back with 0 and the texture. StartCoroutine needs this singleton component to exist.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// 异步HTTP下载：后台下载，在主线程(协程)里存文件并回调
    /// </summary>
    public class QuanoRia_AsyncHttpUpDown : Singleton<QuanoRia_AsyncHttpUpDown>
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// 下载图片存到savePath，回调(错误码, 贴图)：成功时错误码为0；失败时为HTTP状态码或-1，贴图为null
        /// </summary>
        public void DownloadTexture(string url, string savePath, Action<int, Texture2D> callback)
        {
            StartCoroutine(DownloadTextureAsync(url, savePath, callback));
        }

        private IEnumerator DownloadTextureAsync(string url, string savePath, Action<int, Texture2D> callback)
        {
            // The coroutine yields once per frame until the task finishes, so the callback and the
            // Unity calls below run on the main thread.
            Task<byte[]> task = Task.Run(() => client.GetByteArrayAsync(url));
            while (!task.IsCompleted)
            {
                yield return null;
            }
            if (task.Status != TaskStatus.RanToCompletion)
            {
                // A faulted task wraps its error in an AggregateException; the inner exception
                // supplies the HTTP status when it has one, and otherwise the code is -1.
                HttpRequestException e = task.Exception.InnerException as HttpRequestException;
                callback(e != null && e.StatusCode.HasValue ? (int)e.StatusCode.Value : -1, null);
                yield break;
            }
            // The 2×2 size is only a starting size, since LoadImage resizes the texture to the
            // decoded image. Bytes that fail to decode are reported as -1 and are never written to
            // disk.
            Texture2D tex = new Texture2D(2, 2);
            if (!tex.LoadImage(task.Result))
            {
                callback(-1, null);
                yield break;
            }
            File.WriteAllBytes(savePath, task.Result);
            callback(0, tex);
        }
    }
}
