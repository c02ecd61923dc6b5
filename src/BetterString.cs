/*
 * Joins any number of strings through one static StringBuilder, which each call empties before
 * appending.
 */
using System.Text;

public static class BetterString
{
    private static StringBuilder builder = new StringBuilder();

    public static string Builder(params string[] strs)
    {
        builder.Length = 0;
        for (int i = 0; i < strs.Length; i++)
        {
            builder.Append(strs[i]);
        }
        return builder.ToString();
    }
}
