/*
 * Formats counts for display and turns version strings into integers. CountTransform picks a unit
 * by size (billions, then millions, then thousands), writes the whole part, and adds two fraction
 * digits only when they are non-zero.
 */
using UnityEngine;

public class CountUtils: Singleton<CountUtils>
{
    /// <summary>
    /// xxx.xxk
    /// xxx.xxm
    /// xxx.xxb
    /// </summary>
    public string CountTransform(long count)
    {
        string str = "";
        // Example: 1,234,567 gives 1 whole million and 234,567 / 10,000 = 23, so "1.23m";
        // 1,050,000 gives 5, padded by d2 to "1.05m"; 1,004,000 gives 0 and prints "1m".
        if (count >= 1000000000)//10亿
        {
            str = (count / 1000000000).ToString();//取整数位
            if ((count % 1000000000 / 10000000) >= 1)
            {
                str += "." + ((count % 1000000000 / 10000000).ToString("d2"));//x.xx
            }
            str += "b";//单位
        }
        else if (count >= 1000000)//100万
        {
            str = (count / 1000000).ToString();//取整数位
            if ((count % 1000000 / 10000) >= 1)
            {
                str += "." + ((count % 1000000 / 10000).ToString("d2"));//x.xx
            }
            str += "m";//单位
        }
        else if (count > 1000)//千
        {   
            // This branch needs count above 1000, so 1000 itself and any negative value print as
            // plain numbers.
            str = (count / 1000).ToString();//取整数位
            if ((count % 1000 / 10) >= 1)
            {
                str += "." +  ((count % 1000 / 10).ToString("d2"));//x.xx
            }
            str += "k";
        }
        else
        {
            str = count.ToString();
        }
        return str;
    }

    /// <summary>
    /// Joins the dot-separated parts, so "1.2.3" becomes 123; if the joined text is not a valid
    /// int, TryParse leaves code at 0 and 0 is returned.
    /// </summary>
    public static int VersionTransformCode(string versionName)
    {
        string[] s = versionName.Split('.');
        string str = "";
        for (int i = 0; i < s.Length; i++)
        {
            str += s[i];
        }
        int code = 0;
        int.TryParse(str, out code);
        return code;
    }
}
