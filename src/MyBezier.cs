/*
 * Evaluates a quadratic Bézier curve from three stored points; the constructor and Reset both set
 * them.
 */
using UnityEngine;

/// <summary>
/// 二次贝塞尔曲线：p0起点，p1控制点，p2终点
/// </summary>
public class MyBezier
{
    Vector3 p0;
    Vector3 p1;
    Vector3 p2;

    public MyBezier(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        Reset(p0, p1, p2);
    }

    public void Reset(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;
    }

    /// <summary>
    /// t从0到1，t=0为起点，t=1为终点
    /// </summary>
    public void GetPointAtTime(float t, out Vector3 point)
    {
        float u = 1 - t;
        // At t = 0.5 this gives 0.25·p0 + 0.5·p1 + 0.25·p2.
        point = u * u * p0 + 2 * u * t * p1 + t * t * p2;
    }
}
