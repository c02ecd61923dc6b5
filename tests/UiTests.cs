using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Pointer and drag events are delivered by calling the handlers, as Unity's EventSystem does.</summary>
public abstract class UiTest : EngineTest
{
    internal static PointerEventData Ptr(float x, float y)
    {
        return new PointerEventData(EventSystem.current) { position = new Vector2(x, y), pressPosition = new Vector2(x, y) };
    }

    // The drop's raycast result, as the EventSystem fills it.
    protected static PointerEventData DropAt(float x, float y)
    {
        PointerEventData e = Ptr(x, y);
        List<RaycastResult> hits = new List<RaycastResult>();
        EventSystem.current.RaycastAll(e, hits);
        e.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : new RaycastResult();
        return e;
    }

    internal static GameObject Ui(string name, Transform parent, float x, float y, float w = 100, float h = 100)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    // A value set in the inspector.
    protected static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    protected static List<UIVertex> Verts(Graphic g)
    {
        g.SetVerticesDirty();
        List<UIVertex> list = new List<UIVertex>();
        g.mesh.GetUIVertexStream(list);
        return list;
    }
}

public class UiButtonTests : UiTest
{
    [Fact]
    public void ScaleTintAnimatesAndAQuietReleaseClicksOnceAtEndOfFrame()
    {
        GameObject go = new GameObject("btn");
        ButtonEventListener l = ButtonEventListener.Get(go);
        l.actionType = ButtonEventListener.ButtonTransition.ScaleTint;
        int clicks = 0;
        l.onClick = (g, i, s) => clicks++;
        Frames(1);
        l.OnPointerDown(Ptr(0, 0));
        Frames(3, 0.03f);
        Assert.Equal(0.85f, go.transform.localScale.x, 3);

        l.OnPointerUp(Ptr(0, 0));
        Assert.Equal(0, clicks);
        Engine.RunFrame(0.02f);
        Assert.Equal(1, clicks);
        float max = 0;
        for (int i = 0; i < 4; i++) { Engine.RunFrame(0.02f); max = Mathf.Max(max, go.transform.localScale.x); }
        Assert.True(max > 1.1f);
        Frames(20, 0.02f);
        Assert.Equal(1f, go.transform.localScale.x, 3);

        // Unity's own click in the same frame: the end-of-frame fallback stays quiet.
        l.OnPointerDown(Ptr(0, 0));
        l.OnPointerUp(Ptr(0, 0));
        l.OnPointerClick(Ptr(0, 0));
        Frames(2);
        Assert.Equal(2, clicks);
    }

}

public class UiDragTests : UiTest
{
    GameObject canvas;

    public UiDragTests()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        canvas = Ui("Canvas", null, 0, 0, 1000, 1000);
    }

    [Fact]
    public void DragEventGhostFollowsAndDropReportsTheCell()
    {
        GameObject piece = Ui("piece", canvas.transform, 100, 0);
        GameObject ghost = Ui("ghost", canvas.transform, 0, 0);
        ghost.AddComponent<CanvasGroup>();
        ghost.SetActive(false);
        GameObject cell = Ui("cell", canvas.transform, 300, 300);
        Ui("icon", cell.transform, 0, 0).AddComponent<Image>();
        DragEvent drag = piece.AddComponent<DragEvent>();
        drag.cellShow = ghost;
        GameObject from = null, to = null;
        drag.onEndDrag = (a, b) => { from = a; to = b; };
        Frames(1);

        drag.OnBeginDrag(Ptr(110, 0));
        Assert.True(ghost.activeSelf);
        Assert.Equal(0.5f, ghost.GetComponent<CanvasGroup>().alpha);
        drag.OnDrag(Ptr(200, 50));
        Assert.Equal(new Vector3(190, 50, 0), ghost.transform.position);
        drag.OnEndDrag(DropAt(310, 290));
        Assert.Same(piece, from);
        Assert.Same(cell, to);
        Assert.False(ghost.activeSelf);
    }

    [Fact]
    public void MapDragEventRotatesOnAClickButNotDuringADrag()
    {
        GameObject tile = Ui("tile", canvas.transform, 0, 0);
        Button button = tile.AddComponent<Button>();
        GameObject ghost = Ui("ghost", canvas.transform, 0, 0);
        ghost.AddComponent<CanvasGroup>();
        GameObject slot = Ui("slot", canvas.transform, 200, 0);
        slot.AddComponent<Image>();
        MapDragEvent drag = tile.AddComponent<MapDragEvent>();
        drag.cellShow = ghost;
        drag.bFindParent = false;
        GameObject to = null;
        drag.onEndDrag = (a, b) => to = b;
        Frames(1);
        button.OnPointerClick(Ptr(0, 0));
        Assert.Equal(90f, tile.transform.localEulerAngles.z, 3);

        drag.OnBeginDrag(Ptr(10, 0));
        button.OnPointerClick(Ptr(10, 0));
        drag.OnDrag(Ptr(190, 20));
        Assert.Equal(new Vector3(180, 20, 0), ghost.transform.position);
        drag.OnEndDrag(DropAt(190, 20));
        Assert.Same(slot, to);
        button.OnPointerClick(Ptr(190, 20));
        Assert.Equal(180f, tile.transform.localEulerAngles.z, 3);

        // released over nothing: the end-drag callback still runs, with no drop target
        drag.bFindParent = true;
        drag.OnBeginDrag(Ptr(10, 0));
        drag.OnEndDrag(DropAt(400, 400));
        Assert.Null(to);
    }

    [Fact]
    public void DragFollowToPointKeepsTheTargetOnScreenAndInsideItsRect()
    {
        GameObject panel = Ui("panel", canvas.transform, 360, 640, 720, 1280);
        GameObject handle = Ui("handle", canvas.transform, 0, 0);
        GameObject target = Ui("target", canvas.transform, 0, 0);
        DragFollowToPoint follow = handle.AddComponent<DragFollowToPoint>();
        follow.Target = target;
        follow.RectTransform = (RectTransform)panel.transform;
        Frames(1);

        follow.OnDrag(Ptr(300, 400));
        Assert.Equal(new Vector3(300, 400, 0), target.transform.position);
        follow.OnDrag(Ptr(10, 1275));
        Assert.Equal(new Vector3(50, 1230, 0), target.transform.position);
        follow.mouseInRect = true;
        follow.OnDrag(Ptr(-20, 400));
        Assert.Equal(new Vector3(50, 1230, 0), target.transform.position);
    }

    [Fact]
    public void DragToPointShrinksItsPanelAndSkipsStepsOutside()
    {
        GameObject panel = Ui("panel", canvas.transform, 0, 0, 400, 400);
        GameObject target = Ui("target", canvas.transform, 0, 0);
        DragToPoint drag = Ui("handle", canvas.transform, 0, 0).AddComponent<DragToPoint>();
        drag.Target = target;
        drag.RectTransform = (RectTransform)panel.transform;
        int steps = 0;
        drag.onDrag = g => steps++;
        Frames(1);
        Assert.Equal(new Vector2(350, 350), drag.RectTransform.sizeDelta);

        drag.OnDrag(Ptr(100, -150));
        drag.OnDrag(Ptr(180, 0));
        Assert.Equal(new Vector3(100, -150, 0), target.transform.position);
        Assert.Equal(1, steps);
    }

    [Fact]
    public void DragToPointsCallOnBeginDragOnTheHandlePressed()
    {
        DragToPoint drag = Ui("drag", canvas.transform, -100, 0).AddComponent<DragToPoint>();
        DragFollowToPoint follow = Ui("follow", canvas.transform, 100, 0).AddComponent<DragFollowToPoint>();
        drag.gameObject.AddComponent<Image>();
        follow.gameObject.AddComponent<Image>();
        List<GameObject> begun = new List<GameObject>();
        drag.onBeginDrag = begun.Add;
        follow.onBeginDrag = begun.Add;
        // each press goes to the handle the EventSystem's raycast finds under it
        foreach (float x in new[] { 110f, -90f })
        {
            PointerEventData e = DropAt(x, 0);
            e.pointerCurrentRaycast.gameObject.GetComponent<IBeginDragHandler>().OnBeginDrag(e);
        }
        Assert.Equal(new[] { follow.gameObject, drag.gameObject }, begun);
    }

    [Fact]
    public void DragMonTellsATapFromAnUpwardDrag()
    {
        DragMon mon = Ui("mon", canvas.transform, 0, 0).AddComponent<DragMon>();
        List<string> calls = new List<string>();
        mon.onPress = g => calls.Add("press");
        mon.onUp = g => calls.Add("up");
        mon.onEndDrag = g => calls.Add("end");

        mon.OnPointerDown(Ptr(0, 0));
        mon.OnPointerUp(Ptr(0, 0));
        mon.OnPointerDown(Ptr(0, 0));
        mon.OnBeginDrag(Ptr(0, 0));
        mon.OnDrag(Ptr(0, 80));
        mon.OnEndDrag(Ptr(0, 80));
        mon.OnPointerUp(Ptr(0, 80));
        mon.OnPointerDown(Ptr(0, 0));
        mon.OnBeginDrag(Ptr(0, 0));
        mon.OnDrag(Ptr(0, -80));
        mon.OnEndDrag(Ptr(0, -80));
        mon.OnPointerUp(Ptr(0, -80));
        Assert.Equal(new[] { "press", "up", "press", "end", "press", "up" }, calls);
    }
}

public class UiMeshTests : UiTest
{
    [Fact]
    public void GradientTextColoursBottomToTop()
    {
        GameObject go = Ui("label", null, 0, 0, 100, 40);
        Image image = go.AddComponent<Image>();
        GradientText gradient = go.AddComponent<GradientText>();
        SetField(gradient, "topColor", (Color32)Color.red);
        SetField(gradient, "botColor", (Color32)Color.blue);
        foreach (UIVertex v in Verts(image))
        {
            Color32 want = v.position.y > 0 ? (Color32)Color.red : (Color32)Color.blue;
            Assert.Equal(want.r, v.color.r);
            Assert.Equal(want.b, v.color.b);
        }
    }

    [Fact]
    public void Outline8PutsEightOffsetCopiesUnderTheOriginal()
    {
        GameObject go = Ui("label", null, 0, 0);
        Image image = go.AddComponent<Image>();
        Outline8 outline = go.AddComponent<Outline8>();
        outline.effectColor = Color.black;
        outline.effectDistance = new Vector2(2, 3);
        List<UIVertex> verts = Verts(image);
        Assert.Equal(54, verts.Count);

        HashSet<Vector2> offsets = new HashSet<Vector2>();
        for (int k = 0; k < 8; k++)
        {
            Assert.Equal(0, verts[k * 6].color.r);
            offsets.Add((Vector2)(verts[k * 6].position - verts[48].position));
        }
        Assert.Equal(8, offsets.Count);
        foreach (Vector2 o in offsets) Assert.True(Mathf.Abs(o.x) <= 2 && Mathf.Abs(o.y) <= 3 && o != Vector2.zero);
        Assert.Equal(new Vector3(-50, -50, 0), verts[48].position);
        Assert.Equal(255, verts[48].color.r);
    }

    class ShiftShadow : ModifiedShadow
    {
        public override void ModifyVertices(List<UIVertex> verts)
        {
            for (int i = 0; i < verts.Count; i++) { UIVertex v = verts[i]; v.position.x += 10; verts[i] = v; }
        }
    }

    [Fact]
    public void ModifiedShadowHandsTheTriangleStreamToItsSubclass()
    {
        GameObject go = Ui("label", null, 0, 0);
        Image image = go.AddComponent<Image>();
        go.AddComponent<ShiftShadow>();
        Verts(image);
        List<UIVertex> verts = Verts(image);
        Assert.Equal(6, verts.Count);
        Assert.Equal(-40, verts[0].position.x);
        Assert.Equal(60, verts[2].position.x);
    }

    [Fact]
    public void ImageWithHoleLeavesTheCentreCellOpen()
    {
        GameObject go = Ui("mask", null, 0, 0, 400, 400);
        ImageWithHole hole = go.AddComponent<ImageWithHole>();
        hole.SetHeightWidth(40, 100);
        hole.SetCenter(20, -10);
        List<UIVertex> verts = Verts(hole);
        Assert.Equal(48, verts.Count);

        System.Func<Vector2, bool> covered = p =>
        {
            for (int q = 0; q < verts.Count; q += 6)
            {
                Vector3 a = verts[q].position, b = verts[q + 2].position;
                if (p.x > a.x && p.x < b.x && p.y > a.y && p.y < b.y) return true;
            }
            return false;
        };
        Assert.False(covered(new Vector2(20, -10)));
        Assert.False(covered(new Vector2(-29, 9)));
        Assert.True(covered(new Vector2(-31, 0)));
        Assert.True(covered(new Vector2(20, 11)));
        Assert.True(covered(new Vector2(-190, -190)));
        Assert.True(covered(new Vector2(190, 190)));
    }
}

public class UiMoverTests : UiTest
{
    [Fact]
    public void MoveBySpeedWrapsPausesAndHoldsASmoothSpeed()
    {
        MoveBySpeed mover = new GameObject("bg").AddComponent<MoveBySpeed>();
        mover.speed = 10;
        mover.lengthToRestar = 100;
        Frames(10);
        Assert.Equal(10f, mover.transform.localPosition.x, 3);
        Frames(93);
        Assert.Equal(3f, mover.transform.localPosition.x, 2);
        mover.SetPause(true);
        Frames(10);
        Assert.Equal(3f, mover.transform.localPosition.x, 2);

        mover.SetPause(false);
        mover.SetSpeedSmoothly(20, 1);
        Frames(5);
        Assert.Equal(15f, mover.GetSpeed(), 3);
        Frames(30);
        Assert.Equal(20f, mover.GetSpeed(), 3);
        mover.SetSpeedSmoothly(4, 2);
        Frames(30);
        Assert.Equal(4f, mover.GetSpeed(), 3);
    }

    [Fact]
    public void MoveBySpeedRampsUpFromAndDownToAStandstill()
    {
        MoveBySpeed mover = new GameObject("bg").AddComponent<MoveBySpeed>();
        mover.SetSpeedSmoothly(90, 1);
        Frames(5);
        Assert.Equal(45f, mover.GetSpeed(), 3);
        // 45 less 7 steps of 45 / 0.7 leaves a float remainder above 0
        mover.SetSpeedSmoothly(0, 0.7f);
        Frames(10);
        mover.SetSpeed(60);
        Frames(1);
        Assert.Equal(60f, mover.GetSpeed(), 3);
    }

    [Fact]
    public void MoveToPointGoesStraightAtZeroAndArcsOtherwiseCallingBackOnce()
    {
        MoveToPoint mover = new GameObject("m").AddComponent<MoveToPoint>();
        int done = 0;
        mover.transform.localPosition = new Vector3(0, 100, 0);
        mover.StartToMove(new Vector3(100, 100, 0), 1, 0, 30, () => done++);
        Frames(5);
        Assert.Equal(new Vector3(50, 100, 0), mover.transform.localPosition);
        Frames(10);
        Assert.Equal(1, done);

        mover.transform.localPosition = new Vector3(0, 100, 0);
        mover.StartToMove(new Vector3(100, 100, 0), 1, 90, 30, () => done++);
        Frames(5);
        Assert.True(mover.transform.localPosition.y > 110);
        Assert.Equal(45f, mover.transform.localEulerAngles.z, 2);
        Frames(10);
        Assert.Equal(2, done);
        Assert.Equal(100f, mover.transform.localPosition.x, 1);
    }

    [Fact]
    public void ITweenDialSpinsToTheSectorOfItsIndex()
    {
        ITweenDial dial = new GameObject("dial").AddComponent<ITweenDial>();
        dial.curve = AnimationCurve.Linear(0, 0, 1, 1);
        dial.ItemIndex = 3;
        Frames(46);
        Assert.True(Mathf.Abs(dial.transform.localEulerAngles.z - 121) > 1);
        Frames(50);
        Assert.Equal(121f, dial.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void JiGuangLaserHitsTheCircleAndHidesTheHitOnAMiss()
    {
        Transform root = new GameObject("root").transform;
        Transform laser = new GameObject("laser").transform;
        Transform hit = new GameObject("hit").transform;
        Transform circle = new GameObject("circle").transform;
        laser.SetParent(root, false);
        hit.SetParent(root, false);
        circle.SetParent(root, false);
        circle.localPosition = new Vector3(0, -5, 0);
        JiGuangRotateMono mono = laser.gameObject.AddComponent<JiGuangRotateMono>();
        mono.Init(laser, hit, circle, 1);
        mono.DoRotate(3, 0, 90, 1);
        Frames(1, 0.0001f);
        Assert.True(hit.gameObject.activeSelf);
        Assert.Equal(-5f, hit.localPosition.y, 2);
        Frames(5);
        Assert.Equal(45f, laser.localEulerAngles.z, 1);
        Assert.False(hit.gameObject.activeSelf);
        Frames(30);
        Assert.Equal(90f, laser.localEulerAngles.z, 1);
    }
}

public class UiAdjustTests : UiTest
{
    [Fact]
    public void DelayToShowChildrenHidesThenShowsThem()
    {
        GameObject go = new GameObject("panel");
        new GameObject("a").transform.SetParent(go.transform);
        go.SetActive(false);
        go.AddComponent<DelayToShowChildren>().delayTime = 0.5f;
        go.SetActive(true);
        Assert.False(go.transform.GetChild(0).gameObject.activeSelf);
        Frames(6);
        Assert.True(go.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ParticleAdjustorTakesItsScaleFromTheLuaMonoBehaviourParent()
    {
        GameObject frame = new GameObject("frame");
        frame.AddComponent<sluaAux.luaMonoBehaviour>();
        frame.transform.localScale = Vector3.one * 0.000902109f * 2;
        GameObject fx = new GameObject("fx");
        fx.transform.SetParent(frame.transform, false);
        fx.AddComponent<ParticleAdjustor>();
        ParticleAdjustor loose = new GameObject("loose").AddComponent<ParticleAdjustor>();
        Frames(1);
        Assert.Equal(2f, fx.transform.localScale.x, 3);
        Assert.Equal(1f, loose.transform.localScale.x);
    }

    [Fact]
    public void CameraAjustorZoomsOutOnANarrowerScreen()
    {
        int width = Screen.width;
        try
        {
            Screen.width = 600;
            GameObject ortho = new GameObject("ortho", typeof(Camera));
            ortho.AddComponent<CameraAjustor>();
            Assert.Equal(6f, ortho.GetComponent<Camera>().orthographicSize, 3);
            ortho.GetComponent<CameraAjustor>().SetOrthographicSize(10);
            Assert.Equal(12f, ortho.GetComponent<Camera>().orthographicSize, 3);

            GameObject persp = new GameObject("persp", typeof(Camera));
            persp.GetComponent<Camera>().orthographic = false;
            CameraAjustor adjustor = persp.AddComponent<CameraAjustor>();
            Assert.Equal(60f * 0.97f * 1.2f, persp.GetComponent<Camera>().fieldOfView, 2);
            adjustor.SetFieldOfView(50);
            Assert.Equal(50f * 0.97f * 1.2f, persp.GetComponent<Camera>().fieldOfView, 2);

            Screen.width = 720;
            adjustor.SetFieldOfView(50);
            Assert.Equal(50f, persp.GetComponent<Camera>().fieldOfView, 3);
        }
        finally
        {
            Screen.width = width;
        }
    }
}
