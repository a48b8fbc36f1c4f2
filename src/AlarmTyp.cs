namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Kind of a limit. The names are stored in T_Alarm.Typ ("Alarm", anything else reads back as
    /// Warning); the numbers are the Delta computer's limit priorities (Alarm.LvrGwPrio2Typ), as
    /// Class_Receiver.PrioMap numbers them: LogIt_Warning, LogIt_Alarm.
    /// </summary>
    public enum AlarmTyp
    {
        Unknown = 0,
        Warning = 2,
        Warnung = Warning,
        Alarm = 3
    }
}
