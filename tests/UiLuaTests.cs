/*
 * Drives UI components as the game's Lua side does: each test starts a script that defines global
 * functions, then C# calls them with engine objects. After that it simulates pointer events or
 * SendMessage calls, or just runs frames, and reads back the globals the callbacks wrote.
 * UiLuaTests covers both button listeners, MouseEventMono's delegates and named Lua handlers,
 * BezierMove and OilBezier movement, and HelperTools. UiBattleTests checks FaSheQiRotateMono
 * firing pooled MonsterBullets at a circle inside a battle scene.
 */
using System;
using sluaAux;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

/// <summary>The UI components as the game's Lua side drives them: the host hands its objects to a script function.</summary>
public class UiLuaTests : LuaSceneTest
{
    /// <summary>
    /// Looks up a global Lua function by name and calls it with C# objects, which is how the host
    /// hands components to the scripts here.
    /// </summary>
    static object Call(string function, params object[] args)
    {
        return luaSvrManager.getInstance().luaSvr.luaState.getFunction(function).call(args);
    }

    [Fact]
    public void ButtonsBoundFromLuaGetTheirEvents()
    {
        Start(@"
            calls = ''
            local function f(kind) return function(go, i, s) calls = calls .. kind .. ':' .. go.name .. i .. s .. ' ' end end
            function Run(btn, btn2)
                for _, kind in ipairs({'onClick', 'onDoubleClick', 'onPress', 'onUp', 'longPress'}) do
                    ButtonEventListener.Bind(btn, kind, f(kind), 3, 'a')
                end
                ButtonEventListener2.Bind(btn2, 'onClick', f('click'), 4, 'b')
                ButtonEventListener2.Bind(btn2, 'longPressUpdate', f('update'), 4, 'b')
            end
            function Finish(btn)
                ButtonEventListener.Get(btn):TriggerButton(9, '')
                ButtonEventListener.Remove(btn)
            end
            return {}");
        GameObject btn = new GameObject("b1"), btn2 = new GameObject("b2");
        Call("Run", btn, btn2);
        ButtonEventListener l = btn.GetComponent<ButtonEventListener>();
        Frames(5);
        // With 0.1 s frames, this click after 0.5 s fires onClick; the next one 0.1 s later fires
        // onDoubleClick in place of a second onClick; after another 0.5 s a click is a plain
        // onClick again.
        l.OnPointerClick(UiTest.Ptr(0, 0));
        Frames(1);
        l.OnPointerClick(UiTest.Ptr(0, 0));
        Frames(5);
        l.OnPointerClick(UiTest.Ptr(0, 0));
        // A 0.2 s hold ends with only onUp; the 0.6 s hold that follows adds onPress before onUp
        // and longPress after it.
        l.OnPointerDown(UiTest.Ptr(0, 0));
        Frames(2);
        l.OnPointerUp(UiTest.Ptr(0, 0));
        l.OnPointerDown(UiTest.Ptr(0, 0));
        Frames(6);
        l.OnPointerUp(UiTest.Ptr(0, 0));
        // TriggerButton supplies 9 as the number while the string stays the bound 'a'; Remove then
        // deletes the component.
        Call("Finish", btn);
        Assert.Equal("onClick:b13a onDoubleClick:b13a onClick:b13a onUp:b13a onPress:b13a onUp:b13a longPress:b13a onClick:b19a ", Lua("calls"));
        Assert.Null(btn.GetComponent<ButtonEventListener>());

        // In 2, a click that ends a drag fires nothing; a hold repeats longPressUpdate every 0.5 s or more.
        luaSvrManager.getInstance().luaSvr.luaState.doString("calls = ''");
        ButtonEventListener2 l2 = btn2.GetComponent<ButtonEventListener2>();
        l2.OnBeginDrag(UiTest.Ptr(0, 0));
        l2.OnDrag(UiTest.Ptr(0, 50));
        l2.OnPointerClick(UiTest.Ptr(0, 50));
        l2.OnEndDrag(UiTest.Ptr(0, 50));
        l2.OnPointerClick(UiTest.Ptr(0, 0));
        l2.OnPointerDown(UiTest.Ptr(0, 0));
        // Four 0.3 s frames hold for 1.2 s, enough for two longPressUpdate calls; none follow
        // after release.
        Frames(4, 0.3f);
        l2.OnPointerUp(UiTest.Ptr(0, 0));
        Frames(4, 0.3f);
        Assert.Equal("click:b24b update:b24b update:b24b ", Lua("calls"));
    }

    [Fact]
    public void MouseEventMonoMessagesReachItsDelegatesAndLuaCallback()
    {
        Start(@"
            lua = ''
            function OnMonHover(go) lua = lua .. 'hover' .. go.name .. ' ' end
            function OnMonPress(go) lua = lua .. 'press' .. go.name .. ' ' end
            function OnMonClick(go) lua = lua .. 'click' .. go.name end
            function Run(mono)
                seen = ''
                local function f(kind) return function(go, to) seen = seen .. kind .. go.name .. (to and to.name or '') .. ' ' end end
                mono.onHover = f('hover') mono.onMouseDown = f('down') mono.onMouseUp = f('up')
                mono.onClick = f('click') mono.onDragOver = f('over') mono.onDragEnd = f('end')
                mono:RegisterLuaHandler(1, 'OnMonHover') mono:RegisterLuaHandler(2, 'OnMonPress') mono:RegisterLuaHandler(3, 'OnMonClick')
            end
            return {}");
        GameObject go = new GameObject("mon");
        Call("Run", go.AddComponent<MouseEventMono>());
        // OnHover(false) fires no delegate, while OnPress true and false map to onMouseDown and
        // onMouseUp.
        go.SendMessage("OnHover", true);
        go.SendMessage("OnHover", false);
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
        // onDragOver gets the dragged object first and this object second, which gives
        // "overpiecemon".
        go.SendMessage("OnDragOver", new GameObject("piece"));
        go.SendMessage("OnDragEnd");
        Assert.Equal("hovermon downmon upmon clickmon overpiecemon endmon ", Lua("seen"));
        // Hover and press were each sent twice, yet each named handler runs once.
        Assert.Equal("hovermon pressmon clickmon", Lua("lua"));
    }

    [Fact]
    public void BezierMoveFromLuaFollowsItsCurvePausesAndReportsArrival()
    {
        Start(@"
            function Run(mover)
                done = ''
                mover.OnComplete = function(go, i, s) done = done .. go.name .. i .. s end
                mover:ResetData({x=0, y=0, z=0}, {x=50, y=100, z=0}, {x=100, y=0, z=0}, 1, 0.2)
                mover:SetComplete(7, 'x')
                mover:StartMove()
            end
            function Pause(mover, on) if on then mover:PauseMove() else mover:StartMove() end end
            return {}");
        BezierMove mover = new GameObject("b").AddComponent<BezierMove>();
        Call("Run", mover);
        Frames(7);
        // At 0.7 s this is the quadratic curve through (0,0), (50,100) and (100,0) at t = 0.5:
        // 0.25·(0,0) + 0.5·(50,100) + 0.25·(100,0) = (50,50).
        Assert.Equal(new Vector3(50, 50, 0), mover.transform.localPosition);
        Call("Pause", mover, true);
        // PauseMove freezes the point across ten frames; StartMove then resumes from there, not
        // from the start.
        Frames(10);
        Assert.Equal(new Vector3(50, 50, 0), mover.transform.localPosition);
        Call("Pause", mover, false);
        Frames(10);
        Assert.Equal(new Vector3(100, 0, 0), mover.transform.localPosition);
        // OnComplete gets the 7 and 'x' set by SetComplete.
        Assert.Equal("b7x", Lua("done"));
    }

    [Fact]
    public void OilBezierMovesToItsEndAndCallsOilBehaviorComplete()
    {
        Start(@"
            function OilBehaviorComplete(go) oilDone = go.name end
            function Run(oil) oil:setBezier({x=0, y=0, z=0}, {x=6, y=0, z=0}, 1, 0.5, 0.2, 1) end
            return {}");
        GameObject go = new GameObject("oil");
        Animator animator = UiTest.Ui("Icon", go.transform, 0, 0).AddComponent<Animator>();
        // OilBezier is found by its assembly-qualified name in the Game assembly and added through
        // the non-generic AddComponent.
        Call("Run", go.AddComponent(Type.GetType("OilBezier, Game")));
        Frames(8);
        // After 0.8 s the Animator on the Icon child is enabled and in its named state.
        Assert.True(animator.enabled);
        Assert.Equal("jinbidiaoluoAnimation", animator.currentState);
        Frames(10);
        // At 1.8 s the callback has not run; by 3.0 s it has, and x is 6 within one decimal.
        Assert.Null(Lua("oilDone"));
        Frames(12);
        Assert.Equal("oil", Lua("oilDone"));
        Assert.Equal(6f, go.transform.position.x, 1);
    }

    [Fact]
    public void HelperToolsFromLua()
    {
        Start(@"
            function Run(panel, text, image, anim, shadow)
                local H = HelperTools
                len, empty, byText = H.GetStrFontlen('aA中'), H.GetStrFontlen(''), H.GetStrFontlenByText(text, 'ab')
                local rich = '<color=#ff0000>red</color> and <color=#00ff00>green</color>'
                richCount, namedCount = H.RemoveStringRich(rich), H.RemoveStringRich('<color=red>a</color><color=#00ff00>green</color>')
                local _, n = H.StringRichCount(0, rich, 0)
                richCount2 = n
                H.SetCanvas(panel, 5) H.SetCanvas(panel, 5)
                sort, noSort = H.GetCanvasSort(panel, 3), H.GetCanvasSort(text.gameObject, 3)
                H.SetCanvasByValue(text.gameObject, 7)
                H.DoMoveByRectTransform(panel.transform, {x=100, y=50})
                fade = H.DoFacade(image.gameObject)
                H.DoFacadeTime(text.gameObject, 0.2, 1)
                H.SetTextColor(text.gameObject, {r=1, g=0, b=0, a=1}, {r=0, g=0, b=1, a=1})
                H.SetRaycaster(panel, false)
                H.SetColorShodow(shadow, {r=1, g=1, b=1, a=1}, true, '#00ff00')
                H.PlayAnimationLoop(anim, 'idle')
                H.SetSortingGroupByValue(panel, 4)
                a1 = H.GetAngleByVector3({x=1, y=0, z=0}, {x=0, y=1, z=0})
                a2 = H.GetAngleByVector3({x=0, y=1, z=0}, {x=1, y=0, z=0})
                dir = H.GetAngleByDirection({x=0, y=0, z=0}, {x=1, y=1, z=0}, {x=0, y=1, z=0})
                H.SetSpriteRenderSortingOrderInChildRen(panel, 9)
            end
            function Later(anim) HelperTools.KillTweener(fade) HelperTools.StopAnimationAtFirstFrame(anim, 'idle') end
            return {}");
        GameObject panel = UiTest.Ui("panel", null, 0, 0);
        panel.AddComponent<Canvas>();
        panel.AddComponent<GraphicRaycaster>();
        SpriteRenderer[] sprites = { UiTest.Ui("s1", panel.transform, 0, 0).AddComponent<SpriteRenderer>(), UiTest.Ui("s2", panel.transform, 0, 0).AddComponent<SpriteRenderer>() };
        // s2 is deactivated so the final check shows that inactive sprite children get the order
        // too.
        sprites[1].gameObject.SetActive(false);
        Text text = UiTest.Ui("text", null, 0, 0).AddComponent<Text>();
        text.font = Font.CreateDynamicFontFromOSFont("Arial", 20);
        text.fontSize = 20;
        Outline outline = text.gameObject.AddComponent<Outline>();
        OutLineEx outlineEx = text.gameObject.AddComponent<OutLineEx>();
        Image image = UiTest.Ui("image", null, 0, 0).AddComponent<Image>();
        // Alpha starts at 0, so the fade on the image shows as a rise to 0.75.
        image.color = new Color(1, 1, 1, 0);
        Shadow shadow = image.gameObject.AddComponent<Shadow>();
        Animation anim = new GameObject("anim").AddComponent<Animation>();
        // Time is moved off 0 so StopAnimationAtFirstFrame has something to rewind.
        anim["idle"].time = 0.4f;

        Call("Run", panel, text, image, anim, shadow);
        Assert.Equal(40.0, Convert.ToDouble(Lua("len")));
        Assert.Equal(0.0, Convert.ToDouble(Lua("empty")));
        Assert.Equal(22.0, Convert.ToDouble(Lua("byText")));
        Assert.Equal(2.0, Convert.ToDouble(Lua("richCount")));
        Assert.Equal(2.0, Convert.ToDouble(Lua("namedCount")));
        Assert.Equal(2.0, Convert.ToDouble(Lua("richCount2")));
        Assert.Equal(13.0, Convert.ToDouble(Lua("sort")));
        Assert.Equal(0.0, Convert.ToDouble(Lua("noSort")));
        Canvas textCanvas = text.GetComponent<Canvas>();
        Assert.True(textCanvas.overrideSorting && textCanvas.sortingOrder == 7);
        // SetTextColor gives the second colour to both outline components and the first, red, to
        // the text.
        Assert.Equal(Color.blue, outline.effectColor);
        Assert.Equal(Color.blue, outlineEx.OutlineColor);
        Assert.False(panel.GetComponent<GraphicRaycaster>().enabled);
        Assert.Equal(Color.green, shadow.effectColor);
        Assert.True(anim.wrapMode == WrapMode.Loop && anim.isPlaying && anim["idle"].enabled);
        Assert.Equal(4, panel.GetComponent<SortingGroup>().sortingOrder);
        // Angles are signed: x to y is +90 and y to x is −90.
        Assert.Equal(90.0, (double)Lua("a1"), 3);
        Assert.Equal(-90.0, (double)Lua("a2"), 3);
        Assert.Equal(-45.0, (double)Lua("dir"), 3);
        Assert.All(sprites, s => Assert.Equal(9, s.sortingOrder));

        Frames(5);
        // Five 0.1 s frames are enough for the rect move to land and the image fade to settle.
        Assert.Equal(new Vector2(100, 50), ((RectTransform)panel.transform).anchoredPosition);
        Assert.Equal(0.75f, image.color.a, 3);
        Call("Later", anim);
        Frames(5);
        // After KillTweener and five more frames, the alpha has not moved.
        Assert.Equal(0.75f, image.color.a, 3);
        // Red from SetTextColor, with alpha 0.2 after DoFacadeTime(text, 0.2, 1) has run.
        Assert.Equal(new Color(1, 0, 0, 0.2f), text.color);
        Assert.True(anim["idle"].time == 0 && !anim["idle"].enabled);
    }
}

public class UiBattleTests : BattleSceneTest
{
    /// <summary>
    /// Counts active children of Battle/Planes whose names start with Bullet, the darts in flight.
    /// </summary>
    static int Darts()
    {
        int n = 0;
        foreach (Transform t in UI.Controller.UIManager.uiRoot.transform.Find("Battle/Planes"))
            if (t.gameObject.activeSelf && t.name.StartsWith("Bullet")) n++;
        return n;
    }

    [Fact]
    public void FaSheQiSweepsAndFiresMonsterBulletsAtTheGuardCircle()
    {
        StartBattle("BattleManager.bulletSys:AddBulletPool('dart', 'MonsterBullet', prefabs:Find('Bullet').gameObject, planes, 3, false)");
        Transform battle = UI.Controller.UIManager.uiRoot.transform.Find("Battle");
        GameObject thrower = UiTest.Ui("FaSheQi", battle, 0, 0);
        FaSheQiRotateMono mono = thrower.AddComponent<FaSheQiRotateMono>();
        mono.Init(5, "dart", "hit", thrower.transform, battle.Find("Guard"), 100);
        mono.DoRotate(2, 55, 65, 0.2f, 2000, 0);
        Frames(2, 0.05f);
        // After two 0.05 s frames, all three darts in the pool are out.
        Assert.Equal(3, Darts());

        Frames(8, 0.05f);
        Transform boom = UI.Controller.UIManager.uiRoot.transform.Find("Battle/Effects/baohuzhaoshouji");
        Assert.True(boom != null && boom.gameObject.activeSelf);
        // The hit effect lies exactly 100 units, the last Init argument, from (0,-500,0).
        Assert.Equal(100f, Vector3.Distance(boom.localPosition, new Vector3(0, -500, 0)), 0);
        Frames(30, 0.05f);
        // After 30 more frames, every dart has gone back.
        Assert.Equal(0, Darts());

        // with the circle's node under a shifted parent, the two misses still fly along their rays
        Transform circle = UiTest.Ui("Circle", UiTest.Ui("Holder", battle, 300, 0).transform, -300, -400).transform;
        mono.Init(5, "dart", "hit", thrower.transform, circle, 100);
        mono.DoRotate(1, 60, 60, 0.2f, 2000, 0);
        Frames(3, 0.05f);
        var angles = new System.Collections.Generic.List<float>();
        foreach (Transform t in battle.Find("Planes"))
            if (t.gameObject.activeSelf && t.name.StartsWith("Bullet")) angles.Add(Mathf.Round(Mathf.Atan2(t.localPosition.y, t.localPosition.x) * Mathf.Rad2Deg));
        angles.Sort();
        // Angles of the dart positions, measured from the Planes origin and sorted, are three
        // directions 120° apart, one straight down.
        Assert.Equal(new float[] { -90, 30, 150 }, angles);
        Assert.Equal("", errors);
    }
}
