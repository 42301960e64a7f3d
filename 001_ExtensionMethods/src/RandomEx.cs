/*
 * Draws numbers from one static Random shared by every instance. Shuffle and Sample call the
 * virtual Next, so an override changes their draws too.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace ExtensionMethods
{
    public class RandomEx
    {
        static public Random Generator = new Random();
        public virtual int Next() { return Generator.Next(); }
        public virtual int Next(int max) { return Generator.Next(max); }
        public virtual int Next(int min, int max)
        { return Generator.Next(min, max); }               
        public virtual double NextDouble()
        { return Generator.NextDouble(); }
        /// <summary>
        /// Scales [0,1) to [0,limit); the two-argument overload maps it to [lowerLim,upperLim).
        /// </summary>
        public double NextDouble(double limit)
        { return Generator.NextDouble() * limit; }
        public double NextDouble(double lowerLim, double upperLim)
        { return Generator.NextDouble() * (upperLim-lowerLim) + lowerLim; }
        public virtual void NextBytes(byte[] buffer)
        { Generator.NextBytes(buffer); }

        /// <summary>
        /// Runs a Fisher–Yates shuffle over the inclusive range [start,stop]. A negative start or
        /// stop gets Count added once, so the default of -1 means the last index. Lists with fewer
        /// than two items are left untouched.
        /// </summary>
        public void Shuffle<T>(IList<T> collection,
            int start=0, int stop=-1)
        {
            if (!(collection.Count > 1))
                return;
            if (start < 0) start += collection.Count;
            if (stop < 0) stop += collection.Count;
            for (int i = stop; i > start; --i)
            {
                var j = this.Next(start, i + 1);
                var tmp = collection[i];
                collection[i] = collection[j];
                collection[j] = tmp;
            }
        }
        
        public T[] Sample<T>(IList<T> population, int k)
        {
            int lenPop = population.Count;
            if (k < 0 || k > lenPop)
                throw new Exception
                    (string.Format("Sample size ({0}) must be between 0 and population size ({1})",
                    k, lenPop));
            var result = new T[k];
            // Sets the population size up to which a partial shuffle of a copy is used. For k=10,
            // the size is 21 plus 4^ceil(log4 30), which is 21+64=85. Larger populations instead
            // pick random indices and retry any already taken.
            int setsz = 21;
            if (k > 5)
                setsz += (int)Math.Pow(4.0, Math.Ceiling(Math.Log((k * 3), 4)));
            if (lenPop <= setsz)
            {
                var pool = population.ToArray();
                for (int i = 0; i < k; ++i)
                {
                    var j = this.Next(lenPop - i);
                    result[i] = pool[j];
                    // The last unused slot moves into the picked one, so later picks never repeat
                    // an item.
                    pool[j] = pool[lenPop - i - 1];
                }
            }
            else
            {
                var selected = new HashSet<int>();
                for (int i = 0; i < k; ++i)
                {
                    var j = this.Next(lenPop);
                    while (selected.Contains(j))
                        j = this.Next(lenPop);
                    selected.Add(j);
                    result[i] = population[j];
                }
            }
            return result;
        }
    }
}
