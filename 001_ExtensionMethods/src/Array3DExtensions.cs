/*
 * Builds rotated or mirrored copies of a 3D array. Rotations are quarter, half and three-quarter
 * turns within one pair of dimensions; flips reverse a single dimension. Each method allocates a
 * new array, swapping the two turned lengths for the 90 and 270 turns, and writes every element
 * [i,j,k] to one computed index, so the input is left as it was. The X turns keep the last index
 * fixed, the Y turns the middle one and the Z turns the first one. Within each group, 270 undoes
 * 90 and two 90 turns equal 180. A zero-length dimension makes the loops skip and yields an empty
 * array.
 */
namespace ExtensionMethods
{
    /// <summary>
    /// Extension methods for 3D arrays 
    /// </summary>
    public static class Array3DExtensions
    {
        /// <summary>+</summary>
        public static T[,,] Rotate0<T>(this T[,,] ar)
        {
            // Array.Clone copies shallowly, so reference-type elements are shared between the
            // input and the copy.
            return (T[,,])ar.Clone();
        }

        /// <summary>^</summary>
        public static T[,,] RotateX90<T>(this T[,,] ar)
        {
            // Lengths of dimensions 0 and 1 swap, and max is the source's dimension-1 upper bound.
            // With lengths 2×3×n, ar[0,0,k] goes to [2,0,k] and ar[1,2,k] goes to [0,1,k].
            var xRots = new T[ar.GetLength(1), ar.GetLength(0), ar.GetLength(2)];
            var max = xRots.GetLength(0) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        xRots[max - j, i, k] = ar[i, j, k];
                    }
                }
            }
            return xRots;
        }

        /// <summary>^^</summary>
        public static T[,,] RotateX180<T>(this T[,,] ar)
        {
            // The shape is kept; both the first and second indices are mirrored, which gives the
            // same result as applying RotateX90 twice.
            var xRots = new T[ar.GetLength(0), ar.GetLength(1), ar.GetLength(2)];
            var max = ar.GetLength(0) - 1;
            var max2 = ar.GetLength(1) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        xRots[max - i, max2 - j, k] = ar[i, j, k];
                    }
                }
            }
            return xRots;
        }

        /// <summary>^v</summary>
        public static T[,,] RotateX270<T>(this T[,,] ar)
        {
            // Here max is the source's first upper bound, which after the swap is the result's
            // second. [i,j,k] goes to [j,L0-1-i,k], reversing RotateX90; with lengths 2×3×n,
            // ar[0,0,k] goes to [0,1,k].
            var xRots = new T[ar.GetLength(1), ar.GetLength(0), ar.GetLength(2)];
            var max = ar.GetLength(0) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        xRots[j, max - i, k] = ar[i, j, k];
                    }
                }
            }
            return xRots;
        } 

        /// <summary>&lt;</summary>
        public static T[,,] RotateY270<T>(this T[,,] self)
        {
            // Dimensions 0 and 2 swap lengths, and max is the source's last upper bound, so
            // [i,j,k] lands at [max-k,j,i]. With lengths 2×1×3, self[0,0,0] goes to [2,0,0].
            var yRots = new T[self.GetLength(2), self.GetLength(1), self.GetLength(0)];
            var max = self.GetUpperBound(2);
            for (int i = 0; i < self.GetLength(0); i++) {
                for (int j = 0; j < self.GetLength(1); j++) {
                    for (int k = 0; k < self.GetLength(2); k++) {
                        yRots[max - k, j, i] = self[i, j, k];
                    }
                }
            }
            return yRots;
        }

        /// <summary>>></summary>
        public static T[,,] RotateY180<T>(this T[,,] ar)
        {
            // The shape is kept; the first and last indices are mirrored and the middle index is
            // unchanged, the same as two RotateY90 calls.
            var yRots = new T[ar.GetLength(0), ar.GetLength(1), ar.GetLength(2)];
            var max = ar.GetLength(0) - 1;
            var max2 = ar.GetLength(2) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        yRots[max - i, j, max2 - k] = ar[i, j, k];
                    }
                }
            }

            return yRots;
        }

        /// <summary>†</summary>
        public static T[,,] RotateY90<T>(this T[,,] ar)
        {
            // Reverses RotateY270: [i,j,k] goes to [k,j,L0-1-i]. With lengths 2×1×3, ar[0,0,0]
            // goes to [0,0,1].
            var yRots = new T[ar.GetLength(2), ar.GetLength(1), ar.GetLength(0)];
            var max = ar.GetLength(0) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        yRots[k, j, max - i] = ar[i, j, k];
                    }
                }
            }

            return yRots;
        }

        /// <summary>¤</summary>
        public static T[,,] RotateZ90<T>(this T[,,] ar)
        {
            // Dimensions 1 and 2 swap lengths and the first index is untouched. [i,j,k] lands at
            // [i,L2-1-k,j]; with lengths n×2×3, ar[i,0,0] goes to [i,2,0].
            var zRots = new T[ar.GetLength(0), ar.GetLength(2), ar.GetLength(1)];
            var max = ar.GetLength(2) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        zRots[i, max - k, j] = ar[i, j, k];
                    }
                }
            }
            return zRots;
        }

        /// <summary>¦</summary>
        public static T[,,] RotateZ180<T>(this T[,,] ar)
        {
            // The shape is kept; the middle and last indices are mirrored, matching two RotateZ90
            // calls.
            var zRots = new T[ar.GetLength(0), ar.GetLength(1), ar.GetLength(2)];
            var max = ar.GetLength(1) - 1;
            var max2 = ar.GetLength(2) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        zRots[i,  max - j, max2 - k] = ar[i, j, k];
                    }
                }
            }
            return zRots;
        }

        /// <summary>⊕</summary>
        public static T[,,] RotateZ270<T>(this T[,,] ar)
        {
            // [i,j,k] goes to [i,k,L1-1-j], which undoes RotateZ90; with lengths n×2×3, ar[i,0,0]
            // goes to [i,0,1].
            var zRots = new T[ar.GetLength(0), ar.GetLength(2), ar.GetLength(1)];
            var max = ar.GetLength(1) - 1;
            for (int i = 0; i < ar.GetLength(0); i++) {
                for (int j = 0; j < ar.GetLength(1); j++) {
                    for (int k = 0; k < ar.GetLength(2); k++) {
                        zRots[i, k, max - j] = ar[i, j, k];
                    }
                }
            }

            return zRots;
        }

        /// <summary>-X</summary>
        public static T[,,] FlipX<T>(this T[,,] ar)
        {
            // FlipX mirrors the last index, so each innermost run of elements is reversed.
            var len0 = ar.GetLength(0);
            var len1 = ar.GetLength(1);
            var len2 = ar.GetLength(2);
            var max = len2 - 1;
            var newAr = new T[len0, len1, len2];

            for (int i = 0; i < len0; i++) {
                for (int j = 0; j < len1; j++) {
                    for (int k = 0; k < len2; k++) {
                        newAr[i, j, max - k] = ar[i, j, k];
                    }
                }
            }
            return newAr;
        }

        /// <summary>-Y</summary>
        public static T[,,] FlipY<T>(this T[,,] ar)
        {
            // FlipY mirrors only the middle index.
            var len0 = ar.GetLength(0);
            var len1 = ar.GetLength(1);
            var len2 = ar.GetLength(2);
            var max = len1 - 1;
            var newAr = new T[len0, len1, len2];

            for (int i = 0; i < len0; i++) {
                for (int j = 0; j < len1; j++) {
                    for (int k = 0; k < len2; k++) {
                        newAr[i, max - j, k] = ar[i, j, k];
                    }
                }
            }
            return newAr;
        }

        /// <summary>-Z</summary>
        public static T[,,] FlipZ<T>(this T[,,] ar)
        {
            // FlipZ mirrors only the first index, the outermost dimension.
            var len0 = ar.GetLength(0);
            var len1 = ar.GetLength(1);
            var len2 = ar.GetLength(2);
            var max = len0 - 1;
            var newAr = new T[len0, len1, len2];

            for (int i = 0; i < len0; i++) {
                for (int j = 0; j < len1; j++) {
                    for (int k = 0; k < len2; k++) {
                        newAr[max - i, j, k] = ar[i, j, k];
                    }
                }
            }
            return newAr;
        }

    }
}// namespace ExtensionMethods
