// Stand-in for the Oracle server (not the real thing): rewrites what Oracle's SQL has and
// PostgreSQL lacks, as the program's SQL uses it, before the statement is sent to PostgreSQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace OracleStandIn
{
    internal static class OracleSql
    {
        private const RegexOptions Ci = RegexOptions.IgnoreCase;

        public static string Translate(string sql)
        {
            // String literals are set aside first, so that nothing below looks inside them.
            List<string> literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0002"; });

            s = Regex.Replace(s, @"(?<![:\w]):(\w+)", "@$1");
            s = Regex.Replace(s, @"\bNVL\s*\(", "COALESCE(", Ci);
            // Oracle's SYSDATE is a DATE with no fractional seconds, while LOCALTIMESTAMP keeps
            // them.
            s = Regex.Replace(s, @"\bSYSDATE\b", "LOCALTIMESTAMP", Ci);
            s = Regex.Replace(s, @"\b(\w+)\.NEXTVAL\b", "nextval('$1')", Ci);
            // TO_NUMBER keeps only its first argument here, so a format model given as a second
            // argument is dropped, whereas Oracle parses the text by it.
            s = RewriteCalls(s, "TO_NUMBER", a => "CAST(" + a[0] + " AS NUMERIC)");
            // A one-argument TRUNC always becomes a date cast here, while Oracle also accepts a
            // number there and then cuts off its fraction.
            s = RewriteCalls(s, "TRUNC", a => a.Count == 1 ? "CAST(" + a[0] + " AS DATE)" : "TRUNC(" + string.Join(",", a) + ")");
            s = RewriteCalls(s, "DECODE", Decode);
            s = OuterJoin(s);

            return Regex.Replace(s, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        // DECODE(x, a1, r1, a2, r2, ..., default): NULL matches NULL, as in Oracle.
        private static string Decode(List<string> a)
        {
            StringBuilder sb = new StringBuilder("CASE");
            for (int i = 1; i + 1 < a.Count; i += 2)
            {
                sb.Append(" WHEN (").Append(a[0]).Append(") IS NOT DISTINCT FROM (").Append(a[i]).Append(") THEN ").Append(a[i + 1]);
            }
            if (a.Count % 2 == 0)
            {
                sb.Append(" ELSE ").Append(a[a.Count - 1]);
            }
            return sb.Append(" END").ToString();
        }

        // Replaces each call NAME(args) by what build makes of its arguments, the innermost first.
        private static string RewriteCalls(string s, string name, Func<List<string>, string> build)
        {
            foreach (Match m in Regex.Matches(s, @"\b" + name + @"\s*\(", Ci).Cast<Match>().Reverse())
            {
                int open = m.Index + m.Length - 1;
                int close = ScopeEnd(s, open + 1);
                List<string> args = SplitTopLevel(s.Substring(open + 1, close - open - 1), ',');
                s = s.Substring(0, m.Index) + build(args) + s.Substring(close + 1);
            }
            return s;
        }

        // "FROM X A, Y B WHERE A.c(+) = B.d" becomes "FROM Y B LEFT JOIN X A ON A.c = B.d WHERE 1=1".
        private static string OuterJoin(string s)
        {
            // Only the first (+) condition is rewritten; Oracle honours each such condition in a
            // statement, but any further ones reach PostgreSQL unchanged.
            Match m = Regex.Match(s, @"(\w+)\.(\w+)\s*\(\+\)\s*=\s*(\w+)\.(\w+)");
            if (!m.Success)
            {
                return s;
            }
            string optional = m.Groups[1].Value, other = m.Groups[3].Value;
            string on = optional + "." + m.Groups[2].Value + " = " + other + "." + m.Groups[4].Value;

            int start = ScopeStart(s, m.Index), end = ScopeEnd(s, m.Index);
            string scope = s.Substring(start, end - start);
            string flat = Flatten(scope);
            int at = m.Index - start;
            int from = Regex.Matches(flat.Substring(0, at), @"\bFROM\b", Ci).Cast<Match>().Last().Index;
            int where = Regex.Match(flat.Substring(from), @"\bWHERE\b", Ci).Index + from;

            List<string> items = SplitTopLevel(scope.Substring(from + 4, where - from - 4), ',');
            Func<string, string> alias = item => Regex.Match(item, @"(\w+)\s*$").Groups[1].Value;
            string joined = items.First(i => alias(i).Equals(optional, StringComparison.OrdinalIgnoreCase)).Trim();
            items = items.Where(i => !alias(i).Equals(optional, StringComparison.OrdinalIgnoreCase))
                         .Select(i => alias(i).Equals(other, StringComparison.OrdinalIgnoreCase) ? i.TrimEnd() + " LEFT JOIN " + joined + " ON " + on + " " : i)
                         .ToList();

            scope = scope.Substring(0, from + 4) + string.Join(",", items) + scope.Substring(where, at - where) + "1=1" + scope.Substring(at + m.Length);
            return s.Substring(0, start) + scope + s.Substring(end);
        }

        private static List<string> SplitTopLevel(string s, char separator)
        {
            string flat = Flatten(s);
            List<string> parts = new List<string>();
            int last = 0;
            for (int i = 0; i < flat.Length; i++)
            {
                if (flat[i] == separator)
                {
                    parts.Add(s.Substring(last, i - last));
                    last = i + 1;
                }
            }
            parts.Add(s.Substring(last));
            return parts;
        }

        // The text with everything inside brackets blanked out, so that positions still match.
        private static string Flatten(string s)
        {
            char[] flat = s.ToCharArray();
            int depth = 0;
            for (int i = 0; i < flat.Length; i++)
            {
                if (s[i] == ')') depth--;
                if (depth > 0) flat[i] = ' ';
                if (s[i] == '(') depth++;
            }
            return new string(flat);
        }

        private static int ScopeStart(string s, int from)
        {
            for (int i = from - 1, depth = 0; i >= 0; i--)
            {
                if (s[i] == ')') depth++;
                if (s[i] == '(' && depth-- == 0) return i + 1;
            }
            return 0;
        }

        private static int ScopeEnd(string s, int from)
        {
            for (int i = from, depth = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                if (s[i] == ')' && depth-- == 0) return i;
            }
            return s.Length;
        }
    }
}
