namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Kind of a limit. The names are stored in T_Alarm.Typ ("Alarm", anything else reads back as
    /// Warning); the numbers are the LVR limit priorities (Alarm.LvrGwPrio2Typ).
    /// </summary>
    public enum AlarmTyp
    {
        Unknown = 0,
        Warning = 1,
        Warnung = Warning,
        Alarm = 2
    }
}
