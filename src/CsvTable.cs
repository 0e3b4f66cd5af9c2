/*
 * Parses CSV text into rows of T by reflection. ReadLines splits the text into lines of cells,
 * Load maps the header cells to T's fields and builds one row per data line, and ToValue converts
 * each cell to the type of its field. The new dictionary replaces m_Table only after every line
 * has been read. If a conversion throws, the table keeps its earlier rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// Rows of one CSV table by id. The first line names the public fields of T, the first column is the
/// int id; arrays are separated by ';' in one cell and an empty cell leaves the default.
/// </summary>
public class CsvTable<T> where T : class, new()
{
    /// <summary>
    /// The field is static in a generic class, so each row type has its own table. It is empty
    /// until Load runs.
    /// </summary>
    private static Dictionary<int, T> m_Table = new Dictionary<int, T>();

    public static T GetRow(int pId)
    {
        T row;
        // For a missing id, TryGetValue leaves row at default, which is null because T is a class.
        m_Table.TryGetValue(pId, out row);
        return row;
    }

    public static Dictionary<int, T> GetTable()
    {
        // Returns the live dictionary. A later Load swaps in a new one, so a caller that kept this
        // reference still sees the old rows.
        return m_Table;
    }

    /// <summary>
    /// Replaces the table with the rows of the text; lines whose first cell is not an int are skipped.
    /// </summary>
    public static void Load(string pText)
    {
        Dictionary<int, T> table = new Dictionary<int, T>();
        List<List<string>> lines = ReadLines(pText);
        if (lines.Count > 0)
        {
            FieldInfo[] fields = new FieldInfo[lines[0].Count];
            for (int i = 0; i < fields.Length; i++)
            {
                // A header name with no matching public instance field leaves a null entry, and
                // that whole column is ignored.
                fields[i] = typeof(T).GetField(lines[0][i].Trim(), BindingFlags.Public | BindingFlags.Instance);
            }
            for (int l = 1; l < lines.Count; l++)
            {
                List<string> cells = lines[l];
                int id;
                if (!int.TryParse(cells[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    continue;
                }
                T row = new T();
                // If a line is shorter than the header, the remaining fields keep the defaults
                // from new T(). Cells beyond the header are dropped.
                for (int i = 0; i < cells.Count && i < fields.Length; i++)
                {
                    if (fields[i] != null && cells[i].Length > 0)
                    {
                        fields[i].SetValue(row, ToValue(cells[i], fields[i].FieldType));
                    }
                }
                // If an id appears twice, the later line wins.
                table[id] = row;
            }
        }
        m_Table = table;
    }

    private static object ToValue(string pCell, Type pType)
    {
        if (pType.IsArray)
        {
            Type elementType = pType.GetElementType();
            // For an int[] field, "1;;3" gives {1, 0, 3}, because an empty part leaves that
            // element at its default.
            string[] parts = pCell.Split(';');
            Array array = Array.CreateInstance(elementType, parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 0)
                {
                    array.SetValue(ToValue(parts[i], elementType), i);
                }
            }
            return array;
        }
        if (pType == typeof(string))
        {
            // String cells are kept untrimmed, spaces included.
            return pCell;
        }
        pCell = pCell.Trim();
        if (pType == typeof(bool))
        {
            // Only "1" or any casing of "true" gives true. "0", "yes" and everything else give
            // false.
            return pCell == "1" || pCell.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        if (pType.IsEnum)
        {
            // Matching of enum names ignores case. An unknown name throws, and so does an empty
            // name after trimming.
            return Enum.Parse(pType, pCell, true);
        }
        // A bad number throws here. Because CsvManager invokes Load by reflection, the error
        // reaches it wrapped in a TargetInvocationException.
        return Convert.ChangeType(pCell, pType, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Splits the text into lines of cells; a cell in double quotes may hold commas, line breaks
    /// and "" for a quote.
    /// </summary>
    private static List<List<string>> ReadLines(string pText)
    {
        List<List<string>> lines = new List<List<string>>();
        if (string.IsNullOrEmpty(pText))
        {
            return lines;
        }
        List<string> line = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool inQuote = false;
        // A one-pass state machine: inQuote decides whether commas and line breaks end a cell or
        // are kept as text.
        for (int i = 0; i < pText.Length; i++)
        {
            char c = pText[i];
            if (inQuote)
            {
                if (c != '"')
                {
                    cell.Append(c);
                }
                else if (i + 1 < pText.Length && pText[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else
                {
                    inQuote = false;
                }
            }
            else if (c == '"')
            {
                // A quote opens quoting anywhere in a cell and is not itself kept. Text after the
                // closing quote goes on in the same cell.
                inQuote = true;
            }
            else if (c == ',')
            {
                line.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (c == '\n' || c == '\r')
            {
                // "\r\n" counts as one line break, not two.
                if (c == '\r' && i + 1 < pText.Length && pText[i + 1] == '\n')
                {
                    i++;
                }
                line.Add(cell.ToString());
                cell.Length = 0;
                // A blank line, which is one empty cell, is dropped. A line of only commas has
                // several cells and is kept.
                if (line.Count > 1 || line[0].Length > 0)
                {
                    lines.Add(line);
                }
                line = new List<string>();
            }
            else if (c != '\uFEFF')
            {
                // A byte-order mark outside quotes is dropped, so it never sticks to the first
                // header name.
                cell.Append(c);
            }
        }
        // The last line is added even when the text does not end with a line break.
        line.Add(cell.ToString());
        if (line.Count > 1 || line[0].Length > 0)
        {
            lines.Add(line);
        }
        return lines;
    }
}
