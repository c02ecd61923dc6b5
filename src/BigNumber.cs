/*
 * Stores signed decimal numbers as arrays of digit characters and does schoolbook arithmetic on
 * them digit by digit. Integer digits sit most significant first in bignum, MaxDigit counts how
 * many are in use, and optional fractional digits sit in decimalnum. SetValue parses either plain
 * decimals or a mantissa followed by a letter suffix that stands for a power of a thousand. Most
 * methods that change the digits end by calling UpdateShortUnit, which refreshes the cached
 * leading digits and unit that CompareShort and PrintString read. Add, Mut and Des turn fractional
 * operands into integers with MutTen and, where needed, shift the result back with DesTen. All
 * instances share four static scratch buffers of MAX characters, so each operation overwrites what
 * earlier ones left there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SLua;

/// <summary>
/// Marks the class for export to Lua through SLua; members tagged DoNotToLua are left out of that
/// export.
/// </summary>
[CustomLuaClass]
public class BigNumber 
{
    /// <summary>
    /// Length of each shared scratch buffer, so intermediate digit strings must fit in it. Sub and
    /// the division code address the buffer's last slot as the literal index 149, which is MAX - 1,
    /// so the literal and this constant have to change together.
    /// </summary>
    public const int MAX = 150;
    /// <summary>
    /// Cap on the fractional digits that division produces and that DesTen keeps. Digits past the
    /// fifth are cut off, not rounded.
    /// </summary>
    public const int MAX_DECIMAL = 5;
    /// <summary>
    /// Number of valid digits at the front of bignum. The array can be longer than this, because
    /// pooled mode and the zero-stripping paths of Sub and DesTen lower this count without
    /// reallocating. Loops therefore bound by MaxDigit, not by bignum.Length.
    /// </summary>
    private int MaxDigit;

    /// <summary>
    /// Integer magnitude as the characters '0' to '9', most significant first. The sign is kept
    /// separately in bPositive.
    /// </summary>
    private Char[] bignum;

    //小数
    private Char[] decimalnum;

    /// <summary>
    /// Sign flag. Sub, MutIgnorDecimal and DesIgnorDecimal set it to true when their result is the
    /// single digit 0.
    /// </summary>
    private bool bPositive;

    /// <summary>
    /// Digits cached by UpdateShortUnit for the short display: the one to three digits of the
    /// leading group, then the next two digits, which PrintString shows after a point. All five
    /// come from bignum, so fractional digits in decimalnum never reach them.
    /// </summary>
    private Char hundreds_place;
    private Char tens_place;
    private Char ones_place;
    private Char decimal_place;
    private Char decimal_place2;
    /// <summary>
    /// Power of ten of the lowest digit in the leading group, always a multiple of three. It is the
    /// key PrintString looks up in num2Unit and the first thing CompareShort checks after the sign.
    /// </summary>
    private int unit;

    /// <summary>
    /// Shared scratch for digit results. Add, Sub and MutIgnorDecimal build their output here
    /// before copying it into bignum. MutTen and DesTen park shifted digits here, and
    /// DesIgnorDecimal writes quotient digits here.
    /// </summary>
    private static char[] tmpresult;

    /// <summary>
    /// Shared scratch used right-aligned at slot 149. It holds the smaller operand in Sub, each
    /// partial product in MutIgnorDecimal, and the running remainder in both division routines.
    /// </summary>
    private static char[] calculate;

    /// <summary>
    /// Holds the multiples of the divisor during DesIgnorDecimal, and the quotient digits in the
    /// float-returning Des.
    /// </summary>
    private static char[] integer;

    /// <summary>
    /// Fractional quotient digits of the float-returning Des, at most MAX_DECIMAL of them.
    /// </summary>
    private static char[] decimalnumber;

    //导出到UI不能用Char，需要导出byte，所以修改为int
    [DoNotToLua]
    public static Dictionary<int, string> num2Unit;
    /// <summary>
    /// Reverse of num2Unit: maps a suffix to the number of zeros it stands for. ShortUnitInit reads
    /// it to expand short forms.
    /// </summary>
    [DoNotToLua]
    public static Dictionary<string, int> unit2Num;

    /// <summary>
    /// When true, operations write into the array already in bignum instead of allocating a new
    /// one. The array, supplied through InitFromPool, must be long enough for the largest result,
    /// including one extra digit for a final carry.
    /// </summary>
    public bool bUsePool = false;

    /// <summary>
    /// Incremented by each call to New.
    /// </summary>
    private static int tmpCount = 0;
    
    /// <summary>
    /// Character code of '0'. Subtracting it turns a digit character into its value, and adding it
    /// turns a value back into a character.
    /// </summary>
    int iZero = '0';

    /// <summary>
    /// Leaves bignum null and MaxDigit zero, and does not create the shared scratch buffers; the
    /// other constructors create those on first use. Copy fills every field itself after calling
    /// this.
    /// </summary>
    public BigNumber()
    {
    }

    /// <summary>
    /// Counts the call in tmpCount, then builds through the single-string constructor, so the same
    /// parsing rules apply.
    /// </summary>
    public static BigNumber New(string num)
    {
        tmpCount++;
        return new BigNumber(num);
    }

    //new不走缓冲池的
    public static BigNumber New2(string num)
    {
        // Passes the text through UtilTools.LuaNumberConvert before parsing. Unlike New, it does
        // not touch tmpCount.
        num = UtilTools.LuaNumberConvert(num);
        return new BigNumber(num);
    }

    /// <summary>
    /// Builds a new instance in non-pooled mode with its own digit and fraction arrays, then copies
    /// the sign and the cached display fields. Only the first Length digits are copied, so the new
    /// array is exactly MaxDigit long even when the source's backing array is longer.
    /// </summary>
    public static BigNumber Copy(BigNumber bignumber)
    {
        BigNumber newbignumber = new BigNumber();
        newbignumber.bignum = new Char[bignumber.Length];
        for (int i = 0; i < bignumber.Length; i++)
        {
            newbignumber.bignum[i] = bignumber.bignum[i];
        }
        newbignumber.MaxDigit = bignumber.Length;
        newbignumber.bPositive = bignumber.bPositive;
        // A source without a fraction gives a copy whose decimalnum is also null rather than an
        // empty array. This keeps the null checks used elsewhere to detect integers valid.
        if (bignumber.decimalnum != null)
        {
            newbignumber.decimalnum = new Char[bignumber.decimalnum.Length];
            bignumber.decimalnum.CopyTo(newbignumber.decimalnum, 0);
        }
        newbignumber.hundreds_place = bignumber.hundreds_place;
        newbignumber.tens_place = bignumber.tens_place;
        newbignumber.ones_place = bignumber.ones_place;
        newbignumber.decimal_place = bignumber.decimal_place;
        newbignumber.decimal_place2 = bignumber.decimal_place2;
        newbignumber.unit = bignumber.unit;
        return newbignumber;
    }

    /// <summary>
    /// Count of valid integer digits, which can be smaller than the backing array.
    /// </summary>
    public int Length
    {
        get { return MaxDigit; }
    }

    public int Unit
    {
        get
        {
            return unit;
        }
    }

    public Char HundredsPlace
    {
        get { return hundreds_place; }
    }

    public Char TensPlace
    {
        get { return tens_place; }
    }

    public Char OnesPlace
    {
        get { return ones_place; }
    }

    public Char DecimalPlace
    {
        get { return decimal_place; }
    }

    /// <summary>
    /// Reads only the sign flag, whatever the digits are.
    /// </summary>
    public bool IsPositive()
    {
        return bPositive;
    }

    /// <summary>
    /// Installs a caller-owned array as digit storage for pooled mode. The array is used as is and
    /// MaxDigit is not changed, so a value has to be set afterwards.
    /// </summary>
    public void InitFromPool(Char[] pool)
    {
        bignum = pool;
    }

	//shorts是数值，unit单位是"",a,b等
    public BigNumber(string shorts, string unit) 
    {
        // Both parts must be non-empty. On failure it logs and returns with bignum null and
        // MaxDigit zero. Because an empty unit is refused here, a plain number without a suffix
        // must go through the single-string constructor.
        if (string.IsNullOrEmpty(shorts))
        {
            Debug.LogError("短数字符串为空");
            return;
        }
        if (string.IsNullOrEmpty(unit))
        {
            Debug.LogError("单位字符串为空");
            return;
        }
        //一次性开大点就好了 大了不在乎啦
        if (tmpresult == null)
        {
            tmpresult = new char[MAX];
        }
        if (calculate == null)
        {
            calculate = new char[MAX];
        }

        if (integer == null)
        {
            integer = new char[MAX];
        }
        if (decimalnumber == null)
        {
            decimalnumber = new char[MAX];
        }

        bPositive = true;
        MaxDigit = 0;
        SetValue(shorts, unit);
    }
    /// <summary>
    /// Parses a plain decimal such as "-12.5" or a suffixed short form such as "1.5a". An empty
    /// string logs an error and leaves the instance with no digits.
    /// </summary>
    public BigNumber(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            Debug.LogError("字符串为空");
            return;
        }
        //一次性开大点就好了 大了不在乎啦
        if (tmpresult == null)
        {
            tmpresult = new char[MAX];
        }
        if (calculate == null)
        {
            calculate = new char[MAX];
        }

        if (integer == null)
        {
            integer = new char[MAX];
        }
        if (decimalnumber == null)
        {
            decimalnumber = new char[MAX];
        }

        bPositive = true;
        MaxDigit = 0;
        SetValue(value);
    }

    /// <summary>
    /// Copy constructor. Because MaxDigit starts at zero and bUsePool is false, SetValue allocates
    /// fresh digit and fraction arrays here rather than sharing the source's.
    /// </summary>
    public BigNumber(BigNumber value)
    {
        if (value == null)
        {
            Debug.LogError("赋值的BigNumber为空");
            return;
        }
        // A source with MaxDigit zero has no digits to copy and is refused.
        if (value.MaxDigit == 0)
        {
            Debug.LogError("赋值的BigNumber未初始化");
            return;
        }
        //一次性开大点就好了 大了不在乎啦
        if (tmpresult == null)
        {
            tmpresult = new char[MAX];
        }
        if (calculate == null)
        {
            calculate = new char[MAX];
        }

        if (integer == null)
        {
            integer = new char[MAX];
        }
        if (decimalnumber == null)
        {
            decimalnumber = new char[MAX];
        }
        
        bPositive = true;
        MaxDigit = 0;
        SetValue(value);
    }

    /// <summary>
    /// Assigns another number's value in place. It first checks whether the integer digits and the
    /// fraction already match, and in that case copies only the sign. Otherwise it reallocates
    /// bignum only when the length changes, and always builds a fresh fraction array.
    /// </summary>
    public void SetValue(BigNumber value)
    {
        bool isEqualDigit = false;
        // Equal MaxDigit is required before the digit loop, which reads value.Length entries from
        // both arrays.
        if (MaxDigit == value.MaxDigit)
        {
            isEqualDigit = true;
            for (int i = 0; i < value.Length; i++)
            {
                if (bignum[i] != value.bignum[i])
                {
                    isEqualDigit = false;
                    break;
                }
            }
        }

        // Matching integer digits are not enough: both fractions must be absent, or present with
        // the same length and digits.
        if(isEqualDigit)
        {
            if (decimalnum == null && value.decimalnum != null)
            {
                isEqualDigit = false;
            }
            else if (decimalnum != null && value.decimalnum == null)
            {
                isEqualDigit = false;

            }
            else if (decimalnum != null && value.decimalnum != null)
            {
                if (decimalnum.Length != value.decimalnum.Length)
                {
                    isEqualDigit = false;
                }
                else
                {
                    for (int i = 0; i < decimalnum.Length; i++)
                    {
                        if (decimalnum[i] != value.decimalnum[i])
                        {
                            isEqualDigit = false;
                            break;
                        }
                    }
                }
            }
        }

        // The sign is copied even when the digits match, so assigning -5 to a number holding 5
        // still makes it negative.
        bPositive = value.bPositive;
        if (!isEqualDigit)
        {
            //直接写为数组，避免函数赋值带来的性能消耗
            if (MaxDigit != value.MaxDigit)
            {
                MaxDigit = value.MaxDigit;
                // In pooled mode the existing array is kept, so it must already be at least
                // value.MaxDigit long.
                if (!bUsePool)
                    bignum = new Char[MaxDigit];
            }
            
            for (int i = 0; i < value.Length; i++)
            {
                bignum[i] = value.bignum[i];
            }

            if (value.decimalnum != null)
            {
                decimalnum = new Char[value.decimalnum.Length];

                for (int i = 0; i < value.decimalnum.Length; i++)
                {
                    decimalnum[i] = value.decimalnum[i];
                }
            }
            else
            {
                decimalnum = null;
            }
            
            // The cached places and unit are copied rather than recomputed through
            // UpdateShortUnit, since they come from the same digits.
            hundreds_place = value.hundreds_place;
            tens_place = value.tens_place;
            ones_place = value.ones_place;
            decimal_place = value.decimal_place;
            decimal_place2 = value.decimal_place2;
            unit = value.unit;
        }

    }

    //a,b表示的间隔
    public void SetValue(string shorts, string unit)
    {
        // The mantissa may start with '-'. The sign is stored and the remaining text is expanded
        // by ShortUnitInit. Fractional digits of the mantissa either become integer digits or are
        // cut off, so decimalnum is cleared. For example, "-1.5" with unit "a" gives a negative
        // 1500.
        bPositive = !shorts.StartsWith('-');
        decimalnum = null;
        ShortUnitInit(bPositive ? shorts : shorts.Substring(1), unit);
        UpdateShortUnit();
    }

    /// <summary>
    /// Parses text into a sign, integer digits and trimmed fractional digits. A run of ASCII
    /// letters at the end is treated as a unit suffix and hands parsing to the two-argument
    /// overload. Otherwise the position of '.' chooses one of four ways to split the text.
    /// </summary>
    public void SetValue(string value)
    {
        string sunit = "";
        // Walks back from the end collecting letters, so "2.5Ab" yields the suffix "Ab" and "12"
        // yields an empty suffix.
        for (int i = (value.Length - 1); i >= 0; i--)
        {
            if ((value[i] < 'A' || value[i] > 'Z') && (value[i] < 'a' || value[i] > 'z'))
            {
                break;
            }
            else
            {
                sunit = value[i].ToString() + sunit;
            }
        }

        // When the suffix is nonempty the text ends in a letter, so this check cuts exactly the
        // collected letters.
        if (!char.IsNumber(value[value.Length - 1]))
        {
            value = value.Substring(0, value.Length - sunit.Length);
        }

        if (!string.IsNullOrEmpty(sunit))
        {
            SetValue(value, sunit);
            return; 
        }
        
        bPositive = true;
        if (value[0] == '-')
        {
            bPositive = false;
        }

        // With no point, all the text is the integer part. A trailing point, as in "12.", is
        // dropped. A leading point, as in ".5", gives the integer part "0". Any other point splits
        // the text around it. Each branch that keeps integer digits removes the leading '-'.
        int indexofpoint = value.IndexOf('.');
        string decimalpart = null;
        if (indexofpoint == -1)
        {
            value = bPositive ? value : value.Substring(1, value.Length - 1);
            decimalnum = null;
        }
        else if (indexofpoint == (value.Length - 1))
        {
            value = bPositive ? value.Substring(0, value.Length - 1) : value.Substring(1, value.Length - 2);
            decimalnum = null;
        }
        else if (indexofpoint == 0)
        {
            decimalpart = bPositive ? value.Substring(1, value.Length - 1) : value.Substring(2, value.Length - 2);
            value = "0";
        }
        else if (indexofpoint > 0)
        {
            decimalpart = value.Substring(indexofpoint + 1, value.Length - indexofpoint - 1);
            value = bPositive ? value.Substring(0, indexofpoint) : value.Substring(1, indexofpoint - 1);
        }

        // Trailing zeros of the fraction are trimmed, so "1.500" keeps "5". With "1.000" no
        // fraction is left, decimalnum stays null, and Add, Mut and Des then treat the value as an
        // integer.
        if (decimalpart != null)
        {
            int tailindex = decimalpart.Length;
            for (int i = decimalpart.Length - 1; i >= 0; i--)
            {
                if (decimalpart[i] != '0')
                {
                    break;
                }
                tailindex = i;
            }
            if (tailindex == 0)
            {
                decimalpart = null;
            }
            else if (tailindex < decimalpart.Length)
            {
                decimalpart = decimalpart.Substring(0, tailindex);
            }
        }

        if (string.IsNullOrEmpty(decimalpart))
            decimalnum = null;
        else
            decimalnum = decimalpart.ToCharArray();

        // The integer part is stored exactly as written, so the leading zeros in "007" are kept
        // and count toward MaxDigit. The digit-count tests in CompareOther and Compare read
        // MaxDigit as it stands.
        MaxDigit = value.Length;
        Char[] tempbignum = value.ToCharArray();
        // In pooled mode the parsed digits are copied into the existing array, which must already
        // be at least value.Length long.
        if (bUsePool)
        {
            tempbignum.CopyTo(bignum, 0);
        }
        else
        {
            bignum = tempbignum;
        }
        UpdateShortUnit();
    }

    /// <summary>
    /// Expands a positive mantissa and a suffix into integer digits. The suffix gives a count of
    /// zeros from unit2Num, each digit after the point uses up one of those zeros, and the point
    /// itself is skipped. With "1.5" and "a", zerocount is 3 - 1 = 2 and MaxDigit is 3 + 2 - 1 = 4,
    /// giving 1500.
    /// </summary>
    public void ShortUnitInit(string shorts, string unit)
    {
        int zerocount = 0;
        // An unknown suffix logs an error and returns without touching bignum or MaxDigit.
        if (unit2Num.ContainsKey(unit))
        {
            zerocount = unit2Num[unit];
        }
        else
        {
            Debug.LogError("单位错误，请核对后再运算");
            return;
        }
        int pointindex = shorts.IndexOf(".");
        int lengthpoint = 0;
        int lengthpoint2 = 0;
        if (pointindex > -1)
        {
            lengthpoint = shorts.Length - (pointindex + 1);
            lengthpoint2 = -1;
        }
        // When the mantissa has more decimal digits than the suffix has zeros, zerocount goes
        // negative and the loop stops early, cutting the extra digits. For example, "1.2345" with
        // "a" has zerocount -1 and MaxDigit 4, and the loop copies 1234.
        zerocount -= lengthpoint;
        MaxDigit = shorts.Length + zerocount + lengthpoint2;
        // In pooled mode the supplied array must already hold MaxDigit digits.
        if (!bUsePool)
            bignum = new Char[MaxDigit];
        int index = 0;
        for (int i = 0; i < (shorts.Length + zerocount); i++)
        {
            if (shorts.Length > i)
            {
                if (shorts[i] != '.')
                {
                    bignum[index] = shorts[i];
                    index++;
                }
            }
            else
            {
                bignum[index] = '0';
                index++;
            }
        }
    }

    /// <summary>
    /// Splits the digit count into full groups of three below a leading group of one to three
    /// digits. num is the power of ten of the lowest digit in that leading group, and noround is
    /// the group's width. The leading group fills the hundreds, tens and ones places from the
    /// right. The next two digits, or '0' where the number ends, fill the two decimal places.
    /// </summary>
    public void UpdateShortUnit()
    {
        //当数字大于某个单位后进位
        int num = (MaxDigit - 1) / 3 * 3;
        // For "12345", num is 4 / 3 * 3 = 3 and noround is 2. That gives tens '1', ones '2',
        // decimal places '3' and '4', and unit 3.
        int noround = MaxDigit - num;
        // noround is 1, 2 or 3 whenever MaxDigit is at least one. With MaxDigit zero, num is 0
        // because C# integer division truncates toward zero, so no branch runs and only unit is
        // set.
        if (noround == 3)
        {
            hundreds_place = bignum[0];
            tens_place = bignum[1];
            ones_place = bignum[2];
            decimal_place = MaxDigit >= 4 ? bignum[3] : '0';
            decimal_place2 = MaxDigit >= 5 ? bignum[4] : '0';
        }
        else if (noround == 2)
        {
            hundreds_place = '0';
            tens_place = bignum[0];
            ones_place = bignum[1];
            decimal_place = MaxDigit >= 3 ? bignum[2] : '0';
            decimal_place2 = MaxDigit >= 4 ? bignum[3] : '0';
        }
        else if (noround == 1)
        {
            hundreds_place = '0';
            tens_place = '0';
            ones_place = bignum[0];
            decimal_place = MaxDigit >= 2 ? bignum[1] : '0';
            decimal_place2 = MaxDigit >= 3 ? bignum[2] : '0';
        }
        unit = num;
    }

    /// <summary>
    /// Adds addend into this number. With fractions, both sides are scaled to integers by the
    /// longer fraction length, added, and shifted back with DesTen keeping decimals. Opposite signs
    /// go to Sub. Same signs add magnitudes digit by digit from the right.
    /// </summary>
    public void Add(BigNumber addend)
    {
        if (decimalnum != null || addend.decimalnum != null)
        {
            // Example: 1.5 + 0.25 uses count 2, adds 150 and 25 to get 175, and DesTen(2, true)
            // turns that into 1.75.
            int count = Math.Max(decimalnum == null ? 0 : decimalnum.Length, addend.decimalnum == null ? 0 : addend.decimalnum.Length);
            // MutTen runs on the object returned by BigNumberPool.Copy rather than on addend
            // itself. This number is scaled in place and shifted back at the end.
            addend = BigNumberPool.Copy(true, addend);
            addend.MutTen(count);
            MutTen(count);
            Add(addend);
            DesTen(count, true);
            return;
        }
        // The addend's sign is flipped, Sub runs, and the flip is undone, so the addend ends with
        // its original sign. This works because a + (-b) equals a - b.
        if(addend.bPositive != bPositive)
        {
            addend.bPositive = !(addend.bPositive);
            Sub(addend);
            addend.bPositive = !(addend.bPositive);
            return;
        }
        // maxlen is the longer length and minus is the shift that right-aligns the shorter
        // operand. A digit whose shifted index falls below zero counts as 0.
        int maxlen = Math.Max(MaxDigit, addend.MaxDigit);
        int minus = Math.Abs(MaxDigit - addend.Length);

        int carry = 0;
        int addIndex = maxlen - 1;
        // Example: 95 + 7 gives maxlen 2 and minus 1. First 5 + 7 = 12 writes 2 with carry 1. Then
        // 9 + 0 + 1 = 10 writes 0 with carry 1, and the final carry yields 102.
        for (int i = maxlen - 1; i >= 0; i--)
        {
            int temp = 0;
            int otherTemp = 0;

            if (MaxDigit < maxlen)
            {
                if (i - minus >= 0)
                {
                    temp = bignum[i - minus] - iZero;
                }
            }
            else
            {
                temp = bignum[i] - iZero;
            }
            if (addend.Length < maxlen)
            {
                if (i - minus >= 0)
                {
                    otherTemp = addend.bignum[i - minus] - iZero;
                }
            }
            else
            {
                otherTemp = addend.bignum[i] - iZero;
            }

            int addResult = temp + otherTemp + carry;
            carry = 0;
            if (addResult >= 10)
            {
                carry = 1;
                addResult -= 10;
            }
            tmpresult[addIndex] = (char)(addResult + iZero);
            addIndex--;
        }

        // A final carry makes the result one digit longer than the longer operand. In pooled mode
        // the existing array must have room for maxlen + 1 digits.
        if (carry > 0)
        {
            if (!bUsePool)
                bignum = new Char[maxlen + 1];
            bignum[0] = (char)(carry + iZero);
            for (int i = 0; i < maxlen; i++)
            {
                bignum[i + 1] = tmpresult[i];
            }
            MaxDigit = maxlen + 1;
        }
        else
        {
            // Without a carry, a new array is made only when the result is longer than this
            // number's current digit count. Otherwise the digits are overwritten in place.
            if (!bUsePool)
            {
                if (maxlen > MaxDigit)
                {
                    bignum = new Char[maxlen];
                }
            }

            for (int i = 0; i < maxlen; i++)
            {
                bignum[i] = tmpresult[i];
            }

            MaxDigit = maxlen;
        }
        // The sign stays as it was, because both operands had the same sign.
        UpdateShortUnit();
    }

    /// <summary>
    /// Adds a digit array that may start with '-'. The array is read as an integer, and this
    /// number's decimalnum is neither read nor changed. If the signs differ, the addend's sign is
    /// flipped by adding or removing '-' and Sub(char[]) does the work. Otherwise a negative addend
    /// loses its '-' and the addition matches Add(BigNumber).
    /// </summary>
    public void Add(char[] addend)
    {
        bool addendpositive = true;
        if (addend[0] == '-')
        {
            addendpositive = false;
        }

        if (addendpositive != bPositive)
        {
            if (addendpositive)
            {
                // A new array, one longer, is built with '-' first, leaving the caller's array
                // unmodified.
                char[] tempaddend = addend;
                addend = new Char[addend.Length + 1];
                addend[0] = '-';
                int index = 1;
                for (int i = 0; i <= (tempaddend.Length - 1); i++)
                {
                    addend[index] = tempaddend[i];
                    index++;
                }
            }
            else if(!addendpositive)
            {
                // The '-' is dropped by copying the remaining characters, from the end backwards,
                // into a new array one shorter.
                char[] tempaddend = addend;
                addend = new Char[addend.Length - 1];
                int index = addend.Length - 1;
                for (int i = (tempaddend.Length - 1); i >=1; i--)
                {
                    addend[index] = tempaddend[i];
                    index--;
                }
            }
            Sub(addend);
            return;
        }
        // From here both operands have this number's sign, so only magnitudes are added and the
        // sign is kept.
        if (!addendpositive)
        {
            char[] tempaddend = addend;
            addend = new Char[addend.Length - 1];
            int index = addend.Length - 1;
            for (int i = (tempaddend.Length - 1); i >= 1; i--)
            {
                addend[index] = tempaddend[i];
                index--;
            }
        }
            
        
        // The loop is the same right-aligned addition as in Add(BigNumber), with addend.Length as
        // the other operand's length.
        int maxlen = Math.Max(MaxDigit, addend.Length);
        int minus = Math.Abs(MaxDigit - addend.Length);

        int carry = 0;
        int addIndex = maxlen - 1;
        for (int i = maxlen - 1; i >= 0; i--)
        {
            int temp = 0;
            int otherTemp = 0;

            if (MaxDigit < maxlen)
            {
                if (i - minus >= 0)
                {
                    temp = bignum[i - minus] - iZero;
                }
            }
            else
            {
                temp = bignum[i] - iZero;
            }
            if (addend.Length < maxlen)
            {
                if (i - minus >= 0)
                {
                    otherTemp = addend[i - minus] - iZero;
                }
            }
            else
            {
                otherTemp = addend[i] - iZero;
            }

            int addResult = temp + otherTemp + carry;
            carry = 0;
            if (addResult >= 10)
            {
                carry = 1;
                addResult -= 10;
            }
            tmpresult[addIndex] = (char)(addResult + iZero);
            addIndex--;
        }

        if (carry > 0)
        {
            if (!bUsePool)
                bignum = new Char[maxlen + 1];
            bignum[0] = (char)(carry + iZero);
            for (int i = 0; i < maxlen; i++)
            {
                bignum[i + 1] = tmpresult[i];
            }
            MaxDigit = maxlen + 1;
        }
        else
        {
            if (!bUsePool)
            {
                if (maxlen > MaxDigit)
                {
                    bignum = new Char[maxlen];
                }
            }
            for (int i = 0; i < maxlen; i++)
            {
                bignum[i] = tmpresult[i];
            }
            MaxDigit = maxlen;
        }
        UpdateShortUnit();
    }

    /// <summary>
    /// The text must be an integer, optionally with a leading '-'. It goes straight to Add(char[])
    /// with no handling of a point or a suffix.
    /// </summary>
    public void Add(string num)
    {
        Add(num.ToCharArray());
    }

    /// <summary>
    /// Subtracts subtrahend from this number. With fractions it negates the object from
    /// BigNumberPool.Copy and adds it. With opposite signs the subtraction becomes an addition.
    /// With equal signs it puts the larger magnitude in bignum and the smaller in calculate, then
    /// subtracts digit by digit with borrow.
    /// </summary>
    public void Sub(BigNumber subtrahend)
    {
        if (decimalnum != null || subtrahend.decimalnum != null)
        {
            // Add does the scaling, so a - b is computed as a + (-b). Only the object returned by
            // BigNumberPool.Copy has its sign flipped.
            subtrahend = BigNumberPool.Copy(true, subtrahend);
            subtrahend.bPositive = !(subtrahend.bPositive);
            Add(subtrahend);
            return;
        }
        // For opposite signs, a - b equals a plus the magnitude of b, with a's sign. Subtrahend's
        // sign is flipped around the call to Add and then restored.
        if (subtrahend.bPositive != bPositive)
        {
            subtrahend.bPositive = !(subtrahend.bPositive);
            Add(subtrahend);
            subtrahend.bPositive = !(subtrahend.bPositive);
            return;
        }

        bool newpositive = true;//结果的正负性
        int maxlen = subtrahend.Length;
        //被减数与减数都是正数时，取正数较大的位数
        int flag = 1;
        // flag is -1 when both numbers are negative, because the signed comparison is then
        // reversed. Multiplying by flag turns it back into a comparison of magnitudes.
        if (subtrahend.bPositive == bPositive)
        {
            if (!bPositive)
            {
                flag = -1;
            }
        }


        // Equal values produce 0 at once, stored as a single positive '0'.
        int resultCompare = CompareOther(subtrahend.bignum, subtrahend.Length, subtrahend.bPositive);//直接比较出最后结果的正负，同号后值比较
        if (resultCompare == 0)//相等情况下直接得0返回
        {
            if (!bUsePool)
                bignum = new Char[1];
            bignum[0] = '0';
            bPositive = true;
            MaxDigit = 1;
            UpdateShortUnit();
            return;
        }

        //按较大的一个数字位数，开辟另一个数的数值空间。较大的数据为被减数，较小的为减数（计算统一为被减数-减数），所以calculate是较大的那个数的内容
        int newlen;
        int minus;

        // resultCompare * flag is 1 when this number has the larger magnitude. Subtrahend's digits
        // are copied right-aligned into calculate, and the result keeps this number's sign.
        if (resultCompare * flag == 1)//结果为正
        {
            maxlen = subtrahend.Length;

            int inIndex = 149;//长度固定为150
            for (int i = subtrahend.Length - 1; i >= 0; i--)
            {
                calculate[inIndex] = subtrahend.bignum[i];
                inIndex--;
            }

            newpositive = bPositive;
        }
        else if (resultCompare * flag == -1)//结果为负
        {
            // Otherwise the roles swap: this number's digits move into calculate and subtrahend's
            // digits are copied into bignum. The result takes the opposite of subtrahend's sign.
            maxlen = MaxDigit;

            int inIndex = 149;//长度固定为150
            for (int i = MaxDigit - 1; i >= 0; i--)
            {
                calculate[inIndex] = bignum[i];
                inIndex--;
            }

            if (MaxDigit != subtrahend.Length)
            {
                if (!bUsePool)
                    bignum = new Char[subtrahend.Length];
                MaxDigit = subtrahend.Length;
            }
            for (int i = 0; i <= MaxDigit - 1; i++)
            {
                this.bignum[i] = subtrahend.bignum[i];
            }
            // Example: 3 - 10 compares as smaller, so calculate holds 3, bignum becomes 10 and the
            // sign negative. The loop computes 0 - 3 as 7 with borrow 1, then 1 - 0 - 1 = 0,
            // giving "07", which is stripped to 7, so the result is -7.
            newpositive = !(subtrahend.bPositive);
        }

        // bignum now holds the larger magnitude, and maxlen counts the digits of the smaller
        // operand held in calculate.
        newlen = Math.Max(MaxDigit, maxlen);
        minus = Math.Abs(MaxDigit - maxlen);

        //如果结果为负，那么这个数不一定了,应该是替换了。应该是subtrahend,我并不在乎减数与被减数谁的位数大，我只需要知道用较大的那个数的数值与另一个数进行计算就好了
        int borrow = 0;

        int resultIndex = newlen - 1;

        int calIndex = 0;

        // calculate is read leftwards from slot 149, one digit per column, until the smaller
        // operand's maxlen digits run out. Its higher columns count as 0.
        for (int i = newlen - 1; i >= 0; i--)
        {
            int temp = 0;
            int otherTemp = 0;

            if (MaxDigit < newlen)
            {
                if (i - minus >= 0)
                {
                    temp = bignum[i - minus] - iZero;
                }
            }
            else
            {
                temp = bignum[i] - iZero;
            }

            if (maxlen > calIndex)
            {
                otherTemp = calculate[149 - calIndex] - iZero;
                calIndex++;
            }

            int minResult = temp - otherTemp - borrow;
            borrow = 0;
            if (minResult < 0)
            {
                minResult += 10;
                borrow = 1;
            }
            tmpresult[resultIndex] = (char)(minResult + iZero);
            resultIndex--;
        }

        //去掉最左边多余的零
        int resultZeroCount = 0;
        // The copy moves the remaining digits to the front of bignum without reallocating, so the
        // array can end up longer than MaxDigit.
        for (int i = 0; i < newlen; i++)
        {
            if (tmpresult[i] != '0')
            {
                break;
            }
            resultZeroCount++;
        }

        if (resultZeroCount > 0)
        {
            // A result made entirely of zeros is stored as a single positive '0'.
            if (newlen == resultZeroCount)
            {
                bignum[0] = '0';
                bPositive = true;
                MaxDigit = 1;
                UpdateShortUnit();
                return;
            }
            else
            {
                int index = 0;
                for (int i = resultZeroCount; i < newlen; i++)
                {
                    bignum[index] = tmpresult[i];
                    index++;
                }
                MaxDigit = index;
            }
        }
        else
        {
            for (int i = 0; i < newlen; i++)
            {
                bignum[i] = tmpresult[i];
            }
            MaxDigit = newlen;
        }

        bPositive = newpositive;

        UpdateShortUnit();
    }

    /// <summary>
    /// Subtracts a digit array that may start with '-' from the integer digits, leaving decimalnum
    /// untouched. The larger magnitude is read through tempnum and the smaller through
    /// tempsubtrahend, so the minuend never has to be copied into bignum first.
    /// </summary>
    public void Sub(Char[] subtrahend)
    {
        Char[] tempnum = bignum;
        Char[] tempsubtrahend = subtrahend;
        bool newpositive = true;
        bool subtrahendpositive = true;
        if (subtrahend[0] == '-')
        {
            subtrahendpositive = false;
        }
        //被减数与减数都是正数时，取正数较大的位数
        int flag = 1;
        // flag is -1 when both are negative, so that resultCompare * flag below compares
        // magnitudes.
        if (subtrahendpositive == bPositive)
        {
            if (!bPositive)
            {
                flag = -1;
            }
        }

        // Opposite signs become an addition of the subtrahend with its sign flipped, done in a new
        // array with '-' added or removed.
        if (subtrahendpositive != bPositive)
        {
            if (subtrahendpositive)
            {
                char[] tempaddend = subtrahend;
                subtrahend = new Char[subtrahend.Length + 1];
                subtrahend[0] = '-';
                int index = 1;
                for (int i = 0; i <= (tempaddend.Length - 1); i++)
                {
                    subtrahend[index] = tempaddend[i];
                    index++;
                }
            }
            else if (!subtrahendpositive)
            {
                char[] tempaddend = subtrahend;
                subtrahend = new Char[subtrahend.Length - 1];
                int index = subtrahend.Length - 1;
                for (int i = (tempaddend.Length - 1); i >= 1; i--)
                {
                    subtrahend[index] = tempaddend[i];
                    index--;
                }
            }
            Add(subtrahend);
            return;
        }

        // A negative subtrahend of the same sign has its '-' removed, leaving only magnitudes to
        // compare and subtract.
        if (!subtrahendpositive)
        {
            char[] tempaddend = subtrahend;
            subtrahend = new Char[subtrahend.Length - 1];
            for (int i = 0; i < subtrahend.Length; i++)
            {
                subtrahend[i] = tempaddend[i + 1];
            }
        }

        // The comparison receives the stripped digits together with the subtrahend's sign.
        // Combined with flag, it tells which magnitude is larger.
        int resultCompare = CompareOther(subtrahend, subtrahend.Length, subtrahendpositive);//直接比较出最后结果的正负，同号后值比较
        if (resultCompare == 0)//相等情况下直接得0返回
        {
            if (!bUsePool)
                bignum = new Char[1];
            bignum[0] = '0';
            bPositive = true;
            MaxDigit = 1;
            UpdateShortUnit();
            return;
        }

        //按较大的一个数字位数，开辟另一个数的数值空间。较大的数据为被减数，较小的为减数（计算统一为被减数-减数），所以calculate是较大的那个数的内容
        if (resultCompare * flag == 1)
        {
            // This number has the larger magnitude: subtrahend is subtracted from bignum and this
            // number's sign is kept.
            tempnum = bignum;
            tempsubtrahend = subtrahend;
            newpositive = bPositive;
        }
        else if (resultCompare * flag == -1)
        {
            // The argument has the larger magnitude, so the roles swap and the sign becomes the
            // opposite of the subtrahend's. tempsubtrahend captures the old bignum before any
            // reallocation, so those digits stay readable while the results go into the new array.
            tempnum = subtrahend;
            tempsubtrahend = bignum;
            newpositive = !subtrahendpositive;
            if (!bUsePool && bignum.Length < subtrahend.Length)
                bignum = new Char[subtrahend.Length];
        }

        // newlen is the longer length and minus right-aligns the shorter operand. The shorter one
        // is in tempsubtrahend when neither has leading zeros.
        int newlen = Math.Max(MaxDigit, subtrahend.Length);
        int minus = Math.Abs(MaxDigit - subtrahend.Length);

        //如果结果为负，那么这个数不一定了,应该是替换了。应该是subtrahend,我并不在乎减数与被减数谁的位数大，我只需要知道用较大的那个数的数值与另一个数进行计算就好了
        int borrow = 0;

        int resultIndex = newlen - 1;

        for (int i = newlen - 1; i >= 0; i--)
        {
            int temp = 0;
            int otherTemp = 0;
            
            if (tempnum.Length < newlen)
            {
                if (i - minus >= 0)
                {
                    temp = tempnum[i - minus] - iZero;
                }
            }
            else
            {
                temp = tempnum[i] - iZero;
            }

            // The smaller magnitude is shifted by minus only when the lengths differ. With equal
            // lengths both operands are indexed directly.
            if (Math.Min(MaxDigit, subtrahend.Length) < newlen)
            {
                if (i - minus >= 0)
                {
                    otherTemp = tempsubtrahend[i - minus] - iZero;
                }
            }
            else
            {
                otherTemp = tempsubtrahend[i] - iZero;
            }

            int minResult = temp - otherTemp - borrow;
            borrow = 0;
            if (minResult < 0)
            {
                minResult += 10;
                borrow = 1;
            }
            tmpresult[resultIndex] = (char)(minResult + iZero);
            resultIndex--;
        }

        //去掉最左边多余的零
        int resultZeroCount = 0;
        // Leading zeros are stripped as in Sub(BigNumber), and a result made entirely of zeros
        // becomes positive 0.
        for (int i = 0; i < newlen; i++)
        {
            if (tmpresult[i] != '0')
            {
                break;
            }
            resultZeroCount++;
        }

        if (resultZeroCount > 0)
        {
            if (newlen == resultZeroCount)
            {
                bignum[0] = '0';
                bPositive = true;
                MaxDigit = 1;
                UpdateShortUnit();
                return;
            }
            else
            {
                int index = 0;
                for (int i = resultZeroCount; i < newlen; i++)
                {
                    bignum[index] = tmpresult[i];
                    index++;
                }
                MaxDigit = index;
            }
        }
        else
        {
            for (int i = 0; i < newlen; i++)
            {
                bignum[i] = tmpresult[i];
            }
            MaxDigit = newlen;
        }
        bPositive = newpositive;
        UpdateShortUnit();
    }

    /// <summary>
    /// The text must be an integer, optionally with a leading '-', as for Add(string).
    /// </summary>
    public void Sub(string num)
    {
        Sub(num.ToCharArray());
    }

    /// <summary>
    /// Schoolbook multiplication of the integer digits. For each digit of multiplicand, from the
    /// right, it builds this number times that digit in calculate, shifted left by the digit's
    /// position with trailing '0's. It then adds that partial product into the running total kept
    /// right-aligned in tmpresult. The product has at most MaxDigit + multiplicand.Length digits.
    /// </summary>
    private void MutIgnorDecimal(BigNumber multiplicand) 
    {
        bool newpositive = (bPositive == multiplicand.bPositive ? true : false);

        int maxlen = MaxDigit + multiplicand.Length;

        // tmpresult is cleared to the null character, not '0', so that a top slot never written
        // can be detected at the end. The addition loop reads a null slot as digit 0.
        for (int i = 0; i < maxlen; i++)
		{
			tmpresult[i] = '\0';
		}

        int tempresultCount = 0;

        int startindex = 0;
        int endindex = 0;
        int temp;
        int otherTemp;

        //计算乘积过程数值重置
        int calculateCount = 0;
        int newlength = 0;

        // Example: 12 × 34 first writes 12 × 4 = 48. It then builds 12 × 3 shifted as 360 and adds
        // it to get 408. tmpresult[0] is never written, so the result has 3 digits rather than
        // maxlen 4.
        for(int j = 0; j <= multiplicand.Length - 1; j++)
        {
            // endindex starts j places left of slot 149, leaving room for the j trailing zeros
            // written below.
            endindex = calculate.Length - j - 1;
			startindex = 0;
			calculateCount = 0;
            for (int i = MaxDigit - 1; i >= 0; i--)
            {
				// startindex carries the tens of each digit product into the next column. A carry
				// left after the top digit becomes an extra leading digit of the partial product.
				temp = (bignum[i] - iZero) * (multiplicand.bignum[multiplicand.Length - j - 1] - iZero) + startindex;
				startindex = 0;
				if (temp >= 10)
				{
					int carryValue = temp;
					temp = temp % 10;
					startindex = carryValue / 10;
				}

                calculate[endindex] = (Char)(temp + iZero);
                endindex--;
                calculateCount++;
            }
            if (startindex > 0)
            {
				calculate[endindex] = (Char)(startindex + iZero);
                calculateCount++;
            }
            for (int i = calculate.Length - 1; i > calculate.Length - j - 1; i--)
            {
                calculate[i] = '0';
                calculateCount++;
            }
            // The first partial product is copied into tmpresult as is, and later ones are added
            // to it. tempresultCount keeps the length of that first partial.
            if (tempresultCount == 0)
            {
                int resultIndex = maxlen - 1;
                for (int i = calculate.Length - 1; i >= MAX - calculateCount; i--)
                {
                    tmpresult[resultIndex] = calculate[i];
                    resultIndex--;
                }
                tempresultCount = calculateCount;
                continue;
            }
            else 
            {
                // newlength covers the longer of the first partial and the current one. A carry
                // left after the top column goes into the next slot to the left.
                newlength = Math.Max(tempresultCount, calculateCount);
            }
            startindex = 0;
            endindex = maxlen - 1;
            for (int i = 0; i <= newlength - 1; i++)
            {
                temp = 0;
                otherTemp = 0;
                if (tmpresult[maxlen - 1 - i] != 0)
                {
                    temp = tmpresult[maxlen - 1 - i] - iZero;
                }

                if (calculate[149 - i] != 0)
                {
                    otherTemp = calculate[149 - i] - iZero;
                }

                int newresult = temp + otherTemp + startindex;
                startindex = 0;
                if (newresult >= 10)
                {
                    startindex = 1;
                    newresult -= 10;
                }
                tmpresult[endindex] = (char)(newresult + iZero);
                endindex--;
            }

            //解决startindex的问题
            if (startindex > 0)
            {
                tmpresult[endindex] = (char)(startindex + iZero);
            }
        }

        // A null first slot means the product is one digit shorter than maxlen, so the copy starts
        // one position later.
        if (tmpresult[0] == 0)
        {
            if (!bUsePool)
            {
                bignum = new Char[maxlen - 1];
            }

            for(int i = 0;i < maxlen - 1;i ++)
            {
                bignum[i] = tmpresult[i + 1];
            }
            MaxDigit = maxlen - 1;
        }
        else
        {
            if (!bUsePool)
            {
                bignum = new Char[maxlen];
            }
            for (int i = 0; i < maxlen; i++)
            {
                bignum[i] = tmpresult[i];
            }
            MaxDigit = maxlen;
        }

        //乘以0时去掉前面多余的0
        int zeroCount = 0;
        // At least one digit is kept, so a zero product ends as the single digit '0'. Array.Copy
        // moves the surviving digits to the front of the array.
        while (zeroCount < MaxDigit - 1 && bignum[zeroCount] == '0')
        {
            zeroCount++;
        }
        Array.Copy(bignum, zeroCount, bignum, 0, MaxDigit - zeroCount);
        MaxDigit -= zeroCount;

        // A product of zero is made positive even when the signs differ.
        bPositive = newpositive || (MaxDigit == 1 && bignum[0] == '0');

        UpdateShortUnit();
    }

    //两数相乘
    public void Mut(BigNumber multiplicand) 
    {
        // Fractions are removed before multiplying: each side that has decimals is scaled up by
        // its own fraction length and the integers are multiplied. The product is then shifted
        // back by the total of those lengths, keeping decimals.
        if(decimalnum == null && multiplicand.decimalnum == null)
        {
            MutIgnorDecimal(multiplicand);
        }
        else if (decimalnum == null && multiplicand.decimalnum != null)
        {
            int multiplicandDecimals = multiplicand.decimalnum.Length;
            // Only the object from BigNumberPool.Copy is scaled, not the multiplicand passed in.
            multiplicand = BigNumberPool.Copy(true, multiplicand);
            multiplicand.MutTen(multiplicandDecimals);
            MutIgnorDecimal(multiplicand);
            DesTen(multiplicandDecimals,true);
        }
        else if (decimalnum != null && multiplicand.decimalnum == null)
        {
            int ownDecimals = decimalnum.Length;
            MutTen(ownDecimals);
            MutIgnorDecimal(multiplicand);
            DesTen(ownDecimals, true);
        }
        else if (decimalnum != null && multiplicand.decimalnum != null)
        {
            // Example: 1.5 × 2.25 gives count 3, and 15 × 225 = 3375. DesTen(3, true) then yields
            // 3.375.
            int count = decimalnum.Length + multiplicand.decimalnum.Length;
            MutTen(decimalnum.Length);
            multiplicand = BigNumberPool.Copy(true, multiplicand);
            // multiplicand now names the object from BigNumberPool.Copy, and its fraction length
            // is read just before scaling. count was taken before either side changed.
            multiplicand.MutTen(multiplicand.decimalnum.Length);
            MutIgnorDecimal(multiplicand);
            DesTen(count, true);
        }
    }

    //两数相乘
    public void Mut(string sMultiplicand)
    {
        // Builds the operand through BigNumberPool.New and multiplies by it.
        BigNumber multiplicand = BigNumberPool.New(true, sMultiplicand);

        Mut(multiplicand);
    }

    /// <summary>
    /// Multiplies by 10 to the power n in place. Without a fraction it appends n zeros. With one,
    /// it moves the first n fractional digits, padded with '0' when the fraction is shorter, onto
    /// the end of the integer part and keeps the rest as the new fraction. A negative n goes to
    /// DesTen, which drops digits rather than keeping them as decimals.
    /// </summary>
    public void MutTen(int n)
    {
        if (n == 0)
            return;

        // An integer zero is left alone, since appending zeros to it would give "000".
        if (decimalnum == null && MaxDigit <= 1 && bignum[0] == '0')
            return;

        if (n < 0)
        {
            DesTen(-n, false);
            return;
        }

        if (decimalnum == null)
        {
            if (!bUsePool)
            {
                Char[] old = new Char[MaxDigit + n];
                for(int i = 0; i < MaxDigit;i++)
                {
                    old[i] = bignum[i];
                }
                for (int i = 0; i < n; i++)
                {
                    old[MaxDigit + i] = '0';
                }

                bignum = old;
            }
            else
            {
                // Pooled mode writes past the current digits, so the array must already hold
                // MaxDigit + n entries.
                for (int i = 0; i < n; i++)
                {
                    bignum[MaxDigit + i] = '0';
                }
            }

            MaxDigit += n;
        }
        else
        {
            Char[] tempsource = decimalnum;
            Char[] tempobj = null;

            // Example: 12.345 with n = 2 keeps "5" as the new fraction and moves "34" into
            // tmpresult. The integer part becomes 1234, so the value is 1234.5.
            if (tempsource.Length > n)
            {
                tempobj = new Char[tempsource.Length - n];
                for (int i = 0;i < tempsource.Length;i ++)
                {
                    if(i >= n)
                    {
                        tempobj[i - n] = tempsource[i];
                    }
                    else
                    {
                        tmpresult[i] = tempsource[i];
                    }
                }
            }
            else
            {
                // When n is at least the fraction length, the whole fraction moves and the rest is
                // filled with '0'. For example, 1.5 with n = 3 becomes 1500 with no fraction.
                for (int i = 0; i < n; i++)
                {
                    if (i >= tempsource.Length)
                    {
                        tmpresult[i] = '0';
                    }
                    else
                    {
                        tmpresult[i] = tempsource[i];
                    }
                }
            }

            decimalnum = tempobj;
            // An integer part of 0 is replaced rather than extended, and leading zeros among the
            // moved digits are dropped. For example, 0.05 with n = 2 becomes 5.
            if (MaxDigit == 1 && bignum[0] == '0')
            {
                MaxDigit = n;
                for (int i = 0;i < n;i ++)
                {
                    if(tmpresult[i] != '0')
                    {
                        break;
                    }
                    else
                    {
                        MaxDigit --;
                    }
                }

                // If every moved digit is zero, the integer part stays a single 0.
                if(MaxDigit == 0)
                {
                    bignum[0] = '0';
                    MaxDigit = 1;
                    bPositive = true;
                    UpdateShortUnit();
                    return;
                }
                if (!bUsePool)
                    bignum = new Char[MaxDigit];

                int index = 0;
                for (int i = (n - MaxDigit);i < n;i ++)
                {
                    bignum[index] = tmpresult[i];
                    index++;
                }
            }
            else
            {
                if (!bUsePool)
                {
                    Char[] old = new Char[MaxDigit + n];
                    for (int i = 0; i < MaxDigit; i++)
                    {
                        old[i] = bignum[i];
                    }

                    bignum = old;
                }

                for (int i = 0; i < n; i++)
                {
                    bignum[MaxDigit + i] = tmpresult[i];
                }

                MaxDigit += n;
            }
        }

        UpdateShortUnit(); 
    }

    /// <summary>
    /// Long division of the integer digits by divisor, truncating. The running remainder lives
    /// right-aligned in calculate with count significant digits. Each step brings down the next
    /// dividend digit, finds the largest quotient digit j with j × divisor no larger than the
    /// remainder, and subtracts. Quotient digits go to tmpresult, one per dividend digit. With
    /// saveDecimalnum, division continues with zeros brought down for up to MAX_DECIMAL fractional
    /// digits.
    /// </summary>
    public void DesIgnorDecimal(BigNumber divisor,bool saveDecimalnum = false)
    {
        bool newpositive = (bPositive == divisor.bPositive ? true : false);
        //除数为1，直接返回
        if(divisor.Length == 1 && divisor.bignum[0] == '1')
        {
            // Dividing by 1 only settles the sign. Digits and fraction are kept as they are.
            bPositive = newpositive || (MaxDigit == 1 && bignum[0] == '0');
            return;
        }

        int oldLength = MaxDigit;

        for (int i = 0; i < oldLength; i++)
        {
            tmpresult[i] = '\0';
        }

        // A signed match means quotient 1 with no remainder. Because CompareOther includes the
        // sign, -5 / 5 does not take this shortcut.
        int resultCompare = CompareOther(divisor.bignum, divisor.Length, divisor.bPositive);//直接比较出最后结果的正负，同号后值比较
        if (resultCompare == 0)//相等情况下直接得1返回
        {
            bignum[0] = '1';
            bPositive = newpositive;
            MaxDigit = 1;
            decimalnum = null;
            UpdateShortUnit();
            return;
        }

        int divisorlength = divisor.Length;
        int count = 0;
        int temp = 0;
        int otherTemp = 0;

        // x1 is the divisor's leading digit. It is used to estimate each quotient digit from the
        // remainder's leading one or two digits.
        int x1 = divisor.bignum[0] - iZero;
        int tempResult = 9;
        for (int i = 0; i < MaxDigit; i++)
        {
            count++;

            // The shift at the end of the previous step moved the remainder one slot left, freeing
            // slot 149 for the digit brought down here.
            calculate[149] = bignum[i];
            
            // While the remainder has fewer digits than the divisor it is the smaller of the two,
            // so the quotient digit is 0.
            if (count < divisorlength)
            {
                tmpresult[i] = '0';
            }
            else
            {
                bool firstflag = false;
                bool secondflag = false;

                 temp = (calculate[MAX - count] - iZero);
                otherTemp = 0;
                tempResult = 9;

                // With equal lengths a left-to-right digit compare decides. A larger remainder
                // starts the search at temp / x1, a smaller one gives digit 0, and an exact match
                // gives digit 1 with the remainder cleared.
                if (count == divisorlength)
                {
                    bool smallerflag = false;
                    for (int k = 0;k < count;k ++)
                    {
                        if(calculate[MAX - count + k] > divisor.bignum[k])
                        {
                            firstflag = true;
                            if (x1 == 0)
                                break;
                            tempResult = Math.Max(0,temp / x1);
                            break;
                        }
                        else if(calculate[MAX - count + k] < divisor.bignum[k])
                        {
                            smallerflag = true;
                            break;
                        }
                    }
                    if ((!firstflag) && (!smallerflag))
                    {
                        secondflag = true;
                    }

                }
                else
                {
                    // A remainder one digit longer than the divisor takes its top two digits,
                    // divided by x1, as the starting estimate.
                    firstflag = true;

                    otherTemp = temp * 10 + (calculate[MAX - count + 1] - iZero);
                    if (x1 != 0)
                        tempResult = Math.Max(0,otherTemp / x1);
                }

                if (firstflag)
                {
                    //看答案是否能整除出来两位数,这样的话就用calculate去除前一位，然后bignum去除<答案
                    //否则计算量少,只计算一位数，钱多的时候计算量大了就。。。

                    int startlen = divisor.Length + 1;
                    // j is tried downward from the estimate, and the first j whose multiple is no
                    // larger than the remainder becomes the quotient digit. The multiple is built
                    // right-aligned in integer, and startlen is its real length.
                    for (int j = tempResult; j >= 0; j--)
                    {
                        int startindex = 0;
                        startlen = divisor.Length + 1;
                        for (int k = 0; k <= (divisor.Length - 1); k++)
                        {
                            int result = (divisor.bignum[divisor.Length - 1 - k] - iZero) * j + startindex;
                            startindex = 0;
                            if (result >= 10)
                            {
                                int carryValue = result;
                                result = result % 10;
                                startindex = carryValue / 10;
                            }
                            integer[startlen - 1 - k] = (char)(result + iZero);
                        }
                        if (startindex > 0)
                        {
                            integer[0] = (char)(startindex + iZero);
                        }
                        else
                        {
                            startlen--;
                        }

                        //判断是否大于计算结果大小，记录下，继续计算直到底
                        bool bigger = false;
                        bool equal = false;
                        // A remainder with more digits than the multiple is the larger. With equal
                        // lengths the digits are compared from the left.
                        if (count > startlen)
                        {
                            bigger = true;
                        }
                        else if (count == (startlen))
                        {
                            bool smaller = false;
                            for (int k = 0; k < count; k++)
                            {
                                if (calculate[MAX - count + k] > integer[divisor.Length + 1 - startlen + k])
                                {
                                    bigger = true;
                                    break;
                                }
                                else if (calculate[MAX - count + k] < integer[divisor.Length + 1 - startlen + k])
                                {
                                    smaller = true;
                                    break;
                                }
                            }

                            if ((!bigger) && (!smaller))//说明相等喽
                            {
                                equal = true;
                            }
                        }

                        if (bigger || equal)
                        {
                            tmpresult[i] = (char)(j + iZero);

                            // An exact fit clears the remainder and sets count to 0.
                            if (equal)
                            {
                                for (int k = 0; k < count; k++)
                                {
                                    calculate[149 - k] = '0';
                                }
                                count = 0;
                                break;
                            }
                            // do while 计算完成
                            int borrow = 0;
                            // Otherwise the multiple is subtracted column by column from the low
                            // end of calculate.
                            for (int k = 0; k < startlen; k++)
                            {
                                int m = calculate[149 - k] - iZero;
                                int n = integer[divisor.Length - k] - iZero;
                                int calResult = m - n - borrow;
                                borrow = 0;
                                if (calResult < 0)
                                {
                                    calResult += 10;
                                    borrow = 1;
                                }
                                calculate[149 - k] = (char)(calResult + iZero);
                            }

                            // When a borrow remains and the remainder's top digit minus that
                            // borrow is zero or less, count drops by one.
                            if (borrow > 0)//高位需要借位
                            {
                                if ((calculate[MAX - count] - iZero - borrow) <= 0)
                                {
                                    count--;
                                }
                            }
                            break;
                        }
                    }
                }

                else if (secondflag)
                {
                    tmpresult[i] = '1';
                    count = 0;
                }
                else
                {
                    tmpresult[i] = '0';
                }
            }
            // Shifts the remainder one slot left for the next step and lowers count by its leading
            // zeros, so count stays the remainder's significant length.
            int len = count;
            int minus = 0;
            for (int j = 0; j < count; j++)
            {
                if (len == count - j)
                {
                    if (calculate[MAX - count + j] == '0')
                    {
                        len--;
                        minus++;
                    }
                }
                calculate[MAX - count + j - 1] = calculate[MAX - count + j];
            }
            count -= minus;
        }

        //去零,计算商完成
        int resultZeroCount = 0;
        // The quotient has one slot per dividend digit. Leading '0' slots are skipped here, and
        // null slots never written at the end are excluded below.
        for (int i = 0; i < oldLength; i++)
        {
            if (tmpresult[i] != '0')
            {
                break;
            }
            resultZeroCount++;
        }

        //去尾的0
        int resultZeroCount2 = 0;
        for (int i = oldLength - 1; i >= 0; i--)
        {
            if (tmpresult[i] != 0)
            {
                break;
            }
            resultZeroCount2++;
        }

        // An empty quotient is stored as 0, as happens for 3 / 7.
        if (oldLength - resultZeroCount - resultZeroCount2 <= 0)
        {
            bignum[0] = '0';
            MaxDigit = 1;
        }
        else
        {

            int ipos = oldLength - resultZeroCount - resultZeroCount2;
            if (!bUsePool)
                bignum = new Char[ipos];
            int index = 0;
            for (int i = resultZeroCount; i < resultZeroCount + ipos; i++)
            {
                bignum[index] = tmpresult[i];
                index++;
            }
            MaxDigit = ipos;
        }

        // The result is positive when the signs match, or when it is 0 and no fraction is about to
        // be produced. So -1 / 2 with saveDecimalnum stays negative and ends as -0.5.
        bPositive = newpositive || (MaxDigit == 1 && bignum[0] == '0' && !(saveDecimalnum && count > 0));
        decimalnum = null;

        //保存小数
        if(saveDecimalnum && count > 0)
        {
            // Each round appends a '0' to the remainder in slot 149 and repeats the digit search,
            // stopping after MAX_DECIMAL digits or once the remainder is zero. tmpresult is reused
            // from index 0, so the quotient has to be copied into bignum first, as it is above.
            int decimalindex = 0;
            bool firstflag = false;
            bool secondflag = false;
            // Example: 7 / 2 leaves quotient 3 and remainder 1. Bringing down a zero gives 10,
            // which 2 × 5 matches exactly, so the fraction is "5" and the result is 3.5.
            for (int i = 0; i < MAX_DECIMAL; i++)
            {
                if(count == 0)
                {
                    break;
                }
                count++;

                calculate[149] = '0';
                
                if (count < divisorlength)
                {
                    tmpresult[i] = '0';
                    decimalindex++;
                }
                else
                {
                    firstflag = false;
                    secondflag = false;
                    temp = calculate[MAX - count] - iZero;
                    otherTemp = 0;
                    tempResult = 9;

                    if (count == divisorlength)
                    {
                        bool smallerflag = false;
                        for (int k = 0; k < count; k++)
                        {
                            if (calculate[MAX - count + k] > divisor.bignum[k])
                            {
                                firstflag = true;
                                if (x1 == 0)
                                    break;
                                tempResult = Math.Max(0,temp / x1);
                                break;
                            }
                            else if (calculate[MAX - count + k] < divisor.bignum[k])
                            {
                                smallerflag = true;
                                break;
                            }
                        }
                        if ((!firstflag) && (!smallerflag))
                        {
                            secondflag = true;
                        }

                    }
                    else
                    {
                        firstflag = true;
                        otherTemp = temp * 10 + (calculate[MAX - count + 1] - iZero);

                        if (x1 != 0)
                            tempResult = Math.Max(0,otherTemp / x1);
                    }

                    if (firstflag)
                    {
                        //看答案是否能整除出来两位数,这样的话就用calculate去除前一位，然后bignum去除<答案
                        //否则计算量少,只计算一位数，钱多的时候计算量大了就。。。

                        int startlen = divisor.Length + 1;
                        for (int j = tempResult; j >= 0; j--)
                        {
                            int startindex = 0;
                            startlen = divisor.Length + 1;
                            for (int k = 0; k <= (divisor.Length - 1); k++)
                            {
                                int result = (divisor.bignum[divisor.Length - 1 - k] - iZero) * j + startindex;
                                startindex = 0;
                                if (result >= 10)
                                {
                                    int carryValue = result;
                                    result = result % 10;
                                    startindex = carryValue / 10;
                                }
                                integer[startlen - 1 - k] = (char)(result + iZero);
                            }
                            if (startindex > 0)
                            {
                                integer[0] = (char)(startindex + iZero);
                            }
                            else
                            {
                                startlen--;
                            }

                            //判断是否大于计算结果大小，记录下，继续计算直到底
                            bool bigger = false;
                            bool equal = false;
                            if (count > startlen)
                            {
                                bigger = true;
                            }
                            else if (count == (startlen))
                            {
                                bool smaller = false;
                                for (int k = 0;k < count;k ++)
                                {
                                    if (calculate[MAX - count + k] > integer[divisor.Length + 1 - startlen + k])
                                    {
                                        bigger = true;
                                        break;
                                    }
                                    else if (calculate[MAX - count + k] < integer[divisor.Length + 1 - startlen + k])
                                    {
                                        smaller = true;
                                        break;
                                    }
                                }

                                if ((!bigger) && (!smaller))//说明相等喽
                                {
                                    equal = true;
                                }
                            }

                            if (bigger || equal)
                            {
                                tmpresult[i] = (char)(j + iZero);
                                decimalindex++;
                                if (equal)
                                {
                                    for (int k = 0; k < count; k++)
                                    {
                                        calculate[149 - k] = '0';
                                    }
                                    count = 0;
                                    break;
                                }
                                int borrow = 0;
                                // do while 计算完成
                                for (int k = 0; k < startlen; k++)
                                {
                                    int m = calculate[149 - k] - iZero;
                                    int n = integer[divisor.Length - k] - iZero;
                                    int calResult = m - n - borrow;
                                    borrow = 0;
                                    if (calResult < 0)
                                    {
                                        calResult += 10;
                                        borrow = 1;
                                    }
                                    calculate[149 - k] = (char)(calResult + iZero);
                                }

                                if (borrow > 0)//高位需要借位
                                {
                                    if ((calculate[MAX - count] - iZero - borrow) <= 0)
                                    {
                                        count--;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    else if (secondflag)
                    {
                        tmpresult[i] = '1';
                        count = 0;
                        decimalindex ++;

                    }
                    else
                    {
                        tmpresult[i] = '0';
                        decimalindex++;
                    }
                }

                int len = count;
                int minus = 0;
                for (int j = 0; j < count; j++)
                {
                    if (len == (count - j))
                    {
                        if (calculate[MAX - count + j] == '0')
                        {
                            len--;
                            minus++;
                        }
                    }
                    calculate[MAX - count + j - 1] = calculate[MAX - count + j];
                }
                count -= minus;
            }

            // The fraction keeps every digit produced and is not rounded, so 2 / 3 gives 0.66666.
            decimalnum = new char[decimalindex];
            for (int i = 0; i < decimalindex; i++)
            {
                decimalnum[i] = tmpresult[i];
            }
        }

        UpdateShortUnit();

    }

    //两数相除,返回的商只舍弃，不四舍五入，(除数不能为0，报错)
    public void Des(BigNumber divisor, bool saveDecimalnum = false)
    {
        // Scales away fractions before calling DesIgnorDecimal. When both sides are multiplied by
        // the same power of ten the quotient needs no shift back. Only when this number alone has
        // decimals is the result shifted back with DesTen.
        if (decimalnum == null && divisor.decimalnum == null)
        {
            DesIgnorDecimal(divisor,saveDecimalnum);
        }
        else if (decimalnum == null && divisor.decimalnum != null)
        {
            // Example: 3 / 0.5 scales both sides by 10, giving 30 / 5 = 6.
            int divisorDecimals = divisor.decimalnum.Length;
            divisor = BigNumberPool.Copy(true, divisor);
            divisor.MutTen(divisorDecimals);
            MutTen(divisorDecimals);
            DesIgnorDecimal(divisor, saveDecimalnum);
        }
        else if (decimalnum != null && divisor.decimalnum == null)
        {
            // Example: 7.5 / 2 becomes 75 / 2 = 37, and DesTen(1, false) turns that into 3. With
            // saveDecimalnum it becomes 37.5, and DesTen(1, true) gives 3.75.
            int ownDecimals = decimalnum.Length;
            MutTen(ownDecimals);
            DesIgnorDecimal(divisor, saveDecimalnum);
            DesTen(ownDecimals, saveDecimalnum);
        }
        else if (decimalnum != null && divisor.decimalnum != null)
        {
            // Example: 7.5 / 2.25 scales both sides by 100, giving 750 / 225 = 3, or 3.33333 with
            // saveDecimalnum.
            int count = Math.Max(decimalnum.Length,divisor.decimalnum.Length);
            divisor = BigNumberPool.Copy(true, divisor);
            divisor.MutTen(count);
            MutTen(count);
            DesIgnorDecimal(divisor, saveDecimalnum);
        }
    }
	
	//两数相除,返回的商只舍弃，不四舍五入，(除数不能为0，报错),只计算长数
    public void Des(string sDivisor, bool saveDecimalnum = false)
    {
        // Builds the divisor through BigNumberPool.New and divides by it under the same rules.
        BigNumber bignumberdivisor = BigNumberPool.New(true,sDivisor);

        Des(bignumberdivisor, saveDecimalnum);
    }

    //上舍入
    public void Ceil()
    {
        // Any fractional digit triggers Add("1") on the integer digits, and the fraction is then
        // dropped. So 2.01 becomes 3 and 2 stays 2.
        if (decimalnum != null && decimalnum.Length != 0)
        {
            Add("1");
        }
        decimalnum = null;
    }

    //0.5往上入
    public void Rounding()
    {
        // Only the first fractional digit decides: 2.5 becomes 3 and 2.49 becomes 2. The fraction
        // is dropped either way.
        if (decimalnum != null && decimalnum.Length != 0)
        {
            if(decimalnum[0] >= '5')
            {
                Add("1");
            }
        }
        decimalnum = null;
    }

    /// <summary>
    /// Rounds to the precision of the short display. With three digits or fewer, the first
    /// fractional digit decides whether 1 is added to the last integer digit. With more, index
    /// noround is the first digit after the display point: digits to its right become 0, and 1 is
    /// added at noround when the digit at noround + 1 is 5 or more. The fraction is dropped in both
    /// cases.
    /// </summary>
    public void DecimalRounding()
    {
        int num = (MaxDigit - 1) / 3 * 3;
        int noround = MaxDigit - num;

        bool bRounding = false;//是否进行四舍五入
        if (MaxDigit <= 3)
        {
            if (decimalnum != null)
            {
                if (decimalnum[0] >= '5')
                    bRounding = true;
            }
        }
        else
        {
            // Example: 1256000 has noround 1 and bignum[2] is '5'. Digits after index 1 become 0
            // and 1 is added at index 1, giving 1300000.
            if (bignum[noround + 1] >= '5')
                bRounding = true;
        }
        
        int carry = 0;
        int temp = 0;
        int otherTemp = 0;
        for (int i = MaxDigit - 1; i >= 0; i--)
        {
            temp = 0;
            otherTemp = 0;
            if (MaxDigit <= 3)
            {
                temp = bignum[i] - iZero;
                otherTemp = (bRounding && i == (MaxDigit - 1)) ? 1 : 0;
            }
            else
            {
                temp = i > noround ? 0 : bignum[i] - iZero;
                otherTemp = (bRounding && i == noround) ? 1 : 0;
            }
            int addResult = temp + otherTemp + carry;
            carry = 0;
            if (addResult >= 10)
            {
                carry = 1;
                addResult -= 10;
            }
            tmpresult[i] = (char)(addResult + iZero);
        }

        // A carry out of the top digit adds one leading digit, as when 999.6 rounds to 1000. In
        // pooled mode the array must have room for that extra digit.
        if (carry > 0)
        {
            if (!bUsePool)
                bignum = new Char[MaxDigit + 1];
            bignum[0] = (char)(carry + iZero);
            for (int i = 0; i < MaxDigit; i++)
            {
                bignum[i + 1] = tmpresult[i];
            }
            MaxDigit += 1;
        }
        else
        {
            for (int i = 0; i < MaxDigit; i++)
            {
                bignum[i] = tmpresult[i];
            }
        }
        decimalnum = null;
        UpdateShortUnit();
    }

    /// <summary>
    /// Rounds up to the short display's first decimal place. If any digit right of index noround is
    /// nonzero, those digits become 0 and 1 is added at noround. Numbers of three digits or fewer
    /// have no index past noround and are returned unchanged, and decimalnum is not touched.
    /// </summary>
    public void DecimalCeil()
    {
        int num = (MaxDigit - 1)/3 * 3;
        int noround = MaxDigit - num;
        int carry = 0;
        int temp = 0;
        int otherTemp = 0;
        bool bCarry = false;
        for (int i = MaxDigit - 1; i >= 0; i--)
        {
            temp = bignum[i] - iZero;
            // Example: 1200001 has noround 1 and a nonzero digit past it, so it becomes 1300000.
            if (i > noround && temp != 0)
            {
                bCarry = true;
                break;
            }
        }

        if (!bCarry)
        {
            return;
        }

        for (int i = MaxDigit - 1; i >= 0; i--)
        {
            temp = 0;
            otherTemp = 0;

            temp = i > noround ? 0 : bignum[i] - iZero;
            otherTemp = i == noround ? 1 : 0;

            int addResult = temp + otherTemp + carry;
            carry = 0;
            if (addResult >= 10)
            {
                carry = 1;
                addResult -= 10;
            }
            tmpresult[i] = (char)(addResult + iZero);
        }

        if (carry > 0)
        {
            if (!bUsePool)
                bignum = new Char[MaxDigit + 1];
            bignum[0] = (char)(carry + iZero);
            for (int i = 0; i < MaxDigit; i++)
            {
                bignum[i + 1] = tmpresult[i];
            }
            MaxDigit += 1;
        }
        else
        {
            for (int i = 0; i < MaxDigit; i++)
            {
                bignum[i] = tmpresult[i];
            }
        }
        UpdateShortUnit();
    }

    /// <summary>
    /// Returns the quotient as a float and leaves this number unchanged. A call Des(x) with a
    /// single argument binds here rather than to the void overload, because C# prefers the
    /// candidate that needs no default argument. Fractions of both operands are ignored.
    /// </summary>
    public float Des(BigNumber divisor)
    {
        bool newpositive = (bPositive == divisor.bPositive ? true : false);
        int oldLength = MaxDigit;
        int decimalcount = 0;

        // A signed match returns exactly 1 before any digit work.
        if (CompareOther(divisor.bignum, divisor.Length, divisor.bPositive) == 0)//直接比较出最后结果的正负，同号后值比较
        {
            return 1.0f;
        }

        int count = 0;
        for (int i = 0; i < MaxDigit; i++)
        {
            count++;

            // The remainder scheme is the same as in DesIgnorDecimal, but integer quotient digits
            // go to integer.
            calculate[149] = bignum[i];

            if (count < divisor.Length)
            {
                integer[i] = '0';
            }
            else
            {
                bool firstflag = false;
                bool secondflag = false;
                if (count == divisor.Length)
                {
                    bool smallerflag = false;
                    for (int k = 0; k < count; k++)
                    {
                        if (calculate[MAX - count + k] > divisor.bignum[k])
                        {
                            firstflag = true;
                            break;
                        }
                        else if (calculate[MAX - count + k] < divisor.bignum[k])
                        {
                            smallerflag = true;
                            break;
                        }
                    }

                    if ((!firstflag) && (!smallerflag))
                    {
                        secondflag = true;
                    }

                }
                else
                {
                    firstflag = true;
                }

                if (firstflag)
                {
                    //看答案是否能整除出来两位数,这样的话就用calculate去除前一位，然后bignum去除<答案
                    //否则计算量少,只计算一位数，钱多的时候计算量大了就。。。

                    int startlen = divisor.Length + 1;
                    int resultlen = divisor.Length + 1;
                    // No estimate is made here: each quotient digit is searched from 9 downward,
                    // with the multiple built in tmpresult.
                    for (int j = 9; j >= 0; j--)
                    {
                        int startindex = 0;
                        startlen = divisor.Length + 1;
                        for (int k = 0; k <= (divisor.Length - 1); k++)
                        {
                            int result = (divisor.bignum[divisor.Length - 1 - k] - iZero) * j + startindex;
                            startindex = 0;
                            if (result >= 10)
                            {
                                int carryValue = result;
                                result = result % 10;
                                startindex = carryValue / 10;
                            }
                            tmpresult[resultlen - 1 - k] = (char)(result + iZero);
                        }
                        if (startindex > 0)
                        {
                            tmpresult[0] = (char)(startindex + iZero);
                        }
                        else
                        {
                            startlen--;
                        }

                        //判断是否大于计算结果大小，记录下，继续计算直到底
                        bool bigger = false;
                        bool equal = false;
                        if (count > startlen)
                        {
                            bigger = true;
                        }
                        else if (count == (startlen))
                        {
                            bool smaller = false;
                            for (int k = 0; k < count; k++)
                            {
                                if (calculate[MAX - count + k] > tmpresult[resultlen - startlen + k])
                                {
                                    bigger = true;
                                    break;
                                }
                                else if (calculate[MAX - count + k] < tmpresult[resultlen - startlen + k])
                                {
                                    smaller = true;
                                    break;
                                }
                            }

                            if ((!bigger) && (!smaller))//说明相等喽
                            {
                                equal = true;
                            }
                        }

                        if (bigger || equal)
                        {
                            integer[i] = (char)(j + iZero);

                            if (equal)
                            {
                                for (int k = 0; k < count; k++)
                                {
                                    calculate[149 - k] = '0';
                                }
                                count = 0;
                                break;
                            }

                            int borrow = 0;
                            // do while 计算完成
                            for (int k = 0; k < startlen; k++)
                            {
                                int m = calculate[149 - k] - iZero;
                                int n = tmpresult[resultlen - 1 - k] - iZero;
                                int calResult = m - n - borrow;
                                borrow = 0;
                                if (calResult < 0)
                                {
                                    calResult += 10;
                                    borrow = 1;
                                }
                                calculate[149 - k] = (char)(calResult + iZero);
                            }
                            if (borrow > 0)//高位需要借位
                            {
                                if ((calculate[MAX - count] - iZero - borrow) <= 0)
                                {
                                    count--;
                                }
                            }
                            break;
                        }
                    }
                }

                else if (secondflag)
                {
                    integer[i] = '1';
                    count = 0;
                }
                else
                {
                    integer[i] = '0';
                }
            }
            int len = count;
            int minus = 0;
            for (int j = 0; j < count; j++)
            {
                if (len == count - j)
                {
                    if (calculate[MAX - count + j] == '0')
                    {
                        len--;
                        minus++;
                    }
                }
                calculate[MAX - count + j - 1] = calculate[MAX - count + j];
            }
            count -= minus;
        }
        // A nonzero remainder continues into fractional digits, bringing down a '0' each round.
        // decimalcount records how many digits were written to decimalnumber.
        if (count > 0)
        {
            for (int loopcount = 0; loopcount < MAX_DECIMAL; loopcount++)
            {
                if (count == 0)
                {
                    break;
                }
                decimalcount++;
                count++;

                calculate[149] = '0';

                if (count < divisor.Length)
                {
                    decimalnumber[loopcount] = '0';
                }
                else
                {
                    bool firstflag = false;
                    bool secondflag = false;
                    if (count == divisor.Length)
                    {
                        bool smallerflag = false;
                        for (int k = 0; k < count; k++)
                        {
                            if (calculate[MAX - count + k] > divisor.bignum[k])
                            {
                                firstflag = true;
                                break;
                            }
                            else if (calculate[MAX - count + k] < divisor.bignum[k])
                            {
                                smallerflag = true;
                                break;
                            }
                        }

                        if ((!firstflag) && (!smallerflag))
                        {
                            secondflag = true;
                        }

                    }
                    else
                    {
                        firstflag = true;
                    }

                    if (firstflag)
                    {
                        //看答案是否能整除出来两位数,这样的话就用calculate去除前一位，然后bignum去除<答案
                        //否则计算量少,只计算一位数，钱多的时候计算量大了就。。。

                        int startlen = divisor.Length + 1;
                        int resultlen = divisor.Length + 1;
                        for (int j = 9; j >= 0; j--)
                        {
                            int startindex = 0;
                            startlen = divisor.Length + 1;
                            for (int k = 0; k <= (divisor.Length - 1); k++)
                            {
                                int result = (divisor.bignum[divisor.Length - 1 - k] - iZero) * j + startindex;
                                startindex = 0;
                                if (result >= 10)
                                {
                                    int carryValue = result;
                                    result = result % 10;
                                    startindex = carryValue / 10;
                                }
                                tmpresult[resultlen - 1 - k] = (char)(result + iZero);
                            }
                            if (startindex > 0)
                            {
                                tmpresult[0] = (char)(startindex + iZero);
                            }
                            else
                            {
                                startlen--;
                            }

                            //判断是否大于计算结果大小，记录下，继续计算直到底
                            bool bigger = false;
                            bool equal = false;
                            if (count > startlen)
                            {
                                bigger = true;
                            }
                            else if (count == (startlen))
                            {
                                bool smaller = false;
                                for (int k = 0; k < count; k++)
                                {
                                    if (calculate[MAX - count + k] > tmpresult[resultlen - startlen + k])
                                    {
                                        bigger = true;
                                        break;
                                    }
                                    else if (calculate[MAX - count + k] < tmpresult[resultlen - startlen + k])
                                    {
                                        smaller = true;
                                        break;
                                    }
                                }

                                if ((!bigger) && (!smaller))//说明相等喽
                                {
                                    equal = true;
                                }
                            }

                            if (bigger || equal)
                            {
                                decimalnumber[loopcount] = (char)(j + iZero);

                                if (equal)
                                {
                                    for (int k = 0; k < count; k++)
                                    {
                                        calculate[149 - k] = '0';
                                    }
                                    count = 0;
                                    break;
                                }

                                int borrow = 0;
                                // do while 计算完成
                                for (int k = 0; k < startlen; k++)
                                {
                                    int m = calculate[149 - k] - iZero;
                                    int n = tmpresult[resultlen - 1 - k] - iZero;
                                    int calResult = m - n - borrow;
                                    borrow = 0;
                                    if (calResult < 0)
                                    {
                                        calResult += 10;
                                        borrow = 1;
                                    }
                                    calculate[149 - k] = (char)(calResult + iZero);
                                }
                                if (borrow > 0)//高位需要借位
                                {
                                    if ((calculate[MAX - count] - iZero - borrow) <= 0)
                                    {
                                        count--;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    else if (secondflag)
                    {
                        decimalnumber[loopcount] = '1';
                        count = 0;
                    }
                    else
                    {
                        decimalnumber[loopcount] = '0';
                    }
                }
                int len = count;
                int minus = 0;
                for (int j = 0; j < count; j++)
                {
                    if (len == count - j)
                    {
                        if (calculate[MAX - count + j] == '0')
                        {
                            len--;
                            minus++;
                        }
                    }
                    calculate[MAX - count + j - 1] = calculate[MAX - count + j];
                }
                count -= minus;
            }
        }

        //去掉最左边多余的零
        int resultZeroCount = 0;

        for (int i = 0; i < oldLength; i++)
        {
            if (integer[i] != '0')
            {
                break;
            }
            resultZeroCount++;
        }

        float desresult = 0.0f;
        int flag = 0;
        // Integer digits are summed right to left with rising powers of ten, and fractional digits
        // with falling ones, so 7 / 2 sums 3 and 5 / 10 to 3.5. A float holds only about seven
        // significant decimal digits, so long quotients come back approximate.
        for (int i = oldLength - 1; i >= resultZeroCount; i--)
        {
            desresult += (integer[i] - iZero) * (float)Math.Pow(10, flag);
            flag++;
        }

        flag = 1;
        for (int i = 0; i < decimalcount; i++)
        {
            desresult += (decimalnumber[i] - iZero) / (float)Math.Pow(10, flag);
            flag++;
        }

        if (!newpositive)
        {
            desresult *= -1;
        }

        return desresult;
    }

    /// <summary>
    /// Divides by 10 to the power n in place. Without saveDecimalnum, the last n integer digits and
    /// any fraction are dropped. With it, those digits become the new leading fractional digits,
    /// ahead of any existing fraction. A negative n goes to MutTen.
    /// </summary>
    public void DesTen(int n, bool saveDecimalnum = false)
    {
        if (n == 0)
            return;

        // An integer zero is left as it is.
        if (decimalnum == null && MaxDigit <= 1 && bignum[0] == '0')
            return;

        if (n < 0)
        {
            MutTen(-n);
            return;
        }

        if (!saveDecimalnum)
        {
            // Example: 12345 with n = 2 and no saving becomes 123. With n of 5 or more it becomes
            // 0.
            MaxDigit -= n;
            if (MaxDigit <= 0)
            {
                bignum[0] = '0';
                MaxDigit = 1;
            }
            decimalnum = null;
            UpdateShortUnit();
            return;
        }

        // The last n integer digits are copied right-aligned into tmpresult, with '0' for
        // positions before the integer's first digit. So 5 with n = 3 gives "005".
        int count = n;
        for (int i = 0; i < n; i++)
        {
            if (MaxDigit > i)
            {
                tmpresult[n - i - 1] = bignum[MaxDigit - i - 1];
            }
            else
            {
                tmpresult[n - i - 1] = '0';
            }
        }

        if (decimalnum != null)
        {
            for (int i = 0; i < decimalnum.Length; i++)
            {
                tmpresult[n + i] = decimalnum[i];
            }

            count = count + decimalnum.Length;
        }

        // The combined fraction is cut to MAX_DECIMAL digits and trailing zeros are trimmed. So
        // 1234567 with n = 7 gives 0.12345, and 1500 with n = 2 gives 15 with no fraction.
        for (int i = count-1 ; i >= 0; i--)
        {
            if(i >= MAX_DECIMAL)//超过小数最大位数的舍去
            {
                count--;
                continue;
            }

            if(tmpresult[i] != '0')
            {
                break;
            }
            else
            {
                count--;
            }
        }

        // The integer part is shortened by n or, when n reaches its length, set to 0. The array is
        // kept and only MaxDigit changes.
        if (n >= MaxDigit)
        {
            bignum[0] = '0';
            MaxDigit = 1;
        }
        else
        {
            MaxDigit -= n;
        }

        if (count == 0)
        {
            decimalnum = null;
        }
        else
        {
            decimalnum = new char[count];
            for (int i = 0; i < count; i++)
            {
                decimalnum[i] = tmpresult[i];
            }
        }

        UpdateShortUnit();
    }

    /// <summary>
    /// Returns true for negative values and also when the integer part is a single 0. Zero counts,
    /// and so does a value such as 0.5, whose integer part is 0.
    /// </summary>
    public bool IsLessThanZero()
    {
        if (bPositive == false)
            return true;
        if (MaxDigit == 1 && bignum[0] == '0')
            return true;
        return false;
    }

	/// <summary>
	/// Compares with an integer given as text that may start with '-'. The text goes in as digits
	/// plus a sign, with no handling of a point or suffix. Returns 1, -1 or 0 in the same way as
	/// Compare.
	/// </summary>
	public int CompareOther(string other)
	{
        if(other[0] == '-')
        {
            return CompareOther(other.Substring(1).ToCharArray(),other.Length - 1,false);
        }
        else
        {
            return CompareOther(other.ToCharArray(), other.Length,true);
        }
	}

	/// <summary>
	/// Signed comparison of this integer part with a digit array. Different signs decide at once.
	/// Otherwise the longer digit count wins, then the first differing digit from the left, with
	/// flag reversing both tests when the numbers are negative. The length test relies on there
	/// being no leading zeros, and decimalnum is ignored.
	/// </summary>
	private int CompareOther(Char[] other, int length,bool otherPositive)
	{
        int flag = 1;
        if (bPositive == otherPositive &&  false == bPositive)
		{
            flag = -1;
        }

        if (this.bPositive && (!otherPositive))
		{
			return 1;
        }
        if ((false == this.bPositive)  && otherPositive)
		{
			return -1;
        }
        // Example: -12 against -9 has flag -1, and 2 digits against 1 returns -1, so -12 is the
        // smaller.
        if (MaxDigit > length)
		{
            return flag;
		}

        if (MaxDigit < length)
        {
            return -1 * flag;
        }
        for (int i = 0; i <= MaxDigit - 1; i++)
		{
			if (bignum[i] > other[i])
			{
                return flag;
            }
            if (bignum[i] < other[i])
			{
                return -1 * flag;
            }
        }
        return 0;
	}

	/// <summary>
	/// Same ordering as CompareOther, but against another BigNumber. Fractions are ignored, so 1.9
	/// and 1.2 compare equal.
	/// </summary>
	public int Compare(BigNumber other)
	{
        int flag = 1;
        if (bPositive == other.bPositive && false == bPositive)
        {
            flag = -1;
        }

        if (this.bPositive && (!other.bPositive))
		{
			return 1;
        }
        if ((false == this.bPositive) && other.bPositive)
		{
			return -1;
        }
        if (MaxDigit > other.Length)
		{
            return flag;
		}

        if (MaxDigit < other.Length)
        {
            return -1 * flag;
        }
        for (int i = 0; i <= MaxDigit - 1; i++)
		{
			if (bignum[i] > other.bignum[i])
			{
                return flag;
            }
            if (bignum[i] < other.bignum[i])
			{
                return -1 * flag;
            }
        }
        return 0;
	}

    /// <summary>
    /// Compares by what the short display caches: sign, then unit, then the hundreds, tens and ones
    /// places and the first decimal place. Later digits are ignored, so 1234567 and 1239999 compare
    /// equal, since both cache ones '1' and decimal place '2' at unit 6.
    /// </summary>
    public int CompareShort(BigNumber other)
    {
        int flag = 1;
        if (bPositive == other.bPositive && false == bPositive)
        {
            flag = -1;
        }

        if (this.bPositive && (!other.bPositive))
        {
            return 1;
        }
        if ((false == this.bPositive) && other.bPositive)
        {
            return -1;
        }
        if (Unit > other.Unit)
        {
            return flag;
        }
        if (Unit < other.Unit)
        {
            return -1 * flag;
        }
        if (HundredsPlace > other.HundredsPlace)
        {
            return flag;
        }
        if (HundredsPlace < other.HundredsPlace)
        {
            return -1 * flag;
        }
        if (TensPlace > other.TensPlace)
        {
            return flag;
        }
        if (TensPlace < other.TensPlace)
        {
            return -1 * flag;
        }
        if (OnesPlace > other.OnesPlace)
        {
            return flag;
        }
        if (OnesPlace < other.OnesPlace)
        {
            return -1 * flag;
        }
        if (DecimalPlace > other.DecimalPlace)
        {
            return flag;
        }
        if (DecimalPlace < other.DecimalPlace)
        {
            return -1 * flag;
        }
        return 0;
    }

	/// <summary>
	/// Formats the number as text in one of three styles chosen by type, and any other type gives
	/// an empty string. Type 1 is the short form built from the cached places and num2Unit. Type 2
	/// gives the full digits with any fraction. Type 3 groups digits by ten thousand and hundred
	/// million, using 万 and 亿.
	/// </summary>
	public string PrintString(int type = 1)
	{
        // Type 3 handles at most 12 digits, and longer numbers fall back to the short form.
        if(type == 3 && MaxDigit > 12)
        {
            type = 1;
        }

		if (type == 1)
		{
            // Each place character is looked up in UtilTools.numberStr rather than printed
            // directly. The indexer on num2Unit throws when unit has no entry, which happens once
            // MaxDigit exceeds 159.
            string ones = UtilTools.numberStr[ones_place];

            string strunit = num2Unit[unit];
			string strdecimal = "";
			// Up to two decimal places are shown, cut after the last nonzero one. Places 2 then 0
			// show only the first, places 0 then 5 show both, and two zeros show no point at all.
			if (decimal_place2 != '0')
			{
                string tenths = UtilTools.numberStr[decimal_place];
                string hundredths = UtilTools.numberStr[decimal_place2];
                strdecimal = BetterString.Builder(".", tenths, hundredths);
			}
			else if (decimal_place != '0')
			{
				string tenths = UtilTools.numberStr[decimal_place];
                strdecimal = BetterString.Builder(".", tenths);
			}

			// Leading places that hold '0' are left out, so a leading group of one or two digits
			// prints without padding.
			if (hundreds_place == '0')
			{
				if (tens_place == '0')
				{
					if (bPositive == false)
					{
                        return BetterString.Builder("-", ones, strdecimal, strunit);
					}
					else
					{
                        return BetterString.Builder(ones, strdecimal, strunit);
					}
				}

                string tens = UtilTools.numberStr[tens_place];
				if (bPositive == false)
				{
                    return BetterString.Builder("-", tens, ones, strdecimal, strunit);
				}
				else
				{
					return BetterString.Builder(tens, ones, strdecimal, strunit);
				}
			}

            string hundreds = UtilTools.numberStr[hundreds_place];
            string middle = UtilTools.numberStr[tens_place];
			if (bPositive == false)
			{
                return BetterString.Builder("-", hundreds, middle, ones, strdecimal, strunit);
			}
			else
			{
				return BetterString.Builder(hundreds, middle, ones, strdecimal, strunit);
			}
		}
		else if (type == 2)
		{
			// Type 2 prints all MaxDigit integer digits, then a point and the fraction when there
			// is one, with '-' in front for negatives.
			string str = new string(bignum, 0, MaxDigit);
			string strdecimal = "";
			string strpoint = "";
			if (decimalnum != null && decimalnum.Length != 0)
			{
				strpoint = ".";
				strdecimal = new string(decimalnum);
			}

			if (bPositive == false)
			{
                return BetterString.Builder("-", str, strpoint, strdecimal);
            }
			else
			{
                return BetterString.Builder(str, strpoint, strdecimal);
			}
		}
		else if (type == 3)
		{
			// Above 8 digits, everything before the last 8 digits is the whole part, and the next
			// two digits are the decimals. Both are shown when the second is nonzero, and only the
			// first when just the first is nonzero. Example: 1234567890 gives 12.34 followed by 亿.
			if (MaxDigit > 8)
			{
				string str = new string(bignum, 0, MaxDigit - 8);
				string point = "";
				string strsmall = "";
                if (bignum[MaxDigit - 1 - 6] != '0')
                {
                    point = ".";
                    strsmall = new string(bignum, MaxDigit - 8, 2);
                }
                else if (bignum[MaxDigit - 1 - 7] != '0')
                {
                    point = ".";
                    strsmall = new string(bignum, MaxDigit - 8, 1);
                }

                if (bPositive == false)
				{
                    return BetterString.Builder("-",str,point,strsmall, "亿");
				}
				else
				{
                    return BetterString.Builder(str, point, strsmall, "亿");
				}
			}
			else if (MaxDigit > 4)
			{
				// The same scheme applies over the last 4 digits for 万: 123456 gives 12.34 and
				// 120000 gives 12.
				string str = new string(bignum, 0, MaxDigit - 4);
                string point = "";
                string strsmall = "";
                if (bignum[MaxDigit - 1 - 2] != '0')
                {
                    point = ".";
                    strsmall = new string(bignum, MaxDigit - 4, 2);
                }
                else if (bignum[MaxDigit - 1 - 3] != '0')
                {
                    point = ".";
                    strsmall = new string(bignum, MaxDigit - 4, 1);
                }

                if (bPositive == false)
				{
                    return BetterString.Builder("-", str, point, strsmall, "万");
				}
				else
				{
                    return BetterString.Builder(str, point, strsmall, "万");
				}
			}
			else
			{
				// Numbers of four digits or fewer print as they are.
				string str = new string(bignum, 0, MaxDigit);
				if (bPositive == false)
				{
                    return BetterString.Builder("-", str);
				}
				else
				{
					return str;
				}
			}
		}
		return "";
	}

    /// <summary>
    /// Builds the two suffix tables, each the reverse of the other. Every multiple of three from 0
    /// to 156 gets a suffix: "" for 0, then single letters a to m and A to M, then two-letter forms
    /// starting with A. The number is the count of zeros the suffix stands for, so "a" is 10 to the
    /// 3 and "m" is 10 to the 39.
    /// </summary>
    static BigNumber()
    {
        Dictionary<int, string> temp = new Dictionary<int, string>();
        temp.Add(0, "");
        temp.Add(3, "a");
        temp.Add(6, "b");
        temp.Add(9, "c");
        temp.Add(12, "d");
        temp.Add(15, "e");
        temp.Add(18, "f");
        temp.Add(21, "g");
        temp.Add(24, "h");
        temp.Add(27, "i");
        temp.Add(30, "j");
        temp.Add(33, "k");
        temp.Add(36, "l");
        temp.Add(39, "m");
        temp.Add(42, "A");
        temp.Add(45, "B");
        temp.Add(48, "C");
        temp.Add(51, "D");
        temp.Add(54, "E");
        temp.Add(57, "F");
        temp.Add(60, "G");
        temp.Add(63, "H");
        temp.Add(66, "I");
        temp.Add(69, "J");
        temp.Add(72, "K");
        temp.Add(75, "L");
        temp.Add(78, "M");
        temp.Add(81, "Aa");
        temp.Add(84, "Ab");
        temp.Add(87, "Ac");
        temp.Add(90, "Ad");
        temp.Add(93, "Ae");
        temp.Add(96, "Af");
        temp.Add(99, "Ag");
        temp.Add(102, "Ah");
        temp.Add(105, "Ai");
        temp.Add(108, "Aj");
        temp.Add(111, "Ak");
        temp.Add(114, "Al");
        temp.Add(117, "Am");
        temp.Add(120, "AA");
        temp.Add(123, "AB");
        temp.Add(126, "AC");
        temp.Add(129, "AD");
        temp.Add(132, "AE");
        temp.Add(135, "AF");
        temp.Add(138, "AG");
        temp.Add(141, "AH");
        temp.Add(144, "AI");
        temp.Add(147, "AJ");
        temp.Add(150, "AK");
        temp.Add(153, "AL");
        temp.Add(156, "AM");
        // A static constructor runs before the class is first used, so these tables are ready for
        // ShortUnitInit and PrintString whichever constructor runs first.
        num2Unit = temp;

        Dictionary<string, int> temp2 = new Dictionary<string, int>();
        temp2.Add("", 0);
        temp2.Add("a", 3);
        temp2.Add("b", 6);
        temp2.Add("c", 9);
        temp2.Add("d", 12);
        temp2.Add("e", 15);
        temp2.Add("f", 18);
        temp2.Add("g", 21);
        temp2.Add("h", 24);
        temp2.Add("i", 27);
        temp2.Add("j", 30);
        temp2.Add("k", 33);
        temp2.Add("l", 36);
        temp2.Add("m", 39);
        temp2.Add("A", 42);
        temp2.Add("B", 45);
        temp2.Add("C", 48);
        temp2.Add("D", 51);
        temp2.Add("E", 54);
        temp2.Add("F", 57);
        temp2.Add("G", 60);
        temp2.Add("H", 63);
        temp2.Add("I", 66);
        temp2.Add("J", 69);
        temp2.Add("K", 72);
        temp2.Add("L", 75);
        temp2.Add("M", 78);
        temp2.Add("Aa", 81);
        temp2.Add("Ab", 84);
        temp2.Add("Ac", 87);
        temp2.Add("Ad", 90);
        temp2.Add("Ae", 93);
        temp2.Add("Af", 96);
        temp2.Add("Ag", 99);
        temp2.Add("Ah", 102);
        temp2.Add("Ai", 105);
        temp2.Add("Aj", 108);
        temp2.Add("Ak", 111);
        temp2.Add("Al", 114);
        temp2.Add("Am", 117);
        temp2.Add("AA", 120);
        temp2.Add("AB", 123);
        temp2.Add("AC", 126);
        temp2.Add("AD", 129);
        temp2.Add("AE", 132);
        temp2.Add("AF", 135);
        temp2.Add("AG", 138);
        temp2.Add("AH", 141);
        temp2.Add("AI", 144);
        temp2.Add("AJ", 147);
        temp2.Add("AK", 150);
        temp2.Add("AL", 153);
        temp2.Add("AM", 156);
        unit2Num = temp2;
    }
}
