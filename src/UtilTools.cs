/*
 * Static helpers: converting Lua number strings out of scientific notation, screen size, a UI hit
 * check, the current time, rect overlap, restoring sprite shaders, and a sound call that only logs
 * its path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using UnityEngine;
using UnityEngine.EventSystems;
using Vector2 = UnityEngine.Vector2;

public static class UtilTools
{
    //数字字符对应显示的文字
    public static Dictionary<char, string> numberStr = new Dictionary<char, string>()
    {
        {'0', "0"}, {'1', "1"}, {'2', "2"}, {'3', "3"}, {'4', "4"},
        {'5', "5"}, {'6', "6"}, {'7', "7"}, {'8', "8"}, {'9', "9"},
    };

    /// <summary>
    /// lua传来的数字可能是科学计数法(如"1.5e+20")，转成普通的数字串
    /// </summary>
    public static string LuaNumberConvert(string num)
    {
        int e = num.IndexOfAny(new char[] { 'e', 'E' });
        if (e < 0)
        {
            return num;
        }
        string mantissa = num.Substring(0, e);
        // For example, "1.5e+20" has mantissa 1.5, exponent 20 and digits 15. The integer part has
        // 1 + 20 = 21 digits, so 15 is padded with 19 zeros.
        int exp = int.Parse(num.Substring(e + 1), CultureInfo.InvariantCulture);
        bool negative = mantissa.StartsWith("-");
        mantissa = mantissa.TrimStart('-', '+');
        int point = mantissa.IndexOf('.');
        string digits = mantissa.Replace(".", "");
        // intLen is where the decimal point lands. For "1.25e-3" it is 1 − 3 = −2, so the first
        // branch writes 0.00 before 125, giving 0.00125.
        int intLen = (point < 0 ? mantissa.Length : point) + exp;
        string result;
        if (intLen <= 0)
        {
            result = "0." + new string('0', -intLen) + digits;
        }
        else if (intLen >= digits.Length)
        {
            result = digits + new string('0', intLen - digits.Length);
        }
        else
        {
            result = digits.Substring(0, intLen) + "." + digits.Substring(intLen);
        }
        // BigInteger drops leading zeros ("0.5e1" gives 05, then 5), and trailing fraction zeros
        // are trimmed, so "1.20e1" becomes 12. and then 12 once the dot goes.
        result = BigInteger.Parse(result.Split('.')[0]).ToString() + (result.Contains(".") ? "." + result.Split('.')[1].TrimEnd('0') : "");
        result = result.TrimEnd('.');
        return negative ? "-" + result : result;
    }

    /// <summary>
    /// 播放音效(没有音频设备，只记下路径)
    /// </summary>
    public static void PlaySoundEffect(string path, float volume = 1f, bool loop = false, float pitch = 1f, UnityEngine.Transform parent = null, int priority = 1, float delay = 0f)
    {
        UnityEngine.Debug.Log("PlaySoundEffect " + path);
    }

    /// <summary>
    /// 屏幕大小(画布单位)，原点在屏幕中心
    /// </summary>
    public static Vector2 GetScreenSize()
    {
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// 点击是否落在UI上
    /// </summary>
    public static bool ClickUI()
    {
        // Without a current EventSystem the result is false and BattleManager is not asked.
        return EventSystem.current != null && BattleManager.IsPointerOverGameObject();
    }

    /// <summary>
    /// 当前时间(秒)
    /// </summary>
    public static double GetCurrentTime()
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>
    /// r是否落在area范围内(有重叠即算)
    /// </summary>
    public static bool InRect(Rect area, Rect r)
    {
        // Rect.Overlaps needs a strict overlap, so rects that only touch at an edge give false.
        return area.Overlaps(r);
    }

    /// <summary>
    /// 重新找回SpriteRenderer的shader(资源包加载后shader会丢失)
    /// </summary>
    public static void ResetSpriteRenderShader(Transform tf)
    {
        foreach (SpriteRenderer sr in tf.GetComponentsInChildren<SpriteRenderer>(true))
        {
            if (sr.sharedMaterial != null && sr.sharedMaterial.shader != null)
            {
                // Each shader is replaced by whatever Shader.Find returns for the same name,
                // inactive children included. The change is made on sharedMaterial, so every
                // renderer using that material sees it.
                sr.sharedMaterial.shader = Shader.Find(sr.sharedMaterial.shader.name);
            }
        }
    }
}
