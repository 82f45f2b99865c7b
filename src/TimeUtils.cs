/*
 * Converts between DateTime and millisecond counts measured from the Unix epoch, passed through
 * the current time zone's ToLocalTime. Both methods build the same origin, so converting a value
 * out and back returns the same time.
 */
using System;

public class TimeUtils
{
    /// <summary>
    /// 时间转时间戳
    /// </summary>
    public static long ConvertToTimeStamp(DateTime time)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
        // A tick is 100 ns, so dividing the tick difference by 10,000 gives milliseconds,
        // truncating any sub-millisecond part.
        return (time.Ticks - startTime.Ticks) / 10000;  
    }

    /// <summary>
    /// 时间戳转时间
    /// </summary>
    public static DateTime ConvertToDateTime(long time)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
        return startTime.AddMilliseconds(time);
    }
}
