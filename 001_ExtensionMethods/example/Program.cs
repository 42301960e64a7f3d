/*
 * Shows a sample run of the library: it reshapes, rotates and flattens a grid, slices and pops a
 * list, compares and rounds doubles, and summarises a small data set. The tolerance range is
 * global state, so it is set before the first comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExtensionMethods;

namespace Example
{
    /// <summary>
    /// Calls a few of the library's extension methods and prints what they give.
    /// </summary>
    class Program
    {
        static void Main()
        {
            var grid = Enumerable.Range(1, 6).ToArray().Convert1DTo2D(3);
            // The 2x3 grid {1,2,3},{4,5,6} turns into 3x2 {4,1},{5,2},{6,3} and flattens row by
            // row to 4,1,5,2,6,3.
            Console.WriteLine("1..6 as 2x3, rotated 90: " + string.Join(",", grid.Rotate90().Convert2DTo1D()));

            var list = new List<int> { 10, 20, 30, 40, 50 };
            // The end of -1 excludes the last item, which leaves 20,30,40.
            Console.WriteLine("Slice(1, -1): " + string.Join(",", ExtensionMethods.CollectionExtensions.Slice(list, 1, -1)));
            // The operands are evaluated left to right, so Pop removes 40 before Join lists the
            // 10,20,30,50 that remain.
            Console.WriteLine("Pop(-2): " + list.Pop(-2) + ", leaving " + string.Join(",", list));
            Console.WriteLine("\"hello world\".Slice(-5): " + "hello world".Slice(-5));

            MathEx.SetRange(MathEx.Range.Graphics);
            // Graphics allows an absolute difference of 0.001, so 0.0005 counts as equal.
            Console.WriteLine("1.0 AlmostEqual 1.0005 (Graphics): " + 1.0.AlmostEqual(1.0005));
            Console.WriteLine("0.051234 to 2 significant figures: " + 0.051234.RoundToSigFigs(2));
            Console.WriteLine("12345 in groups of 3: " + 12345.0.ToString(3));

            var stat = new Statistics(new double[] { 2, 4, 4, 4, 5, 5, 7, 9 });
            // Data 2,4,4,4,5,5,7,9 gives mean 5, deviation 2, mode 4 and a cropped mean of 29/6,
            // shown as 4.833.
            Console.WriteLine("Mean " + stat.Mean + ", standard deviation " + stat.StandardDeviation
                + ", cropped mean " + stat.MeanCrop.ToString("0.###") + ", mode " + string.Join(",", stat.Mode()));
            Console.WriteLine($"[{"centred".Center(11)}]");
        }
    }
}
