using System;
using System.Linq;
using System.Text;

namespace ExtensionMethods
{
    /// <summary>
    /// Extension methods to enhance the formatting of objects for output
    /// </summary>
    public static class FormattingExtensions
    {
        /// <summary>
        /// Core value formatting
        /// </summary>
        /// <typeparam name="T">Any value</typeparam>
        /// <param name="self">Any instance</param>
        /// <param name="width">Minimum width of final output string</param>
        /// <param name="prep">Prepend specified characters to the output. e.g. ".5f</param>
        /// <param name="post">Post pend specified characters to the output. e.g. "%"</param>
        /// <param name="defaultRight">If true, and a short output, any odd string will be shifted left.</param>
        /// <returns>A formattable string helper.</returns>
        public static IFormattable Center<T>(this T self, int width, string prep= "", string post="", bool defaultRight=true)
        {
            // The result is formatted lazily, so a format string in an interpolation hole such as
            // {x.Center(9):F2} reaches the value itself.
            return new JustifyTextHelper<T>(self, width, Justify.Center, prep, post, defaultRight);
        }

        public static IFormattable Left<T>(this T self, int width, string prep = "", string post = "")
        {
            return new JustifyTextHelper<T>(self, width, Justify.Left, prep, post);
        }

        public static IFormattable Right<T>(this T self, int width, string prep = "", string post = "")
        {
            return new JustifyTextHelper<T>(self, width, Justify.Right, prep, post);
        }


        private enum Justify
        {
            Left, Center, Right
        }

        private class JustifyTextHelper<T> : IFormattable
        {
            private readonly T value;
            private readonly int width;
            private readonly bool defaultRight;
            private readonly string prep;
            private readonly string post;
            private readonly Justify just;

            internal JustifyTextHelper(T value, int width, Justify just, string prep, string post, bool defaultRight = true)
            {
                this.value = value;
                this.width = width;
                this.defaultRight = defaultRight;
                this.prep = prep;
                this.post = post;
                this.just = just;
            }
    
            public string ToString(string format, IFormatProvider formatProvider)
            {
                
                string str;
                var jStr = string.Empty;
                if (value is IFormattable)
                    str = ((IFormattable)value).ToString(format, formatProvider) ?? "";
                else if (value != null)
                    str = value.ToString() ?? "";
                else // avoid StringBuilders with Appened(null)
                    str = "";

                var sb = new StringBuilder(prep.Length + str.Length + post.Length);
                sb.Append(prep).Append(str).Append(post);
                str = sb.ToString();
                // Output that is already at or beyond the width is returned as it is and never
                // truncated.
                var pad = width - str.Length;
                if (pad <= 0)
                    return str;
                switch (just)
                {
                    case Justify.Center:
                        // PadLeft to n puts half the padding, rounded down, on the left; for
                        // example width 10 and length 7 give pad 3 and n 9, which is 2 spaces left
                        // and 1 right.
                        var n = width - (pad / 2);// Padleft bias (R)
                        if (pad % 2 == 1) // is there any odd padding?
                            if (!defaultRight)
                                n--;
                        jStr = str.PadLeft(n).PadRight(width);
                        break;
                    case Justify.Left:
                        jStr = str.PadRight(width);
                        break;
                    case Justify.Right:
                        jStr = str.PadLeft(width);
                        break;
                }
                return jStr;
            }

            public override string ToString()
            { return ToString(null, null); }
        }
    }
}
