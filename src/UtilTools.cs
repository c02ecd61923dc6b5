using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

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
        int exp = int.Parse(num.Substring(e + 1), CultureInfo.InvariantCulture);
        bool negative = mantissa.StartsWith("-");
        mantissa = mantissa.TrimStart('-', '+');
        int point = mantissa.IndexOf('.');
        string digits = mantissa.Replace(".", "");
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
        result = BigInteger.Parse(result.Split('.')[0]).ToString() + (result.Contains(".") ? "." + result.Split('.')[1].TrimEnd('0') : "");
        result = result.TrimEnd('.');
        return negative ? "-" + result : result;
    }
}
