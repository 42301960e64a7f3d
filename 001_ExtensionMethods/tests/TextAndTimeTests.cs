/*
 * Tests the string, char and StringBuilder helpers for padding, repeating, searching, removing and
 * slicing, along with console line layout and Stopwatch unit conversion. Search ranges follow the
 * list rules: negative bounds count from the end and ends are exclusive, except a reverse
 * StringBuilder search. The console tests depend on the current window width.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using ExtensionMethods;
using Xunit;

namespace ExtensionMethods.Tests
{
    public class TextAndTimeTests
    {
        [Fact]
        public void Formatting_CenterLeftRight()
        {
            // The format applies first, so "1.50" fills 4 of 9 columns; by default the odd space
            // goes on the left, and with defaultRight false it goes on the right.
            Assert.Equal("   1.50  ", $"{1.5.Center(9):F2}");
            Assert.Equal("  1.50   ", $"{1.5.Center(9, defaultRight: false):F2}");
            // The prefix and suffix count toward the width: "$5%" takes 3 of 7 columns, leaving 2
            // on each side.
            Assert.Equal("  $5%  ", 5.Center(7, "$", "%").ToString());
            Assert.Equal("ab   ", "ab".Left(5).ToString());
            Assert.Equal("   ab", "ab".Right(5).ToString());
            // Text longer than the width is kept whole, and null pads as empty text.
            Assert.Equal("abcdef", "abcdef".Right(3).ToString());
            Assert.Equal("   ", ((string)null).Left(3).ToString());
        }

        [Fact]
        public void Strings_RepeatSearchRemoveSlice()
        {
            Assert.Equal("aaa", 'a'.Repeat(3));
            // Repeats the char once for each character of the string.
            Assert.Equal("----", '-'.Repeat("abcd"));
            Assert.Equal("abab", "ab".Repeat(2));
            Assert.True("hello".ContainsAny("xl"));
            Assert.False("hello".ContainsAny("xyz"));

            Assert.True('c'.In("abcabc", out int index));
            Assert.Equal(2, index);
            // From index 3 the next 'c' is at 5; a start of -2 searches only "bc", and an end of
            // -4 searches only "ab".
            Assert.True('c'.In("abcabc", out index, 3));
            Assert.Equal(5, index);
            Assert.False('a'.In("abcabc", out index, -2));
            Assert.False('c'.In("abcabc", out index, 0, -4));
            // Reports the first position in "bcda" that holds any char of "xa"; with end 3 the 'a'
            // at index 3 is left out.
            Assert.True("xa".AnyIn("bcda", out index));
            Assert.Equal(3, index);
            Assert.False("xa".AnyIn("bcda", out index, 0, 3));

            Assert.Equal('c', "abc".Get(-1));
            Assert.Equal("abc", " a b\tc\n".RemoveAllWhiteSpace());
            Assert.Equal("abc", "a-b_c".RemoveAll("-_"));
            Assert.Equal("ell", "hello".Slice(1, -1));
            Assert.Equal("llo", "hello".Slice(-3));
            // A start past the end gives an empty string.
            Assert.Equal("", "hello".Slice(3, 1));
        }

        [Fact]
        public void ConsoleLayout_UnderlineAndLineForConsole()
        {
            Assert.Equal("Title\n-----", "Title".Underline());
            // The leading tab stays, the inner tab is dropped, and the underline matches the three
            // visible characters behind the given indent.
            Assert.Equal("\t  Abc\n  ===", "\tAb\tc".Underline('=', "  "));

            var width = Console.WindowWidth;
            // Spaces are removed from the text, and the pattern fills the rest of the line, after
            // the text for Left and before it for Right.
            var left = "a b".LineForConsole("-=", StringExtensions.Justify.Left);
            Assert.Equal(width, left.Length);
            Assert.StartsWith("ab-=-", left);
            var right = "a b".LineForConsole("-=", StringExtensions.Justify.Right);
            Assert.Equal(width, right.Length);
            Assert.StartsWith("-=-", right);
            Assert.EndsWith("ab", right);
            var centre = "ab".LineForConsole();
            // Each side gets (width - 2) / 2 fill characters, so an odd width, such as 81, yields
            // a line one character shorter, 80.
            Assert.Equal((width - 2) / 2 * 2 + 2, centre.Length);
            Assert.Equal("ab", centre.Substring((width - 2) / 2, 2));
            // An empty fill pattern throws ArgumentException.
            Assert.Throws<ArgumentException>(() => "ab".LineForConsole(""));
        }

        [Fact]
        public void StringBuilder_RemoveLastAndContains()
        {
            Assert.Equal("ab", new StringBuilder("abcd").RemoveLast(2).ToString());
            Assert.Equal("abc", new StringBuilder("abcd").RemoveLast().ToString());

            var sb = new StringBuilder("abcabc");
            Assert.True(sb.Contains('b', out int index));
            Assert.Equal(1, index);
            Assert.True(sb.Contains('b', out index, 2));
            Assert.Equal(4, index);
            // Going forward the end is exclusive, so the 'c' at index 2 is outside 0 to 2.
            Assert.False(sb.Contains('c', out index, 0, 2));
            Assert.Equal(-1, index);
            // A reverse search starts from the end and finds the last 'b', at 4.
            Assert.True(sb.Contains('b', out index, reverse: true));
            Assert.Equal(4, index);
            // In reverse the end is inclusive.
            Assert.True(sb.Contains('b', out index, 0, 3, true));
            Assert.Equal(1, index);
            Assert.True(sb.Contains('c', out index, 0, 2, true));
            Assert.Equal(2, index);
        }

        [Fact]
        public void Stopwatch_ElapsedUnits()
        {
            var sw = Stopwatch.StartNew();
            Thread.Sleep(20);
            sw.Stop();
            var seconds = sw.ElapsedSeconds();
            // Seconds must agree with Elapsed, and the micro and nano values with seconds scaled
            // up.
            Assert.Equal(sw.Elapsed.TotalSeconds, seconds, 1e-6);
            Assert.True(seconds >= 0.019);
            Assert.InRange(sw.ElapsedMicroseconds(), seconds * 1e6 - 1, seconds * 1e6 + 1);
            Assert.InRange(sw.ElapsedNanoseconds(), seconds * 1e9 - 1000, seconds * 1e9 + 1000);
            // Past long.MaxValue / 1e9 ticks (about 9.2 s at 1 GHz) the nanoseconds still fit.
            sw.Start();
            // Waits until ticks times 1e9 would overflow a long; how long this takes depends on
            // Stopwatch.Frequency.
            while (sw.ElapsedTicks <= long.MaxValue / 1000000000L)
                Thread.Sleep(100);
            sw.Stop();
            seconds = sw.ElapsedSeconds();
            Assert.InRange(sw.ElapsedNanoseconds(), seconds * 1e9 - 1000, seconds * 1e9 + 1000);
        }
    }
}
