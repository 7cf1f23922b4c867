/*
 * Builds an HTML document in memory and writes it to a file in the reports folder, optionally
 * opening it with the shell. The constructor writes the head and opens the body. Callers then
 * append headings, lines, text and tables in reading order, and Flush closes the body and saves.
 * Tables follow a fixed call order: BeginTable, then for each row BeginTableRow, its cells and
 * EndTableRow, and finally EndTable. All methods share one StringBuilder, and every
 * caller-supplied value except the text given to AddText passes through HtmlString before it is
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace PortableKanban.Data
{
	/// <summary>
	/// Provides methods for building simple static HTML/DOC/XLS documents
	/// </summary>
	public sealed class HtmlReport
	{
		/// <summary>
		/// Supported report file types
		/// </summary>
		public enum ReportType
		{
			Html,
			/// <summary>
			/// Doc and Xls only change the file extension chosen in Flush; the saved content is the
			/// same HTML in every case.
			/// </summary>
			Doc,
			Xls
		}

		// Default CSS styles
		private const string _defaultCss =
		"h1 " +
		"{" +
		"text-align: left;" +
		"text-align: left;" +
		"font: normal 80%/140% arial, helvetica, sans-serif;" +
		"font-size: 1.4em;" +
		"font-weight: bold;" +
		"}" +

		"h2 " +
		"{" +
		"text-align: left;" +
		"text-align: left;" +
		"font: normal 80%/140% arial, helvetica, sans-serif;" +
		"font-size: 1.3em;" +
		"font-weight: bold;" +
		"}" +

		"h3 " +
		"{" +
		"text-align: left;" +
		"text-align: left;" +
		"font: normal 80%/140% arial, helvetica, sans-serif;" +
		"font-size: 1.2em;" +
		"font-weight: bold;" +
		"}" +

		"h4 " +
		"{" +
		"text-align: left;" +
		"text-align: left;" +
		"font: normal 80%/140% arial, helvetica, sans-serif;" +
		"font-size: 1.1em;" +
		"font-weight: bold;" +
		"}" +

		"h5 " +
		"{" +
		"text-align: left;" +
		"text-align: left;" +
		"font: normal 80%/140% arial, helvetica, sans-serif;" +
		"font-size: 1.0em;" +
		"font-weight: bold;" +
		"}" +

		"h6 " +
		"{" +
		"text-align: left;" +
		"text-align: left;" +
		"font: normal 80%/140% arial, helvetica, sans-serif;" +
		"font-size: 0.9em;" +
		"font-weight: bold;" +
		"}" +

		"table " +
		"{" +
		"border-collapse: collapse;" +
		"border: 2px solid #000;" +
		"font: normal 80%/140% arial, helvetica, sans-serif;" +
		"color: #555;" +
		"background: #fff;" +
		"}" +

		"td, th " +
		"{" +
		"border: 1px dotted #bbb;" +
		"padding: .5em;" +
		"}" +

		"caption " +
		"{" +
		"padding: 0 0 .5em 0;" +
		"text-align: left;" +
		"font-size: 1.4em;" +
		"font-weight: bold;" +
		"text-transform: uppercase;" +
		"color: #333;" +
		"background: transparent;" +
		"}" +

		"table a " +
		"{" +
		"padding: 1px;" +
		"text-decoration: none;" +
		"background: transparent;" +
		"}" +

		"table a:link " +
		"{" +
		"border-bottom: 1px dashed #ddd;" +
		"color: #000;" +
		"}" +

		"table a:visited " +
		"{" +
		"border-bottom: 1px dashed #ccc;" +
		"text-decoration: line-through;" +
		"color: #808080;" +
		"}" +

		"table a:hover " +
		"{" +
		"border-bottom: 1px dashed #bbb;" +
		"color: #666;" +
		"}" +

		"thead th, tfoot th " +
		"{" +
		"border: 2px solid #000;" +
		"text-align: left;" +
		"font-size: 1.2em;" +
		"font-weight: bold;" +
		"color: #333;" +
		"background: transparent;" +
		"}" +

		"tfoot td " +
		"{" +
		"border: 2px solid #000;" +
		"}" +

		"tbody th, tbody td " +
		"{" +
		"vertical-align: top;" +
		"text-align: left;" +
		"}" +

		"tbody th " +
		"{" +
		"white-space: nowrap;" +
		"}";

		/// <summary>
		/// Holds the whole document; nothing reaches the disk until Flush.
		/// </summary>
		private StringBuilder _sb = new StringBuilder();
		/// <summary>
		/// Kept unencoded because Flush builds the file name from it, while the page title below
		/// uses the encoded form.
		/// </summary>
		private string _title = "Unnamed";

		/// <summary>
		/// Creates a new instance of the HtmlReport class
		/// </summary>
		/// <param name="title">Report title</param>
		/// <param name="css">CSS styles</param>
		public HtmlReport(string title, string css)
		{
			_title = title;
			_sb.AppendLine("<!DOCTYPE html>");
			_sb.AppendLine("<html>");

			_sb.AppendLine("<head>");
			_sb.AppendLine(@"<meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8""/>");
			_sb.Append(@"<title>");
			_sb.Append(this.HtmlString(title));
			_sb.AppendLine(@"</title>");
			_sb.Append(@"<style type=""text/css"">");
			// A null, empty or whitespace-only css falls back to the built-in styles, and
			// whichever text is chosen goes in as is, without encoding.
			_sb.Append(!string.IsNullOrWhiteSpace(css) ? css : _defaultCss);
			_sb.AppendLine(@"</style>");
			_sb.AppendLine("</head>");
			_sb.AppendLine("<body>");
		}

		/// <summary>
		/// Saves and opens the resulted report
		/// </summary>
		public void Flush(ReportType reportType, bool open)
		{
			// The folder is created when missing so that the StreamWriter below can create the
			// file inside it.
			string dirPath = Paths.Reports;
			if (!Directory.Exists(dirPath))
				Directory.CreateDirectory(dirPath);

			// The name is the raw title plus an extension picked by report type. For example,
			// title "Board" with Xls gives "Board.xls", and Html gives "Board.html".
			string filePath = Path.Combine(dirPath, _title);
			if (reportType == ReportType.Doc)
				filePath += ".doc";
			else if (reportType == ReportType.Xls)
				filePath += ".xls";
			else
				filePath += ".html";

			// The closing tags are appended to the builder itself, so Flush is meant to be the
			// last call; anything added afterwards lands after </html>.
			_sb.AppendLine("</body>");
			_sb.AppendLine("</html>");

			StreamWriter sw = null;
			try
			{
				// Passing false overwrites any existing file with the same name rather than
				// appending to it.
				sw = new StreamWriter(filePath, false, Encoding.UTF8);
				sw.Write(_sb.ToString());
			}
			catch (Exception ex)
			{
				MessageBox.Show(null, "Failed to save report to \"" + filePath + "\".\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Turning off open keeps the shell from being asked to open a file that was not
				// written.
				open = false;
			}
			finally
			{
				// Disposing in finally flushes and closes the file whether or not Write threw.
				if (sw != null)
					sw.Dispose();
			}

			if (open)
			{
				try
				{
					// Shell execution opens the file with whatever program is registered for its
					// extension; any failure to start it is ignored.
					Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Adds a heading
		/// </summary>
		/// <param name="size">Heading size in a range 1 - 6</param>
		/// <param name="value">Heading value</param>
		public void AddHeading(int size, string value)
		{
			// The size is written as given, with no range check, so 3 gives <h3>...</h3>.
			_sb.Append("<h");
			_sb.Append(size.ToString());
			_sb.Append(">");
			_sb.Append(this.HtmlString(value));
			_sb.Append("</h");
			_sb.Append(size.ToString());
			_sb.Append(">");
			_sb.AppendLine();
		}

		/// <summary>
		/// Adds a horizontal line
		/// </summary>
		public void AddLine()
		{
			_sb.AppendLine("<hr>");
		}

		/// <summary>
		/// Creates a table
		/// </summary>
		/// <param name="caption">Table caption</param>
		/// <param name="headers">Table headers</param>
		public void BeginTable(string caption, IEnumerable<string> headers)
		{
			// This resets the row alternation. The first row after BeginTable flips odd to false
			// and gets a plain <tr>, the second gets class="odd", and so on.
			odd = true;
			_sb.AppendLine("<table>");

			if (!string.IsNullOrWhiteSpace(caption))
			{
				_sb.Append("<caption>");
				_sb.Append(this.HtmlString(caption));
				_sb.AppendLine("</caption>");
			}

			// The header section is written only when there is at least one header; a null or
			// empty list gives a table with a body only.
			if (headers != null && headers.Any())
			{
				_sb.AppendLine("<thead>");
				_sb.AppendLine("<tr>");
				foreach (var header in headers)
				{
					_sb.Append(@"<th scope=""col"">");
					_sb.Append(this.HtmlString(header));
					_sb.AppendLine("</th>");
				}

				_sb.AppendLine("</tr>");
				_sb.AppendLine("</thead>");
			}

			_sb.AppendLine("<tbody>");
		}

		/// <summary>
		/// Begins new table row
		/// </summary>
		public void BeginTableRow()
		{
			// The flag is flipped before it is tested, so each row gets the opposite class of the
			// row before it.
			odd = !odd;
			if (odd)
			{
				_sb.AppendLine("<tr class=\"odd\">");
			}
			else
			{
				_sb.AppendLine("<tr>");
			}
		}

		/// <summary>
		/// Ends table row
		/// </summary>
		public void EndTableRow()
		{
			_sb.AppendLine("</tr>");
		}

		/// <summary>
		/// Adds table data
		/// </summary>
		public void AddTableData(string value)
		{
			_sb.Append("<td>");
			_sb.Append(this.HtmlString(value));
			_sb.AppendLine("</td>");
		}

		/// <summary>
		/// Adds table data
		/// </summary>
		public void AddTableData(string value, int colspan, int rowspan)
		{
			_sb.Append("<td");

			// Spans of 1 or less are left out. For example, (value, 2, 1) gives <td colspan=2>.
			if (colspan > 1)
			{
				_sb.Append(" colspan=");
				_sb.Append(colspan.ToString());
			}

			if (rowspan > 1)
			{
				_sb.Append(" rowspan=");
				_sb.Append(rowspan.ToString());
			}

			_sb.Append(">");
			_sb.Append(this.HtmlString(value));
			_sb.AppendLine("</td>");
		}

		/// <summary>
		/// Adds hyperlink
		/// </summary>
		public void AddTableLink(string value)
		{
			_sb.Append("<td>");
			_sb.Append(@"<a href=""");
			// The link target uses HtmlEncode directly, so a whitespace-only value still ends up
			// in href, while the visible text built by HtmlString becomes empty.
			_sb.Append(WebUtility.HtmlEncode(value));
			_sb.Append(@""">");
			_sb.Append(this.HtmlString(value));
			_sb.Append(@"</a>");
			_sb.AppendLine("</td>");
		}

		/// <summary>
		/// Adds hyperlink
		/// </summary>
		public void AddTableLink(string value, int colspan, int rowspan)
		{
			_sb.Append("<td");

			if (colspan > 1)
			{
				_sb.Append(" colspan=");
				_sb.Append(colspan.ToString());
			}

			if (rowspan > 1)
			{
				_sb.Append(" rowspan=");
				_sb.Append(rowspan.ToString());
			}

			_sb.Append(">");
			_sb.Append(@"<a href=""");
			_sb.Append(WebUtility.HtmlEncode(value));
			_sb.Append(@""">");
			_sb.Append(this.HtmlString(value));
			_sb.Append(@"</a>");
			_sb.AppendLine("</td>");
		}

		/// <summary>
		/// Ends table
		/// </summary>
		public void EndTable()
		{
			// This closes the tbody that BeginTable always opens.
			_sb.AppendLine("</tbody>");
			_sb.AppendLine("</table>");
		}

		/// <summary>
		/// Adds plain text
		/// </summary>
		public void AddText(string text)
		{
			// The text is appended without encoding, so it can carry its own markup.
			_sb.AppendLine(text);
		}

		/// <summary>
		/// Encodes the specified string to conform it with HTML standards
		/// </summary>
		public string HtmlString(string src)
		{
			// Null, empty and whitespace-only input all yield an empty string.
			if (string.IsNullOrWhiteSpace(src))
				return string.Empty;

			// Encoding runs before the newline replacement so that the inserted <br> is not
			// escaped itself. For example, "a<b\nc" becomes "a&lt;b<br>c".
			return WebUtility.HtmlEncode(src).Replace("\n", "<br>");
		}

		/// <summary>
		/// Used for coloring odd table rows on writing
		/// </summary>
		private bool odd = true;
	}
}
