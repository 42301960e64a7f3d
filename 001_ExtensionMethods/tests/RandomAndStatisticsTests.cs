/*
 * Checks the random helpers and the Statistics summary on one fixed data set whose results can be
 * worked by hand. A seeded generator keeps the shuffle checks repeatable. The cropping tests
 * change the deviation factor and trace which values drop out.
 */
using System;
using System.Linq;
using ExtensionMethods;
using Xunit;

namespace ExtensionMethods.Tests
{
    public class RandomAndStatisticsTests
    {
        [Fact]
        public void RandomEx_NumbersShuffleAndSample()
        {
            RandomEx.Generator = new Random(1);
            var rnd = new RandomEx();
            Assert.InRange(rnd.Next(5), 0, 4);
            Assert.InRange(rnd.NextDouble(2.0, 3.0), 2.0, 3.0);

            var all = Enumerable.Range(0, 10).ToList();
            rnd.Shuffle(all);
            Assert.NotEqual(Enumerable.Range(0, 10), all);
            Assert.Equal(Enumerable.Range(0, 10), all.OrderBy(x => x));

            var part = Enumerable.Range(0, 10).ToList();
            // Only indexes 2 to 5 inclusive are permuted; 0, 1 and 6 to 9 stay in place.
            rnd.Shuffle(part, 2, 5);
            Assert.Equal(new[] { 0, 1, 6, 7, 8, 9 }, part.Take(2).Concat(part.Skip(6)));
            Assert.Equal(new[] { 2, 3, 4, 5 }, part.Skip(2).Take(4).OrderBy(x => x));

            // Samples from a short list and a long one must both hold distinct items taken from
            // the source.
            var small = new RandomTS().Sample(Enumerable.Range(0, 10).ToList(), 4);
            Assert.Equal(4, small.Distinct().Count());
            Assert.All(small, x => Assert.InRange(x, 0, 9));
            var large = rnd.Sample(Enumerable.Range(100, 1000).ToList(), 10);
            Assert.Equal(10, large.Distinct().Count());
            Assert.All(large, x => Assert.InRange(x, 100, 1099));

            // A count above the list's size, or below zero, throws exactly Exception.
            Assert.Throws<Exception>(() => rnd.Sample(all, 11));
            Assert.Throws<Exception>(() => rnd.Sample(all, -1));
        }

        /// <summary>
        /// The mean is 5, and the squared deviations sum to 32, so the population standard
        /// deviation is sqrt(32/8) = 2.
        /// </summary>
        static readonly double[] Data = { 2, 4, 4, 4, 5, 5, 7, 9 };

        [Fact]
        public void Statistics_SummaryPercentsAndDeviations()
        {
            var stat = new Statistics(Data);
            Assert.Equal(5, stat.Mean);
            Assert.Equal(2, stat.Minimum);
            Assert.Equal(9, stat.Maximum);
            Assert.Equal(7, stat.Swing);
            Assert.Equal(2, stat.StandardDeviation);
            // Percentages are relative to the mean: the minimum 2 lies 3 below 5, which is -60%,
            // and the swing of 7 is 140%.
            Assert.Equal(-60, stat.MinimumAsPercent);
            Assert.Equal(80, stat.MaximumAsPercent);
            Assert.Equal(140, stat.SwingAsPercent);
            Assert.Equal(40, stat.StandardDeviationAsPercent);
            Assert.Equal(new double[] { -3, -1, -1, -1, 0, 0, 2, 4 }, stat.Deviations());
            Assert.Equal(new double[] { -60, -20, -20, -20, 0, 0, 40, 80 }, stat.DeviationsAsPercent());
        }

        [Fact]
        public void Statistics_CropsBeyondTheFactorOfTheDeviation()
        {
            var stat = new Statistics(Data);
            // 1.1 x SD = 2.2: 2 and 9 lie further from the mean 5 and are cropped.
            Assert.Equal(2, stat.NCropped);
            Assert.Equal(25, stat.NCroppedAsPercent);
            // The kept values 4,4,4,5,5,7 give a mean of 29/6, a swing of 3 and a population
            // deviation of sqrt(41/36).
            Assert.Equal(29.0 / 6, stat.MeanCrop, 12);
            Assert.Equal(3, stat.SwingCrop, 12);
            Assert.Equal(Math.Sqrt(41.0 / 36), stat.StandardDeviationCrop, 12);

            // A value exactly at the threshold is kept: 9 lies at 2 x SD.
            stat.CropToSDFactor = 2;
            Assert.Equal(0, stat.NCropped);
            Assert.Equal(5, stat.MeanCrop);
            // 1.5 x 2 = 3, so 9 (4 away) is cropped and 2 (3 away) is kept; the mean of the other
            // seven is 31/7.
            stat.CropToSDFactor = 1.5;
            Assert.Equal(1, stat.NCropped);
            Assert.Equal(31.0 / 7, stat.MeanCrop, 12);

            // The factor must be positive.
            Assert.Throws<ArgumentOutOfRangeException>(() => stat.CropToSDFactor = 0);

            // When every value would go, none is cropped.
            var spread = new Statistics(new double[] { 1, 3 }) { CropToSDFactor = 0.5 };
            // With mean 2 and deviation 1, the threshold 0.5 would drop both values.
            Assert.Equal(0, spread.NCropped);
            Assert.Equal(2, spread.MeanCrop);
        }

        [Fact]
        public void Statistics_ModeAndToString()
        {
            Assert.Equal(new double[] { 4 }, new Statistics(Data).Mode());
            // Tied modes are all returned in ascending order: 2 and 3 each appear twice.
            Assert.Equal(new double[] { 2, 3 }, new Statistics(new double[] { 3, 1, 2, 2, 3 }).Mode());
            var near = new Statistics(new[] { 1.01, 1.02, 2.0 });
            // Values are rounded before counting, so 1.01 and 1.02 both count as 1.0.
            Assert.Equal(new[] { 1.0 }, near.Mode(sigFigs: 2));
            Assert.Equal(new[] { 1.0 }, near.Mode(decPlaces: 1));

            var s = new Statistics(new[] { 1.234, 5.678 });
            // Each value is shown to 2 significant figures after a space; passing true gives text
            // for a C# array initializer.
            Assert.Equal("( 1.2, 5.7)", s.ToString(2, false));
            Assert.Equal("new double [] { 1.2, 5.7};", s.ToString(2, true));
        }
    }
}
