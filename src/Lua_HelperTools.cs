/*
 * Publishes the HelperTools utilities to Lua through SLua. They cover text measuring, canvas and
 * sorting-order changes, DOTween tweens, animation control and angle calculations. Almost every
 * wrapper forwards to a static HelperTools method. It reads arguments from stack index 1, because
 * there is no receiver object. It then pushes a true success flag, followed by any results.
 * Exceptions are converted into Lua errors. The Tweener handles that DoFacade_s and DoFacadeTime_s
 * return to Lua can later be handed back to KillTweener_s. reg builds the HelperTools type table
 * that maps each Lua name to these wrappers.
 */
using System;
using DG.Tweening;
using LuaInterface;
using SLua;
using UnityEngine;
using UnityEngine.UI;

public class Lua_HelperTools : LuaObject
{
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // The constructor is registered in reg, but every other function here is static and
            // needs no instance.
            HelperTools helperTools = new HelperTools();
            pushValue(l, true);
            pushValue(l, helperTools);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetStrFontlen_s(IntPtr l)
    {
        try
        {
            string content;
            // Static wrappers have no self on the stack, so the first argument is at index 1.
            // Instance wrappers like those in GuardSys start at index 2.
            checkType(l, 1, out content);
            int result = HelperTools.GetStrFontlen(content);
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int RemoveStringRich_s(IntPtr l)
    {
        try
        {
            string content;
            checkType(l, 1, out content);
            // The value handed back to Lua is the int that RemoveStringRich returns, pushed
            // unchanged after the flag.
            int result = HelperTools.RemoveStringRich(content);
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int StringRichCount_s(IntPtr l)
    {
        try
        {
            int index;
            checkType(l, 1, out index);
            string content;
            checkType(l, 2, out content);
            int count;
            checkType(l, 3, out count);
            // Lua has no ref parameters, so index and count are passed in as plain values. The
            // updated values are then pushed back as extra results. Example: a call with (0, s, 0)
            // returns true plus the new index and the new count, and the caller must use those
            // returned numbers.
            HelperTools.StringRichCount(ref index, content, ref count);
            pushValue(l, true);
            pushValue(l, index);
            pushValue(l, count);
            // Three values are returned: the flag, the updated index and the updated count.
            return 3;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int SetCanvas_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            int sort;
            checkType(l, 2, out sort);
            // Both this call and SetCanvasByValue_s take a GameObject and an int. What each does
            // with the int is decided inside HelperTools, not in these wrappers.
            HelperTools.SetCanvas(go, sort);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int DoMoveByRectTransform_s(IntPtr l)
    {
        try
        {
            RectTransform rectTransform;
            checkType<RectTransform>(l, 1, out rectTransform);
            Vector2 to = default(Vector2);
            checkType(l, 2, ref to);
            HelperTools.DoMoveByRectTransform(rectTransform, to);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int SetCanvasByValue_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            int order;
            checkType(l, 2, out order);
            HelperTools.SetCanvasByValue(go, order);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetCanvasSort_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            int order;
            checkType(l, 2, out order);
            // Although this is named as a getter, it still takes an order argument from index 2
            // and passes it through.
            int result = HelperTools.GetCanvasSort(go, order);
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int DoFacade_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            // The Tweener goes back to Lua as an object. A script that needs to cancel the tween
            // later must keep this handle.
            Tweener tweener = HelperTools.DoFacade(go);
            pushValue(l, true);
            pushValue(l, tweener);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int DoFacadeTime_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            float endValue;
            checkType(l, 2, out endValue);
            float duration;
            checkType(l, 3, out duration);
            // This reads the end value from index 2 and the duration from index 3. Swapping them
            // on the Lua side compiles fine but tweens with the wrong values.
            Tweener tweener = HelperTools.DoFacadeTime(go, endValue, duration);
            pushValue(l, true);
            pushValue(l, tweener);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int SetTextColor_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            Color mainColor = default(Color);
            // Both Color values are structs filled through ref, so they are default-initialised
            // before checkType writes into them.
            checkType(l, 2, ref mainColor);
            Color outlineColor = default(Color);
            checkType(l, 3, ref outlineColor);
            HelperTools.SetTextColor(go, mainColor, outlineColor);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int SetRaycaster_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            bool enable;
            checkType(l, 2, out enable);
            HelperTools.SetRaycaster(go, enable);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetStrFontlenByText_s(IntPtr l)
    {
        try
        {
            Text text;
            checkType<Text>(l, 1, out text);
            string content;
            checkType(l, 2, out content);
            float result = HelperTools.GetStrFontlenByText(text, content);
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int SetColorShodow_s(IntPtr l)
    {
        try
        {
            Shadow shadow;
            checkType<Shadow>(l, 1, out shadow);
            Color color = default(Color);
            checkType(l, 2, ref color);
            bool isRichText;
            checkType(l, 3, out isRichText);
            string value;
            checkType(l, 4, out value);
            // There are four positional arguments: shadow, color, the rich-text flag and a string.
            // The string is read even when the flag is false.
            HelperTools.SetColorShodow(shadow, color, isRichText, value);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int PlayAnimationLoop_s(IntPtr l)
    {
        try
        {
            Animation ani;
            checkType<Animation>(l, 1, out ani);
            string content;
            checkType(l, 2, out content);
            HelperTools.PlayAnimationLoop(ani, content);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int StopAnimationAtFirstFrame_s(IntPtr l)
    {
        try
        {
            Animation ani;
            checkType<Animation>(l, 1, out ani);
            string content;
            checkType(l, 2, out content);
            // This takes the same (Animation, string) pair as PlayAnimationLoop_s, so Lua passes
            // the same content string to start or stop a given animation.
            HelperTools.StopAnimationAtFirstFrame(ani, content);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int KillTweener_s(IntPtr l)
    {
        try
        {
            Tweener tweener;
            // The tweener must be an object that came out of DoFacade_s or DoFacadeTime_s earlier;
            // any non-Tweener value fails the type check.
            checkType<Tweener>(l, 1, out tweener);
            HelperTools.KillTweener(tweener);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int SetSortingGroupByValue_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            int order;
            checkType(l, 2, out order);
            HelperTools.SetSortingGroupByValue(go, order);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetAngleByVector3_s(IntPtr l)
    {
        try
        {
            Vector3 from = default(Vector3);
            checkType(l, 1, ref from);
            Vector3 to = default(Vector3);
            checkType(l, 2, ref to);
            // The float comes from HelperTools.GetAngleByVector3 and is returned unchanged after
            // the flag.
            float result = HelperTools.GetAngleByVector3(from, to);
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int GetAngleByDirection_s(IntPtr l)
    {
        try
        {
            Vector3 self = default(Vector3);
            checkType(l, 1, ref self);
            Vector3 target = default(Vector3);
            checkType(l, 2, ref target);
            Vector3 dir = default(Vector3);
            checkType(l, 3, ref dir);
            // The arguments are read in the order self, target, dir, from indices 1 to 3. Their
            // order matters because the wrapper matches them by position.
            float result = HelperTools.GetAngleByDirection(self, target, dir);
            pushValue(l, true);
            pushValue(l, result);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    public static int SetSpriteRenderSortingOrderInChildRen_s(IntPtr l)
    {
        try
        {
            GameObject go;
            checkType<GameObject>(l, 1, out go);
            int sortOrder;
            checkType(l, 2, out sortOrder);
            HelperTools.SetSpriteRenderSortingOrderInChildRen(go, sortOrder);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    public static void reg(IntPtr l)
    {
        getTypeTable(l, "HelperTools");
        // The _s suffix on these functions is what SLua's addMember uses to register them as
        // static functions on the HelperTools table.
        addMember(l, GetStrFontlen_s);
        addMember(l, RemoveStringRich_s);
        addMember(l, StringRichCount_s);
        addMember(l, SetCanvas_s);
        addMember(l, DoMoveByRectTransform_s);
        addMember(l, SetCanvasByValue_s);
        addMember(l, GetCanvasSort_s);
        addMember(l, DoFacade_s);
        addMember(l, DoFacadeTime_s);
        addMember(l, SetTextColor_s);
        addMember(l, SetRaycaster_s);
        addMember(l, GetStrFontlenByText_s);
        addMember(l, SetColorShodow_s);
        addMember(l, PlayAnimationLoop_s);
        addMember(l, StopAnimationAtFirstFrame_s);
        addMember(l, KillTweener_s);
        addMember(l, SetSortingGroupByValue_s);
        addMember(l, GetAngleByVector3_s);
        addMember(l, GetAngleByDirection_s);
        addMember(l, SetSpriteRenderSortingOrderInChildRen_s);
        // This completes the type table and attaches the constructor, so HelperTools can still be
        // instantiated from Lua even though all its registered functions are static.
        createTypeMetatable(l, constructor, typeof(HelperTools));
    }
}
