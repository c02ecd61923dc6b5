using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
partial class HelperTools
{
    public static int GetStrFontlen(string content)
    {
        int lenSrcText = 0;
        int length = content.Length;
        for (int i = 0; i < length; i++)
        {
            if (Char.IsSurrogate(content[i]))
            {
                lenSrcText += 9;
                continue;
            }
            else if (IsChinese(content[i]))
            {
                lenSrcText += 2 * 9;
                continue;
            }
            else if (IsLetter(content[i]))
                lenSrcText += 5;
            else
            {
                lenSrcText += 6;
            }
        }
        return lenSrcText;
    }

    public static int RemoveStringRich(string content)
    {
        int sum = 0;
        int index = 0;
        while (index < content.Length)
        {
            int before = index;
            StringRichCount(ref sum, content, ref index);
            if (index == before)
                index++;
        }
        return content.Length - sum * 4;
    }

    public static void StringRichCount(ref int count, string content, ref int index)
    {
        if (index + 3 > content.Length)
        {
            return;
        }
        if (content[index] == '<')
        {
            if (index + 3 < content.Length
                && ((content[index + 1] == '/' && content[index + 3] == '>')
                || (content[index + 1] == 'c' && content[index + 2] == 'o'
                && content[index + 3] == 'l')))
            {
                int temp = index + 4;
                for (; temp < content.Length && content[temp] != '>'; temp++) ;
                if (temp < content.Length)
                {
                    count++;
                    index = (temp + 1);
                }
            }
        }
    }

    public static void SetCanvas(GameObject go, int sort)
    {
        Canvas temp;
        if (go && go.GetComponent<Canvas>())
        {
            temp = go.GetComponent<Canvas>();
            temp.overrideSorting = true;
            temp.sortingOrder = sort;
        }
    }

    public static void DoMoveByRectTransform(RectTransform rectTransform, Vector3 direction)
    {
    }
    public static void SetCanvasByValue(GameObject go, int order)
    {
        SetCanvas(go, order);
    }

    public static int GetCanvasSort(GameObject go, int order)
    {
        int cur_order = 0;
        Canvas canvas;
        if (go)
        {
            canvas = go.GetComponent<Canvas>();
            foreach (Transform item in go.transform)
            {
                if (item.name == "Canvas")
                {
                    if (item.GetComponent<Canvas>())
                        order += 10;
                    else
                        order++;
                    cur_order = item.GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    cur_order = GetCanvasSort(item.gameObject, order);
                    order = cur_order;
                }
            }
            order = cur_order;
        }
        return (order + 1);
    }

    public static Tweener DoFacade(GameObject go)
    {
        go.transform.localScale = new Vector3(0, 0, 0);
        return go.transform.DOScale(1, 0.2f).OnComplete(delegate ()
        {
            go.transform.DOScale(1.1f, 0.1f).OnComplete(delegate ()
            {
                go.transform.DOScale(1.0f, 0.2f);
            });
        });
    }

    public static Tweener DoFacadeTime(GameObject go, float time1, float time2)
    {
        go.transform.localScale = new Vector3(0, 0, 0);
        return go.transform.DOScale(1, time1).OnComplete(delegate ()
        {
            go.transform.DOScale(1.1f, time2).OnComplete(delegate ()
            {
                go.transform.DOScale(1.0f, time2);
            });
        });
    }

    public static void SetTextColor(GameObject go, Color colCut, Color colNormal)
    {
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            if (text.text.Contains("â†"))
            {
                colCut.a = 0.8f;
                text.color = colCut;
            }
            else
            {
                colNormal.a = 1.0f;
                text.color = colNormal;
            }
        }
    }

    public static void SetRaycaster(GameObject go, bool enable)
    {
        if (go != null && go.GetComponent<GraphicRaycaster>() != null)
            go.GetComponent<GraphicRaycaster>().enabled = enable;
    }

    public static float GetStrFontlenByText(Text text, string content)
    {
        if (text.font == null || string.IsNullOrEmpty(content))
            return 0;

        float lenSrcText = 0;
        int length = content.Length;
        for (int i = 0; i < length; i++)
        {
            if (text.font.HasCharacter(content[i]))
            {
                CharacterInfo per_char;
                text.font.GetCharacterInfo(content[i], out per_char, text.fontSize);
                if (per_char.advance <= 0)
                    lenSrcText += text.fontSize;
                else
                    lenSrcText += per_char.advance;
                continue;
            }
            else if (Char.IsSurrogate(content[i]))
            {
                lenSrcText += text.fontSize;
                continue;
            }
            else if (IsChinese(content[i]))
            {
                lenSrcText += 2 * text.fontSize;
                continue;
            }
            else if (IsLetter(content[i]))
                lenSrcText += text.fontSize;

            else
            {
                lenSrcText += text.fontSize;
            }
        }
        return lenSrcText;
    }

    public static void SetColorShodow(Shadow shadow, Color color, bool effect, string effectName)
    {
        if (shadow != null)
        {
            shadow.effectColor = color;
            shadow.enabled = effect;
            if (effect == true && !string.IsNullOrEmpty(effectName))
                shadow.effectColor = GetColorByColorString(effectName);
        }
    }

    public static void PlayAnimationLoop(Animation ani, string content)
    {
        if (ani != null && ani[content] != null)
        {
            ani[content].wrapMode = WrapMode.Loop;
            ani.Play(content);
        }
    }
    public static void StopAnimationAtFirstFrame(Animation ani, string content)
    {
        if (ani != null && ani[content] != null)
        {
            ani[content].enabled = true;
            ani[content].wrapMode = WrapMode.ClampForever;
            ani[content].time = 0;
            ani[content].speed = 0;
            ani.Play();
        }
    }

    public static void KillTweener(Tweener tweener)
    {
        if (tweener != null && tweener.IsPlaying())
        {
            tweener.Kill();
            tweener = null;
        }
    }

    public static void SetSortingGroupByValue(GameObject go, int order)
    {
        if (go != null)
        {
            go.GetComponent<Canvas>().overrideSorting = true;
            go.GetComponent<Canvas>().sortingOrder = order;
        }
    }

    public static float GetAngleByVector3(Vector3 from, Vector3 to)
    {
        Vector3 vec3 = to - from;
        float angle = 57.29578f * Mathf.Atan(vec3.y / vec3.x);
        if (to.x - from.x >= 0)
        {
            return angle;
        }
        else
        {
            return 180 + angle;
        }
    }

    public static float GetAngleByDirection(Vector3 targetPos, Vector3 forward, Vector3 up)
    {
        Vector3 playerPos = NDFightUnitEventMgr.instance.CurController.CurSubController.transform.position;
        Vector3 right = Vector3.Scale(new Vector3(up.z, 0, -up.x), Vector3.up);

        float xEuler = Vector3.Angle(up, targetPos);

        xEuler = xEuler > 90 ? xEuler - 90 : 90 - xEuler;
        Vector3 direction = up * Mathf.Cos(xEuler * Mathf.Deg2Rad) + right * Mathf.Sin(xEuler * Mathf.Deg2Rad);

        Vector3 dotPoint = Vector3.Dot(direction, targetPos) * direction;
        dotPoint = dotPoint.normalized;
        return Vector3.Angle(forward, dotPoint) + xEuler;
    }

    public static void SetSpriteRenderSortingOrderInChildRen(GameObject go, int sortOrder)
    {
        if (go != null)
        {
            Canvas c = go.GetComponent<Canvas>();
            if (c != null)
                c.sortingOrder = sortOrder;
        }
    }
}
