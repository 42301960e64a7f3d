/*
 * Checks the 2D and 3D rotations and flips against hand-worked arrays. The helper compares the
 * shape as well as the contents, so a 2x3 result can't pass for a 3x2 one. Rotate0 must return a
 * separate copy.
 */
using System;
using System.Linq;
using ExtensionMethods;
using Xunit;

namespace ExtensionMethods.Tests
{
    public class ArrayTests
    {
        /// <summary>Compares the shape as well as the cells, which Assert.Equal alone does not.</summary>
        internal static void AssertArray(Array expected, Array actual)
        {
            // Lists each dimension's length, so shapes 2x3 and 3x2 differ even though both hold
            // six cells.
            Assert.Equal(Enumerable.Range(0, expected.Rank).Select(expected.GetLength),
                Enumerable.Range(0, actual.Rank).Select(actual.GetLength));
            // Array enumeration is row-major, so the cells are compared in the same order on both
            // sides.
            Assert.Equal(expected.Cast<object>(), actual.Cast<object>());
        }

        [Fact]
        public void Array2D_RotatesAndFlips()
        {
            var a = new[,] { { 1, 2, 3 }, { 4, 5, 6 } };
            var copy = a.Rotate0();
            AssertArray(a, copy);
            // Rotate0 must return a new array equal to its input, not the input itself.
            Assert.NotSame(a, copy);
            // A turn of 90 makes the bottom-left cell 4 the top-left cell and the old first row
            // the last column, so 2x3 becomes 3x2.
            AssertArray(new[,] { { 4, 1 }, { 5, 2 }, { 6, 3 } }, a.Rotate90());
            AssertArray(new[,] { { 6, 5, 4 }, { 3, 2, 1 } }, a.Rotate180());
            AssertArray(new[,] { { 3, 6 }, { 2, 5 }, { 1, 4 } }, a.Rotate270());
            AssertArray(new[,] { { 3, 2, 1 }, { 6, 5, 4 } }, a.FlipX());
            AssertArray(new[,] { { 4, 5, 6 }, { 1, 2, 3 } }, a.FlipY());
        }

        [Fact]
        public void Array3D_RotatesAndFlips()
        {
            // The shape is 1x2x3, so each rotation can be checked by the way it swaps these three
            // lengths.
            var a = new[,,] { { { 1, 2, 3 }, { 4, 5, 6 } } };
            var copy = a.Rotate0();
            AssertArray(a, copy);
            Assert.NotSame(a, copy);
            // RotateX turns 1x2x3 into 2x1x3 and keeps each row of three whole.
            AssertArray(new[,,] { { { 4, 5, 6 } }, { { 1, 2, 3 } } }, a.RotateX90());
            AssertArray(new[,,] { { { 4, 5, 6 }, { 1, 2, 3 } } }, a.RotateX180());
            AssertArray(new[,,] { { { 1, 2, 3 } }, { { 4, 5, 6 } } }, a.RotateX270());
            // RotateY turns 1x2x3 into 3x2x1.
            AssertArray(new[,,] { { { 1 }, { 4 } }, { { 2 }, { 5 } }, { { 3 }, { 6 } } }, a.RotateY90());
            AssertArray(new[,,] { { { 3, 2, 1 }, { 6, 5, 4 } } }, a.RotateY180());
            AssertArray(new[,,] { { { 3 }, { 6 } }, { { 2 }, { 5 } }, { { 1 }, { 4 } } }, a.RotateY270());
            // RotateZ acts on the last two dimensions, matching the 2D turns applied to the single
            // layer.
            AssertArray(new[,,] { { { 3, 6 }, { 2, 5 }, { 1, 4 } } }, a.RotateZ90());
            AssertArray(new[,,] { { { 6, 5, 4 }, { 3, 2, 1 } } }, a.RotateZ180());
            AssertArray(new[,,] { { { 4, 1 }, { 5, 2 }, { 6, 3 } } }, a.RotateZ270());
            // FlipX reverses the last dimension and FlipY the middle one.
            AssertArray(new[,,] { { { 3, 2, 1 }, { 6, 5, 4 } } }, a.FlipX());
            AssertArray(new[,,] { { { 4, 5, 6 }, { 1, 2, 3 } } }, a.FlipY());
            // FlipZ reverses the first dimension, which has length 1 in a, so a 2x1x1 array is
            // needed to see a change.
            AssertArray(new[,,] { { { 2 } }, { { 1 } } }, new[,,] { { { 1 } }, { { 2 } } }.FlipZ());
        }
    }
}
