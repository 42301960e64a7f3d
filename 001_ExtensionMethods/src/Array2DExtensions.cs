/*
 * Returns transformed copies of a 2D array: an unchanged clone, turns by 90, 180 and 270 degrees,
 * and mirrors along either dimension. Each method reads the upper bound of both dimensions and
 * allocates a new array, swapping the two lengths for the 90 and 270 turns. It then copies every
 * element to one computed index, so the source is never modified. An empty dimension has an upper
 * bound of -1, so the loops do nothing and an empty array is returned.
 */
namespace ExtensionMethods
{
    /// <summary>
    /// Contains static extension methods for doing work with 2D arrays. Since T needs to be
    /// explicitly stated in a extension class, only a small number are shown for each type.
    /// </summary>
    public static class Array2DExtensions
    {
        /// <summary>+</summary>
        public static T[,] Rotate0<T>(this T[,] self)
        {
            // Array.Clone copies shallowly, so reference-type elements are shared between the
            // source and the result.
            return (T[,])self.Clone();
        }

        /// <summary>^</summary>
        public static T[,] Rotate90<T>(this T[,] self)
        {
            var row = self.GetUpperBound(0);
            var col = self.GetUpperBound(1);
            // Element [j,i] lands at [i,row-j]; for a 2×3 array, [0,0] goes to [0,1] and [1,2]
            // goes to [2,0].
            var newAr = new T[col+1, row+1];
            for (int i = 0; i <= col; ++i)
                for (int j = 0; j <= row; ++j)
                    newAr[i, row - j] = self[j, i];
            return newAr;
        }

        /// <summary>^^</summary>
        public static T[,] Rotate180<T>(this T[,] self)
        {
            var row = self.GetUpperBound(0);
            var col = self.GetUpperBound(1);
            var newAr = new T[row+1, col+1];
            for (int i = 0; i <= col; ++i)
                for (int j = 0; j <= row; ++j)
                    newAr[row-j, col-i] = self[j, i];     
            return newAr;
        }

        /// <summary>^</summary>
        public static T[,] Rotate270<T>(this T[,] self)
        {
            var row = self.GetUpperBound(0);
            var col = self.GetUpperBound(1);
            // Reverses Rotate90: [j,i] lands at [col-i,j], so in a 2×3 array [0,0] goes to [2,0].
            var newAr = new T[col+1, row+1];
            for (int i = 0; i <= col; ++i)
                for (int j = 0; j <= row; ++j)
                    newAr[col - i, j] = self[j, i];
            return newAr;
        }

        /// <summary>-X</summary>
        public static T[,] FlipX<T>(this T[,] self)
        {
            var col = self.GetUpperBound(1);
            var row = self.GetUpperBound(0);
            var newAr = new T[row+1, col+1];
            // Only the column index is mirrored, so each row comes out reversed while the row
            // order stays the same.
            for (int i = 0; i <= col; ++i)
                for (int j = 0; j <= row; ++j)
                    newAr[j, col - i] = self[j, i];
            return newAr;
        }

        /// <summary>-Y</summary>
        public static T[,] FlipY<T>(this T[,] self)
        {
            var col = self.GetUpperBound(1);
            var row = self.GetUpperBound(0);
            var newAr = new T[row+1, col+1];
            // Only the row index is mirrored, so the rows come out in reverse order while each row
            // keeps its contents.
            for (int i = 0; i <= col; ++i)
                for (int j = 0; j <= row; ++j)
                    newAr[row-j, i] = self[j, i];
            return newAr;
        }
    }
}//namespace ExtensionMethods
