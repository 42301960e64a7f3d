using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Diagnostics;
using System.Linq;


namespace ExtensionMethods 
{
    /// <summary>
    /// RandomTS is the thread-safe version of RandomEx.  Every call to the
    /// shared generator is made under a lock, since it is possible for
    /// sporadic collisions to occur otherwise.
    /// </summary>
    public class RandomTS : RandomEx
    {
        private static object _myLock = new object();
        public override int Next()
        {
            // The lock object is static, so calls from every RandomTS instance are serialized
            // against each other, not just calls on one instance.
            lock (_myLock) {
                return Generator.Next();
            }
        }
        public override int Next(int max)
        {
            lock (_myLock) {
                return Generator.Next(max);
            }
        }
        public override int Next(int min, int max)
        {
            lock (_myLock) {
                return Generator.Next(min, max);
            }
        }
        public override double NextDouble()
        {
            lock (_myLock) {
                return Generator.NextDouble();
            }
        }
        public override void NextBytes(byte[] buffer)
        {
            lock (_myLock) {
                Generator.NextBytes(buffer);
            }
        }
    }

    /// <summary>
    /// The Statistics class takes a argument of type IEnumerable{double},
    /// and compiles basic summary statistics, in its initializer.
    /// 
    /// It can be converted to a string using the ToString()['forCompiling']
    /// which actually looks like it is compilable C# code.
    /// 
    /// For the moment, it only works on IEnunerable(double).
    /// </summary>
    public class Statistics
    {
        /// <summary>
        /// The data which were used in the Initializer.
        /// </summary>
        public IEnumerable<double> Source { get; }
        public double Mean { get; private set; }
        public double Minimum { get; private set; }
        /// <summary>
        /// The percent properties are relative to Mean (or Minimum). A zero mean gives infinity or
        /// NaN rather than an exception.
        /// </summary>
        public double MinimumAsPercent { get => ((100 * (Minimum - Mean) / Mean)); }
        public double Maximum { get; private set; }
        public double MaximumAsPercent { get => (100 * (Maximum - Mean) / Mean); }
        public double Swing { get; private set; }
        public double SwingAsPercent { get => Math.Abs(100 * Swing / Mean); }
        public double StandardDeviation { get; private set; }
        public double StandardDeviationAsPercent { get => Math.Abs(100 * StandardDeviation / Mean); }
        public double StandardDeviationFromMinimumAsPercent { get => Math.Abs(100 * StandardDeviationFromMinimum() / Minimum); }


        double _cropToSDFactor = 1.1;
        double? _meanCrop = null;
        double _swingCrop = new double();
        double _sdCrop = new double();
        int _nCropped = new int();
        double _nCroppedAsPercent = new double();
        public double CropToSDFactor { 
            get => _cropToSDFactor;
            set { 
                if (value <= 0) throw new ArgumentOutOfRangeException("The factor to multiply the Standard Deviation " +
                    "by can not be <= 0.");
                if (value != _cropToSDFactor) {
                    _cropToSDFactor = value;
                    // Setting _meanCrop to null marks the cropped figures as stale, so the next
                    // cropped getter recomputes them with the new factor. An unchanged factor
                    // keeps the cached results.
                    _meanCrop = null;
                }
            }
        }
        /// <summary>
        /// _meanCrop doubles as the "already computed" flag for all cropped values. InitializeCrop
        /// always sets it, so the ?? fallback is never reached after that call.
        /// </summary>
        public double MeanCrop { get  { if (_meanCrop == null) InitializeCrop(); return (_meanCrop ?? 0.0); } }
        public double SwingCrop { get { if (_meanCrop == null) InitializeCrop(); return _swingCrop; } }
        public double SwingCropAsPercent { get => Math.Abs(100 * SwingCrop / MeanCrop); }
        public double StandardDeviationCrop { get { if (_meanCrop == null) InitializeCrop(); return _sdCrop; } }
        public double StandardDeviationCropAsPercent { get => Math.Abs(100 * StandardDeviationCrop / MeanCrop); }
        public int NCropped { get { if (_meanCrop == null) InitializeCrop(); return _nCropped; } }
        /// <summary>
        /// Source is recounted on every call, which re-enumerates it if it is a lazy sequence.
        /// </summary>
        public double NCroppedAsPercent { get => 100 * ((double)NCropped / Source.Count()); }
        /// <summary>
        /// The initializer for Statistics requires an argument, which are the collection of values to work on.
        /// Once that is assigned, it uses it for the rest of the calculations.
        /// </summary>
        /// <param name="list"></param>
        public Statistics(IEnumerable<double> list) { 
            Source = list;
            Initialize();  
        }
        /// <summary>
        /// This constructor leaves Source null and the statistics at zero. Most members then throw
        /// when they enumerate Source.
        /// </summary>
        public Statistics() { }
        /// <summary>
        /// Deviations returns a list of the differences above (+) or below (-) the mean.
        /// </summary>
        /// <returns></returns>
        public List<double> Deviations()
        {
            List<double> res = new List<double>(Source.Count());
            foreach (var n in Source) 
                res.Add(n - Mean);
            return res;
        }
        public List<double> DeviationsAsPercent()
        {
            List<double> deviations = Deviations();
            return deviations.Select(n => (100 * n / Mean)).ToList<double>();
        }


        public List<double> DeviationsFromMinimum()
        {
            List<double> res = new List<double>(Source.Count());
            foreach (var n in Source)
                res.Add(n - Minimum);
            return res;
        }
        public List<double> DeviationsFromMinimumAsPercent()
        {
            List<double> deviations = DeviationsFromMinimum();
            return deviations.Select(n => (100 * n / Minimum)).ToList<double>();
        }


        public double StandardDeviationFromMinimum()
        {
            List<double> dev = DeviationsFromMinimum();
            dev = dev.Select(n => (n * n)).ToList<double>();
            // This divides by N (population form), not N-1, matching Initialize.
            double var = (dev.Sum()) / (Source.Count());
            return Math.Pow(var, .5);
        }
        public string ToString(int sigFigs, bool forCompiling)
        {
            StringBuilder s = new StringBuilder();
            Boolean anySource = false;
            if (forCompiling) s.Append("new double [] { ");
            else s.Append("( ");
            foreach (var n in Source) {
                var x = n.RoundToSigFigs(sigFigs);
                s.Append(x.ToString()).Append(", ");
                anySource = true;
            }
            // This drops the trailing ", " left by the loop. An empty source prints as "( )" or
            // "new double [] { };".
            if (anySource) s.RemoveLast(2);
            if (forCompiling) s.Append("};");
            else s.Append(")");
            return s.ToString();
        }
        public List<double> Mode(int? sigFigs = null, int? decPlaces = null)
        {
            List<double> res = new List<double>();
            Dictionary<double, int> d = new Dictionary<double, int>();
            int max = 0;
            foreach (var n in Source) {
                var val = n;
                // The significant-figure rounding is applied before the decimal-place rounding, so
                // bucketing depends on that order.
                if (sigFigs != null) val = n.RoundToSigFigs((int)sigFigs);
                if (decPlaces != null) val = MathEx.Round(val, (int)decPlaces, MidpointRounding.AwayFromZero);
                // m is the running count of how often this rounded value has been seen.
                int m = (d.GetValueWithDefault(val) + 1);
                max = Math.Max(m, max);
                d[val] = m;
            }
            // Every value tied for the highest count is returned in ascending order. An empty
            // source gives an empty list.
            foreach (var kPair in d)
                if (kPair.Value == max) res.Add(kPair.Key);
            res.Sort();
            return res;
        }
        void Initialize()
        {
            Mean = Source.Average();
            var dev = Deviations();
            // The swing of the deviations equals Maximum minus Minimum, because both are shifted
            // by the same mean.
            Swing = dev.Max() - dev.Min();
            dev = dev.Select(n => (n * n)).ToList<double>();
            double var = (dev.Sum()) / (Source.Count());
            StandardDeviation = Math.Pow(var, .5);
            Minimum = Source.Min();
            Maximum = Source.Max();
        }
        void InitializeCrop()
        {
            // A value is cropped only when its distance from the mean is strictly greater than the
            // threshold, so a value lying exactly at CropToSDFactor standard deviations is kept.
            double thresh = (CropToSDFactor * StandardDeviation) + 1e-322;
            var preen = new List<double>(Source);
             _nCropped = preen.RemoveAll(x => (Math.Abs(x - Mean) > thresh));
            // If every value was cropped, the full source is used again and the cropped count is
            // reset to 0. Without this, building Statistics from an empty list would throw in
            // Average.
            if (preen.IsEmpty()) {
                preen = new List<double>(Source);
                _nCropped = 0;
            }
            Statistics stat = new Statistics(preen);
            _nCroppedAsPercent = 100 * (_nCropped /  (double)Source.Count());
            _meanCrop = stat.Mean;
            var dev = stat.Deviations();
            _swingCrop = dev.Max() - dev.Min();
            dev = dev.Select(n => (n * n)).ToList<double>();
            // The divisor is the count of kept values, so this is the population deviation of the
            // cropped set only.
            double var = (dev.Sum()) / (preen.Count);
            _sdCrop = Math.Pow(var, .5);
        }
    }
    public static class StringExtensions
    {
        public static string Repeat(this char charToRepeat, int repeat)
        {
            return new string(charToRepeat, repeat);
        }
        public static string Repeat(this char charToRepeat, string s) 
        {
            return new string(charToRepeat, s.Length);
        }
        public static string Repeat(this string stringToRepeat, int repeat)
        {
            var builder = new StringBuilder(repeat * stringToRepeat.Length);
            for (int i = 0; i < repeat; i++)
                builder.Append(stringToRepeat);
            return builder.ToString();
        }
        public static bool ContainsAny(this string self, string s) { 
            var chars = s.ToCharArray();
            return self.IndexOfAny(chars) > -1;
        }
        public static bool In(this char self, string s, out int index, int start = 0, int? end = null)
        {
            //We allow negatives count from the end of the list
            int n = s.Length;
            // end is exclusive and the search count is end - start. For example, with a length of
            // 10, start -3 and no end, indexes 7 to 9 are searched.
            if (end == null) end = n;
            if (start < 0) start += n;
            if (end < 0) end = end + n;
            // A start or end still out of range after the negative adjustment makes IndexOf throw
            // ArgumentOutOfRangeException.
            index = s.IndexOf(self, start, (int)end - start);
            return index != -1;

        }
        public static bool AnyIn(this string self, string s, out int index, int start = 0, int? end = null)
        {
            //We allow negatives count from the end of the list
            int n = s.Length;
            if (end == null) end = n;
            if (start < 0) start += n;
            if (end < 0) end = end + n;
            index = s.IndexOfAny((self.ToCharArray()), start, (int)end - start);
            return index != -1;
        }
        public static char Get(this string self, int index)
        {
            // Negative indexes count from the end, so -1 is the last character. Values below
            // -Length still throw.
            if (index < 0) index += self.Length;
            return self[index];
        }
        public static string RemoveAllWhiteSpace(this string self)
        {
            StringBuilder sb = new StringBuilder(self.Length);
            foreach (var c in self)
                if (!Char.IsWhiteSpace(c)) sb.Append(c);
            return sb.ToString();
        }
        public static string RemoveAll(this string self, string chars)
        {
            int index;
            StringBuilder sb = new StringBuilder(self.Length);
            foreach (var c in self)
                if (!c.In(chars, out index)) sb.Append(c);
            return sb.ToString();
        }
        /// <summary>
        /// Slice the string into a submatch starting at 'start', and ending 
        /// at '_end' (or at the end of the string when '_end' is null).
        /// </summary>
        /// <param name="self">The string which will be sliced</param>
        /// <param name="start">The index of the first letter in the new string.</param>
        /// <param name="_end">The index of the first letter, *after* the string has ended.</param>
        /// <returns></returns>
        public static string Slice(this string self, int start = 0, int? _end = null)
        {
            int length = self.Length;
            // ConvertDelimitters turns start and _end into the start and length used by Substring.
            CollectionExtensions.ConvertDelimitters(ref start, ref _end, ref length);
            return self.Substring(start, length);
        }
        public static string Underline(this string self, char underline = '-', string padLeft = "", bool isCentred = false)
        {
            int index;
            StringBuilder sb = new StringBuilder();
            // Leading tab, newline, form-feed, carriage-return and backspace characters are kept
            // ahead of the padding and are not underlined. An empty string throws at self[0].
            var initialSpaces = (self[0].In("\t\n\f\r\b", out index)) ? self.Slice(0, self.Length - self.TrimStart("\t\n\f\r\b".ToCharArray()).Length) : "";
            if (initialSpaces.Length > 0) self = self.Slice(initialSpaces.Length);
            self = self.RemoveAll("\t\b");
            // Centring example: with a console width of 80 and 20 characters of text, padLeft is
            // 30 spaces. If the text is wider than the console, the negative count makes the
            // string constructor throw.
            if (isCentred) padLeft = ' '.Repeat((Console.WindowWidth - self.Length) / 2);
            sb.Append(initialSpaces).Append(padLeft).Append(self).Append('\n');
            // The underline is as long as the text after tabs and backspaces are removed, so it
            // lines up under the visible characters.
            sb.Append(padLeft).Append(underline.Repeat(self.Length));
            return sb.ToString();
        }

        /// <summary>
        /// LineForConsole returns self, with all whitespace removed, padded
        /// with the 'padding' string up to the width of the console.
        /// 
        /// 'Justify' is an enumerated type {Left, Centre, Right}
        /// </summary>
        /// <param name="padding">
        /// 'padding' must not be empty.  That case throws an ArgumentException.
        /// It is repeated and cut to the length needed.
        /// </param>
        /// <param name="just">
        /// With Centre, the padding is added on both sides; with Left, only to the
        /// right; with Right, only to the left.
        /// </param>
        /// <returns></returns>
        public static string LineForConsole(this string self, string padding = "-", Justify just = Justify.Centre)
        {
            if (padding.Length == 0) throw new ArgumentException("The padding arg must not be empty.");
            StringBuilder sb = new StringBuilder();
            self = self.RemoveAllWhiteSpace(); // <= Added this to get rid of whitespace altogether.
            int lengthOfPadding = Console.WindowWidth - self.Length;
            // With Centre, an odd remaining width loses one column to integer division. For
            // example, a width of 80 with 5 characters gives 37 on each side, making 79 in total.
            if (just == Justify.Centre) lengthOfPadding = lengthOfPadding / 2;
            // The padding is repeated and then cut to the exact length. For example, "-=" with a
            // length of 3 gives "-=-". A negative length (text wider than the console) makes
            // Repeat throw.
            string s = padding.Repeat(lengthOfPadding).Slice(0, lengthOfPadding);
            switch (just)
            {
                case Justify.Centre:
                    sb.Append(s).Append(self).Append(s);
                    break;
                case Justify.Left:
                    sb.Append(self).Append(s);
                    break;
                case Justify.Right:
                    sb.Append(s).Append(self);
                    break;
            }
            return sb.ToString();
        }
        public enum Justify { Left, Centre, Right };
        public static StringBuilder RemoveLast(this StringBuilder self, int n = 1)
        {
            // n must not exceed Length, otherwise StringBuilder.Remove throws.
            return self.Remove(self.Length - n, n);
        }
        public static bool Contains(this StringBuilder self, char c, out int index, int start = 0, int? _end = null, bool reverse = false)
        {
            index = -1;
            // In reverse mode a caller's _end is treated as inclusive. -1 means "through the last
            // character" and becomes null, and any other value is raised by one before the
            // conversion.
            if (reverse) {
                if (_end == -1) _end = null;
                else if (_end != null) _end = _end + 1;
            }
            int length = self.Length;
            CollectionExtensions.ConvertDelimitters(ref start, ref _end, ref length);
            if (!reverse) {
                for (int n = start; n < _end; n++) if (self[n] == c) { index = n; return true; }
                return false;
            } else {
                // The reverse search walks from the last index in range down to start and returns
                // the highest match.
                for (int n = (int)_end - 1; n >= start; n--) 
                    if (self[n] == c) { index = n; return true; }
                return false;
            }
        }
    }
    public static class TimeExtensions
    {
        public static double StopwatchSecondsPerTick = 1.0 / Stopwatch.Frequency;
        public static double ElapsedSeconds(this Stopwatch self)
        {
            // ElapsedTicks are Stopwatch ticks at Stopwatch.Frequency, not the 100 ns TimeSpan
            // ticks.
            return ((double)self.ElapsedTicks) / Stopwatch.Frequency;
        }
        public static long ElapsedMicroseconds(this Stopwatch self)
        {
            // Adding half the frequency rounds to the nearest microsecond. For example, at
            // 10,000,000 ticks per second, 15 ticks gives (15,000,000 + 5,000,000) / 10,000,000 =
            // 2. Whole seconds are scaled apart from the remaining ticks, so no product overflows.
            var ticks = self.ElapsedTicks;
            return ticks / Stopwatch.Frequency * 1000000L
                + (1000000L * (ticks % Stopwatch.Frequency) + Stopwatch.Frequency / 2) / Stopwatch.Frequency;
        }
        public static long ElapsedNanoseconds(this Stopwatch self)
        {
            // Whole seconds are scaled apart from the remaining ticks: 1,000,000,000 × ElapsedTicks
            // would exceed long.MaxValue beyond about 9.2e9 ticks, roughly 15 minutes at 10 MHz.
            var ticks = self.ElapsedTicks;
            return ticks / Stopwatch.Frequency * 1000000000L
                + (1000000000L * (ticks % Stopwatch.Frequency) + Stopwatch.Frequency / 2) / Stopwatch.Frequency;
        }
    }
}
