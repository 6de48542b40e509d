// Stand-in for unvell.ReoGrid.RGUtility: ParseTabbedString (tab-separated text, as on the
// clipboard, into a row x column array), plus the address and text helpers the stand-in's
// worksheet uses for copy, save and load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace unvell.ReoGrid
{
    /// <summary>
    /// Converts between text and grid data or positions. ParseTabbedString splits tab-separated
    /// text into a rectangular array of strings and pads short rows with empty strings.
    /// ToTabbedString writes an array back in that form and quotes any field holding tabs, line
    /// breaks or quotes. GetColumnLetters and ParseCellAddress map between zero-based columns and
    /// letters, and ParseRangeAddress builds a range from one or two such addresses.
    /// </summary>
    public static class RGUtility
    {
        // Rows end at a line break, fields at a tab. A field in double quotes may hold tabs,
        // line breaks and doubled quotes. A final line break ends the last row. Every element of
        // the result is a string (missing fields of a shorter row are empty strings).
        public static object[,] ParseTabbedString(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            text = text ?? string.Empty;

            int i = 0;
            bool fieldStarted = false;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '"' && !fieldStarted && field.Length == 0)
                {
                    int end = i + 1;
                    var quoted = new StringBuilder();
                    bool closed = false;
                    while (end < text.Length)
                    {
                        if (text[end] == '"')
                        {
                            if (end + 1 < text.Length && text[end + 1] == '"')
                            {
                                quoted.Append('"');
                                end += 2;
                                continue;
                            }
                            closed = true;
                            break;
                        }
                        quoted.Append(text[end]);
                        end++;
                    }
                    if (closed && (end + 1 == text.Length || text[end + 1] == '\t' || text[end + 1] == '\r' || text[end + 1] == '\n'))
                    {
                        field.Append(quoted);
                        fieldStarted = true;
                        i = end + 1;
                        continue;
                    }
                }

                if (c == '\t')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    fieldStarted = false;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    row.Add(field.ToString());
                    field.Clear();
                    fieldStarted = false;
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                {
                    field.Append(c);
                    fieldStarted = true;
                }
                i++;
            }
            if (fieldStarted || field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }

            int cols = 0;
            foreach (List<string> r in rows)
                cols = Math.Max(cols, r.Count);

            var result = new object[rows.Count, cols];
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = c < rows[r].Count ? rows[r][c] : string.Empty;
            return result;
        }

        // The tab-separated form that ParseTabbedString reads back.
        internal static string ToTabbedString(object[,] data)
        {
            var sb = new StringBuilder();
            for (int r = 0; r < data.GetLength(0); r++)
            {
                for (int c = 0; c < data.GetLength(1); c++)
                {
                    if (c > 0)
                        sb.Append('\t');
                    string text = Convert.ToString(data[r, c], CultureInfo.InvariantCulture) ?? string.Empty;
                    if (text.IndexOfAny(new[] { '\t', '\r', '\n', '"' }) >= 0)
                        text = "\"" + text.Replace("\"", "\"\"") + "\"";
                    sb.Append(text);
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        // 0 -> "A", 25 -> "Z", 26 -> "AA".
        internal static string GetColumnLetters(int col)
        {
            var sb = new StringBuilder();
            int n = col + 1;
            while (n > 0)
            {
                int rem = (n - 1) % 26;
                sb.Insert(0, (char)('A' + rem));
                n = (n - 1) / 26;
            }
            return sb.ToString();
        }

        // "A1" -> (0, 0); "$B$3" -> (2, 1).
        internal static CellPosition ParseCellAddress(string address)
        {
            string text = (address ?? string.Empty).Replace("$", string.Empty).Trim().ToUpperInvariant();
            int i = 0;
            int col = 0;
            while (i < text.Length && text[i] >= 'A' && text[i] <= 'Z')
            {
                col = col * 26 + (text[i] - 'A' + 1);
                i++;
            }
            if (i == 0 || i == text.Length || !int.TryParse(text.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out int row))
                throw new ArgumentException("Invalid cell address: " + address, nameof(address));
            return new CellPosition(row - 1, col - 1);
        }

        // "A1:C3" (or a single "A1") -> the range it names.
        internal static RangePosition ParseRangeAddress(string address)
        {
            string[] parts = (address ?? string.Empty).Split(':');
            CellPosition start = ParseCellAddress(parts[0]);
            CellPosition end = parts.Length > 1 ? ParseCellAddress(parts[1]) : start;
            return RangePosition.FromCellPosition(start.Row, start.Col, end.Row, end.Col);
        }
    }
}
