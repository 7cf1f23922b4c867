/*
 * Reads a whole semicolon-delimited stream and turns each row into a CsvTask with a one-based row
 * number. CsvScanner splits the text with one regex into quoted fields, delimiters, line breaks
 * and bare text. ParseRow and ParseField then walk those tokens one by one. Parse calls Next once
 * before reading, to move the scanner onto the first token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PortableKanban
{
	public class CsvReader : StreamReader
	{
		public CsvReader(string path)
			: base(path, Encoding.Default, true)
		{
		}

		private void ParseRow(CsvScanner scanner, List<string> list)
		{
			ParseField(scanner, list);
			while (scanner.IsDelimiter)
			{
				scanner.Next();
				ParseField(scanner, list);
			}
			if (scanner.IsEol)
				scanner.Next();
		}

		private void ParseField(CsvScanner scanner, List<String> list)
		{
			var field = scanner.Current;
			// A delimiter or line break where a field should be means the field is empty, so that
			// token is left for ParseRow.
			if (scanner.IsDelimiter || scanner.IsEol)
			{
				field = String.Empty;
			}
			else
			{
				scanner.Next();
			}
			list.Add(field);
		}

		public List<CsvTask> Parse(bool skipFirstRow, int maxLines)
		{
			var result = new List<CsvTask>();

			int counter = 0;
			var scanner = new CsvScanner(";", ReadToEnd());
			scanner.Next();
			while (scanner.HasData && counter < maxLines)
			{
				var row = new List<string>();
				ParseRow(scanner, row);
				// The header row is still parsed so the scanner moves past it, and it counts
				// toward maxLines.
				if (counter == 0 && skipFirstRow)
				{
					counter++;
					continue;
				}
				// With the header skipped, the first data row is numbered 2.
				result.Add(new CsvTask(row, counter + 1));
				counter++;
			}

			return result;
		}

		class CsvScanner
		{
			IEnumerator<Match> Tokenizer { get; set; }

			public string Current
			{
				get
				{
					if (!HasData)
						return String.Empty;
					// The last group that matched is the field's text, so a quoted field loses its
					// outer quotes, and doubled quotes become one.
					return Tokenizer.Current.Groups.Cast<Group>().Reverse().First(g => g.Success).Value.Replace("\"\"", "\"");
				}
			}

			public void Next()
			{
				// Once MoveNext returns false, HasData stays false and the enumerator is never
				// advanced again.
				HasData = HasData && Tokenizer.MoveNext();
			}

			public bool HasData { get; private set; }

			public bool IsDelimiter
			{
				get { return HasData && Tokenizer.Current.Groups[2].Success; }
			}
			public bool IsEol
			{
				get { return HasData && Tokenizer.Current.Groups[3].Success; }
			}

			public CsvScanner(string delimiter, string data)
			{
				string pattern = string.Join("|",
					  "\"((?:\"\"|[^\"])*)\"",
					  "(" + delimiter + ")",
					  @"(\n\r?|\r\n?)",
					  "([^\"\\n\\r" + delimiter + "]+)"
				);
				Tokenizer = Regex.Matches(data, pattern, RegexOptions.Compiled | RegexOptions.Singleline).Cast<Match>().GetEnumerator();
				HasData = true;
			}
		}
	}
}
