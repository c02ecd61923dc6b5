/*
 * Turns Unity pointer and submit events on a UI object into callbacks that receive the object plus
 * a shared int and string parameter; Lua code registers these through Bind or by assigning the
 * delegate fields. OnPointerDown starts a press animation and either fires onPress at once or,
 * when a long-press handler is bound, starts a hold timer that Update advances. OnPointerUp
 * reverses the animation, fires onUp, and resolves the hold into onLongPressed or onPress.
 * OnPointerClick separates single from double clicks. For scaling transitions, a coroutine can
 * replay the click at the end of the frame when the EventSystem has not delivered one.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using SLua;
using System.Collections.Generic;

[CustomLuaClass]
public class ButtonEventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, ISubmitHandler
{
    /// <summary>
    /// Every callback gets this component's GameObject plus the shared iParam and sParam values.
    /// </summary>
    public delegate void VoidDelegate(GameObject go, int iParam, string sParam);

    public VoidDelegate onClick;

    public VoidDelegate onDoubleClick;

    public VoidDelegate onPress;

    public VoidDelegate onUp;

    public VoidDelegate onSubmit;

    public VoidDelegate onLongPressed;

    /// <summary>
    /// Hold length in seconds at which a release counts as a long press; OnPointerUp compares
    /// longLastTime against it.
    /// </summary>
    private float longPresseTime = 0.5f;

    /// <summary>
    /// Unscaled time of the previous click; OnPointerClick measures the 0.3 second double-click
    /// window from it.
    /// </summary>
    private float lastRealTime;

    /// <summary>
    /// Hold time accumulated by Update with scaled Time.deltaTime, but only while longBegin is set
    /// and onLongPressed is bound.
    /// </summary>
    private float longLastTime;

    private bool longPresState;

    private bool longBegin;

    private bool bPressed;

    /// <summary>
    /// A single pair serves every callback, and every Bind call overwrites it, even for an
    /// unrecognised sType.
    /// </summary>
    public int iParam;
    public string sParam;

    /// <summary>
    /// Filled only when bGetPos is set, before any click callback runs, so handlers can read the
    /// click location.
    /// </summary>
    public Vector2 clickPosition;
    public bool bGetPos;

    /// <summary>
    /// Cleared on each press and set by OnPointerClick, so needClick can tell whether the
    /// EventSystem already delivered the click.
    /// </summary>
    private bool bRunClickFunc;

    private void Start()
    {
        // The rest scale that all press and release animations start from and return to.
        originalScale = transform.localScale;
    }

    /// <summary>
    /// Returns the existing listener or adds one; in both cases any Button component on the object
    /// is destroyed, so only this listener reacts to clicks.
    /// </summary>
    public static ButtonEventListener Get(GameObject go)
    {
        ButtonEventListener listener = go.GetComponent<ButtonEventListener>();
        if (go.GetComponent<Button>() != null) Destroy(go.GetComponent<Button>()); //部分按钮已挂button和ButtonEventListener
        if (null == listener) listener = go.AddComponent<ButtonEventListener>();

        return listener;
    }

    public static void Remove(GameObject go)
    {
        ButtonEventListener listener = go.GetComponent<ButtonEventListener>();
        if (listener == null) return;

        // Only these three delegates are cleared before the component is destroyed immediately, in
        // the same frame rather than at frame end.
        listener.onClick = null;
        listener.onPress = null;
        listener.onLongPressed = null;
        DestroyImmediate(listener);
        listener = null;
    }

    /// <summary>
    /// Recognises only the five names below; onSubmit has to be assigned directly. A later Bind of
    /// the same name replaces the earlier handler.
    /// </summary>
    public static void Bind(GameObject go, string sType, VoidDelegate func, int iParam, string sParam)
    {
        ButtonEventListener listener = ButtonEventListener.Get(go);
        if (listener == null)
        {
            Debug.LogError(go.name + " 上还有Button");
            return;
        }
        switch (sType)
        {
            case "onClick":
                listener.onClick = func;
                break;
            case "onDoubleClick":
                listener.onDoubleClick = func;
                break;
            case "onPress":
                listener.onPress = func;
                break;
            case "onUp":
                listener.onUp = func;
                break;
            case "longPress":
                listener.onLongPressed = func;
                break;
        }
        listener.iParam = iParam;
        listener.sParam = sParam;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        bRunClickFunc = true;
        if (bGetPos)
        {
            clickPosition = eventData.position;
        }

        // Example: clicks at 10.00s and 10.25s are 0.25s apart, so the second one fires
        // onDoubleClick instead of onClick. The first click has already fired onClick if one is
        // bound.
        if (onDoubleClick != null && eventData.button == PointerEventData.InputButton.Left && (Time.realtimeSinceStartup - lastRealTime) <= 0.3f)
        {
            // Resetting the stamp means a third quick click starts a new pair instead of counting
            // as another double click.
            lastRealTime = 0;
            onDoubleClick(gameObject, iParam, sParam);
            return;
        }

        if (onClick != null && eventData.button == PointerEventData.InputButton.Left)
        {
            if (gameObject.tag != "noClickSound")
                UtilTools.PlaySoundEffect("Sounds/audio/ClickSound", 3f, false, 1f, null, 1, 0f);
            onClick(gameObject, iParam, sParam);
        }

        // Reached by every click that is not a double click, including non-left buttons, so any
        // such click restarts the double-click window.
        lastRealTime = Time.realtimeSinceStartup;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        bRunClickFunc = false;
        bPressed = true;
        DoPressAction();
        // With no long-press handler, onPress fires on pointer down; otherwise onPress is deferred
        // to release and fires only for a short hold.
        if (onLongPressed == null)
        {
            if (onPress != null && eventData.button == PointerEventData.InputButton.Left)
            {
                onPress(gameObject, iParam, sParam);
            }
        }
        else
        {
            if (onLongPressed != null && eventData.button == PointerEventData.InputButton.Left && !longBegin)
            {
                // The timer restarts only when no hold is already running.
                longBegin = true;
                longLastTime = 0f;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        DoUpAction();
        if (onUp != null && eventData.button == PointerEventData.InputButton.Left)
        {
            onUp(gameObject, iParam, sParam);
        }
        if (onLongPressed != null && eventData.button == PointerEventData.InputButton.Left && longBegin)
        {
            longBegin = false;
            // Example: a 0.7s hold is at least 0.5, so it fires onLongPressed; a 0.3s hold fires
            // onPress instead, if one is bound.
            if (longLastTime >= longPresseTime)
            {
                onLongPressed(gameObject, iParam, sParam);
            }
            else if (onPress != null)
            {
                onPress(gameObject, iParam, sParam);
            }
        }

        // Only for scaling transitions, and only when the pointer moved at most 10 pixels between
        // press and release, the click is queued for replay.
        if(onClick != null)
        {
            if (actionType == ButtonTransition.Both || actionType == ButtonTransition.ScaleTint)
            {
                if (Vector2.Distance(eventData.pressPosition, eventData.position) <= 10.0f)
                {
                    StartCoroutine(needClick(eventData));
                }
            }
        }
    }

    IEnumerator needClick(PointerEventData eventData)
    {
        // Waiting for the end of the frame lets the EventSystem's own click, sent after pointer
        // up, set bRunClickFunc first, so the click is not fired twice.
        yield return new WaitForEndOfFrame();
        if (this.gameObject != null && bRunClickFunc == false) //另外一条线程已经触发onclick
        {
            this.OnPointerClick(eventData);
        }
    }

    public void OnSubmit(BaseEventData eventData)
    {
        if (onSubmit != null)
        {
            onSubmit(gameObject, iParam, sParam);
        }
    }

    /// <summary>
    /// Fires onClick directly: no click sound, no double-click check, and bRunClickFunc is left
    /// unchanged.
    /// </summary>
    public void TriggerButton()
    {
        if (onClick != null)
        {
            onClick(gameObject, iParam, sParam);
        }
    }

    public void TriggerButton(int ip, string sp)
    {
        // A null or empty sp falls back to the stored sParam; ip is always passed as given.
        string str = string.IsNullOrEmpty(sp) ? sParam : sp;
        if (onClick != null)
        {
            onClick(gameObject, ip, str);
        }
    }

    public enum ButtonTransition
    {
        None,
        HighLightTint,
        ScaleTint,
        Both
    }
    /// <summary>
    /// Chooses which press and release effects DoPressAction and DoUpAction play; None plays
    /// neither.
    /// </summary>
    public ButtonTransition actionType = ButtonTransition.None;
    /// <summary>
    /// Pressed scale as a factor of the rest scale, e.g. 0.85 shrinks a scale of 1 to 0.85.
    /// </summary>
    public float scaleDelta = 0.85f;
    public float scaleDeltaTime = 0.06f;

    public float hightLightValue = 1.3f;

    private Vector3 originalScale;
    private Coroutine scale_coroutine;
    

    /// <summary>
    /// The scale always starts from originalScale, so a quick re-press restarts the shrink from
    /// rest instead of from the current size.
    /// </summary>
    private void DoPressAction()
    {
        switch (actionType)
        {
            case ButtonTransition.ScaleTint:
                this.Scale(originalScale, originalScale * scaleDelta, scaleDeltaTime);
                break;
            case ButtonTransition.HighLightTint:
                HighLightMono.Set(gameObject, hightLightValue, true);
                break;
            case ButtonTransition.Both:
                HighLightMono.Set(gameObject, hightLightValue, true);
                this.Scale(originalScale, originalScale * scaleDelta, scaleDeltaTime);
                break;
        }
    }

    private void DoUpAction()
    {
        // Stopping the shrink first keeps two coroutines from writing localScale at the same time.
        if (scale_coroutine != null) StopCoroutine(scale_coroutine);
        switch (actionType)
        {
            case ButtonTransition.ScaleTint:
                scale_coroutine = StartCoroutine(ScaleAnimation(scaleDeltaTime, scaleDeltaTime)); 
                break;
            case ButtonTransition.HighLightTint:
                HighLightMono.Reverse(gameObject, true);
                break;
            case ButtonTransition.Both:
                scale_coroutine = StartCoroutine(ScaleAnimation(scaleDeltaTime, scaleDeltaTime)); 
                HighLightMono.Reverse(gameObject, true);
                break;
        }
    }

    void Update()
    {
		if(onLongPressed != null && longBegin)
        {
            // Accumulates only while a hold is active; OnPointerUp reads the total.
            longLastTime += Time.deltaTime;
        }
    }

    #region 缩放 scale

    void Scale(Vector3 start_scale, Vector3 to_scale, float time)
    {
        // Only one scale coroutine runs at a time; starting a new one cancels the previous one.
        if (scale_coroutine != null) StopCoroutine(scale_coroutine);
        transform.localScale = start_scale;
        scale_coroutine = StartCoroutine(ScaleTo(to_scale, time));
    }

    /// <summary>
    /// Each frame lerps from the current scale with t = timer / time, so the motion eases out.
    /// Example: time 0.06 with 0.02s frames gives t = 0.33, 0.67, then 1, which lands exactly on
    /// the target; Vector3.Lerp clamps any larger t to 1.
    /// </summary>
    IEnumerator ScaleTo(Vector3 to_scale, float time)
    {
        float timer = 0f;

        while (timer <= time)
        {
            timer += Time.deltaTime;
            float t = timer / time;
            transform.localScale = Vector3.Lerp(transform.localScale, to_scale, t);
            yield return null;
        }
    }
    /// <summary>
    /// 缩放动画,直接使用coroutine调用
    /// </summary>
    IEnumerator ScaleAnimation(float scaleDeltaTimeAB, float scaleDeltaTimeBC)
    {
        // Release bounce in three phases of one duration each: overshoot to the rest scale plus
        // 0.15 on each axis (an absolute amount, not a factor), then dip to the midpoint, then
        // settle back on the rest scale. The default 0.06s phases total about 0.18s.
        Vector3 to_scale = originalScale + new Vector3(0.15f, 0.15f, 0.15f);
        float timer = 0f;

        while (timer <= scaleDeltaTimeAB)
        {
            timer += Time.deltaTime;
            float t = timer / scaleDeltaTimeAB;
            transform.localScale = Vector3.Lerp(transform.localScale, to_scale, t);
            yield return null;
        }

        // Midpoint of the pressed and the rest scale, e.g. (0.85 + 1) / 2 = 0.925 times the rest scale.
        to_scale = originalScale * (scaleDelta + 1) / 2.0f;

        timer = 0f;
        while (timer <= scaleDeltaTimeBC)
        {
            timer += Time.deltaTime;
            float t = timer / scaleDeltaTimeBC;
            transform.localScale = Vector3.Lerp(transform.localScale, to_scale, t);
            yield return null;
        }

        // The last phase ends at originalScale, so the button settles at its rest size even after
        // the overshoot.
        to_scale = originalScale;
        timer = 0f;
        while (timer <= scaleDeltaTimeBC)
        {
            timer += Time.deltaTime;
            float t = timer / scaleDeltaTimeBC;
            transform.localScale = Vector3.Lerp(transform.localScale, to_scale, t);
            yield return null;
        }
    }
    #endregion
}
