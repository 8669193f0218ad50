// Stand-in for the SIMPL+ runtime's library functions the module calls. Positions are 1-based,
// and 0 means "not found", as in SIMPL+.
using System;
using System.Globalization;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static int Find(string match, string source, int start = 1)
        {
            if (start < 1 || start > source.Length) return 0;
            return source.IndexOf(match, start - 1, StringComparison.Ordinal) + 1;
        }

        public static string Mid(string source, int start, int count)
        {
            if (start < 1 || start > source.Length || count <= 0) return "";
            return source.Substring(start - 1, Math.Min(count, source.Length - start + 1));
        }

        public static int Length(string source) { return source.Length; }

        /// <summary>The value of the first run of digits, 0 where there is none.</summary>
        public static int Atoi(string source)
        {
            int i = 0, value = 0;
            while (i < source.Length && !char.IsAsciiDigit(source[i])) i++;
            for (; i < source.Length && char.IsAsciiDigit(source[i]); i++) value = unchecked(value * 10 + source[i] - '0');
            return value;
        }

        public static string ItoA(int value) { return value.ToString(CultureInfo.InvariantCulture); }

        public static int BoolToInt(bool value) { return value ? 1 : 0; }

        public static bool TestForTrue(int value) { return value != 0; }

        /// <summary>Takes the text up to and including the first delimiter out of the buffer; "" while there is none.</summary>
        public static string Gather(string delimiter, BufferInput buffer)
        {
            int end = buffer.Text.IndexOf(delimiter, StringComparison.Ordinal);
            if (end < 0) return "";
            string frame = buffer.Text.Substring(0, end + delimiter.Length);
            buffer.Text = buffer.Text.Substring(frame.Length);
            return frame;
        }

        /// <summary>The 1-based element of the input array whose event is running.</summary>
        public static int GetLastModifiedArrayIndex(SignalEventArgs args) { return args.ArrayIndex; }
    }
}
