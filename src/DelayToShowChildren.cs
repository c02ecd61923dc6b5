/*
 * Holds back a GameObject's direct children for delayTime seconds after it wakes: Awake
 * deactivates them, then Invoke reactivates them later. A delay of zero or less activates them
 * immediately.
 */
using UnityEngine;
using DG.Tweening;

public class DelayToShowChildren : MonoBehaviour
{
    public float delayTime;

    void Awake ()
    {
        if (delayTime > 0f)
        {
            ToHideChildren();
            // The reactivation pass covers every direct child present at that moment, including
            // any added after Awake.
            Invoke("ToShowChildren", delayTime);
        }
        else
        {
            ToShowChildren();
        }
    }

    void ToShowChildren()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void ToHideChildren()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
