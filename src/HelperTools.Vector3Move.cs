/*
 * Adds a static method to the partial HelperTools class taking a RectTransform and a direction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
partial class HelperTools
{
    public static void DoMoveByRectTransform(RectTransform rectTransform, Vector3 direction)
    {
    }
}
