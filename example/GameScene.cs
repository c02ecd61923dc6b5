// The game's scene, as the host builds it (as Unity would load the scene and its prefabs): an event system,
// the UI root with a pool folder and the prefabs its script uses, and the start component, which runs the
// main Lua script. The script reaches these objects from its own GameObject, the UI root. The battle's part:
// the plane, boom and coin prefabs (a plane has an "Offgas" trail and a "FirePos"), the plane and effect
// layers with the temp transforms PlaneSys converts positions with, the guard, and a pause button over the
// battle (a click on it is a click on the UI).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene
{
    public static GameLauncher Build(string script)
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject uiRoot = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas));
        ((RectTransform)uiRoot.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        // an overlay canvas sits at the screen's centre
        uiRoot.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        GameObject prefabs = Child("Prefabs", uiRoot.transform);
        prefabs.SetActive(false);
        Child("Bullet", prefabs.transform);
        GameObject plane = Child("Plane", prefabs.transform);
        ((RectTransform)plane.transform).sizeDelta = new Vector2(100, 100);
        Child("Offgas", plane.transform);
        Child("FirePos", plane.transform).transform.localPosition = new Vector3(0, 50, 0);
        Child("Boom", prefabs.transform);
        Child("Icon", Child("Coin", prefabs.transform).transform);
        Child("Pool", uiRoot.transform);
        Transform battle = Child("Battle", uiRoot.transform).transform;
        Child("PlaneTemp", Child("Planes", battle).transform);
        Child("EffectTemp", Child("Effects", battle).transform);
        Child("Guard", battle).transform.localPosition = new Vector3(0, -400, 0);
        GameObject pause = Child("PauseButton", uiRoot.transform);
        pause.AddComponent<Image>();
        ((RectTransform)pause.transform).anchoredPosition = new Vector2(300, 580);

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
