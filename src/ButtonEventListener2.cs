/*
 * Works like ButtonEventListener, turning pointer, submit and drag events into callbacks that
 * receive the object plus a shared int and string parameter. It adds two things: a drag suppresses
 * the click that follows it, and onLongPressedUpdate repeats every half second while the pointer
 * is held. Press flows from OnPointerDown, which starts the animation and the hold timers; Update
 * advances both timers and fires the repeating callback; OnPointerUp reverses the animation,
 * resolves the one-shot long press and stops the repeat. The drag flag set by OnDrag and the
 * bRunClickFunc flag both gate OnPointerClick. For scaling transitions the click can be replayed
 * at the end of the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.EventSystems;
using SLua;
using System.Collections.Generic;

[CustomLuaClass]
public class ButtonEventListener2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, ISubmitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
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
    /// Hold length in seconds after which a release fires onLongPressed instead of onPress.
    /// </summary>
    private float longPresseTime = 0.5f;

    /// <summary>
    /// Fired repeatedly while the pointer stays down, once every longUpdatePresseTime seconds.
    /// </summary>
    public VoidDelegate onLongPressedUpdate;

    /// <summary>
    /// Repeat interval for onLongPressedUpdate; the first call comes after one full interval.
    /// </summary>
    private float longUpdatePresseTime = 0.5f;

    /// <summary>
    /// Unscaled time of the previous click, used for the 0.3 second double-click window.
    /// </summary>
    private float lastRealTime;
    
    private float longLastTime;

    /// <summary>
    /// Counts up in Update and is reset to zero after each repeat call.
    /// </summary>
    private float longUpdateLastTime;

    private bool longPresState;

    private bool longBegin;

    private bool longUpdateBegin;

    private bool bPressed;

    /// <summary>
    /// A single pair shared by every callback and overwritten on each Bind call, even for an
    /// unrecognised sType.
    /// </summary>
    public int iParam;
    public string sParam;

    /// <summary>
    /// Filled only when bGetPos is set, before the drag check, so a drag still records where the
    /// pointer was released.
    /// </summary>
    public Vector2 clickPosition;
    public bool bGetPos;

    /// <summary>
    /// Cleared on press and set at the start of OnPointerClick, even when a drag then suppresses
    /// the click, so needClick does not replay a dragged click.
    /// </summary>
    private bool bRunClickFunc;

    private void Start()
    {
        // The rest scale that all press and release animations start from and return to.
        originalScale = transform.localScale;
    }

    /// <summary>
    /// Returns the existing listener or adds one, and in both cases destroys any Button component
    /// on the object.
    /// </summary>
    public static ButtonEventListener2 Get(GameObject go)
    {
        ButtonEventListener2 listener = go.GetComponent<ButtonEventListener2>();
        if (go.GetComponent<Button>() != null) Destroy(go.GetComponent<Button>()); //部分按钮已挂button和ButtonEventListener
        if (null == listener) listener = go.AddComponent<ButtonEventListener2>();

        return listener;
    }

    public static void Remove(GameObject go)
    {
        ButtonEventListener2 listener = go.GetComponent<ButtonEventListener2>();
        if (listener == null) return;

        // Only these four delegates are cleared before the component is destroyed immediately.
        listener.onClick = null;
        listener.onPress = null;
        listener.onLongPressed = null;
        listener.onLongPressedUpdate = null;
        DestroyImmediate(listener);
        listener = null;
    }

    /// <summary>
    /// Recognises six names, including longPressUpdate for the repeating callback; onSubmit has to
    /// be assigned directly.
    /// </summary>
    public static void Bind(GameObject go, string sType, VoidDelegate func, int iParam, string sParam)
    {
        ButtonEventListener2 listener = ButtonEventListener2.Get(go);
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
            case "longPressUpdate":
                listener.onLongPressedUpdate = func;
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

        // A drag in progress swallows the click, and lastRealTime is not updated, so the
        // double-click window is not restarted either.
        if (bDraging)
            return;

        // Example: clicks at 4.00s and 4.20s are 0.2s apart, which is within 0.3, so the second
        // one fires onDoubleClick; the stamp then resets so a third click starts a new pair.
        if (onDoubleClick != null && eventData.button == PointerEventData.InputButton.Left && (Time.realtimeSinceStartup - lastRealTime) <= 0.3f)
        {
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

        // Every non-double click that reaches here, of any pointer button, restarts the
        // double-click window.
        lastRealTime = Time.realtimeSinceStartup;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        bRunClickFunc = false;
        bPressed = true;
        DoPressAction();
        // If either long-press handler is bound, onPress does not fire on pointer down. When only
        // onLongPressedUpdate is bound, onPress never fires at all, because the release path that
        // calls it also requires onLongPressed.
        if (onLongPressed == null && onLongPressedUpdate == null)
        {
            if (onPress != null && eventData.button == PointerEventData.InputButton.Left)
            {
                onPress(gameObject, iParam, sParam);
            }
        }
        else
        {
            // Each timer starts only when its hold is not already running.
            if (onLongPressed != null && eventData.button == PointerEventData.InputButton.Left && !longBegin)
            {
                longBegin = true;
                longLastTime = 0f;
            }
            if (onLongPressedUpdate != null && eventData.button == PointerEventData.InputButton.Left && !longUpdateBegin)
            {
                longUpdateBegin = true;
                longUpdateLastTime = 0f;
                Debug.LogError("longUpdateLastTime");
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
            // Example: a 0.6s hold fires onLongPressed; a 0.4s hold fires onPress, if one is
            // bound.
            if (longLastTime >= longPresseTime)
            {
                onLongPressed(gameObject, iParam, sParam);
            }
            else if (onPress != null)
            {
                onPress(gameObject, iParam, sParam);
            }
        }
        // Releasing stops the repeat; the interval timer is reset at the next press.
        if(onLongPressedUpdate != null && eventData.button == PointerEventData.InputButton.Left && longUpdateBegin)
        {
            longUpdateBegin = false;
        }

        // For scaling transitions only, a release within 10 pixels of the press queues a click
        // replay.
        if (onClick != null)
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
        // up, run first and set bRunClickFunc.
        yield return new WaitForEndOfFrame();
        if(this.gameObject != null && bRunClickFunc == false) //另外一条线程已经触发onclick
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

    public enum ButtonTransition
    {
        None,
        HighLightTint,
        ScaleTint,
        Both
    }
    /// <summary>
    /// Chooses which press and release effects play; None plays neither.
    /// </summary>
    public ButtonTransition actionType = ButtonTransition.None;
    /// <summary>
    /// Pressed scale as a factor of the rest scale, e.g. 0.85 shrinks 1 to 0.85.
    /// </summary>
    public float scaleDelta = 0.85f;
    public float scaleDeltaTime = 0.06f;

    public float hightLightValue = 1.3f;

    private Vector3 originalScale;
    private Coroutine scale_coroutine;

    /// <summary>
    /// True from the first OnDrag until OnEndDrag. Because OnBeginDrag leaves it unset, a drag that
    /// produces no OnDrag call does not block the click.
    /// </summary>
    bool bDraging = false;

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        bDraging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        bDraging = false;
    }

    /// <summary>
    /// Fires onClick directly, with no sound, no drag check and no double-click check.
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
        // A null or empty sp falls back to the stored sParam.
        string str = string.IsNullOrEmpty(sp) ? sParam : sp;
        if (onClick != null)
        {
            onClick(gameObject, ip, str);
        }
    }

    /// <summary>
    /// The shrink always starts from originalScale, so a re-press restarts it from rest.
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
        // Stops the running shrink so only the release bounce writes localScale.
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
        if (onLongPressed != null && longBegin)
        {
            longLastTime += Time.deltaTime;
        }
        // Example with a 0.5s interval: a 1.2s hold fires at 0.5s and 1.0s; the remaining 0.2s
        // fires nothing.
        if (onLongPressedUpdate != null && longUpdateBegin)
        {
            longUpdateLastTime += Time.deltaTime;
            if(longUpdateLastTime >= longUpdatePresseTime)
            {
                longUpdateLastTime = 0.0f;
                onLongPressedUpdate(gameObject, iParam, sParam);
            }
        }
    }

    #region 缩放 scale

    void Scale(Vector3 start_scale, Vector3 to_scale, float time)
    {
        // Starting a new scale coroutine cancels the previous one, so only one runs at a time.
        if (scale_coroutine != null) StopCoroutine(scale_coroutine);
        transform.localScale = start_scale;
        scale_coroutine = StartCoroutine(ScaleTo(to_scale, time));
    }

    /// <summary>
    /// Eases toward the target by lerping from the current scale with t = timer / time; t reaches 1
    /// on the last frames, and Vector3.Lerp clamps any larger value.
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
        // First phase overshoots by an absolute 0.15 on each axis. The next phases dip to the
        // midpoint and then settle on originalScale, each taking scaleDeltaTime.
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

        // Ends exactly at originalScale, so the button settles at its rest size.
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
