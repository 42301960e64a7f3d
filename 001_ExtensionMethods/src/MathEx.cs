using System;
using System.Collections.Generic;

namespace ExtensionMethods
{
    /// <summary>
    /// Extends the functionality of the Math class with some new functions,
    /// special comparisons, etc.
    /// </summary>
    public static partial class MathEx
    {
        public const decimal PI = 3.1415926535897932384626433833M;
        public const double DEG2RAD = Math.PI / 180;
        public const double RAD2DEG = 180 / Math.PI;
        public const double PI_90 = Math.PI / 2;
        public const double PI_180 = Math.PI;
        public const double PI_360 = Math.PI*2;
        /// <summary>
        /// double.Epsilon is the smallest positive double, so only nearly exact matches with zero
        /// pass in Wide mode.
        /// </summary>
        private static readonly double _wide = double.Epsilon;// 5e-324;
        public static double MaxDiff { get; private set; } = 0;
        public static double ZeroThresh { get; private set; } = _wide;
        public static double ZeroThresh2 { get; private set; } = _wide;
        public static int ULP { get; private set; } = 1;
        public static int SigFigures { get; private set; } = 15;

        private static bool CheckDiffs()
        {
            // Exactly one of MaxDiff and ULP must be positive; ULP mode also needs a positive
            // ZeroThresh, because ULP distance cannot be measured against 0.
            if (MaxDiff <= 0 && ULP <= 0 || (MaxDiff > 0 && ULP > 0))
                throw new ArgumentException("'MaxDiff' and 'ULP' can neither both be > 0 nor <= 0");
            if (ULP > 0 && ZeroThresh <= 0)
                throw new ArgumentException("Parameter 'ZeroThresh' can not be <= 0 when 'ULP' > 0");
            // AlmostEqual reaches this call only with a negative or NaN tolerance; a negative one
            // throws above.
            return false;
        }
        /// <summary>
        /// Sets a "tolerance range" for this extenion instance. "Range" is a slight misnomer here.
        /// </summary>
        /// <param name="range"> Preconfigured values: None, Wide, or Graphics (which allows up to maxdiff)</param>
        public static void SetRange(Range range)
        {
            switch (range)
            {
                case Range.None:
                    MaxDiff = ULP = 0;
                    break;
                case Range.Graphics:
                    MaxDiff = 0.001;
                    ULP = 0;
                    // Graphics mode uses an absolute tolerance of 0.001 for all comparisons,
                    // including those with zero.
                    ZeroThresh = ZeroThresh2 = MaxDiff;
                    break;
                case Range.Wide:
                    MaxDiff = 0;
                    ULP = 1;
                    ZeroThresh = ZeroThresh2 = _wide;
                    break;
            }
        }
        /// <summary>
        /// Sets a numeric amount of tolerance (on top of strict math equality)
        /// this instance to use (for non-zero numbers)
        /// </summary>
        /// <param name="maxDiff">Direct method - a amount for which to compare a-b to zero</param>
        /// <param name="ulp">a correlated value to maxDiff, a method that compares bit representations = for floats blah, ignored when set to 0</param>
        /// <param name="zeroThresh"> Amount to compare a-b when either a or b is 0  </param>
        public static void SetRange(double maxDiff, int ulp = 0, double? zeroThresh = null)
        {
            MaxDiff = maxDiff;
            ULP = ulp;
            if (zeroThresh != null)
                ZeroThresh = (double)zeroThresh;
            else if (ulp == 0)
                ZeroThresh = MaxDiff;
            CheckDiffs();
        }

        /// <summary> Sets comparison options, some to just record an alt name </summary>
        public static void SetRange2(int? sigFigures = null, double? zeroThresh2 = null)
        {
            // A null sigFigures compares as false here, so null skips the check and keeps the
            // current value.
            if (sigFigures < 1) throw new ArgumentException("Parameter 'sigFigures' must be > 0");
            if (sigFigures != null) SigFigures = (int)sigFigures;
            if (zeroThresh2 != null) ZeroThresh2 = (double)zeroThresh2;
        }

        /// <summary> Reset range to none </summary>
        public static void ResetToZero()
        {
            MaxDiff = ZeroThresh = ULP = 0;
        }

        public enum Range { None, Wide, Graphics }
    }

    public static partial class MathEx /// DoubleComparisons
    {
        public static bool LT(this double self, double a)
        { return self < a && !self.AlmostEqual(a); }
        public static bool LTE(this double self, double a)
        { return self < a || self.AlmostEqual(a); }

        public static bool GT(this double self, double a)
        { return self > a && !self.AlmostEqual(a); }
        public static bool GTE(this double self, double a)
        { return self > a || self.AlmostEqual(a); }

        public static bool AlmostEqual(this double self, double a)
        {
            if (ULP > 0)
            {
                // When an operand is zero the code falls through to the absolute ZeroThresh test
                // below, since the sign bit makes ULP distance meaningless there.
                if (self == 0 || a == 0)
                {
                    if (ZeroThresh == 0)
                    {
                        throw new ArgumentException("A parameter is 0 - " +
                            "but 'ZeroThresh' must be > 0.");
                    }
                }
                else
                {
                    var lSelf = BitConverter.DoubleToInt64Bits(self);
                    var lOther = BitConverter.DoubleToInt64Bits(a);
                    // Operands with different sign bits, such as 1e-300 and -1e-300, count as
                    // equal only if they are exactly equal.
                    if (lSelf >> 63 != lOther >> 63)
                    {
                        return self == a; // One is negitive, one is not
                    }
                    // For doubles of the same sign, the integer distance between bit patterns
                    // counts the representable values between them, so 1.0 and its next double
                    // differ by 1.
                    return Math.Abs(lSelf - lOther) <= ULP;
                }
            }
            var maxDiff = 0d;
            if (ULP > 0)
                maxDiff = ZeroThresh;
            else
                maxDiff = MaxDiff;
            // A zero tolerance (Range.None, ResetToZero) compares strictly.
            if (maxDiff >= 0)
            {
                return Math.Abs(self - a) <= maxDiff;
            }
            return CheckDiffs();
        }

        private static readonly object _explicitToleranceLock = new object();

        public static bool AlmostEqual(this double self, double a, double maxDiff,
            int ulp = 0, double? zeroThresh = null)
        { // Special case with no need to manage backup or fixed local inst.
            // Changes the global settings and then restores them, also after an exception; the
            // lock keeps two such calls from restoring each other's temporary tolerance, but
            // other comparisons running meanwhile see it.
            lock (_explicitToleranceLock)
            {
                var maxDiffBack = MaxDiff;
                var ulpBack = ULP;
                var zeroThreshBack = ZeroThresh;
                try
                {
                    MaxDiff = maxDiff;
                    ULP = ulp;
                    if (zeroThresh != null)
                        ZeroThresh = (double)zeroThresh;
                    else if (ulp == 0)
                        ZeroThresh = MaxDiff;
                    return self.AlmostEqual(a);
                }
                finally
                {
                    MaxDiff = maxDiffBack;
                    ULP = ulpBack;
                    ZeroThresh = zeroThreshBack;
                }
            }
        }

        /// <summary>
        /// Simpler comparision method for doubles.
        /// Is exceedingly comparable to AlmostEqual if Sig4 = ulp and ZeroThresh=MaxDiff.
        /// </summary>
        /// <param name="_self">double to compare to</param>
        /// <param name="_a">double to compare with</param>
        /// <returns></returns>
        public static bool AlmostEqual2(this double _self, double _a)
        {
            var self = _self;
            var a = _a;
            if (self == a)
                return true;
            if (SigFigures > 0)
            {// Test relative and absolute error
                if (self == 0 || a == 0)
                {
                    if (ZeroThresh2 == 0)
                        throw new ArgumentException("A comparisand is 0 - but 'ZeroThresh' can not be 0.");

                    return Math.Abs(self - a) < ZeroThresh2;
                }
                else
                {
                    if (Math.Sign(self) != Math.Sign(a))
                        return false;
                    self = Math.Abs(self);
                    a = Math.Abs(a);
                    // The tolerance is relative to the larger magnitude: with 15 significant
                    // figures and b = 250, order is 2 and the allowed difference is 5e-13.
                    var b = self < a ? a : self;
                    var order = Math.Floor(Math.Log10(b));
                    return Math.Abs(self - a) < 5.0 * Math.Pow(10, order - SigFigures);

                }

            }
            throw new ArgumentException("'nSigFig' can not be <= 0");
        }

        public static bool AlmostZero(this double self)
        {
            return AlmostEqual(self, 0);
        }

        public static bool AlmostZero2(this double self)
        {
            return AlmostEqual2(self, 0);
        }

        public static decimal Sqrt(this decimal self)
        {
            decimal x = (decimal)Math.Sqrt((double)self), delta, lastDelta = decimal.MaxValue;
            // Newton iterations refine the double estimate to decimal precision; a negative input
            // makes the double Sqrt return NaN, and the decimal cast throws. A large input cannot
            // bring the residual below the tolerance, so the loop also ends on a step that brings
            // it no closer.
            while (Math.Abs(delta = x * x - self) > 0.000000000000000000000000001M
                && Math.Abs(delta) < lastDelta)
            {
                lastDelta = Math.Abs(delta);
                x -= delta / (2 * x);
            }
            return x;
       }
    }

    public static partial class MathEx /// IntAndRoundingOps
    {
        public static int RoundToInt(this double self)
        {
            // AwayFromZero rounds 2.5 to 3 and -2.5 to -3, whereas the default banker's rounding
            // would give 2.
            return (int)Math.Round(self, MidpointRounding.AwayFromZero);
        }

        public static double Round(this double self, int nplaces,
            MidpointRounding mpr=MidpointRounding.AwayFromZero)
        { return Math.Round(self, nplaces, mpr); }  // Not recursive

        public static double Round(this double self,
        MidpointRounding mpr = MidpointRounding.AwayFromZero)
        { return Math.Round(self, mpr); }


        public static double RoundToSigFigs(this double self, int nSigFigs)
        {
            if (self == 0)
                return 0;
            double log = Math.Log10(Math.Abs(self));
            // exponent becomes floor(log10|x|); the cast truncates toward zero, so negative
            // fractions need the decrement, for example log10(0.05) is about -1.3, giving -2.
            int exponent = (int)log;

            if (log < 0)
                exponent--;
            // mantissa lies in [1,10), for example 0.05123 gives 5.123; rounding it to
            // nSigFigs-1 decimals keeps nSigFigs digits.
            double mantissa = Math.Pow(10, log - exponent);

            double rounded = Round(mantissa, nSigFigs - 1, MidpointRounding.AwayFromZero);
            rounded *= Math.Pow(10, exponent);
            if (self < 0)
                rounded *= -1;
            return rounded;
        } 

        public static string ToString(this double self, int grouping, int? sigFigs = null,
            string formatString = "{0:0.###}e{1:0}", List<double> list = null)
        {
            var selfIsNeg = self < 0;
            var isZero = self == 0;
            if (isZero)
            {
                return string.Format(formatString, 0, 0);
            }

            else
            {
                var selfAbs = Math.Abs(self);
                if (sigFigs != null) selfAbs = selfAbs.RoundToSigFigs((int)sigFigs);
                var log = Math.Log10(selfAbs);

                var logInt = (int)log;
                var mantissaLog = log - logInt;

                // Splits the exponent so that it is a multiple of grouping (engineering notation
                // when grouping is 3): 12345 gives mantissa 12.345 and exponent 3.
                var remainder = logInt % grouping;
                var exponent = logInt / grouping * grouping;
                // Negative logs are shifted down one group so the mantissa stays at least 1; 0.005
                // gives exponent -3 and mantissa 5.
                if (mantissaLog < 0 || (mantissaLog == 0 && remainder < 0))
                {
                    remainder = -grouping - remainder;
                    exponent = exponent - grouping;
                }
                mantissaLog = mantissaLog + Math.Abs(remainder);
                var mantissa = Math.Pow(10.0, mantissaLog);
                if (list != null)
                {
                    list.Add(mantissa);
                    list.Add(exponent);
                }
                var sign = selfIsNeg ? "-" : "";
                return sign + string.Format(formatString, mantissa, exponent);
            }
        }
    }

    public static partial class MathEx
    {
        public static double NormalizeDegrees(this double angle)
        {// Yield angle in range [-180, 180]
            // The C# remainder keeps the dividend's sign, so -450 becomes -90 and 540 becomes 180,
            // which is then returned as 180 and not -180.
            angle %= 360;
            if (angle > 180)
                return angle - 360;
            else if (angle < -180)
                return angle + 360;
            return angle;
        }

        public static double NormalizeRadians(this double angle)
        {// Yield angle in range [-pi, pi]
            angle %= PI_360;
            if (angle > PI_180)
                return angle - PI_360;
            else if (angle < -Math.PI)
                return angle + PI_360;
            return angle;
        }

        public static double ToRadians(this double degrees)
        {
            return degrees * DEG2RAD;
        }
        public static double ToDegrees(this double radians)
        {
            return radians * RAD2DEG;
        }
    }
}// namespace ExtensionMethods
