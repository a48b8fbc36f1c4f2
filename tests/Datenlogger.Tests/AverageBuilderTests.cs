/*
 * Checks AverageBuilder's per-channel mean, count, minimum and maximum: a channel closed with
 * CloseValues ignores later values. A channel that is only registered, or never mentioned, gives
 * NaN and a count of 0.
 */
using Seldarel.AlnoNex;
using Xunit;

namespace Datenlogger.Tests
{
    public class AverageBuilderTests
    {
        [Fact]
        public void Mittelwert_Min_Max_je_Kanal_und_nach_Abschluss_eingefroren()
        {
            var avg = new AverageBuilder();
            avg.Add(1, 2.0);
            avg.Add(1, 4.0);
            avg.Add(2, -1.0);
            avg.CloseValues(1);
            // Channel 1 is closed, so 100 is not counted: the mean stays (2 + 4) / 2 = 3 over 2
            // values.
            avg.Add(1, 100.0);

            Assert.Equal(3.0, avg.Avg(1));
            Assert.Equal(2u, avg.AvgCnt(1));
            Assert.Equal(2.0, avg.MinVal(1));
            Assert.Equal(4.0, avg.MaxVal(1));
            Assert.Equal(-1.0, avg.Avg(2));
        }

        [Fact]
        public void Kanal_ohne_Werte_gibt_NaN()
        {
            var avg = new AverageBuilder();
            // Add with only an id registers the channel without a value.
            avg.Add(7);

            Assert.Contains(7L, avg.ChIdList);
            Assert.True(double.IsNaN(avg.Avg(7)));
            Assert.True(double.IsNaN(avg.Avg(8)));
            Assert.Equal(0u, avg.AvgCnt(8));
        }
    }
}
