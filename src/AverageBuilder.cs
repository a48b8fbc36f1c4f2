/*
 * Collects running statistics for numeric values grouped by a long key. Each key maps to an AvgSet
 * that holds a count, a sum, a minimum and a maximum. Add creates the set on first use. The
 * per-key query methods or GetAvgSet read the results back. Closing a set, for one key or for all
 * keys, makes later Add calls on it do nothing, so its figures stay fixed.
 */
using System.Collections.Generic;
using System.Linq;


namespace Seldarel.AlnoNex
{
    internal class AverageBuilder
    {
        private readonly Dictionary<long, AvgSet> avgList = new Dictionary<long, AvgSet>();

        public List<long> ChIdList { get { return this.avgList.Keys.ToList(); } }

        /// <summary>
        /// Returns null for an unknown key, whereas the per-key query methods return NaN or 0 in
        /// that case.
        /// </summary>
        public AvgSet GetAvgSet(long ChId)
        {
            if (!this.avgList.ContainsKey(ChId))
                return null;
            return this.avgList[ChId];
        }

        public class AvgSet
        {
            public uint AvgCnt = 0;
            /// <summary>
            /// These start values make the first added value both minimum and maximum. A set with
            /// no values keeps them, so MinVal and MaxVal return double.MaxValue and
            /// double.MinValue for it rather than NaN.
            /// </summary>
            public double MinVal = double.MaxValue;
            public double MaxVal = double.MinValue;

            private double avgSum = 0.0;
            private bool valuesClosed = false;

            public double Avg
            {
                get
                {
                    // With no values the result is NaN instead of a division by zero. For example,
                    // values 2, 4 and 9 give 15 / 3 = 5.
                    if (this.AvgCnt != 0)
                        return this.avgSum / this.AvgCnt;
                    return double.NaN;
                }
            }

            internal void Add(double Value)
            {
                if (this.valuesClosed)
                    return;

                this.AvgCnt++;
                this.avgSum += Value;
                if (Value < this.MinVal)
                    this.MinVal = Value;
                if (Value > this.MaxVal)
                    this.MaxVal = Value;
            }

            public void CloseValues()
            {
                this.valuesClosed = true;
            }
        }

        public AverageBuilder()
        {
        }

        public void Add(long MkId, double Value)
        {
            AvgSet avg;
            bool contains = this.avgList.TryGetValue(MkId, out avg);
            if (!contains)
                avg = new AvgSet();

            avg.Add(Value);
            if (!contains)
                this.avgList.Add(MkId, avg);
        }

        /// <summary>
        /// Registers the key with an empty set so that it appears in ChIdList before any value
        /// arrives. An existing set is left unchanged.
        /// </summary>
        public void Add(long MkId)
        {
            if (!this.avgList.ContainsKey(MkId))
                this.avgList.Add(MkId, new AvgSet());
        }

        public double Avg(long MkId)
        {
            if (!this.avgList.ContainsKey(MkId))
                return double.NaN;

            return this.avgList[MkId].Avg;
        }

        public uint AvgCnt(long MkId)
        {
            if (!this.avgList.ContainsKey(MkId))
                return 0;

            return this.avgList[MkId].AvgCnt;
        }

        public double MinVal(long MkId)
        {
            if (!this.avgList.ContainsKey(MkId))
                return double.NaN;

            return this.avgList[MkId].MinVal;
        }

        public double MaxVal(long MkId)
        {
            if (!this.avgList.ContainsKey(MkId))
                return double.NaN;

            return this.avgList[MkId].MaxVal;
        }

        internal void CloseValues(long MkId)
        {
            if (this.avgList.ContainsKey(MkId))
                this.avgList[MkId].CloseValues();
        }

        internal void CloseValues()
        {
            foreach (AvgSet avg in this.avgList.Values)
            {
                avg.CloseValues();
            }
        }
    }
}
