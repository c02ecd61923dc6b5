/*
 * Exercises GameHeadLoader end to end against a real HTTP listener on loopback and a throwaway
 * persistentDataPath. Each test points persistentDataPath at a fresh temp folder and clears the
 * loader's static dictionaries to act as a new program run. It then calls LoadHead with a URL, a
 * RawImage and a uuid, and pumps engine frames until textures arrive. Assertions read what the
 * loader leaves behind: the paths the server was asked for, the bytes saved under Icon, and the
 * uuid-to-URL line in Icon/IconConfig.ini. Dispose undoes the global path change and deletes the
 * folder before the base reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeadLoaderTests : EngineTest
{
    /// <summary>
    /// Field initializers run before any constructor body, so this holds the value from before the
    /// redirect below; Dispose puts it back because the setting is global across tests.
    /// </summary>
    readonly string oldPath = Application.persistentDataPath;
    readonly string dir = Path.Combine(Path.GetTempPath(), "heads-" + Guid.NewGuid().ToString("N"));
    readonly ImageServer server = new ImageServer();

    public HeadLoaderTests()
    {
        // Must come before any loader's Awake, which builds its Icon folder under this path;
        // Restart then drops dictionaries an earlier test may have filled.
        Application.persistentDataPath = dir;
        Restart();
    }

    public override void Dispose()
    {
        server.Dispose();
        Application.persistentDataPath = oldPath;
        Directory.Delete(dir, true);
        base.Dispose();
    }

    /// <summary>A new run of the program: the loader's static memory starts empty.</summary>
    static void Restart()
    {
        // Only the three private static dictionaries are cleared and files on disk stay, which is
        // what lets the restart test load a saved picture without a request. If a field is
        // renamed, GetField returns null and this line throws.
        foreach (string name in new[] { "savePic", "picUrlList", "waitUI" })
            ((IDictionary)typeof(GameHeadLoader).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }

    static GameHeadLoader NewLoader() { return new GameObject("loader").AddComponent<GameHeadLoader>(); }
    static RawImage NewImage() { return new GameObject("head").AddComponent<RawImage>(); }

    /// <summary>
    /// Width and height each take one byte, so values above 255 wrap; tests compare texture sizes
    /// and saved file bytes against these arrays.
    /// </summary>
    static byte[] Png(int width, int height)
    {
        return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, (byte)width, 0, 0, 0, (byte)height, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
    }

    /// <summary>Runs frames until done() holds or the time is up; HTTP answers arrive on other threads.</summary>
    static bool RunUntil(Func<bool> done, double seconds = 10)
    {
        // Wall-clock time, not frame time, bounds the wait because responses come from the
        // listener's thread; on timeout it returns false instead of failing, so callers can assert
        // that nothing happened.
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            if (watch.Elapsed.TotalSeconds > seconds) return false;
            Engine.RunFrame(0.02f);
            System.Threading.Thread.Sleep(2);
        }
        return true;
    }

    string Icon(string file) { return Path.Combine(dir, "Icon", file); }

    /// <summary>
    /// Parses the ini from disk on every call, so it sees what the loader last wrote; a missing
    /// section or key yields null.
    /// </summary>
    string IniUrl(string uuid)
    {
        QuanoRia_INIParser parser = new QuanoRia_INIParser();
        parser.Open(Icon("IconConfig.ini"));
        Dictionary<string, string> list = parser.GetOneSection("IconList");
        return list != null && list.ContainsKey(uuid) ? list[uuid] : null;
    }

    [Fact]
    public void AwakeCreatesIconFolderAndKeepsOnlyEntriesWithPng()
    {
        NewLoader();
        Assert.True(Directory.Exists(Path.Combine(dir, "Icon")));

        string urlA = server.Serve("/a.png", Png(3, 3)), urlB = server.Serve("/b.png", Png(4, 4));
        File.WriteAllText(Icon("IconConfig.ini"), "[IconList]\na=" + urlA + "\nb=" + urlB + "\n");
        File.WriteAllBytes(Icon("a.png"), Png(3, 3));
        Restart();
        List<string> errors = new List<string>();
        // Two Awakes in a row read the same config; any exception logged while they run fails the
        // test.
        Application.LogCallback log = (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
        Application.logMessageReceived += log;
        NewLoader();
        NewLoader();
        Application.logMessageReceived -= log;
        Assert.Empty(errors);

        RawImage a = NewImage(), b = NewImage();
        GameHeadLoader.Instance.LoadHead(urlA, a, "a");
        GameHeadLoader.Instance.LoadHead(urlB, b, "b");
        Assert.True(RunUntil(() => a.texture != null && b.texture != null));
        // Only b is fetched: a's entry, which has a saved file, is served from disk, while b's
        // entry, which has none, must be downloaded.
        Assert.Equal(new[] { "/b.png" }, server.Requests());
    }

    [Fact]
    public void NewUuidDownloadsSavesAndThenLoadsFromMemory()
    {
        GameHeadLoader loader = NewLoader();
        string url = server.Serve("/u.png", Png(5, 6));
        RawImage first = NewImage(), second = NewImage();
        loader.LoadHead(url, first, "u");
        Assert.True(RunUntil(() => first.texture != null));
        Assert.Equal(6, first.texture.height);
        Assert.Equal(Png(5, 6), File.ReadAllBytes(Icon("u.png")));
        Assert.Equal(url, IniUrl("u"));

        // No frames run between these calls, so the same Texture must come from memory at once,
        // and the server still counts one request.
        loader.LoadHead(url, second, "u");
        Assert.Same(first.texture, second.texture);
        Assert.Single(server.Requests());
    }

    [Fact]
    public void AfterRestartSameUrlLoadsSavedFileAndChangedUrlDownloads()
    {
        string url = server.Serve("/old.png", Png(5, 5)), changed = server.Serve("/new.png", Png(7, 7));
        RawImage head = NewImage();
        NewLoader().LoadHead(url, head, "u");
        Assert.True(RunUntil(() => head.texture != null));

        Restart();
        head = NewImage();
        GameHeadLoader loader = NewLoader();
        loader.LoadHead(url, head, "u");
        Assert.True(RunUntil(() => head.texture != null));
        Assert.Equal(5, head.texture.width);
        // Same URL as the one saved, so width 5 comes from the file and the request count stays at
        // one.
        Assert.Single(server.Requests());

        // Same uuid with a new URL makes a second request and replaces both the ini line and the
        // saved file.
        loader.LoadHead(changed, head, "u");
        Assert.True(RunUntil(() => head.texture.width == 7));
        Assert.Equal(2, server.Requests().Length);
        Assert.Equal(changed, IniUrl("u"));
        Assert.Equal(Png(7, 7), File.ReadAllBytes(Icon("u.png")));
    }

    [Fact]
    public void EmptyUrlNullImageAndFailedDownloadChangeNothing()
    {
        GameHeadLoader loader = NewLoader();
        string url = server.Serve("/u.png", Png(5, 5));
        RawImage head = NewImage();
        loader.LoadHead("", head, "u");
        loader.LoadHead(url, null, "u");
        // Neither an empty URL nor a null image may reach the server; RunUntil times out after 0.3
        // s and returns false.
        Assert.False(RunUntil(() => server.Requests().Length > 0, 0.3));
        Assert.Null(head.texture);

        loader.LoadHead(url, head, "u");
        Assert.True(RunUntil(() => head.texture != null));
        Texture before = head.texture;
        loader.LoadHead(server.Root + "missing.png", head, "u");
        Assert.True(RunUntil(() => server.Requests().Length == 2));
        // Runs 0.3 s more of frames, so any late handling of the 404 would already have changed
        // the texture, ini or file.
        RunUntil(() => false, 0.3);
        Assert.Same(before, head.texture);
        Assert.Equal(url, IniUrl("u"));
        Assert.Equal(Png(5, 5), File.ReadAllBytes(Icon("u.png")));
    }

    /// <summary>Serves registered files on 127.0.0.1 at a free port (404 for others) and notes each request.</summary>
    class ImageServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        readonly List<string> requests = new List<string>();
        public readonly string Root;

        public ImageServer()
        {
            // Binding port 0 lets the OS pick a free port; the probe is stopped so HttpListener
            // can take the same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Root);
            listener.Start();
            Task.Run(Listen);
        }

        public string Serve(string path, byte[] data)
        {
            // The files lock also guards requests, since the listener thread writes both while
            // tests read them.
            lock (files) files[path] = data;
            return Root + path.Substring(1);
        }

        public string[] Requests() { lock (files) return requests.ToArray(); }

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                byte[] data;
                lock (files)
                {
                    // Each request is noted before the lookup, so 404 answers count too; the
                    // failed-download test waits on that count.
                    requests.Add(context.Request.Url.AbsolutePath);
                    files.TryGetValue(context.Request.Url.AbsolutePath, out data);
                }
                if (data == null) context.Response.StatusCode = 404;
                else context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public void Dispose() { listener.Close(); }
    }
}
