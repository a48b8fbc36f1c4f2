using System;

namespace Seldarel.AlnoNex
{
    /// <summary>Weg, über den die Logdaten eines Moduls abgefragt werden.</summary>
    public enum Logdatenabfrageschnittstelle { none = 0, TTP, TTR4 }

    /// <summary>Abfragebereich: ab einem Datum oder ein Bereich von Speicherblöcken.</summary>
    public enum Logdatenabfragebereichstyp { Datum, Blöcke }

    /// <summary>Einstellungen einer Logdatenabfrage (Class_Logger.DoReadOut).</summary>
    public struct LogdatenabfrageConfig
    {
        public Logdatenabfrageschnittstelle Abfrageschnittstelle { get; set; }
        public Logdatenabfragebereichstyp AbfrageTyp { get; set; }
        public DateTime Abfragedatum { get; set; }
        public ushort BlockBegin { get; set; }
        public ushort BlockEnd { get; set; }
    }
}
