/*
 * Turns text into a Vector3, a list of vectors or a list of floats, and gives a signed angle used
 * as a sprite's Z rotation. ParseList builds each entry through Parse, and every float is read
 * with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


public class BattleTool
{
    /// <summary>
    /// Reads text such as "(1,2,3)". Parentheses are stripped and three comma-separated floats are
    /// required. An empty string gives Vector3.zero. The floats take a '.' decimal point, whatever the
    /// device's culture.
    /// </summary>
    public static Vector3 Parse(string Name)
    {
        if (Name.Length == 0)
            return Vector3.zero;

        Name = Name.Replace("(", "").Replace(")", "");
        string[] arr = Name.Split(',');

        return new Vector3(float.Parse(arr[0], CultureInfo.InvariantCulture), float.Parse(arr[1], CultureInfo.InvariantCulture), float.Parse(arr[2], CultureInfo.InvariantCulture));
    }

    public static List<Vector3> ParseList(string Name)
    {
        List<Vector3> list = new List<Vector3>();
        if (Name.Length == 0)
            return list;

        Name = Name.Remove(0, 1);
        Name = Name.Remove(Name.Length - 1, 1);
        string[] arr = Name.Split(';');
        

        // The first and last characters are dropped, and the piece after the last ';' is never
        // read, so each entry needs a trailing ';'. Inner text "(1,2,3);(4,5,6);" splits into
        // three pieces, the last one empty, and gives two vectors.
        for(int i = 0;i < arr.Length - 1;i++)
        {
            list.Add(Parse(arr[i]));
        }

        return list;
    }

    public static List<float> ParseListToFloat(string Name)
    {
        List<float> list = new List<float>();
        if (Name.Length == 0)
            return list;

        Name = Name.Remove(0, 1);
        Name = Name.Remove(Name.Length - 1, 1);
        string[] arr = Name.Split(';');


        // Same trailing-';' rule as ParseList: inner text "1.5;2;" gives 1.5 and 2.
        for (int i = 0; i < arr.Length - 1; i++)
        {
            list.Add(Convert.ToSingle(arr[i], CultureInfo.InvariantCulture));
        }

        return list;
    }

    /// <summary>
    /// Vector3.Angle is unsigned, so the result is negated when vector3 lies right of self in x.
    /// With self = up and (1,1,0), it returns -45, which turns an up-facing sprite clockwise toward
    /// the right.
    /// </summary>
    public static float GetAngleByVector3(Vector3 self, Vector3 vector3)
    {
        float angle;
        if (vector3.x > self.x)
        {
            angle = -Vector3.Angle(self, vector3);
        }
        else
        {
            angle = Vector3.Angle(self, vector3);
        }

        return angle;
    }
}
