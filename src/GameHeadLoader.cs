/*
 * Caches player head images by player UUID at three levels: memory (savePic), disk as
 * persistentDataPath/Icon/<uuid>.png, and the download URL recorded under IconList in
 * Icon/IconConfig.ini. LoadHead chooses memory, the disk file through WWW, or a download, and
 * every successful route ends in LoadHeadComplete. That method updates both dictionaries, rewrites
 * the INI entry and assigns the texture. The dictionaries are static, so all instances share them,
 * and Awake sets Instance and loads the recorded URLs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameHeadLoader : MonoBehaviour
{

    public static GameHeadLoader Instance;

    /// <summary>
    /// Textures already loaded this session.
    /// </summary>
    static Dictionary<string, Texture2D> savePic = new Dictionary<string, Texture2D>();
    /// <summary>
    /// The recorded URL for each UUID.
    /// </summary>
    static Dictionary<string, string> picUrlList = new Dictionary<string, string>();
    /// <summary>
    /// Images waiting on a URL.
    /// </summary>
    static Dictionary<RawImage, string> waitUI = new Dictionary<RawImage, string>();
    static List<string> audioList = new List<string>();

    void Awake()
    {
        Instance = this;
        InitData();
    }

    /// <summary>
    /// Only INI entries whose png exists are kept, so a URL in picUrlList at startup implies the
    /// file is on disk.
    /// </summary>
    private void InitData()
    {
        string path = Application.persistentDataPath;
        path = path.Replace("\\", "/");
        QuanoRia_INIParser parser = new QuanoRia_INIParser();
        if (!System.IO.Directory.Exists(string.Format("{0}/Icon", path)))
        {
            System.IO.Directory.CreateDirectory(string.Format("{0}/Icon", path));
            System.IO.File.SetAttributes(string.Format("{0}/Icon", path), System.IO.FileAttributes.Normal);
        }
        parser.Open(string.Format("{0}/Icon/IconConfig.ini", path));
        Dictionary<string, string> dic = parser.GetOneSection("IconList");
        if (dic != null)
        {
            foreach (KeyValuePair<string, string> kvp in dic)
            {
                if (System.IO.File.Exists(string.Format("{0}/Icon/{1}.png", path, kvp.Key)))
                {
                    picUrlList[kvp.Key] = kvp.Value;
                }
            }
        }
        parser.Close();
    }

    public void LoadHead(string headUrl, RawImage head, string playerUUID)
    {
        if (string.IsNullOrEmpty(headUrl))
        {
            return;
        }

        if (head == null)
        {
            return;
        }

        string path = Application.persistentDataPath;
        path = path.Replace("\\", "/");
        path = string.Format("{0}/Icon/{1}.png", path, playerUUID);
        // When the recorded URL differs, the head is downloaded again; when it matches but nothing
        // is in memory, the disk file is read.
        if (picUrlList.ContainsKey(playerUUID))
        {
            if (picUrlList[playerUUID] != headUrl)
            {
                LoadHeadAsync(head, headUrl, path, playerUUID);
                return;
            }
            else
            {
                if (!savePic.ContainsKey(playerUUID))
                {
                    path = "file://" + path;
                    StartCoroutine(LoadHeadFromLocal(head, headUrl, path, playerUUID));
                    return;
                }
            }
        }

        // This is reached when the URL matches and the texture is in memory, or when the UUID has
        // no recorded URL.
        if (savePic.ContainsKey(playerUUID))
        {
            head.texture = savePic[playerUUID];
        }
        else
        {
            LoadHeadAsync(head, headUrl, path, playerUUID);
        }
    }

    IEnumerator LoadHeadFromLocal(RawImage head, string downloadUrl, string fileAbsolutePath, string playerUUID)
    {
        WWW www = new WWW(fileAbsolutePath);
        yield return www;
        // If the read fails, nothing is assigned or cached.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            LoadHeadComplete(head, www.texture, downloadUrl, playerUUID);
        }
    }

    public void LoadHeadAsync(RawImage head, string downloadUrl, string fileAbsolutePath, string playerUUID)
    {
        Utils.LogSys.Log("LoadHead Start:" + downloadUrl);
        // The texture is saved to fileAbsolutePath; errorCode is ignored, and LoadHeadComplete
        // handles a null texture.
        Utils.Singleton<Utils.QuanoRia_AsyncHttpUpDown>.getInstance()
        .DownloadTexture(downloadUrl, fileAbsolutePath, (errorCode, tex2d) => 
        {
            LoadHeadComplete(head, tex2d, downloadUrl, playerUUID);
        });
    }

    private void LoadHeadComplete(RawImage head, Texture2D tex2d, string downloadUrl, string playerUUID)
    {
        // Nothing is cached when the image is gone or no texture arrived.
        if (head == null || tex2d == null)
        {
            return;
        }
        Utils.LogSys.Log("LoadHead5");
        savePic[playerUUID] = tex2d;
        if (picUrlList.ContainsKey(playerUUID))
        {
            picUrlList[playerUUID] = downloadUrl;
        }
        else
        {
            picUrlList.Add(playerUUID, downloadUrl);
        }

        List<RawImage> removeList = new List<RawImage>();
        // Other images waiting on the same URL receive the texture and are removed from waitUI
        // afterwards, so the dictionary is not changed while it is being enumerated.
        foreach (KeyValuePair<RawImage, string> kvp in waitUI)
        {
            if (kvp.Key != head)
            {
                if (kvp.Value == downloadUrl)
                {
                    kvp.Key.texture = tex2d;
                    removeList.Add(kvp.Key);
                }
            }
        }
        for (int i = 0; i < removeList.Count; i++)
        {
            waitUI.Remove(removeList[i]);
        }
        waitUI.Remove(head);
        Utils.LogSys.Log("LoadHead6");

        // The INI file is reopened and written once per completed load.
        QuanoRia_INIParser parser = new QuanoRia_INIParser();
        string path = Application.persistentDataPath;
        parser.Open(string.Format("{0}/Icon/IconConfig.ini", path));
        parser.WriteValue("IconList", playerUUID, downloadUrl);
        parser.Close();

        head.texture = tex2d;
    }
}
