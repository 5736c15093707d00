/*
 * Stand-in for the Arabic Support asset's ArabicFixer, written for this project from the Unicode
 * tables (ArabicShaping.txt joining types and the Arabic Presentation Forms-B block).
 *
 * Fix shapes each Arabic letter into its isolated, initial, medial or final presentation form,
 * joins lam + alef into one ligature, drops tashkeel unless asked to keep it, optionally swaps
 * 0-9 for Arabic-Indic digits, and returns every line in visual order for a left-to-right
 * renderer (a small right-to-left bidi pass: Arabic reversed, Latin and number runs kept readable).
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

namespace ArabicSupport
{
    public class ArabicFixer
    {
        // Joining type of U+0621..U+064A: D dual, R right only, U none, C join causing (tatweel).
        // U+063B..U+063F have no Forms-B shapes, so they are left unshaped and non-joining.
        private const string JoiningTypes = "URRRRDRDRDDDDDRRRRDDDDDDDDUUUUUCDDDDDDDRDD";

        // Isolated form of U+0621..U+064A in Forms-B; final = +1, initial = +2, medial = +3.
        private static readonly int[] IsolatedForms =
        {
            0xFE80, 0xFE81, 0xFE83, 0xFE85, 0xFE87, 0xFE89, 0xFE8D, 0xFE8F, 0xFE93, 0xFE95,
            0xFE99, 0xFE9D, 0xFEA1, 0xFEA5, 0xFEA9, 0xFEAB, 0xFEAD, 0xFEAF, 0xFEB1, 0xFEB5,
            0xFEB9, 0xFEBD, 0xFEC1, 0xFEC5, 0xFEC9, 0xFECD, 0, 0, 0, 0,
            0, 0, 0xFED1, 0xFED5, 0xFED9, 0xFEDD, 0xFEE1, 0xFEE5, 0xFEE9, 0xFEED,
            0xFEEF, 0xFEF1
        };

        private const char Lam = '\u0644';
        private const char AlefMaksura = '\u0649';
        private const string Mirrored = "()[]{}<>\u00AB\u00BB";

        public static string Fix(string str)
        {
            return Fix(str, false, false);
        }

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                string cr = line.EndsWith("\r") ? "\r" : "";
                if (cr.Length > 0)
                    line = line.Substring(0, line.Length - 1);
                if (HasArabic(line))
                    line = Reorder(Shape(line, showTashkeel));
                lines[i] = line + cr;
            }
            string result = string.Join("\n", lines);
            if (!useHinduNumbers)
                return result;
            StringBuilder sb = new StringBuilder(result);
            for (int i = 0; i < sb.Length; i++)
                if (sb[i] >= '0' && sb[i] <= '9')
                    sb[i] = (char)(0x0660 + sb[i] - '0');
            return sb.ToString();
        }

        // ---- Shaping ----------------------------------------------------------------------

        private static char JoiningType(char c)
        {
            if (c >= '\u0621' && c <= '\u064A')
                return JoiningTypes[c - 0x0621];
            if (c == '\u200D')
                return 'C';
            return IsTransparent(c) ? 'T' : 'U';
        }

        // Marks that joining looks through (Unicode joining type T in the Arabic block).
        private static bool IsTransparent(char c)
        {
            return (c >= '\u0610' && c <= '\u061A') || (c >= '\u064B' && c <= '\u065F') || c == '\u0670'
                || (c >= '\u06D6' && c <= '\u06DC') || (c >= '\u06DF' && c <= '\u06E4')
                || c == '\u06E7' || c == '\u06E8' || (c >= '\u06EA' && c <= '\u06ED');
        }

        private static bool IsTashkeel(char c)
        {
            return (c >= '\u064B' && c <= '\u0652') || c == '\u0670';
        }

        // Index of the nearest non-transparent character in the given direction, or -1.
        private static int Neighbour(string s, int i, int step)
        {
            int j = i + step;
            while (j >= 0 && j < s.Length && JoiningType(s[j]) == 'T')
                j += step;
            return j >= 0 && j < s.Length ? j : -1;
        }

        // Isolated lam-alef ligature for an alef form (final is +1), or 0 if c is no alef.
        private static int LamAlef(char c)
        {
            switch (c)
            {
                case '\u0622': return 0xFEF5;
                case '\u0623': return 0xFEF7;
                case '\u0625': return 0xFEF9;
                case '\u0627': return 0xFEFB;
                default: return 0;
            }
        }

        private static string Shape(string s, bool showTashkeel)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            int eaten = -1; // alef already folded into a lam-alef ligature
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                char type = JoiningType(c);
                if (type == 'T')
                {
                    if (showTashkeel || !IsTashkeel(c))
                        sb.Append(c);
                    continue;
                }
                if (i == eaten)
                    continue;
                if ((type != 'D' && type != 'R') || IsolatedForms[c - 0x0621] == 0)
                {
                    sb.Append(c);
                    continue;
                }
                int iso = IsolatedForms[c - 0x0621];
                int prev = Neighbour(s, i, -1);
                int next = Neighbour(s, i, 1);
                char prevType = prev >= 0 ? JoiningType(s[prev]) : 'U';
                char nextType = next >= 0 ? JoiningType(s[next]) : 'U';
                bool joinPrev = prevType == 'D' || prevType == 'C';
                if (c == Lam && next >= 0 && LamAlef(s[next]) != 0)
                {
                    sb.Append((char)(LamAlef(s[next]) + (joinPrev ? 1 : 0)));
                    eaten = next;
                    continue;
                }
                bool joinNext = type == 'D' && (nextType == 'D' || nextType == 'R' || nextType == 'C');
                int form;
                if (joinPrev && joinNext)
                    form = c == AlefMaksura ? 0xFBE9 : iso + 3;
                else if (joinNext)
                    form = c == AlefMaksura ? 0xFBE8 : iso + 2;
                else if (joinPrev)
                    form = iso + 1;
                else
                    form = iso;
                sb.Append((char)form);
            }
            return sb.ToString();
        }

        // ---- Visual ordering (a cut-down Unicode bidi pass for a right-to-left line) -------

        private static bool IsDigit(char c)
        {
            return (c >= '0' && c <= '9') || (c >= '\u0660' && c <= '\u0669') || (c >= '\u06F0' && c <= '\u06F9');
        }

        // Strong right-to-left: Arabic letters and punctuation, including presentation forms.
        private static bool IsArabic(char c)
        {
            if (c >= '\u0600' && c <= '\u06FF')
                return !IsDigit(c) && !IsTransparent(c) && c != '\u060C' && (c < '\u066A' || c > '\u066C');
            return (c >= '\u0750' && c <= '\u077F') || (c >= '\u08A0' && c <= '\u08FF')
                || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFC');
        }

        private static bool HasArabic(string s)
        {
            foreach (char c in s)
                if (IsArabic(c))
                    return true;
            return false;
        }

        private static bool IsMark(char c)
        {
            UnicodeCategory cat = char.GetUnicodeCategory(c);
            return cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.EnclosingMark
                || char.IsLowSurrogate(c) || IsTransparent(c);
        }

        // R, L, D digit, S number separator, T number terminator (%, currency...), N neutral.
        private static char Classify(char c)
        {
            if (IsArabic(c)) return 'R';
            if (IsDigit(c)) return 'D';
            if (char.IsLetter(c)) return 'L';
            if (".,:/\u060C\u066B\u066C".IndexOf(c) >= 0) return 'S';
            if ("%#\u00B0\u066A\u2030".IndexOf(c) >= 0 || char.GetUnicodeCategory(c) == UnicodeCategory.CurrencySymbol)
                return 'T';
            return 'N';
        }

        private static string Reorder(string s)
        {
            // Units are a base character plus the marks (or low surrogate) that follow it.
            List<string> units = new List<string>();
            List<char> types = new List<char>();
            foreach (char c in s)
            {
                if (units.Count > 0 && IsMark(c))
                {
                    units[units.Count - 1] += c;
                    continue;
                }
                units.Add(c.ToString());
                types.Add(Classify(c));
            }
            int n = types.Count;

            // Numbers: "3.14", "1,000" and "50%" stay one number.
            for (int i = 1; i + 1 < n; i++)
                if (types[i] == 'S' && types[i - 1] == 'D' && types[i + 1] == 'D')
                    types[i] = 'D';
            for (int i = 0; i < n; i++)
            {
                if (types[i] != 'T')
                    continue;
                int end = i;
                while (end < n && types[end] == 'T')
                    end++;
                bool nearNumber = (i > 0 && types[i - 1] == 'D') || (end < n && types[end] == 'D');
                for (int k = i; k < end; k++)
                    types[k] = nearNumber ? 'D' : 'N';
                i = end - 1;
            }

            // A number after Latin text reads as Latin; otherwise it is a number (E) in RTL text.
            char lastStrong = 'R';
            for (int i = 0; i < n; i++)
            {
                if (types[i] == 'S')
                    types[i] = 'N';
                else if (types[i] == 'R' || types[i] == 'L')
                    lastStrong = types[i];
                else if (types[i] == 'D')
                    types[i] = lastStrong == 'L' ? 'L' : 'E';
            }

            // Neutrals take the side they sit between if both agree (numbers count as R), else R.
            bool[] ltr = new bool[n];
            for (int i = 0; i < n; i++)
            {
                if (types[i] != 'N')
                {
                    ltr[i] = types[i] != 'R';
                    continue;
                }
                int end = i;
                while (end < n && types[end] == 'N')
                    end++;
                bool before = i > 0 && types[i - 1] == 'L';
                bool after = end < n && types[end] == 'L';
                for (int k = i; k < end; k++)
                    ltr[k] = before && after;
                i = end - 1;
            }

            // Right-to-left line: walk units backwards, but emit left-to-right runs forwards.
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = n - 1; i >= 0; i--)
            {
                if (ltr[i])
                {
                    int start = i;
                    while (start > 0 && ltr[start - 1])
                        start--;
                    for (int k = start; k <= i; k++)
                        sb.Append(units[k]);
                    i = start;
                    continue;
                }
                int m = units[i].Length == 1 ? Mirrored.IndexOf(units[i][0]) : -1;
                sb.Append(m >= 0 ? Mirrored[m ^ 1] : units[i]);
            }
            return sb.ToString();
        }
    }
}
