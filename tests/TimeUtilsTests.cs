/*
 * These tests check TimeUtils' countdown formatting, the parsing of digit strings into a DateTime,
 * day differences, and the new-day check against fixed inputs.
 */
using System;
using Xunit;

public class TimeUtilsTests
{
    [Fact]
    public void CountdownsFormatHoursOnlyWhenThereAreAny()
    {
        // 3725 s is 1 h 2 min 5 s; 125 s has no hours, so that part is dropped.
        Assert.Equal("1时2分5秒", TimeUtils.FormatTime(3725));
        Assert.Equal("2分5秒", TimeUtils.FormatTime(125));
        Assert.Equal("01:02:05", TimeUtils.GetFormatCountDownStr(3725));
        Assert.Equal("02:05", TimeUtils.GetFormatCountDownStr(125));
        Assert.Equal("00:00", TimeUtils.GetFormatCountDownStr(-4));
        Assert.Equal("12:00:00", TimeUtils.GetCountDownStrAs_HMS(43200));
        // The minute-second form keeps every minute, so 3665 s gives 61:05.
        Assert.Equal("61:05", TimeUtils.GetCountDownStrAs_MS(3665));
        // The argument is in minutes: 1505 = 1440 + 60 + 5.
        Assert.Equal("1d 1h 5m", TimeUtils.GetDayAndHourAndMinuteStr(1505));
    }

    [Fact]
    public void DateStringsParseFromEightToFourteenDigitsElseGiveTheEpoch()
    {
        // Digits are read as year, month, day, hour, minute and second, and absent time parts
        // become 0. Seven digits fall back to the epoch.
        Assert.Equal(new DateTime(2024, 3, 1, 12, 30, 45), TimeUtils.ConvertStringToDateTime("20240301123045"));
        Assert.Equal(new DateTime(2024, 3, 1, 12, 0, 0), TimeUtils.ConvertStringToDateTime("2024030112"));
        Assert.Equal(new DateTime(2024, 3, 1), TimeUtils.ConvertStringToDateTime("20240301"));
        Assert.Equal(TimeUtils.DateTime_1970_01_01, TimeUtils.ConvertStringToDateTime("2024031"));
    }

    [Fact]
    public void DaysBetweenDatesCountAcrossYearsAndALaterYearGivesMinusOne()
    {
        Assert.Equal(3, TimeUtils.GetDiffTotalDaysToNow(DateTime.Now.AddDays(-3)));
        Assert.InRange(TimeUtils.GetDiffTotalDaysToNow(DateTime.Now.AddDays(-400)), 399, 401);
        // A date in a later year gives -1 rather than a negative day count.
        Assert.Equal(-1, TimeUtils.GetDiffTotalDaysToNow(DateTime.Now.AddYears(1)));
    }

    [Fact]
    public void ANewDayIsAnEmptyRecordOrAnEarlierDate()
    {
        string last = null;
        // A null record counts as a new day and is set to today, so the next call is false.
        // Yesterday's date counts too and is rewritten to today.
        Assert.True(TimeUtils.CheckIsInNewDay(ref last));
        Assert.False(TimeUtils.CheckIsInNewDay(ref last));
        last = DateTime.Now.AddDays(-1).ToString();
        Assert.True(TimeUtils.CheckIsInNewDay(ref last));
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(last).Date);
    }
}
