/*
 * Describes a Y-axis scale with minimum, maximum, optional base line, interval and texts for off
 * and on states. Copies are made with Clone or CopyTo, compared with Equals, and stored as a ";
 * "-separated string that FromSSV reads back in a five- or six-field form.
 */
using System;

namespace Seldarel.AlnoNex
{
    public class GraphScale
    {
        /// <summary>
        /// NaN marks the base line as unset.
        /// </summary>
        private double _BaseYLine = double.NaN;

        public double BaseYLine
        {
            // With no base line set, the minimum is returned, e.g. Min 0 and Max 100 with NaN
            // gives 0.
            get { return (BaseYLineActive) ? _BaseYLine : MinYValue; }
            set { _BaseYLine = value; }
        }
        public bool BaseYLineActive { get { return !Double.IsNaN(_BaseYLine); } }
        public double MaxYValue = 100;
        public double MinYValue = 0;

        public double Interval = 0;

        public string TextOff = language.Class_GraphScalePatternList_Aus;
        public string TextOn = language.Class_GraphScalePatternList_Ein;

        public GraphScale() { }
        /// <summary>
        /// Texts passed as null keep the language defaults from the field initializers.
        /// </summary>
        public GraphScale(double MinYValue = 0, double MaxYValue = 100, double BaseYLine = Double.NaN, double Interval = 0, string TextOff = null, string TextOn = null)
        {
            if (TextOff != null) this.TextOff = TextOff;
            if (TextOn != null) this.TextOn = TextOn;
            this.MinYValue = MinYValue;
            this.MaxYValue = MaxYValue;
            this._BaseYLine = BaseYLine;
            this.Interval = Interval;
        }

        public string LocalMaxValue { get { return Global.ToLocalTemperatureString(this.MaxYValue, 1); } }
        public string LocalMinValue { get { return Global.ToLocalTemperatureString(this.MinYValue, 1); } }


        public GraphScale Clone()
        {
            // Passes the raw _BaseYLine so an unset (NaN) base line stays unset instead of
            // becoming MinYValue.
            return new GraphScale(this.MinYValue, this.MaxYValue, this._BaseYLine, this.Interval, this.TextOff, this.TextOn);
        }
        public bool Valid()
        {
            // Uses the BaseYLine property, so with no base line the check reduces to MinYValue <
            // MaxYValue; e.g. Min 0, Max 100 with base 120 fails.
            return this.MinYValue < this.MaxYValue
                && this.MinYValue <= this.BaseYLine && this.MaxYValue >= this.BaseYLine;
        }
        public bool Equals(GraphScale compare)
        {
            // NaN never equals NaN, so two unset base lines are treated as equal explicitly.
            if (_BaseYLine != compare._BaseYLine && !(Double.IsNaN(_BaseYLine) && Double.IsNaN(compare._BaseYLine))) return false;
            if (MaxYValue != compare.MaxYValue) return false;
            if (Interval != compare.Interval) return false;
            if (MinYValue != compare.MinYValue) return false;
            if (TextOff != compare.TextOff) return false;
            if (TextOn != compare.TextOn) return false;

            return true;
        }
        internal void CopyTo(GraphScale CopyGraphScale)
        {
            CopyGraphScale._BaseYLine = this._BaseYLine;
            CopyGraphScale.MaxYValue = this.MaxYValue;
            CopyGraphScale.MinYValue = this.MinYValue;
            CopyGraphScale.Interval = this.Interval;
            CopyGraphScale.TextOff = this.TextOff;
            CopyGraphScale.TextOn = this.TextOn;
        }
        public string ToSSV()
        {
            // Fields are written in the order that FromSSV's six-field form reads them.
            return MinYValue.ToString() + "; " + MaxYValue.ToString() + "; " + _BaseYLine.ToString() + "; " + Interval.ToString() + "; " + TextOff + "; " + TextOn;
        }
        internal bool FromSSV(string[] SSV)
        {
            // The five-field form has no Interval and leaves Interval unchanged.
            if (SSV.Length == 5)
            {
                bool Result = true;
                // A failed TryParse still writes 0 into its field and parsing goes on, so the
                // object may be partly updated when false is returned.
                if (!Double.TryParse(SSV[0], out MinYValue)) Result = false;
                if (!Double.TryParse(SSV[1], out MaxYValue)) Result = false;
                if (!Double.TryParse(SSV[2], out _BaseYLine)) Result = false;
                TextOff = SSV[3];
                TextOn = SSV[4];

                return Result;
            }
            else if (SSV.Length == 6)
            {
                bool Result = true;
                if (!Double.TryParse(SSV[0], out MinYValue)) Result = false;
                if (!Double.TryParse(SSV[1], out MaxYValue)) Result = false;
                if (!Double.TryParse(SSV[2], out _BaseYLine)) Result = false;
                if (!Double.TryParse(SSV[3], out Interval)) Result = false;
                TextOff = SSV[4];
                TextOn = SSV[5];

                return Result;
            }
            // Any other field count changes nothing and returns false.
            return false;            
        }
    }
}
