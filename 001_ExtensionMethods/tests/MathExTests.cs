/*
 * Exercises the tolerant double comparisons under each global range setting, together with decimal
 * square root, rounding, exponent grouping and angle normalising. Tests that change the settings
 * either put them back or rely on the next test setting its own.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ExtensionMethods;
using Xunit;

namespace ExtensionMethods.Tests
{
    /// <summary>
    /// The tolerance settings are global, so they all stay in this one class, whose tests run
    /// one at a time, and each test sets the range it needs.
    /// </summary>
    public class MathExTests
    {
        static double NextUp(double x, int ulps = 1)
        {
            // Adding to the bit pattern of a positive finite double steps it up by that many
            // representable values, so NextUp(1.0) is 1 + 2^-52.
            return BitConverter.Int64BitsToDouble(BitConverter.DoubleToInt64Bits(x) + ulps);
        }

        [Fact]
        public void AlmostEqual_WideRange_CountsUlps()
        {
            MathEx.SetRange(MathEx.Range.Wide);
            // Wide allows one ULP step and not two, and it adds no absolute slack near zero: 0
            // matches double.Epsilon but not 1e-300.
            Assert.True(1.0.AlmostEqual(NextUp(1.0)));
            Assert.False(1.0.AlmostEqual(NextUp(1.0, 2)));
            // These differ only in sign, yet they do not count as equal.
            Assert.False(1e-300.AlmostEqual(-1e-300));
            Assert.True(0.0.AlmostEqual(double.Epsilon));
            Assert.False(0.0.AlmostEqual(1e-300));
            Assert.False(1e-300.AlmostZero());
        }

        [Fact]
        public void AlmostEqual_GraphicsRange_UsesMaxDiff()
        {
            MathEx.SetRange(MathEx.Range.Graphics);
            // Graphics allows 0.001, so a gap of 0.0005 is equal and a gap of 0.002 is not.
            Assert.True(1.0.AlmostEqual(1.0005));
            Assert.False(1.0.AlmostEqual(1.002));
            Assert.True(0.0009.AlmostZero());
            Assert.False(0.002.AlmostZero());
            Assert.True(0.0009.AlmostZero2());

            // LT needs a gap beyond the tolerance, so 1.0 is not less than 1.0005.
            Assert.False(1.0.LT(1.0005));
            Assert.True(1.0.LT(1.01));
            // LTE also holds within the tolerance, even when the left value is slightly larger.
            Assert.True(1.0005.LTE(1.0));
            Assert.False(1.01.LTE(1.0));
            Assert.False(1.0.GT(0.9995));
            Assert.True(1.01.GT(1.0));
            Assert.True(0.9995.GTE(1.0));
            Assert.False(0.9.GTE(1.0));
        }

        [Fact]
        public void SetRange_ValuesAndTheirErrors()
        {
            // A single value sets the absolute tolerance: 0.005 lies within 0.01.
            MathEx.SetRange(0.01);
            Assert.True(1.0.AlmostEqual(1.005));
            Assert.True(0.0.AlmostEqual(0.005));
            // With these settings two ULP steps still count as equal but three do not, and 0.05
            // counts as equal to zero.
            MathEx.SetRange(0, 2, 0.1);
            Assert.True(0.0.AlmostEqual(0.05));
            Assert.True(1.0.AlmostEqual(NextUp(1.0, 2)));
            Assert.False(1.0.AlmostEqual(NextUp(1.0, 3)));

            // Each of these combinations is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => MathEx.SetRange(0.01, 1));
            Assert.Throws<ArgumentException>(() => MathEx.SetRange(0, 0));
            Assert.Throws<ArgumentException>(() => MathEx.SetRange(0, 1, 0));
            // With no tolerance the comparisons are strict.
            MathEx.ResetToZero();
            Assert.True(1.0.AlmostEqual(1.0));
            Assert.False(1.0.AlmostEqual(NextUp(1.0)));
            MathEx.SetRange(MathEx.Range.None);
            Assert.True(1.0.LT(NextUp(1.0)));
            Assert.True(0.0.AlmostZero());
        }

        [Fact]
        public void AlmostEqual_ExplicitTolerance_RestoresTheSettings()
        {
            MathEx.SetRange(MathEx.Range.Graphics);
            // The tolerance passed here applies to this call only.
            Assert.True(1.0.AlmostEqual(1.05, 0.1));
            Assert.False(1.0.AlmostEqual(1.2, 0.1));
            Assert.Equal(0.001, MathEx.MaxDiff);
            Assert.Equal(0, MathEx.ULP);
            // The settings must come back unchanged even when the call throws.
            Assert.Throws<ArgumentException>(() => 0.0.AlmostEqual(1e-10, 0, 1, 0));
            Assert.Equal(0.001, MathEx.MaxDiff);
            Assert.Equal(0, MathEx.ULP);
            MathEx.SetRange(MathEx.Range.Graphics);
        }

        [Fact]
        public void AlmostEqual2_SignificantFiguresAndZero()
        {
            // At 3 significant figures 1004 matches 1000 but 1006 does not, and 0.005 lies below
            // the 0.01 zero threshold.
            MathEx.SetRange2(3, 0.01);
            Assert.True(1000.0.AlmostEqual2(1004.0));
            Assert.False(1000.0.AlmostEqual2(1006.0));
            Assert.False((-1.0).AlmostEqual2(1.0));
            Assert.True(0.0.AlmostEqual2(0.005));
            Assert.False(0.02.AlmostZero2());
            Assert.Throws<ArgumentException>(() => MathEx.SetRange2(0));
            MathEx.SetRange2(zeroThresh2: 0);
            // With a zero threshold of 0, comparing against zero throws.
            Assert.Throws<ArgumentException>(() => 0.0.AlmostEqual2(1.0));
            // Puts back the values the other tests expect.
            MathEx.SetRange2(15, 0.001);
        }

        [Fact]
        public void DecimalSqrt()
        {
            Assert.Equal(4m, 16m.Sqrt());
            var root2 = 2m.Sqrt();
            Assert.True(Math.Abs(root2 * root2 - 2m) <= 0.000000000000000000000000001m);
            // A negative argument throws OverflowException.
            Assert.Throws<OverflowException>(() => (-1m).Sqrt());
            // Too large for the residual to reach the tolerance; it must still end.
            var large = 0m;
            // A background thread with a 5 second Join makes a hang fail the test instead of
            // stalling the run.
            var thread = new Thread(() => large = 99999.5m.Sqrt()) { IsBackground = true };
            thread.Start();
            Assert.True(thread.Join(5000));
            Assert.Equal(316.2269754464346768657166m, Math.Round(large, 22));
        }

        [Fact]
        public void Rounding_AwayFromZeroAndSignificantFigures()
        {
            // Halves round away from zero by default: 2.5 gives 3 and -2.5 gives -3; ToEven turns
            // 1.25 into 1.2 instead.
            Assert.Equal(3, 2.5.RoundToInt());
            Assert.Equal(-3, (-2.5).RoundToInt());
            Assert.Equal(1.3, 1.25.Round(1));
            Assert.Equal(1.2, 1.25.Round(1, MidpointRounding.ToEven));
            Assert.Equal(3.0, 2.5.Round());
            // Significant figures count from the first nonzero digit: 0.051234 gives 0.051 and
            // -12345 gives -12300.
            Assert.Equal(0.051, 0.051234.RoundToSigFigs(2), 12);
            Assert.Equal(-12300, (-12345.0).RoundToSigFigs(3), 9);
            Assert.Equal(0, 0.0.RoundToSigFigs(2));
        }

        [Fact]
        public void ToString_GroupsTheExponent()
        {
            var parts = new List<double>();
            // The exponent is a multiple of 3, and the list receives the mantissa 12.345 and the
            // exponent 3.
            Assert.Equal("12.345e3", 12345.0.ToString(3, list: parts));
            Assert.Equal(12.345, parts[0], 9);
            Assert.Equal(3, parts[1]);
            // The second argument trims the mantissa to 12.
            Assert.Equal("12e3", 12345.0.ToString(3, 2));
            Assert.Equal("5e-3", 0.005.ToString(3));
            // -0.05 becomes -50e-3: the exponent drops to -3, leaving a mantissa of at least 1.
            Assert.Equal("-50e-3", (-0.05).ToString(3));
            Assert.Equal("10e-3", 0.01.ToString(3));
            Assert.Equal("0e0", 0.0.ToString(3));
        }

        [Fact]
        public void Angles_NormalizeAndConvert()
        {
            // Degrees land in (-180, 180]: 540 gives 180, not -180, 190 gives -170 and -190 gives
            // 170.
            Assert.Equal(180, 540.0.NormalizeDegrees());
            Assert.Equal(-170, 190.0.NormalizeDegrees());
            Assert.Equal(170, (-190.0).NormalizeDegrees());
            // Radians work the same way: 1.5π gives -π/2.
            Assert.Equal(-Math.PI / 2, (1.5 * Math.PI).NormalizeRadians(), 12);
            Assert.Equal(Math.PI / 2, (-1.5 * Math.PI).NormalizeRadians(), 12);
            Assert.Equal(Math.PI, 180.0.ToRadians(), 12);
            Assert.Equal(90, (Math.PI / 2).ToDegrees(), 12);
        }
    }
}
