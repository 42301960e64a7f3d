/*
 * Adds sequence helpers to lists, arrays, dictionaries and sets: popping, membership tests and
 * slicing with negative indices counted from the end, reshaping between 1D and 2D arrays,
 * clearing, default-producing lookups, set printing and scaled number sequences. The list, array
 * and 2D-row Slice methods all pass their bounds through ConvertDelimitters, which turns start and
 * end into a clamped start and length before copying. The In methods wrap negative bounds once but
 * do not clamp them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ExtensionMethods
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// An _ix of -1 means the last item. Other negative values add Count, so with Count 5, -2
        /// removes index 3. Any exception inside the try, including calling Last on an empty list,
        /// is replaced by an ArgumentOutOfRangeException built from the original index and the
        /// count.
        /// </summary>
        public static T Pop<T>(this List<T> lst, int _ix=-1)
        {
            T item;
            var ix = _ix;
            try
            {
                if (ix == -1)
                {
                    item = lst.Last();
                    lst.RemoveAt(lst.Count - 1);
                    return item;
                }
                if (ix < 0)
                    ix += lst.Count;
                item = lst.ElementAt(ix);
                lst.RemoveAt(ix);
            }
            catch
            {
                throw new ArgumentOutOfRangeException(
                    string.Format(
                        "The index ({0}) is out of range to Pop from the List (Count={1}).",
                        _ix, lst.Count));
            }
            return item;
        }

        /// <summary>
        /// Returns false on an empty list instead of throwing.
        /// </summary>
        public static bool RemoveLast<T>(this List<T> lst)
        {
            var ln = lst.Count - 1;
            if (ln < 0)
                return false;
            lst.RemoveAt(ln);
            return true;
        }

        /// <summary>
        /// End defaults to Count, and negative start or end gets Count added once. The search
        /// covers [start,end), and the index found refers to the whole list. With Count 5 and start
        /// -3, positions 2 to 4 are searched.
        /// </summary>
        public static bool In<T>(this T self, List<T> lst, out int index,
            int start = 0, int? _end = null)
        {
            var len = lst.Count;
            var end = _end == null ? len : _end.Value;
            if (start < 0) start += len;
            if (end < 0) end += len;
            index = lst.IndexOf(self, start, end - start);
            return index != -1;
        }

        public static List<T> Slice<T>(this
            List<T> self, int start=0, int? _end=null)
        {
            var len = self.Count;
            ConvertDelimitters(ref start, ref _end, ref len);
            // GetRange returns a new list, so changing it does not affect self, although reference
            // elements are shared.
            return self.GetRange(start, len);
        }

        /// <summary>
        /// A negative index counts from the end, so -1 is the last item. An index that is still out
        /// of range makes the indexer throw.
        /// </summary>
        public static T Get<T>(this IList<T> self, int index)
        {
            if (index < 0)
                index = self.Count + index;
            return self[index];
        }

        public static bool IsEmpty<T>(this List<T> self) { return self.Count == 0; }

        public static T[,] Convert1DTo2D<T>(this T[] a1, int width = -1)
        {
            int height; T[,] ar;
            // With no width, the length must be a perfect square: 9 gives 3×3, while 8 throws
            // ArgumentException.
            if (width == -1)
            {
                var sr = Math.Sqrt(a1.Length);
                if (sr - (int)sr != 0)
                    throw new ArgumentException(
                        string.Format("The source array (Length={0}, width={1}) can not be converted to a square array.",
                            a1.Length, width));
                height = (int)sr;
                width = height;
            }
            else
            {
                // Every negative width other than the -1 default is rejected. With a length of 12
                // and a width of 4, the height is 3.
                if (a1.Length % width != 0 || width < 0)
                    throw new ArgumentException(
                        string.Format("Arg 'width'({0}) does not evenly divide into the source array (Length={1})",
                        width, a1.Length));
                height = a1.Length / width;
            }
            ar = new T[height, width];
            return a1.Convert1DTo2D(ar);
        }

        /// <summary>
        /// Fills the caller's output array and returns that same instance; its total size must
        /// match a1.Length.
        /// </summary>
        public static T[,] Convert1DTo2D<T>(this T[] a1, T[,] output)
        {
            int h = output.GetLength(0); int w = output.GetLength(1);
            if (h * w != a1.Length)
                throw new ArgumentException("The arrays are of different total lengths.");
            // Ar2[i, j] == Ar1[i * width + j]
            for (int i = 0; i < h; i++)
                for (int j = 0; j < w; j++)
                    output[i, j] = a1[i * w + j];
            return output;
        }

        public static T[] Convert2DTo1D<T>(this T[,] self)
        {
            // Enumerating a 2D array yields elements in row-major order, last index fastest, so
            // this undoes Convert1DTo2D.
            return self.Cast<T>().ToArray();
        }

        /// <summary>
        /// Array.Clear resets every element to default(T); for the 2D and 3D overloads, Length
        /// counts all elements.
        /// </summary>
        public static void Clear<T>(this T[] self)
        { Array.Clear(self, 0, self.Length); }

        public static void Clear<T>(this T[,] self)
        { Array.Clear(self, 0, self.Length); }

        public static void Clear<T>(this T[,,] self)
        { Array.Clear(self, 0, self.Length); }

        /// <summary>
        /// This checks that memberwise identity--not reference equality.
        /// </summary>
        public static bool IsEqual<T>(this T[] a1, T[] a2)
        {
            return a1.SequenceEqual(a2);
        }

        /// <summary>
        /// Calls IndexOf and returns myself back if it has any more useful info.
        /// </summary>
        public static bool In<T>(this T self, T[] ay, out int index,
            int start=0, int? _end=null)
        {
            // Bounds are normalised as in the List overload, and Array.IndexOf reports the
            // position within the whole array.
            var len = ay.Length;
            var end = _end == null ? len : _end.Value;
            if (start < 0) start += len;
            if (end < 0) end += len;
            index = Array.IndexOf(ay, self, start, end - start);
            return index != -1;
        }

        public static T[] Slice<T>(this T[] self, int start=0, int? _end=null)
        {
            var len = self.Length;
            // Because ConvertDelimitters clamps the bounds, Array.Copy stays within the array; an
            // empty range yields a zero-length array.
            ConvertDelimitters(ref start, ref _end, ref len);
            var newAy = new T[len];
            Array.Copy(self, start, newAy, 0, len);
            return newAy;
        }

        public static T[] Slice<T>(this T[,] self,
            int row, int start=0, int? _end=null)
        {
            // Slices one row of the 2D array: columns start to end are clamped like the 1D Slice,
            // while row is used as given.
            var len = self.GetLength(1);
            ConvertDelimitters(ref start, ref _end, ref len);
            var newRow = new T[len];
            for (int i = 0; i < len; i++)
                newRow[i] = self[row, start + i];
            return newRow;
        }

        /// <summary> 
        /// Works just like INDEX | PATTERN (in a side-ways way)
        /// for 2D arrays.
        /// </summary>
        public static SortedDictionary<String, int> Find<T>(this T[,] self,
            Predicate<T> pattern, int scanCol, int scanColStart=0,
            int? scanColEnd=null)
        {
            var ret = new SortedDictionary<String, int>();

            // scanColStart and scanColEnd bound the row index, and the end, exclusive, defaults to
            // the row count. Keys are ordered by string comparison, not by row.
            if (scanColEnd == null)
                scanColEnd = self.GetLength(0);
            for (int row = scanColStart; row < scanColEnd; row++)
            {
                var key = self[row, scanCol].ToString();
                // Where the same text stands in several rows, the first of them is kept.
                if (pattern(self[row, scanCol]) && !ret.ContainsKey(key))
                    ret[key] = row;
            }
            return ret;
        }
        

        /// <summary>
        /// A missing key returns default(TValue) and leaves the dictionary unchanged.
        /// </summary>
        public static TValue GetValueWithDefault2<TKey, TValue>(this Dictionary<TKey, TValue> self, TKey key)
        {
            TValue val;
            self.TryGetValue(key, out val);
            return val;
        }

        /// <summary>
        /// A missing key or a stored null is replaced by new TValue() and written back. For a value
        /// type such as int, val is never null, so a missing key stores 0. The key is always
        /// assigned, even when it already exists.
        /// </summary>
        public static TValue GetValueWithDefault<TKey, TValue>(this Dictionary<TKey, TValue> self, TKey key)
            where TValue : new()
        {
            TValue val;
            self.TryGetValue(key, out val);
            if (val == null) {
                val = new TValue();
            }
            self[key] = val;
            return val;
        }

        public static TValue GetValueWithDefault2<TKey, TValue>(this SortedDictionary<TKey, TValue> self, TKey key)
        {
            TValue val;
            self.TryGetValue(key, out val);
            return val;
        }

        public static TValue GetValueWithDefault<TKey, TValue>(this SortedDictionary<TKey, TValue> self, TKey key)
            where TValue : new()
        {
            TValue val;
            self.TryGetValue(key, out val);
            if (val == null)
            {
                val = new TValue();
            }
            self[key] = val;
            return val;
        }

        public static HashSet<T> SymmetricExcept<T>(this HashSet<T> self, HashSet<T> other)
        {
            // Copies self with its comparer, so self is not changed. {1,2,3} with {2,4} gives
            // {1,3,4}.
            var xorSet = new HashSet<T>(self, self.Comparer);
            xorSet.SymmetricExceptWith(other);
            return xorSet;
        }

        public static bool IsEmpty<T>(this HashSet<T> self) { return self.Count == 0; }

        /// <summary>
        /// brackets must have at least two characters. Elements are joined by commas, and the
        /// trailing comma is dropped only when an element was added, so an empty set prints "()"
        /// and {1,2} prints "(1,2)". With a positive width, Center pads the text, and text that is
        /// already that wide or wider is returned unchanged.
        /// </summary>
        public static String PrintString<T>(this HashSet<T> set, int width = 0, string brackets = "()")
        {
            var ret = new StringBuilder();
            ret.Append(brackets[0]);
            foreach (var ele in set) {
                ret.Append(ele);
                ret.Append(',');
            }
            if (ret.Length > 1)
                ret.Length--;
            ret.Append(brackets[1]);
            var retStr = ret.ToString();
            if (width > 0)
                retStr = retStr.Center(width).ToString();
            return retStr;
        }

        public static bool IsEmpty<T>(this SortedSet<T> self) { return self.Count == 0; }

        /// <summary>
        /// Same output as the HashSet overload, but SortedSet enumerates in ascending order.
        /// </summary>
        public static String PrintString<T>(this SortedSet<T> set, int width = 0, string brackets = "()")
        {
            var ret = new StringBuilder();
            ret.Append(brackets[0]);
            foreach (var ele in set)
            {
                ret.Append(ele);
                ret.Append(',');
            }
            if (ret.Length > 1)
                ret.Length--;
            ret.Append(brackets[1]);
            var retStr = ret.ToString();
            if (width > 0)
                retStr = retStr.Center(width).ToString();
            return retStr;
        }

        /// <summary>
        /// The step multiplies each value, including start itself: start 2, count 3 and step 5 give
        /// 10, 15, 20, not 2, 7, 12.
        /// </summary>
        public static int[] NumericSequence(int start, int count, int step = 1)
        {
            return Enumerable.Range(start, count).Select(x => x * step).ToArray();
        }

        public static double[] NumericSequence(int start, int count, double step)
        {
            // Same scaling as the int overload, producing doubles: start 1, count 3 and step 0.5
            // give 0.5, 1, 1.5.
            return Enumerable.Range(start, count).Select(x => x * step).ToArray();
        }

        /// <summary>
        /// Turns start and an optional end into a start and length that stay in range. Negative
        /// start and end get len added. Start is clamped to 0 and end to len. The length is end
        /// minus start, but no less than 0, and an empty result resets start to 0. With len 5 and
        /// start -2, start is 3 and the length is 2; start 7 gives a length of 0 with start 0. The
        /// final end is written back to _end.
        /// </summary>
        public static void ConvertDelimitters(ref int start, ref int? _end, ref int len)
        {
              var end = _end == null ? len : _end.Value;
            if (start < 0) start = start + len;
            if (start < 0) start = 0;
            if (end < 0) end += len;
            else if (end > len) end = len;
            var chk = end - start;
            if (chk < len) len = chk;
            if (len < 0) len = 0;
            if (len == 0) start = 0;
            _end = end;
        }
    }
}
