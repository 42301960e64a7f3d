/*
 * Holds one mutable value of T in a public field; Reset returns it to default(T), and Set or the
 * constructor assign it.
 */
using System.Linq.Expressions;

namespace ExtensionMethods
{
    public class SingleValue<T>
    {
        public T Value;
        public SingleValue() { Value = default(T); }
        public SingleValue(T value) { Value = value; }
        public void Reset()
        {
            Value = default(T);
        }
        public void Set(T value)
        {
            Value = value;
        }
    }
}
