/*
 * Turns the rows of an ADODB recordset into a list of typed measurement records ordered by
 * timestamp. The constructor walks the recordset from its first row to EOF. For each row it builds
 * one MesswerteRecord from the Zeitstempel, Wert, Bemerkung and HashString fields. It then sorts
 * the whole list once in the chosen direction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ADODB;
using static Seldarel.AlnoNex.Class_MesswerteRecordset;

namespace Seldarel.AlnoNex
{
    public struct MesswerteRecord
    {
        public DateTime zeitstempel;
        public double wert;
        public string bemerkung;
        public string hash;
        public MesswerteRecord(DateTime zeitstempel, double wert, string bemerkung, string hash)
        {
            this.zeitstempel = zeitstempel;
            this.wert = wert;
            this.bemerkung = bemerkung;
            this.hash = hash;
        }


    }

    public class Class_MesswerteRecordset : List<MesswerteRecord>
    {
        public enum SortDirection
        {
            Up = 0,
            Down = 1
        };

        public Class_MesswerteRecordset(Recordset rs, SortDirection sortDirection)
        {
            // An empty recordset leaves the list empty and never calls MoveFirst.
            if (rs.RecordCount == 0)
            {
                return;
            }
                
            // Rewinds first, so reading starts at the first row wherever the caller left the
            // cursor, and the cursor ends at EOF afterwards.
            rs.MoveFirst();
            while (!rs.EOF)
            {
                // A row whose fields cannot be cast is dropped without notice, for example a
                // DBNull in Zeitstempel, Wert or HashString. The loop still advances past it.
                try
                {
                    Add(new MesswerteRecord(
                        (DateTime)rs.Fields["Zeitstempel"].Value,
                        (double)rs.Fields["Wert"].Value,
                        rs.Fields["Bemerkung"].Value.ToString(),
                        (string)rs.Fields["HashString"].Value
                    ));
                }
                catch { }
                rs.MoveNext();

            }
            // List.Sort is not stable, so records with equal timestamps may come out in any order.
            if(sortDirection == SortDirection.Up)
                Sort((x, y) => x.zeitstempel.CompareTo(y.zeitstempel)); // Sortieren in aufsteigender Reihenfolge
            else
                Sort((x, y) => y.zeitstempel.CompareTo(x.zeitstempel)); // Sortieren in absteigender Reihenfolge

        }
    }
}
