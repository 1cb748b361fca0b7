// Stand-in for MS Access (Jet OLE DB) and SQL Server over SQLite, for hosts without those engines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DbStandIn
{
    /// <summary>
    /// Rewrites T-SQL / Jet SQL into SQLite, only where SQLite lacks what those engines do:
    /// TOP n, DELETE without FROM, N'..', string + and &amp;, IDENTITY keys, getdate()/now(),
    /// date literals in culture formats, CDate('..') and BACKUP DATABASE. The text is split into
    /// tokens first, so string literals are never rewritten inside.
    /// </summary>
    public static class SqlTranslator
    {
        enum Kind { Space, Str, Ident, Word, Punct }

        sealed class Tok
        {
            public Kind Kind;
            public string Text;
        }

        const string Now = "datetime('now','localtime')";

        const string Time =
            @"(?:(?<ap1>上午|下午|AM|PM)\s*)?(?<h>\d{1,2}):(?<mi>\d{2})(?::(?<s>\d{2})(?:\.\d{1,7})?)?(?:\s*(?<ap2>上午|下午|AM|PM))?";

        // Whole-literal date forms that DateTime.ToString() makes in the cultures the site may run under.
        static readonly Regex[] DateForms =
        {
            new Regex(@"^(?<y>\d{4})(?<sep>[-/.])(?<mo>\d{1,2})\k<sep>(?<d>\d{1,2})(?:(?:\s*(?=上午|下午)|\s+|T)" + Time + ")?$", RegexOptions.IgnoreCase),
            new Regex(@"^(?<mo>\d{1,2})/(?<d>\d{1,2})/(?<y>\d{4})(?:(?:\s*(?=上午|下午)|\s+)" + Time + ")?$", RegexOptions.IgnoreCase),
            new Regex(@"^(?<d>\d{1,2})\.(?<mo>\d{1,2})\.(?<y>\d{4})(?:(?:\s*(?=上午|下午)|\s+)" + Time + ")?$", RegexOptions.IgnoreCase),
        };

        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql ?? "";
            List<Tok> t = Tokenize(sql);
            Literals(t);
            // Literals runs first, so the string left in place of CDate('..') is already in ISO
            // form when it held a date. Unlike Jet, where CDate gives a date value, the result
            // here stays a text literal.
            CDate(t);
            GetDate(t);
            Identity(t);
            Backup(t);
            DeleteFrom(t);
            TopToLimit(t);
            Concat(t);
            var sb = new StringBuilder(sql.Length + 16);
            foreach (Tok x in t) sb.Append(x.Text);
            return sb.ToString();
        }

        /// <summary>The ISO form 'yyyy-MM-dd HH:mm:ss' of a text that is wholly a date, else null.</summary>
        public static string NormalizeDate(string text)
        {
            text = text.Trim();
            foreach (Regex form in DateForms)
            {
                Match m = form.Match(text);
                if (!m.Success) continue;
                int hour = m.Groups["h"].Success ? int.Parse(m.Groups["h"].Value) : 0;
                string ap = (m.Groups["ap1"].Value + m.Groups["ap2"].Value).ToUpperInvariant();
                if ((ap == "PM" || ap == "下午") && hour < 12) hour += 12;
                if ((ap == "AM" || ap == "上午") && hour == 12) hour = 0;
                try
                {
                    var date = new DateTime(int.Parse(m.Groups["y"].Value), int.Parse(m.Groups["mo"].Value),
                        int.Parse(m.Groups["d"].Value), hour,
                        m.Groups["mi"].Success ? int.Parse(m.Groups["mi"].Value) : 0,
                        m.Groups["s"].Success ? int.Parse(m.Groups["s"].Value) : 0);
                    return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }
            return null;
        }

        static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                char next = i + 1 < s.Length ? s[i + 1] : '\0';
                int j = i + 1;
                Kind kind;
                if (c == '\'')
                {
                    kind = Kind.Str;
                    while (j < s.Length)
                    {
                        if (s[j] != '\'') j++;
                        else if (j + 1 < s.Length && s[j + 1] == '\'') j += 2;
                        else { j++; break; }
                    }
                }
                else if (c == '[' || c == '"')
                {
                    kind = Kind.Ident;
                    int e = s.IndexOf(c == '[' ? ']' : '"', j);
                    j = e < 0 ? s.Length : e + 1;
                }
                else if (char.IsWhiteSpace(c))
                {
                    kind = Kind.Space;
                    while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                }
                else if (c == '-' && next == '-')
                {
                    kind = Kind.Space;
                    int e = s.IndexOf('\n', j);
                    j = e < 0 ? s.Length : e;
                }
                else if (c == '/' && next == '*')
                {
                    kind = Kind.Space;
                    int e = s.IndexOf("*/", j + 1, StringComparison.Ordinal);
                    j = e < 0 ? s.Length : e + 2;
                }
                else if (IsWordChar(c))
                {
                    kind = Kind.Word;
                    while (j < s.Length && (IsWordChar(s[j]) || (s[j] == '.' && char.IsDigit(c)))) j++;
                }
                else
                {
                    kind = Kind.Punct;
                }
                list.Add(new Tok { Kind = kind, Text = s.Substring(i, j - i) });
                i = j;
            }
            return list;
        }

        static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
        }

        static int Next(List<Tok> t, int i)
        {
            for (i++; i >= 0 && i < t.Count; i++)
                if (t[i].Kind != Kind.Space) return i;
            return -1;
        }

        static int Prev(List<Tok> t, int i)
        {
            for (i--; i >= 0; i--)
                if (t[i].Kind != Kind.Space) return i;
            return -1;
        }

        // A keyword or punctuation token with this text (not a literal or a bracketed name).
        static bool Is(List<Tok> t, int i, string text)
        {
            return i >= 0 && (t[i].Kind == Kind.Word || t[i].Kind == Kind.Punct)
                   && string.Equals(t[i].Text, text, StringComparison.OrdinalIgnoreCase);
        }

        static void Drop(List<Tok> t, int from, int to)
        {
            for (int i = from; i <= to; i++)
            {
                t[i].Kind = Kind.Space;
                t[i].Text = "";
            }
        }

        // Index of the ")" matching the "(" at i, or -1.
        static int Closing(List<Tok> t, int i)
        {
            int depth = 0;
            for (; i < t.Count; i++)
            {
                if (Is(t, i, "(")) depth++;
                else if (Is(t, i, ")") && --depth == 0) return i;
            }
            return -1;
        }

        // N'..' -> '..'; date literals -> 'yyyy-MM-dd HH:mm:ss'.
        static void Literals(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind != Kind.Str) continue;
                if (i > 0 && t[i - 1].Kind == Kind.Word && (t[i - 1].Text == "N" || t[i - 1].Text == "n"))
                    Drop(t, i - 1, i - 1);
                string text = t[i].Text;
                if (text.Length < 2 || text[text.Length - 1] != '\'') continue;
                string date = NormalizeDate(text.Substring(1, text.Length - 2));
                if (date != null) t[i].Text = "'" + date + "'";
            }
        }

        // CDate('..') -> '..'
        static void CDate(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t, i, "cdate")) continue;
                int open = Next(t, i), lit = Next(t, open), close = Next(t, lit);
                if (!Is(t, open, "(") || lit < 0 || t[lit].Kind != Kind.Str || !Is(t, close, ")")) continue;
                Drop(t, i, open);
                Drop(t, close, close);
            }
        }

        // getdate() / now() -> datetime('now','localtime'), in parentheses after DEFAULT.
        static void GetDate(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t, i, "getdate") && !Is(t, i, "now")) continue;
                int open = Next(t, i), close = Next(t, open);
                if (!Is(t, open, "(") || !Is(t, close, ")")) continue;
                Drop(t, open, close);
                // SQLite takes an expression as a column DEFAULT only inside parentheses, hence
                // the wrapping. datetime('now','localtime') gives text in whole seconds, whereas
                // getdate() on SQL Server also carries fractions of a second.
                t[i].Text = Is(t, Prev(t, i), "default") ? "(" + Now + ")" : Now;
            }
        }

        // [int] identity(1,1) [not null] [primary key [clustered]] -> integer primary key autoincrement
        static void Identity(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t, i, "identity")) continue;
                int open = Next(t, i);
                int end = Is(t, open, "(") ? Closing(t, open) : i;
                if (end < 0) continue;
                int start = i, type = Prev(t, i);
                if (type >= 0 && t[type].Text.Trim('[', ']').ToLowerInvariant().EndsWith("int")) start = type;
                int k = Next(t, end);
                if (Is(t, k, "not") && Is(t, Next(t, k), "null")) { end = Next(t, k); k = Next(t, end); }
                if (Is(t, k, "primary") && Is(t, Next(t, k), "key"))
                {
                    end = Next(t, k);
                    if (Is(t, Next(t, end), "clustered")) end = Next(t, end);
                }
                Drop(t, start + 1, end);
                t[start].Kind = Kind.Word;
                // The seed and increment inside identity(..) are dropped, so keys start at 1 and
                // step by 1 whatever SQL Server would have used. SQLite allows AUTOINCREMENT only
                // on a column declared INTEGER PRIMARY KEY, which is why the type and any key
                // clause are folded into this one token.
                t[start].Text = "integer primary key autoincrement";
            }
        }

        // BACKUP DATABASE [db] TO DISK='path' [WITH ..] -> VACUUM INTO 'path' (an existing file is replaced)
        static void Backup(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t, i, "backup") || !Is(t, Next(t, i), "database")) continue;
                int end = i, path = -1;
                while (end + 1 < t.Count && !Is(t, end + 1, ";"))
                {
                    end++;
                    if (path < 0 && t[end].Kind == Kind.Str && Is(t, Prev(t, end), "=") && Is(t, Prev(t, Prev(t, end)), "disk"))
                        path = end;
                }
                if (path < 0) continue;
                string target = t[path].Text.Replace('\\', '/');
                System.IO.File.Delete(target.Substring(1, target.Length - 2).Replace("''", "'"));
                Drop(t, i + 1, end);
                t[i].Text = "VACUUM INTO " + target;
            }
        }

        // delete t where .. -> delete from t where .. (at the start of a statement)
        static void DeleteFrom(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t, i, "delete")) continue;
                int prev = Prev(t, i), next = Next(t, i);
                if ((prev < 0 || Is(t, prev, ";")) && next >= 0 && !Is(t, next, "from"))
                    t[i].Text += " from";
            }
        }

        // select [distinct|all] top n / top (n) .. -> select .. limit n, at the end of that select.
        static void TopToLimit(List<Tok> t)
        {
            var pending = new Stack<KeyValuePair<int, string>>();
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                if (Is(t, i, "("))
                {
                    depth++;
                }
                else if (Is(t, i, ")") || Is(t, i, ";"))
                {
                    while (pending.Count > 0 && pending.Peek().Key >= depth)
                        t[i].Text = " limit " + pending.Pop().Value + t[i].Text;
                    if (t[i].Text.EndsWith(")")) depth--;
                }
                else if (Is(t, i, "select"))
                {
                    int top = Next(t, i);
                    if (Is(t, top, "distinct") || Is(t, top, "all")) top = Next(t, top);
                    if (!Is(t, top, "top")) continue;
                    int n = Next(t, top);
                    if (n < 0) continue;
                    int end = Is(t, n, "(") ? Closing(t, n) : n;
                    if (end < 0) continue;
                    var count = new StringBuilder();
                    for (int k = n; k <= end; k++) count.Append(t[k].Text);
                    pending.Push(new KeyValuePair<int, string>(depth, count.ToString()));
                    Drop(t, top, end);
                }
            }
            int last = Prev(t, t.Count);
            while (pending.Count > 0 && last >= 0)
                t[last].Text += " limit " + pending.Pop().Value;
        }

        // String + beside a literal -> ||; Jet & beside a literal, or chained on from one -> ||.
        static void Concat(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t, i, "+") && !Is(t, i, "&")) continue;
                int prev = Prev(t, i), next = Next(t, i);
                // Only an operator beside a quoted literal is rewritten in this pass. A + between
                // two columns or parameters stays numeric addition in SQLite, where SQL Server
                // would join two strings.
                if ((prev >= 0 && t[prev].Kind == Kind.Str) || (next >= 0 && t[next].Kind == Kind.Str))
                    t[i].Text = "||";
            }
            bool changed = true;
            while (changed)
            {
                changed = false;
                for (int i = 0; i < t.Count; i++)
                {
                    if (!Is(t, i, "&")) continue;
                    int prev = Prev(t, i), next = Next(t, i);
                    if ((IsOperand(t, prev) && Is(t, Prev(t, prev), "||")) || (IsOperand(t, next) && Is(t, Next(t, next), "||")))
                    {
                        t[i].Text = "||";
                        changed = true;
                    }
                }
            }
        }

        static bool IsOperand(List<Tok> t, int i)
        {
            return i >= 0 && (t[i].Kind == Kind.Ident || t[i].Kind == Kind.Word || t[i].Kind == Kind.Str);
        }
    }
}
