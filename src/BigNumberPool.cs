/// <summary>
/// 计算过程中用的BigNumber，temp为临时使用
/// </summary>
public static class BigNumberPool
{
    /// <summary>
    /// Constructs a new BigNumber from num on each call.
    /// </summary>
    public static BigNumber New(bool temp, string num)
    {
        return new BigNumber(num);
    }

    /// <summary>
    /// Returns what BigNumber.Copy gives for bignumber.
    /// </summary>
    public static BigNumber Copy(bool temp, BigNumber bignumber)
    {
        return BigNumber.Copy(bignumber);
    }
}
