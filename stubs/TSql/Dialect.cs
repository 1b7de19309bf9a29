// Stand-in for SQL Server's dialect: carries the T-SQL forms the POS files write and MariaDB refuses
// (isnull(a,b), len(x), a bare procedure call, IF ... BEGIN ... END ELSE BEGIN ... END) onto MariaDB text.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace TSql
{
    public static class Dialect
    {
        private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'?|\w+|\s+|.", RegexOptions.Singleline);

        public static string ToMariaDb(string sql)
        {
            List<string> t = new List<string>();
            foreach (Match m in Token.Matches(sql)) t.Add(m.Value);
            for (int i = 0; i < t.Count; i++)
            {
                int n = Skip(t, i + 1, t.Count);
                if (n == t.Count || t[n] != "(") continue;
                // Renaming happens only when an opening parenthesis follows. Unlike SQL Server's
                // LEN, char_length counts trailing spaces of a varchar value.
                if (Is(t[i], "isnull")) t[i] = "ifnull";
                else if (Is(t[i], "len")) t[i] = "char_length";
            }
            return Batch(t, 0, t.Count);
        }

        private static string Batch(List<string> t, int from, int to)
        {
            int p = Skip(t, from, to);
            if (p < to && Is(t[p], "if")) return If(t, p, to);
            return Call(t, p, to) ?? string.Concat(t.GetRange(from, to - from));
        }

        // if <cond> begin <stmt> end [else begin <stmt> end]  ->  IF <cond> THEN <stmt>; [ELSE <stmt>;] END IF
        private static string If(List<string> t, int p, int to)
        {
            int b = p + 1;
            while (!Is(t[b], "begin")) b++;
            int e = End(t, b);
            StringBuilder s = new StringBuilder("IF").Append(string.Concat(t.GetRange(p + 1, b - p - 1)));
            s.Append(" THEN ").Append(Batch(t, b + 1, e)).Append(";");
            int q = Skip(t, e + 1, to);
            if (q < to && Is(t[q], "else"))
            {
                b = Skip(t, q + 1, to);
                e = End(t, b);
                s.Append(" ELSE ").Append(Batch(t, b + 1, e)).Append(";");
                q = Skip(t, e + 1, to);
            }
            s.Append(" END IF");
            if (q < to) s.Append("; ").Append(Batch(t, q, to));
            return s.ToString();
        }

        // name 'a','b'  ->  CALL name('a','b')
        private static string Call(List<string> t, int p, int to)
        {
            if (p == to || !Regex.IsMatch(t[p], @"^[A-Za-z_]\w*$") || Is(t[p], "select")) return null;
            List<string> args = new List<string>();
            bool comma = true;
            for (int i = Skip(t, p + 1, to); i < to; i = Skip(t, i + 1, to))
            {
                // Only quoted strings and digit-led tokens pass as arguments, so a call with a
                // variable or a named @p = value argument, which SQL Server's EXEC accepts, stays
                // untranslated.
                if (comma && (t[i][0] == '\'' || char.IsDigit(t[i][0]))) args.Add(t[i]);
                else if (comma || t[i] != ",") return null;
                comma = !comma;
            }
            if (comma && args.Count > 0) return null;
            return "CALL " + t[p] + "(" + string.Join(",", args) + ")";
        }

        private static int End(List<string> t, int b)
        {
            int depth = 0;
            for (int i = b; ; i++)
            {
                if (Is(t[i], "begin") || Is(t[i], "case")) depth++;
                else if (Is(t[i], "end") && --depth == 0) return i;
            }
        }

        private static int Skip(List<string> t, int i, int to)
        {
            while (i < to && t[i].Trim().Length == 0) i++;
            return i;
        }

        private static bool Is(string token, string word)
        {
            return string.Equals(token, word, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
