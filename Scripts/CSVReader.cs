/*
 * Parses comma-separated text into a header row and data lines, then looks cells up by the first
 * cell of a line and a header name. New reads the text one character at a time, building each cell
 * in a StringBuilder and each row in a list. It hands every finished row to AddRow, which keeps
 * the first row as the header and wraps the rest in CSVLine. SafeParse joins the two lookups and
 * returns a default whenever either one misses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class CSVReader
{
	public List<CSVLine> lines = new List<CSVLine>();

	private List<string> header = new List<string>();

	public static CSVReader New(string text)
	{
		CSVReader reader = new CSVReader();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
				{
					cell.Append(c);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					// Inside quotes a doubled quote stands for one quote, so "a""b" gives a"b.
					cell.Append('"');
					i++;
				}
				else
				{
					quoted = false;
				}
			}
			else if (c == '"' && cell.Length == 0)
			{
				// A quote opens quoting only at the start of a cell; a quote later in an unquoted
				// cell is kept as an ordinary character.
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(cell.ToString());
				cell.Clear();
			}
			else if (c == '\r' || c == '\n')
			{
				// CR LF counts as one row end, and a lone CR or LF also ends a row, so an empty
				// line gives a row with one empty cell.
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				row.Add(cell.ToString());
				cell.Clear();
				reader.AddRow(row);
				row = new List<string>();
			}
			else
			{
				cell.Append(c);
			}
		}
		// Text with no final newline still yields its last row; text that ends in a newline adds
		// nothing more here.
		if (row.Count > 0 || cell.Length > 0)
		{
			row.Add(cell.ToString());
			reader.AddRow(row);
		}
		return reader;
	}

	private void AddRow(List<string> row)
	{
		if (header.Count == 0)
		{
			header = row;
		}
		else
		{
			lines.Add(new CSVLine(row));
		}
	}

	public List<string> GetColumns()
	{
		// The first header cell heads the ID column that CSVLine.ID reads, so it is left out.
		return header.Skip(1).ToList();
	}

	public int GetColumnIDIndex(string column)
	{
		return header.IndexOf(column);
	}

	public string SafeParse(string lineID, string columnID, string defaultValue = "", bool emptyAsDefault = false)
	{
		int column = GetColumnIDIndex(columnID);
		CSVLine line = lines.Find((CSVLine l) => l.ID == lineID);
		// Column 0 holds the IDs, so it never yields a value; a missing column (-1) or an unknown
		// line gives the default.
		if (column < 1 || line == null)
		{
			return defaultValue;
		}
		string cell = line[column];
		if (emptyAsDefault && cell == "")
		{
			return defaultValue;
		}
		return cell;
	}
}

public class CSVLine
{
	private List<string> cells;

	public CSVLine(List<string> cells)
	{
		this.cells = cells;
	}

	public string ID
	{
		get
		{
			return cells[0];
		}
	}

	public string this[int index]
	{
		get
		{
			// Rows shorter than the header read as empty strings past their end.
			return index < cells.Count ? cells[index] : "";
		}
	}
}
