// Stand-in for the element collections of System.Windows.Forms.DataVisualization.Charting:
// ChartElementCollection<T>, ChartNamedElementCollection<T> and the collections of the chart,
// its areas, series, points, strip lines, legends and titles. A change redraws the chart.
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class ChartElement
    {
        internal ChartElement Eltern;

        internal virtual Chart Chart => Eltern?.Chart;

        internal void Ändern() => Chart?.Neuzeichnen();
    }

    sealed class ChartWurzel : ChartElement
    {
        readonly Chart chart;
        internal ChartWurzel(Chart chart) { this.chart = chart; }
        internal override Chart Chart => chart;
    }

    public abstract class ChartNamedElement : ChartElement
    {
        public virtual string Name { get; set; } = "";
    }

    public class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        internal readonly ChartElement Besitzer;
        int angehalten;

        internal ChartElementCollection(ChartElement besitzer) { Besitzer = besitzer; }

        public void SuspendUpdates() => angehalten++;

        public void ResumeUpdates()
        {
            if (angehalten > 0 && --angehalten == 0) Besitzer.Ändern();
        }

        void Geändert()
        {
            if (angehalten == 0) Besitzer.Ändern();
        }

        protected override void InsertItem(int index, T item)
        {
            item.Eltern = Besitzer;
            base.InsertItem(index, item);
            Geändert();
        }

        protected override void SetItem(int index, T item)
        {
            item.Eltern = Besitzer;
            base.SetItem(index, item);
            Geändert();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Geändert();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Geändert();
        }
    }

    public class ChartNamedElementCollection<T> : ChartElementCollection<T> where T : ChartNamedElement
    {
        readonly string präfix;

        internal ChartNamedElementCollection(ChartElement besitzer, string präfix) : base(besitzer) { this.präfix = präfix; }

        public T this[string name] => FindByName(name) ?? throw new ArgumentException("Kein Element mit dem Namen '" + name + "' in der Sammlung.");

        public T FindByName(string name)
        {
            foreach (T t in this)
                if (t.Name == name) return t;
            return null;
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Name == name) return i;
            return -1;
        }

        protected override void InsertItem(int index, T item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                // The first name tried here is prefix plus Count + 1, not prefix plus 1 as in the
                // library. So if "Series1" is removed from a collection holding "Series1" and
                // "Series2", the next unnamed series starts at "Series2", which is taken, and
                // becomes "Series3"; the library would give it "Series1" again.
                int n = Count + 1;
                while (FindByName(präfix + n) != null) n++;
                item.Name = präfix + n;
            }
            else if (FindByName(item.Name) != null)
                throw new ArgumentException("Ein Element mit dem Namen '" + item.Name + "' ist schon in der Sammlung.");
            base.InsertItem(index, item);
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(ChartElement chart) : base(chart, "ChartArea") { }

        public ChartArea Add(string name)
        {
            var area = new ChartArea(name);
            Add(area);
            return area;
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(ChartElement chart) : base(chart, "Series") { }

        public Series Add(string name)
        {
            var series = new Series(name);
            Add(series);
            return series;
        }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(ChartElement chart) : base(chart, "Legend") { }
    }

    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection(ChartElement chart) : base(chart, "Title") { }
    }

    public class StripLinesCollection : ChartElementCollection<StripLine>
    {
        internal StripLinesCollection(Axis axis) : base(axis) { }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal DataPointCollection(Series series) : base(series) { }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }
    }
}
