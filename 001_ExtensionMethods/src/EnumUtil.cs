/*
 * Returns the values of enum type T as a typed sequence, throwing ArgumentException when T's base
 * type is not System.Enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExtensionMethods
{
    public static class EnumUtil
    {
        public static IEnumerable<T> GetEnumValues<T>()
        {
            if (typeof(T).BaseType != typeof(System.Enum))
            {
                throw new ArgumentException("T must be of type System.Enum");
            }
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
