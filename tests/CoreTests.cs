/*
 * Unit tests for the large-number type BigNumber, the route-string parsing in BattleTool, the
 * countdowns of Buff and BoomData, and several scene components: ComponentData, the ObjectPools
 * instance and the follower behaviours. BigNumber results are read back through PrintString(2),
 * which these tests treat as the plain digit string. They are checked against
 * System.Numerics.BigInteger on random inputs. SceneComponentTests derives from EngineTest and
 * steps the scene with Engine.RunFrame, so behaviour driven by frame updates runs only when a
 * frame is stepped.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using BigInteger = System.Numerics.BigInteger;

public class BigNumberTests
{
    [Fact]
    public void AddSubMutAndBothDes()
    {
        // Trace: 100 + 23 = 123, then 123 - 200 = -77, then -77 × -3 = 231, then 231 / 7 = 33. The
        // string overloads change b in place.
        BigNumber b = BigNumber.New("100");
        b.Add("23");
        Assert.Equal("123", b.PrintString(2));
        b.Sub("200");
        Assert.Equal("-77", b.PrintString(2));
        b.Mut("-3");
        Assert.Equal("231", b.PrintString(2));
        b.Des("7");
        Assert.Equal("33", b.PrintString(2));
        // The overload taking a BigNumber returns a float ratio instead: 50 / 200 = 0.25, checked
        // to three decimal places.
        float ratio = new BigNumber("50").Des(new BigNumber("200"));
        Assert.Equal(0.25f, ratio, 3);
    }

    [Fact]
    public void MultiplyingByZeroGivesZero()
    {
        BigNumber b = new BigNumber("0");
        b.Mut(new BigNumber("577"));
        // Zero times any number prints as a single 0 and compares equal to "0".
        Assert.Equal("0", b.PrintString(2));
        Assert.Equal(0, b.CompareOther("0"));
        BigNumber c = new BigNumber("-12");
        // -12 × 0 must also be plain zero: it compares below 1 and above -1, so no negative sign
        // survives on the result.
        c.Mut("0");
        Assert.Equal(-1, c.CompareOther("1"));
        Assert.Equal(1, c.CompareOther("-1"));
    }

    [Fact]
    public void StringSumsDifferencesAndQuotientsMatchBigInteger()
    {
        // both signs, either one longer, equal lengths, near values whose results start with zeros;
        // a difference added back has an array longer than its digits
        var pairs = new List<string[]> { new[] { "13", "73060296905728882" }, new[] { "-30", "1000" }, new[] { "-247", "945" }, new[] { "0", "-1" } };
        // The fixed seed makes the 300 random pairs the same on every run.
        System.Random r = new System.Random(12);
        // The number is a leading digit 1–9 followed by two non-negative longs, divided by 10 to a
        // power from 0 to 39. Lengths therefore range from one digit to about 39. Integer division
        // can also leave exactly 0, which the loop later skips as a divisor.
        System.Func<BigInteger> number = () => BigInteger.Parse(r.Next(1, 10) + r.NextInt64().ToString() + r.NextInt64()) / BigInteger.Pow(10, r.Next(40));
        for (int i = 0; i < 300; i++)
        {
            // Every third pair sets b within 99 of |a|, so the magnitudes are close and
            // opposite-sign sums or differences cancel their leading digits.
            BigInteger a = number(), b = i % 3 == 0 ? BigInteger.Abs(a + r.Next(-99, 100)) : number();
            // Each operand's sign is chosen independently, covering all four sign combinations.
            pairs.Add(new[] { (r.Next(2) == 0 ? a : -a).ToString(), (r.Next(2) == 0 ? b : -b).ToString() });
        }
        foreach (string[] p in pairs)
        {
            BigInteger x = BigInteger.Parse(p[0]), y = BigInteger.Parse(p[1]);
            // Three separate instances are needed because Add, Sub and Des each mutate their
            // receiver.
            BigNumber sum = new BigNumber(p[0]), difference = new BigNumber(p[0]), quotient = new BigNumber(p[0]);
            sum.Add(p[1]);
            difference.Sub(p[1]);
            Assert.Equal((x + y).ToString(), sum.PrintString(2));
            Assert.Equal((x - y).ToString(), difference.PrintString(2));
            // Adding y back to x - y must give x exactly, with its original sign and no leading
            // zeros left over from the subtraction.
            difference.Add(p[1]);
            Assert.Equal(p[0], difference.PrintString(2));
            // BigInteger throws on division by zero, so there is no expected quotient to compare.
            if (y.IsZero) continue;
            quotient.Des(p[1]);
            // The expected value uses BigInteger's division, which truncates toward zero (for
            // example -7 / 2 = -3), so BigNumber must truncate the same way for negatives.
            Assert.Equal((x / y).ToString(), quotient.PrintString(2));
        }
    }

    [Fact]
    public void CompareAcrossSignsAndLengths()
    {
        // A longer magnitude wins (1000 over 999), a negative is below any positive, and equal
        // values give 0.
        Assert.Equal(1, new BigNumber("1000").Compare(new BigNumber("999")));
        Assert.Equal(-1, new BigNumber("-5").Compare(new BigNumber("3")));
        Assert.Equal(0, new BigNumber("42").Compare(new BigNumber("42")));
        // -100 is below -99, so for negatives the larger magnitude compares lower.
        Assert.Equal(-1, new BigNumber("-100").CompareOther("-99"));
    }

    [Fact]
    public void PrintStringTypesAndUnits()
    {
        BigNumber b = new BigNumber("12345");
        // Type 1 shows units of a thousand with two decimals and truncates: 12.345 becomes 12.34a,
        // not 12.35a.
        Assert.Equal("12.34a", b.PrintString(1));
        Assert.Equal("12345", b.PrintString(2));
        // Type 3 uses the 万 unit and truncates the same way: 12345 → 1.23万.
        Assert.Equal("1.23万", b.PrintString(3));
        // The two-argument constructor takes a value and a unit: 1.5 with a prints as 1500.
        Assert.Equal("1500", new BigNumber("1.5", "a").PrintString(2));
        // New2 accepts exponent notation: 1e2 → 100.
        Assert.Equal("100", BigNumber.New2("1e2").PrintString(2));
        b = new BigNumber("-7.5");
        // SetValue replaces the whole value, sign included: -7.5 becomes 2a, which is 2000.
        b.SetValue("2a");
        Assert.Equal("2000", b.PrintString(2));
        // -1.5a is -1500, which is below -1499.
        Assert.Equal(-1, new BigNumber("-1.5", "a").CompareOther("-1499"));
    }
}

public class BattleToolTests
{
    [Fact]
    public void ParsesRouteStrings()
    {
        // A vector is written (x,y,z). A list wraps items in braces with each item ended by ';',
        // and an empty string gives an empty list.
        Assert.Equal(new Vector3(1, 2, 3), BattleTool.Parse("(1,2,3)"));
        List<Vector3> list = BattleTool.ParseList("{(1,2,3);(4,5,6);}");
        Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) }, list);
        Assert.Equal(new List<float> { 1.5f, 2f }, BattleTool.ParseListToFloat("{1.5;2;}"));
        Assert.Empty(BattleTool.ParseList(""));
        // A target to the right of up, (1,1,0), gives -45, and one to the left gives +45, so the
        // sign tells the side.
        Assert.Equal(-45f, BattleTool.GetAngleByVector3(Vector3.up, new Vector3(1, 1, 0)), 3);
        Assert.Equal(45f, BattleTool.GetAngleByVector3(Vector3.up, new Vector3(-1, 1, 0)), 3);
    }
}

public class CountdownTests
{
    [Fact]
    public void BuffTimesOutAndCopyRefreshes()
    {
        // The duration here is 1s and the value 5. One 0.6s update is not enough to end it, but a
        // second one totals 1.2s, past the duration.
        Buff buff = Buff.Create(BuffType.Guard, 1f, 5f, null);
        buff.onUpdate(0.6f);
        Assert.False(buff.TimeOver());
        buff.onUpdate(0.6f);
        Assert.True(buff.TimeOver());
        // Copy takes the new duration and value but keeps the original buff type, and it restarts
        // the countdown so the expired buff is live again.
        buff.Copy(Buff.Create(BuffType.Dizzy, 2f, 7f, null));
        Assert.False(buff.TimeOver());
        Assert.Equal(BuffType.Guard, buff.buffType);
        Assert.Equal(7f, buff.value);
    }

    [Fact]
    public void BoomDataRecyclesWhenItsTimeIsUsed()
    {
        // With Continued at 0.5s, the first 0.3s update leaves 0.2, and the next 0.3 uses that up
        // and sets IsRecycle.
        BoomData boom = new BoomData { Continued = 0.5f };
        boom.onUpdate(0.3f);
        Assert.False(boom.IsRecycle);
        boom.onUpdate(0.3f);
        Assert.True(boom.IsRecycle);
    }
}

public class SceneComponentTests : EngineTest
{
    [Fact]
    public void ComponentDataIsAddedOnce()
    {
        GameObject go = new GameObject("root");
        // Get adds the component on the first call and afterwards returns that same component
        // without adding a second one.
        ComponentData data = ComponentData.Get(go);
        Assert.Same(data, ComponentData.Get(go));
        Assert.Single(go.GetComponents<ComponentData>());
        // Out-of-range and negative indexes give "" or 0 rather than throwing, both before sParams
        // is set and past its end.
        Assert.Equal("", data.GetStrParam(0));
        Assert.Equal(0, data.GetIntParam(-1));
        data.sParams = new List<string> { "a" };
        Assert.Equal("a", data.GetStrParam(0));
        Assert.Equal("", data.GetStrParam(1));
    }

    [Fact]
    public void ObjectPoolsHandOutAndRecycle()
    {
        GameObject prefab = new GameObject("bullet");
        prefab.transform.localScale = new Vector3(2, 2, 2);
        Transform parent = new GameObject("pool").transform;
        ObjectPools pools = ObjectPools.getInstance();
        // InitObj pre-creates two inactive copies under parent, each keeping the prefab's scale.
        pools.InitObj("b", prefab, parent, 2);
        Assert.Equal(2, parent.childCount);
        Assert.False(parent.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new Vector3(2, 2, 2), parent.GetChild(1).localScale);

        // The third request exceeds the two pooled copies, so a new one is created under the same
        // parent. This raises childCount to 3, and the new copy is named with the pool key rather
        // than the prefab's name.
        GameObject a = pools.GetObj("b"), b = pools.GetObj("b"), c = pools.GetObj("b");
        Assert.True(a.activeSelf && b.activeSelf && c.activeSelf);
        Assert.NotSame(a, b);
        Assert.Equal(3, parent.childCount);
        Assert.Equal("b", c.name);

        pools.RecycleObj("b", b);
        Assert.False(b.activeSelf);
        // A recycled object is handed out again before any new one is made.
        Assert.Same(b, pools.GetObj("b"));
        pools.RecycleAllObj("b");
        Assert.False(a.activeSelf || c.activeSelf);
        // An unknown pool key gives null.
        Assert.Null(pools.GetObj("none"));
    }

    [Fact]
    public void FollowersTrackTheirTargetsEachFrame()
    {
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(10, 0, 0);
        // The parent sits at x=10, rotated 90° about z and scaled by 2. Local (1,0,0) rotates to
        // (0,1,0), doubles to (0,2,0) and shifts to world (10,2,0).
        parent.rotation = Quaternion.Euler(0, 0, 90);
        parent.localScale = new Vector3(2, 2, 2);
        Transform target = new GameObject("target").transform;
        target.SetParent(parent, false);
        target.localPosition = new Vector3(1, 0, 0);

        FollowMono world = new GameObject("world").AddComponent<FollowMono>();
        world.tfTarget = target;
        FollowMono local = new GameObject("local").AddComponent<FollowMono>();
        local.transform.SetParent(parent, false);
        local.tfTarget = target;
        // With bLocal set, the follower copies the target's local position. Because both share the
        // parent, its world position also lands at (10,2,0).
        local.bLocal = true;
        FollowToSceneCamera cam = new GameObject("cam").AddComponent<FollowToSceneCamera>();
        cam.camera_tf = target;

        // Following happens only in a frame update, so positions are checked after RunFrame.
        Engine.RunFrame(0.1f);
        Assert.Equal(new Vector3(10, 2, 0), world.transform.position);
        Assert.Equal(new Vector3(10, 2, 0), local.transform.position);
        Assert.Equal(new Vector3(10, 2, 0), cam.transform.position);

        target.localPosition = new Vector3(0, 1, 0);
        Engine.RunFrame(0.1f);
        // Local (0,1,0) rotates to (-1,0,0), doubles to (-2,0,0) and shifts to world (8,0,0). The
        // local follower instead matches the target's local value.
        Assert.Equal(new Vector3(8, 0, 0), world.transform.position);
        Assert.Equal(new Vector3(0, 1, 0), local.transform.localPosition);
    }
}
