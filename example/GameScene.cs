// The game's scene, as the host builds it (as Unity would load the scene and its prefabs): an event system,
// the UI root with a pool folder and the prefabs its script uses, and the start component, which runs the
// main Lua script. The script reaches these objects from its own GameObject, the UI root.
using UnityEngine;
using UnityEngine.EventSystems;

public static class GameScene
{
    public static GameLauncher Build(string script)
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject uiRoot = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas));
        ((RectTransform)uiRoot.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        GameObject prefabs = Child("Prefabs", uiRoot.transform);
        prefabs.SetActive(false);
        Child("Bullet", prefabs.transform);
        Child("Pool", uiRoot.transform);

        // the start component's fields are set before its Awake, as a scene's are
        GameObject main = new GameObject("Main");
        main.SetActive(false);
        GameLauncher launcher = main.AddComponent<GameLauncher>();
        launcher.uiRoot = uiRoot;
        launcher.mainScript = script;
        main.SetActive(true);
        return launcher;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }
}
