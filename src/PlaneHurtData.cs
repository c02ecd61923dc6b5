/// <summary>
/// 主飞机伤害缓存：A为暴击倍数x10000，bigBase为基础攻击，bigResult为算好的伤害
/// </summary>
public class MainPlaneHurtData
{
    public int A;
    public BigNumber bigBase;
    public BigNumber bigResult;
}

/// <summary>
/// 子飞机伤害缓存
/// </summary>
public class SubPlaneHurtData
{
    /// <summary>
    /// Same fields as MainPlaneHurtData, except that A is a long rather than an int.
    /// </summary>
    public long A;
    public BigNumber bigBase;
    public BigNumber bigResult;
}
