/*
 * Static helpers for clock values, epoch offsets, countdown strings and day-change checks. Epoch
 * conversions use either a fixed 08:00 base or the local-zone epoch set up in the static
 * constructor. The countdown methods split seconds into hours, minutes and seconds and pass them
 * to GetTimeStr. The formatting methods share one static StringBuilder and static hour, minute and
 * second fields, and each clears the builder before writing. GetRemainTime2tomorrow caches the
 * coming midnight in a static field between calls.
 */
using System;
using System.Text;
using UnityEngine;

public class TimeUtils {
    public const int Day2Second = 86400;   //一天总秒数
    public const int Hour2Second = 3600;   //1小时=3600秒
    public const int Minute2Second = 60;   //1分钟=60秒
    public const int Day2Hour = 24;
    private const uint DAY_PER_YEAR = 365;
    private const uint DAY_PER_MONTH = 30;
    private const uint DAY_PER_WEEK = 7;
    private static readonly DateTime DateTime_1970_01_01_08_00_00 = new DateTime(1970, 1, 1, 8, 0, 0);
    public static readonly DateTime DateTime_1970_01_01 = new DateTime(1970, 1, 1);
    public static readonly DateTime LocalTime_1970_01_01 = DateTime.MinValue;
    public static string OverTimeStr = "00:00";
    private static string m_timeDays = "";
    private static string m_timeday = "";
    private static DateTime EndTime2Tomorrow = DateTime.MinValue;
    private static int m_hour;
    private static int m_minutes;
    private static int m_seconds;
    private static StringBuilder m_stringBuilder = new StringBuilder();

    static TimeUtils() {
        // Reassigns the readonly field to the Unix epoch in the local zone, so under UTC+8 it
        // reads 08:00 on the epoch day; GetLocalTime builds on it.
        LocalTime_1970_01_01 = TimeZoneInfo.ConvertTimeFromUtc(DateTime_1970_01_01, TimeZoneInfo.Local);
    }
    //获取自1970-1-1最匹配东8时区时间的毫秒数
    public static double GetTotalMillisecondsSince1970() {
        // ToLocalTime leaves DateTime.Now unchanged and Subtract ignores kinds, so the result
        // equals Unix milliseconds only when the local zone is UTC+8.
        DateTime localTime = DateTime.Now.ToLocalTime();
        return localTime.Subtract(DateTime_1970_01_01_08_00_00).TotalMilliseconds;
    }
    //获取自1970-1-1最匹配东8时区时间的秒数
    public static double GetTotalSecondsSince1970() {
        DateTime localTime = DateTime.Now.ToLocalTime();
        return localTime.Subtract(DateTime_1970_01_01_08_00_00).TotalSeconds;
    }
    //获取自1970-1-1最匹配东8时区时间的毫秒差
    public static TimeSpan GetTimeSpanSince1970() {
        // Uses the same fixed 08:00 base as the two methods above.
        return DateTime.Now.Subtract(DateTime_1970_01_01_08_00_00);
    }
    /// <summary>
    /// 与Now剩余时间
    /// 超时了返回null
    /// </summary>
    public static string GetRemainTime(string dateTime) {
        // Returns null for every input.
        return null;
    }
    public static string TimeDays {
        get {
            // The text is filled on the first read and cached after that; TimeDay works the same
            // way.
            if (string.IsNullOrEmpty(m_timeDays)) {
                m_timeDays = "days";
            }
            return m_timeDays;
        }
    }
    public static string TimeDay {
        get {
            if (string.IsNullOrEmpty(m_timeday)) {
                m_timeday = "day";
            }
            return m_timeday;
        }
    }
    /// <summary>
    /// 时间戳格式转换
    /// </summary>
    public static string FormatDateTime(uint timeSec) {
        // Converts through GetLocalTime, so the output shows the device's local wall time.
        DateTime time = GetLocalTime(timeSec);
        return string.Format("{0:yyyy-MM-dd HH:mm:ss}", time);
    }

    public static string FormatTime(uint timeSec) {
        string strTime;
        // Integer division of the uint yields whole hours: 3725 gives 1 hour, 2 minutes and 5
        // seconds, while 125 takes the else branch and gives 2 minutes and 5 seconds.
        int h = Mathf.FloorToInt(timeSec / Hour2Second);
        if (h > 0) {
            int m = Mathf.FloorToInt((timeSec - h * Hour2Second) / Minute2Second);
            int s = Mathf.FloorToInt(timeSec - h * Hour2Second - m * Minute2Second);
            strTime = string.Format("{0}时{1}分{2}秒", h, m, s);
        } else {
            int m = Mathf.FloorToInt(timeSec / (float)Minute2Second);
            int s = Mathf.FloorToInt(timeSec - m * Minute2Second);
            strTime = string.Format("{0}分{1}秒", m, s);
        }

        return strTime;
    }

    public static DateTime GetLocalTime(uint timeStamp) {
        DateTime dateTime = LocalTime_1970_01_01;
        // Appending seven zeros multiplies by 10^7, turning seconds into 100-nanosecond ticks: 60
        // becomes 600000000 ticks, which is one minute.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dateTime.Add(toNow);
    }

    public static string GetRemainTimeUntilClose(string endTime, out float refreshInterval) {
        // An unparsable string becomes the 1970 base, so the remaining time is negative and the
        // result is 00:00.
        double totalSeconds = (ConvertStringToDateTime(endTime) - DateTime.Now).TotalSeconds;
        // With more than a day left, the interval is the seconds beyond whole days, so 90000 gives
        // 3600; otherwise the caller refreshes every second.
        refreshInterval = totalSeconds > Day2Second ? (float)totalSeconds % Day2Second : 1;
        return GetFormatCountDownStr(totalSeconds);
    }

    public static string GetRemainTimeUntilClose(DateTime endTime, out float refreshInterval) {
        double totalSeconds = (endTime - DateTime.Now).TotalSeconds;
        refreshInterval = totalSeconds > Day2Second ? (float)totalSeconds % Day2Second : 1;
        return GetFormatCountDownStr(totalSeconds);
    }

    /// <summary>
    /// 将字符串转化为时间
    /// </summary>
    public static DateTime ConvertStringToDateTime(string dateString) {
        DateTime dateTime = DateTime_1970_01_01;
        // Only strings of 8 to 14 digits pass; any other input returns the 1970 base.
        if (!CheckInputValue(dateString))
            return dateTime;

        int offset = 0;
        int length = 4;
        int year = int.Parse(dateString.Substring(0, length));
        // Fields are read at fixed places, yyyyMMdd followed by optional HH, mm and ss: offset
        // moves through 0, 4 and 6 while length drops from 4 to 2.
        int month = int.Parse(dateString.Substring(offset += length, length /= 2));
        int day = int.Parse(dateString.Substring(offset += length, length));
        int hour = 0;
        int minute = 0;
        int second = 0;
        // Each optional part is read only if two more digits follow the current field. Lengths 10,
        // 12 and 14 therefore add hour, minute and second, and an odd length such as 9 ignores its
        // last digit.
        if (dateString.Length >= offset + 2 * length)
            hour = int.Parse(dateString.Substring(offset += length, length));
        if (dateString.Length >= offset + 2 * length)
            minute = int.Parse(dateString.Substring(offset += length, length));
        if (dateString.Length >= offset + 2 * length)
            second = int.Parse(dateString.Substring(offset += length, length));

        // Out-of-range values such as month 13 pass the digit check but make the DateTime
        // constructor throw.
        dateTime = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local);
        return dateTime;
    }

    /// <summary>
    /// 检测转化为时间的值是否正确
    /// </summary>
    private static bool CheckInputValue(string value) {
        // A null value makes Regex.IsMatch throw.
        return new System.Text.RegularExpressions.Regex("^[0-9]*$").IsMatch(value) && value.Length > 7 && value.Length < 15;
    }

    //得到剩余距离
    //格式显示：[h]00:00:00
    public static string GetCountDownStrAs_HMS(double totalSeconds) {
        // 3725 seconds gives 1, 2 and 5, which format as 01:02:05.
        int h = Mathf.FloorToInt((float)(totalSeconds / Hour2Second));
        int m = Mathf.FloorToInt((float)(totalSeconds - h * Hour2Second) / Minute2Second);
        int s = Mathf.FloorToInt((float)(totalSeconds - h * Hour2Second - m * Minute2Second));

        return GetTimeStr(h, m, s);
    }

    //显示方式：[mm]:[ss]
    public static string GetCountDownStrAs_MS(double totalSeconds) {
        // Minutes are not capped at 59, so 3725 seconds gives 62:05.
        int m = Mathf.FloorToInt((float)totalSeconds / Minute2Second);
        int s = Mathf.FloorToInt((float)totalSeconds - m * Minute2Second);

        return GetTimeStr(0, m, s);
    }

    // 得到格式化的字符串
    public static string GetFormatCountDownStr(double totalSeconds) {
        // A zero or past deadline shows 00:00 without an hour part.
        if (totalSeconds <= 0) {
            m_stringBuilder.Clear();
            m_stringBuilder.Append("00:00");
            return m_stringBuilder.ToString();
        }

        //得到剩余的小时/分钟/秒
        m_hour = Mathf.FloorToInt((float)totalSeconds / Hour2Second);
        m_minutes = Mathf.FloorToInt((float)(totalSeconds - m_hour * Hour2Second) / Minute2Second);
        m_seconds = Mathf.FloorToInt((float)(totalSeconds - m_hour * Hour2Second - m_minutes * Minute2Second));

        return GetTimeStr(m_hour, m_minutes, m_seconds);
    }

    // 获得秒的字符串格式
    public static string GetTimeStr(int hours, int minutes, int seconds) {
        // 清空sb
        m_stringBuilder.Clear();
        // Hours appear only when positive: (0, 5, 7) gives 05:07, and 100 or more hours print in
        // full.
        if (hours > 0) {
            // 小时数小于10，前面补零
            if (hours / 10 < 1)
                m_stringBuilder.Append("0");
            m_stringBuilder.Append(hours);
            m_stringBuilder.Append(":");
        }

        // 分钟数小于10，前面补零
        if (minutes / 10 < 1)
            m_stringBuilder.Append("0");
        m_stringBuilder.Append(minutes);
        m_stringBuilder.Append(":");
        // 秒数小于10，前面补零
        if (seconds / 10 < 1)
            m_stringBuilder.Append("0");
        m_stringBuilder.Append(seconds);

        return m_stringBuilder.ToString();
    }

    // 获得d h m格式化的时间字符串
    public static string GetDayAndHourAndMinuteStr(int minutes) {
        m_stringBuilder.Clear();
        // A day is 1440 minutes, so 1505 gives 1 day, 1 hour and 5 minutes, written as 1d 1h 5m.
        int days = minutes / (Day2Hour * Minute2Second); // Convert to days
        int hours = (minutes - days * Day2Hour * Minute2Second) / Minute2Second; // Convert to hours
        int mins = (minutes - days * Day2Hour * Minute2Second - hours * Minute2Second); // Convert to minutes

        // 天数大于0，添加天数
        if (days != 0) {
            m_stringBuilder.Append(days.ToString());
            m_stringBuilder.Append("d ");
        }

        // 小时数大于0，添加小时数
        if (hours != 0) {
            m_stringBuilder.Append(hours.ToString());
            m_stringBuilder.Append("h ");
        }

        //如不不满一个小时，但是大于0分钟
        //添加分钟数
        if (mins != 0) {
            m_stringBuilder.Append(mins.ToString());
            m_stringBuilder.Append("m");
        }

        return m_stringBuilder.ToString();
    }

    /// <summary>
    /// 获取距离明天0:0:0分钟的秒数
    /// 如果超过指定时间重新计算
    /// 一天之内时获取剩余恒定值
    /// </summary>
    public static double GetRemainTime2tomorrow() {
        // EndTime2Tomorrow starts at DateTime.MinValue, so the first call computes the coming
        // midnight; later calls reuse that value until it has passed.
        double last = DateTime.Now.Subtract(EndTime2Tomorrow).TotalSeconds;
        if (last > 0d) {
            DateTime now = DateTime.Now.AddDays(1);
            EndTime2Tomorrow = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
        }

        // At 23:00 this returns about 3600.
        return EndTime2Tomorrow.Subtract(DateTime.Now).TotalSeconds;
    }

    public static int GetDiffTotalDaysToNow(DateTime firstTime) {
        int diffYear = DateTime.Now.Year - firstTime.Year;

        // Counts calendar-day boundaries, not 24-hour spans, and a firstTime later in the same
        // year yields a negative count.
        if (diffYear == 0) {
            // 比较当年相差天数
            return DateTime.Now.DayOfYear - firstTime.DayOfYear;
        } else if (0 < diffYear) {
            // With firstTime on day 360 of a 365-day year and today on day 5 of the next year, the
            // result is 5 + 5 + 0 = 10.
            var lastDayOfFirstTimeYear = new DateTime(firstTime.Year, 12, 31);
            // Whole years in between, like the year of firstTime, count their actual length.
            return lastDayOfFirstTimeYear.DayOfYear - firstTime.DayOfYear + DateTime.Now.DayOfYear + (new DateTime(DateTime.Now.Year, 1, 1) - new DateTime(firstTime.Year + 1, 1, 1)).Days;
        } else {
            // A firstTime in a later year returns -1.
            return -1;
        }

    }

    public static bool CheckIsInNewDay(ref string lastOpenTime) {
        DateTime now = DateTime.Now;

        // An empty value counts as a new day and stores the current time.
        if (string.IsNullOrEmpty(lastOpenTime)) {
            lastOpenTime = now.ToString();
            return true;
        } else {
            DateTime lastOpen;
            // The stored string comes from ToString and is parsed back with the current culture;
            // an unparsable value returns false and is left unchanged.
            if (DateTime.TryParse(lastOpenTime, out lastOpen)) {
                // A larger year, month or day number than the stored one counts as a new day, and
                // only then is the stored time updated.
                if (now.Year - lastOpen.Year > 0 ||
                    now.Month - lastOpen.Month > 0 ||
                    now.Day - lastOpen.Day > 0) {
                    lastOpenTime = now.ToString();
                    return true;
                }
            }
        }
        return false;
    }
}
