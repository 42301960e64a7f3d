/*
 * Tests the list, array, dictionary and set helpers. Negative indexes count back from the end and
 * ends are exclusive, which ConvertDelimitters resolves; the expected values below are traced
 * through those rules. Error cases check the exception type each helper throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExtensionMethods;
using Xunit;

namespace ExtensionMethods.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void Lists_PopRemoveLastInSliceGet()
        {
            var lst = new List<int> { 1, 2, 3, 4, 5 };
            // Pop() takes the last item, Pop(0) the first, and Pop(-2) the second from the end,
            // which is 3 once 1 and 5 are gone.
            Assert.Equal(5, lst.Pop());
            Assert.Equal(1, lst.Pop(0));
            Assert.Equal(3, lst.Pop(-2));
            Assert.Equal(new[] { 2, 4 }, lst);
            // RemoveLast reports whether it removed anything and returns false on an empty list.
            Assert.True(lst.RemoveLast());
            Assert.Equal(new[] { 2 }, lst);

            var items = new List<int> { 10, 20, 30, 40, 50 };
            Assert.True(30.In(items, out int index));
            Assert.Equal(2, index);
            // The range 1 to -1 covers indexes 1 to 3, so 50 at index 4 is missed and the index
            // comes back as -1.
            Assert.False(50.In(items, out index, 1, -1));
            Assert.Equal(-1, index);
            Assert.Equal(new[] { 20, 30, 40 }, CollectionExtensions.Slice(items, 1, -1));
            Assert.Equal(new[] { 40, 50 }, items.Slice(-2));
            Assert.Equal(50, items.Get(-1));
            Assert.False(items.IsEmpty());
            Assert.True(new List<int>().IsEmpty());
        }

        [Fact]
        public void Lists_EmptyOrOutOfRangeErrors()
        {
            var empty = new List<int>();
            // Pop on an empty list, or at an index past the end, throws
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => empty.Pop());
            Assert.Throws<ArgumentOutOfRangeException>(() => new List<int> { 1 }.Pop(3));
            Assert.False(empty.RemoveLast());
        }

        [Fact]
        public void Arrays_InSliceIsEqualClear()
        {
            var ay = new[] { 10, 20, 30, 40, 50 };
            Assert.True(30.In(ay, out int index));
            Assert.Equal(2, index);
            // The search starts at index 3, past the 30 at index 2.
            Assert.False(30.In(ay, out index, 3));
            Assert.Equal(new[] { 20, 30 }, ay.Slice(1, 3));
            Assert.Equal(new[] { 40, 50 }, ay.Slice(-2));
            // A start past the end gives an empty result, not an exception.
            Assert.Empty(ay.Slice(4, 2));
            // On the 2D array this call returns row 1 from column 1 onward: 5, 6.
            Assert.Equal(new[] { 5, 6 }, new[,] { { 1, 2, 3 }, { 4, 5, 6 } }.Slice(1, 1));
            Assert.True(new[] { 1, 2 }.IsEqual(new[] { 1, 2 }));
            Assert.False(new[] { 1, 2 }.IsEqual(new[] { 2, 1 }));

            // Clear zeroes the cells in place for one, two and three dimensions.
            ay.Clear();
            Assert.All(ay, x => Assert.Equal(0, x));
            var a2 = new[,] { { 1, 2 }, { 3, 4 } };
            a2.Clear();
            Assert.All(a2.Cast<int>(), x => Assert.Equal(0, x));
            var a3 = new[,,] { { { 1, 2 } }, { { 3, 4 } } };
            a3.Clear();
            Assert.All(a3.Cast<int>(), x => Assert.Equal(0, x));
        }

        [Fact]
        public void Convert1DTo2D_SquareOrGivenWidth_AndBack()
        {
            // With no width the length must be a perfect square: 4 cells give 2x2.
            var square = Enumerable.Range(0, 4).ToArray().Convert1DTo2D();
            ArrayTests.AssertArray(new[,] { { 0, 1 }, { 2, 3 } }, square);
            var wide = Enumerable.Range(0, 6).ToArray().Convert1DTo2D(3);
            ArrayTests.AssertArray(new[,] { { 0, 1, 2 }, { 3, 4, 5 } }, wide);
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, wide.Convert2DTo1D());
        }

        [Fact]
        public void Convert1DTo2D_Errors()
        {
            var six = new int[6];
            // 6 is not a perfect square, 4 does not divide 6, a negative width is rejected, and a
            // 2x2 target holds only 4 of the 6 cells.
            Assert.Throws<ArgumentException>(() => six.Convert1DTo2D());
            Assert.Throws<ArgumentException>(() => six.Convert1DTo2D(4));
            Assert.Throws<ArgumentException>(() => six.Convert1DTo2D(-2));
            Assert.Throws<ArgumentException>(() => six.Convert1DTo2D(new int[2, 2]));
        }

        [Fact]
        public void Find_ScansOneColumnForMatchingCells()
        {
            var a = new[,] { { "a", "x" }, { "b", "y" }, { "a", "x" }, { "c", "z" } };
            // Keys are the cells' text and values their row; "a" appears in rows 0 and 2, and its
            // first row, 0, is kept.
            Assert.Equal(new SortedDictionary<string, int> { { "a", 0 }, { "c", 3 } }, a.Find(s => s != "b", 0));
            // Rows 1 and 2 are searched, since the end of 3 is exclusive: "z" in row 3 is left out
            // and "x" is found in row 2.
            Assert.Equal(new SortedDictionary<string, int> { { "x", 2 } }, a.Find(s => s != "y", 1, 1, 3));
            // The default end is the row count, also on a column past the row count's index.
            var tall = new int[5, 3];
            tall[4, 2] = 7;
            Assert.Equal(new SortedDictionary<string, int> { { "7", 4 } }, tall.Find(x => x > 0, 2));
        }

        [Fact]
        public void GetValueWithDefault_StoresANewValue_Default2DoesNot()
        {
            var d = new Dictionary<string, List<int>>();
            // The first call adds an entry for "a", so the second call returns that same stored
            // value.
            var made = d.GetValueWithDefault("a");
            Assert.Same(made, d.GetValueWithDefault("a"));
            // GetValueWithDefault2 returns the type's default, null for a list or 0 for an int,
            // and adds no entry.
            Assert.Null(d.GetValueWithDefault2("b"));
            Assert.False(d.ContainsKey("b"));

            var sd = new SortedDictionary<string, int> { { "x", 4 } };
            Assert.Equal(4, sd.GetValueWithDefault("x"));
            Assert.Equal(0, sd.GetValueWithDefault("y"));
            Assert.True(sd.ContainsKey("y"));
            Assert.Equal(0, sd.GetValueWithDefault2("z"));
            Assert.False(sd.ContainsKey("z"));
        }

        [Fact]
        public void Sets_SymmetricExceptIsEmptyPrintString()
        {
            var a = new HashSet<int> { 1, 2, 3 };
            var b = new HashSet<int> { 2, 3, 4 };
            // The result holds the items found in just one set, and a keeps its three items.
            Assert.Equal(new HashSet<int> { 1, 4 }, a.SymmetricExcept(b));
            Assert.Equal(3, a.Count);
            Assert.False(a.IsEmpty());
            Assert.True(new HashSet<int>().IsEmpty());
            Assert.True(new SortedSet<int>().IsEmpty());
            Assert.Equal("(5)", new HashSet<int> { 5 }.PrintString());
            Assert.Equal("()", new HashSet<int>().PrintString());
            Assert.Equal("(1,2,3)", new SortedSet<int> { 3, 1, 2 }.PrintString());
            // "[1,2,3]" is 7 characters, so a width of 9 adds one space on each side; a sorted set
            // prints in sorted order.
            Assert.Equal(" [1,2,3] ", new SortedSet<int> { 3, 1, 2 }.PrintString(9, "[]"));
        }

        [Fact]
        public void NumericSequence_IntAndDoubleSteps()
        {
            // Each value is (start + i) * step: 2, 3, 10 gives 20, 30, 40.
            Assert.Equal(new[] { 20, 30, 40 }, CollectionExtensions.NumericSequence(2, 3, 10));
            Assert.Equal(new[] { 0.0, 0.5, 1.0 }, CollectionExtensions.NumericSequence(0, 3, 0.5));
        }

        [Theory]
        [InlineData(0, null, 5, 0, 5, 5)]
        [InlineData(-2, null, 5, 3, 5, 2)]
        [InlineData(1, -1, 5, 1, 4, 3)]
        [InlineData(-10, 2, 5, 0, 2, 2)]
        [InlineData(1, 10, 5, 1, 5, 4)]
        [InlineData(4, 2, 5, 0, 2, 0)]
        [InlineData(7, null, 5, 0, 5, 0)]
        public void ConvertDelimitters_SlicingRules(int start, int? end, int len,
            int newStart, int newEnd, int newLen)
        {
            // A negative start counts from the end and is clamped at 0 (-2 on 5 gives 3, -10 gives
            // 0). A null end means the length, and a negative end counts back (-1 gives 4). The
            // end is capped at the length (10 gives 5), and len becomes end minus start, or 0 when
            // start is at or past end. A start past the length becomes 0 with len 0.
            CollectionExtensions.ConvertDelimitters(ref start, ref end, ref len);
            // The three results are compared as one array, so a failure shows all of them
            // together.
            Assert.Equal(new int?[] { newStart, newEnd, newLen }, new int?[] { start, end, len });
        }

        enum Shade { Dark = 2, Light = 1 }

        [Fact]
        public void GetEnumValues_ListsAnEnum_RejectsOtherTypes()
        {
            // Values come in numeric order, so Light (1) comes before Dark (2) even though Dark is
            // declared first.
            Assert.Equal(new[] { Shade.Light, Shade.Dark }, EnumUtil.GetEnumValues<Shade>());
            // A type that is not an enum throws ArgumentException.
            Assert.Throws<ArgumentException>(() => EnumUtil.GetEnumValues<int>());
        }
    }
}
