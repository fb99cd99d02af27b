namespace NewCustomerApplication.Tools.DateTimeFormats
{
    /// <summary>
    /// DayFirst prints dates as "dd.MM.yyyy", MonthFirst as "MM/dd/yyyy".
    /// </summary>
    public enum DateTimeState
    {
        DayFirst,
        MonthFirst
    }

    /// <summary>
    /// AM_PM prints times as "hh:mm tt", Military as "HH:mm".
    /// </summary>
    public enum HourState
    {
        AM_PM,
        Military
    }
}
