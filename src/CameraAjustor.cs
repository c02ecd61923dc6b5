/*
 * Adapts a camera to the screen by comparing AdjustorTools.screenAspect with
 * AdjustorTools.initialAspect, widening the orthographic size or the field of view when
 * screenAspect is lower. The base size and field of view are kept separately, so each Init call
 * recomputes from them instead of compounding earlier changes. The result is also published in the
 * static _isHeightFull flag.
 */
using UnityEngine;
using SLua;

[RequireComponent(typeof(Camera))]
[CustomLuaClass]
public class CameraAjustor : MonoBehaviour {
    public float canvasScale = 1f;

	void Awake () {
        var camera = this.GetComponent<Camera>();
        // Stores the inspector values as bases before Init changes the live camera values.
        _fFieldOfView = camera.fieldOfView;
        _fOrthographicSize = camera.orthographicSize;

        Init();

        // Runs the adjustment a second time after 2.5 seconds, which picks up any change in
        // AdjustorTools values made after Awake.
        Invoke("Init", 2.5f);
    }

    private float _fFieldOfView = 60;
    private float _fOrthographicSize = 60;
    
    public void SetFieldOfView(float fSize)
    {
        _fFieldOfView = fSize;

        var camera = this.GetComponent<Camera>();
        camera.fieldOfView = fSize;

        Init();
    }

    public void SetOrthographicSize(float fSize)
    {
        _fOrthographicSize = fSize;

        var camera = this.GetComponent<Camera>();
        camera.orthographicSize = fSize;

        Init();
    }

    /// <summary>
    /// Static, so it is shared by every CameraAjustor; whichever Init ran last decides its value.
    /// </summary>
    public static bool _isHeightFull = true;

    public void Init()
    {
        Camera cmr = this.GetComponent<Camera>();
        if (cmr != null)
        {
            if (cmr.orthographic)
            {
                // When the two aspects are equal, neither branch runs, so the size and the flag
                // stay as they were.
                if (AdjustorTools.screenAspect > AdjustorTools.initialAspect)
                {
                    _isHeightFull = true;
                }
                else if (AdjustorTools.screenAspect < AdjustorTools.initialAspect)
                {
                    // Example: with initialAspect 1.5 and screenAspect 1.2 the ratio is 1.25, so a
                    // base size of 5 becomes 6.25.
                    float ratio = AdjustorTools.initialAspect / AdjustorTools.screenAspect;
                    cmr.orthographicSize = _fOrthographicSize * ratio;
                       
                    _isHeightFull = false;
                }
                
            }
            else
            {
                if (AdjustorTools.screenAspect < AdjustorTools.initialAspect)
                {
                    // Same ratio scaled by 0.97, e.g. 1.25 becomes 1.2125, turning a 60 degree
                    // base into about 72.8.
                    float ratio = 0.97f * AdjustorTools.initialAspect / AdjustorTools.screenAspect;
                    cmr.fieldOfView = _fFieldOfView * ratio;
                       
                    _isHeightFull = true;
                }
                else
                {
                    // This branch only ever sets the flag to true; it never clears it.
                    if(AdjustorTools.screenAspect > 0.7421875f)
                        _isHeightFull = true;
                }
            }
        }
    }
}
