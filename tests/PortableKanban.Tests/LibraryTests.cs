/*
 * Exercises helper classes one at a time: CSV import, the HTML report, the Slack webhook client,
 * password encryption, registry options, custom labels, the sound player, the enum converter, time
 * helpers and fitting saved window bounds. Tests writing to the Reports folder or the current
 * user's registry undo their writes in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Web;
using Microsoft.Win32;
using System.Windows.Forms;
using PortableKanban.Data;
using Xunit;

namespace PortableKanban.Tests
{
	/// <summary>
	/// Library classes that the program does not call yet.
	/// </summary>
	public class LibraryTests
	{
		[Fact]
		public void CsvReaderParsesQuotedAndEmptyFieldsIntoCheckedTasks()
		{
			string file = Path.Combine(TestBoard.NewFolder(), "tasks.csv");
			// Fields are split on semicolons; a quoted field may hold a semicolon or doubled
			// quotes, which read back as one quote.
			File.WriteAllText(file, "Text;Topic;Column;Person;Priority;Created\n" +
				"\"Buy milk; bread\";;To do;Ann;High;2024-01-31 14:25\n" +
				"\"Say \"\"hi\"\"\";Home;Done;;low;2024-02-01\n" +
				"Third;;Done;;;2024-02-02\n");

			List<CsvTask> tasks;
			using (CsvReader reader = new CsvReader(file))
			{
				// With these arguments two tasks come back from the header and three data rows;
				// only those two are checked.
				tasks = reader.Parse(true, 3);
			}

			Assert.Equal(2, tasks.Count);
			Assert.Equal("Buy milk; bread", tasks[0].Text);
			// An empty field between two separators reads as an empty string, not null.
			Assert.Equal(string.Empty, tasks[0].Topic);
			Assert.Equal("To do", tasks[0].Column);
			Assert.Equal("High", tasks[0].Priority);
			Assert.Equal("Say \"hi\"", tasks[1].Text);
			Assert.Equal("Home", tasks[1].Topic);

			// The CsvTask constructor checks the fields on its own: an unparsable Priority or
			// Created throws, naming the line number it was given and the header of the bad
			// column.
			InvalidDataContractException e = Assert.Throws<InvalidDataContractException>(() => new CsvTask(new List<string>() { "Text", "", "To do", "", "urgent", "2024-01-31" }, 7));
			Assert.Equal("Wrong data at line 7, column \"Priority\"", e.Message);
			e = Assert.Throws<InvalidDataContractException>(() => new CsvTask(new List<string>() { "Text", "", "To do", "", "", "not a date" }, 2));
			Assert.Equal("Wrong data at line 2, column \"Created\"", e.Message);
		}

		[Fact]
		public void HtmlReportIsWrittenToTheReportsFolderEncoded()
		{
			HtmlReport report = new HtmlReport("report-" + Guid.NewGuid().ToString("N"), null);
			report.AddHeading(1, "Tasks <done>");
			report.BeginTable("Board", new[] { "Task", "Link" });
			report.BeginTableRow();
			report.AddTableData("Fish & chips");
			report.AddTableLink("http://localhost/a?b=1&c=\"2\"");
			report.EndTableRow();
			report.EndTable();
			// The report's file is named from its private _title, read by reflection to find the
			// written file.
			string title = (string)typeof(HtmlReport).GetField("_title", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(report);

			report.Flush(HtmlReport.ReportType.Html, false);

			string file = Path.Combine(Paths.Reports, title + ".html");
			try
			{
				string html = File.ReadAllText(file);
				// Heading and cell text are HTML-encoded, and so are the ampersand and quotes of
				// the link inside its href.
				Assert.Contains("Tasks &lt;done&gt;", html);
				Assert.Contains("<td>Fish &amp; chips</td>", html);
				Assert.Contains("<a href=\"http://localhost/a?b=1&amp;c=&quot;2&quot;\">", html);
				Assert.EndsWith("</html>" + Environment.NewLine, html);
			}
			finally
			{
				Directory.Delete(Paths.Reports, true);
			}
		}

		[Fact]
		public void SlackClientPostsThePayloadFormFieldAndReportsAnErrorStatus()
		{
			// Binding to port 0 lets the system choose a free port, which is released again so
			// that HttpListener can take it.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string prefix = "http://127.0.0.1:" + port + "/hook/";

			using (HttpListener listener = new HttpListener())
			{
				listener.Prefixes.Add(prefix);
				listener.Start();
				string body = null;
				Thread server = new Thread(() =>
				{
					// Serves exactly two requests, answering 200 then 500; body keeps only the
					// first request's content.
					for (int i = 0; i < 2; i++)
					{
						HttpListenerContext context = listener.GetContext();
						using (StreamReader reader = new StreamReader(context.Request.InputStream))
						{
							body = body ?? reader.ReadToEnd();
						}
						context.Response.StatusCode = i == 0 ? 200 : 500;
						context.Response.Close();
					}
				});
				server.Start();

				new SlackClient(prefix + "token").PostMessage("#general", "kanban", "Task \"done\"");
				// The first post sends a form with a payload field holding JSON of channel,
				// username and text, with the text's quotes escaped.
				NameValueCollection form = HttpUtility.ParseQueryString(body);
				Assert.Equal("{\"channel\":\"#general\",\"username\":\"kanban\",\"text\":\"Task \\\"done\\\"\"}", form["payload"]);

				// The second post meets the 500 status and PostMessage throws a WebException.
				Assert.Throws<WebException>(() => new SlackClient(prefix + "token").PostMessage("#general", "kanban", "again"));
				server.Join();
			}
		}

		[Fact]
		public void PasswordsAreStoredEncryptedAndReadBack()
		{
			Assert.Equal(string.Empty, Crypto.Encrypt(string.Empty));
			Assert.Equal(string.Empty, Crypto.Decrypt(null));

			User user = new User() { Password = "s3cret ünïcode" };
			// Setting Password stores only an encrypted form; the getter decrypts it, non-ASCII
			// characters included.
			Assert.NotEqual("s3cret ünïcode", user.EncryptedPassword);
			Assert.Equal("s3cret ünïcode", user.Password);

			RoamingSettings settings = new RoamingSettings() { DbPassword = "  server  ", LogonPassword = "logon" };
			// DbPassword trims spaces before encrypting, so "  server  " comes back as "server"
			// from both the property and a decrypt of DbEncPassword.
			Assert.Equal("server", settings.DbPassword);
			Assert.Equal("server", Crypto.Decrypt(settings.DbEncPassword));
			Assert.Equal("logon", Crypto.Decrypt(settings.EncLogonPassword));
		}

		[Fact]
		public void RegistryOptionsAreWrittenReadAndCleared()
		{
			RegistryOptions.RunAtStartup = true;
			RegistryOptions.PkProtocolEnabled = true;
			try
			{
				Assert.True(RegistryOptions.RunAtStartup);
				Assert.True(RegistryOptions.PkProtocolEnabled);
				using (RegistryKey command = Registry.CurrentUser.OpenSubKey("Software\\Classes\\pk\\shell\\open\\command"))
				{
					Assert.Equal("\"" + Application.ExecutablePath + "\" --id \"%1\"", command.GetValue(string.Empty));
				}
			}
			finally
			{
				RegistryOptions.RunAtStartup = false;
				RegistryOptions.PkProtocolEnabled = false;
			}
			Assert.False(RegistryOptions.RunAtStartup);
			Assert.False(RegistryOptions.PkProtocolEnabled);
		}

		[Fact]
		public void LabelsDrawTheirTextInTheirForeColor()
		{
			foreach (Label label in new Label[] { new MyLabel(), new PathLabel() })
			{
				label.Text = "WWWW";
				label.Font = new Font(FontFamily.GenericSansSerif, 20);
				label.ForeColor = Color.Red;
				label.BackColor = Color.White;
				label.Size = new Size(200, 40);
				using (Bitmap bitmap = new Bitmap(200, 40))
				{
					label.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 40));
					List<Color> pixels = Enumerable.Range(0, 200 * 40).Select(i => bitmap.GetPixel(i % 200, i / 200)).ToList();
					// Only text can produce a strongly red pixel on the white background, so
					// finding one shows the text was drawn in ForeColor.
					Assert.Contains(pixels, x => x.R > 200 && x.G < 60 && x.B < 60);
				}
				label.Dispose();
			}
		}

		[Fact]
		public void SoundIsPlayedTheGivenNumberOfTimesOnItsOwnThread()
		{
			// A tenth of a second of silence: 8 kHz, 16-bit mono PCM.
			MemoryStream wave = new MemoryStream();
			using (BinaryWriter writer = new BinaryWriter(wave))
			{
				writer.Write(Encoding.ASCII.GetBytes("RIFF"));
				writer.Write(36 + 1600);
				writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				writer.Write(16);
				writer.Write((short)1);
				writer.Write((short)1);
				writer.Write(8000);
				// Byte rate: 8000 samples a second at 2 bytes each is 16000, so the 1600 data
				// bytes last a tenth of a second.
				writer.Write(16000);
				writer.Write((short)2);
				writer.Write((short)16);
				writer.Write(Encoding.ASCII.GetBytes("data"));
				writer.Write(1600);
				writer.Write(new byte[1600]);
			}
			string file = Path.Combine(TestBoard.NewFolder(), "alert.wav");
			File.WriteAllBytes(file, wave.ToArray());

			MySoundPlayer player = new MySoundPlayer(file);
			player.PlayLooping(3);
			// The playing thread is read from the private _threadSound field; it must end within
			// ten seconds after three plays.
			Thread thread = TestBoard.Get<Thread>(player, "_threadSound");
			Assert.True(thread.Join(10000));
			Assert.False(player.IsPlaying);
		}

		[Fact]
		public void EnumsConvertThroughTheirDescriptions()
		{
			MyEnumConverter converter = new MyEnumConverter(typeof(UserRole));
			Assert.Equal("Power User", converter.ConvertTo(UserRole.PowerUser, typeof(string)));
			// Values convert through their description, PowerUser to "Power User" and back; where
			// that text equals the member name, as Guest and Created, it converts the same way.
			Assert.Equal(UserRole.PowerUser, converter.ConvertFrom("Power User"));
			Assert.Equal(UserRole.Guest, converter.ConvertFrom("Guest"));
			Assert.Equal("Created", new MyEnumConverter(typeof(TaskSortOrder.FieldOption)).ConvertTo(TaskSortOrder.FieldOption.Created, typeof(string)));
			Assert.Equal(TaskSortOrder.FieldOption.Created, new MyEnumConverter(typeof(TaskSortOrder.FieldOption)).ConvertFrom("Created"));
		}

		[Fact]
		public void TimesAreRoundedAndShown()
		{
			DateTime time = new DateTime(2024, 1, 31, 14, 25, 36, 789, DateTimeKind.Utc);
			// Rounding truncates: 14:25:36.789 becomes 14:25:00, not 14:26, and RoundDays gives
			// midnight although the time is past noon; the Utc kind is kept.
			Assert.Equal(new DateTime(2024, 1, 31, 14, 25, 0, DateTimeKind.Utc), time.RoundMinutes());
			Assert.Equal(new DateTime(2024, 1, 31, 0, 0, 0, DateTimeKind.Utc), time.RoundDays());
			Assert.Equal(DateTimeKind.Utc, time.RoundHours().Kind);
			Assert.Equal("01:30", TimeSpan.FromMinutes(90).HoursMinutes());
			// A negative span keeps its sign before the hours; DaysHoursMinutes adds a days part
			// with a dot only when days are nonzero.
			Assert.Equal("-01:30", TimeSpan.FromMinutes(-90).HoursMinutes());
			Assert.Equal("2.03:05", new TimeSpan(2, 3, 5, 0).DaysHoursMinutes());
			Assert.Equal("03:05", new TimeSpan(0, 3, 5, 0).DaysHoursMinutes());
		}

		[Fact]
		public void SavedBoundsAreFittedOntoTheScreen()
		{
			Rectangle screen = Screen.PrimaryScreen.WorkingArea;
			using (Form offScreen = new Form())
			using (Form onScreen = new Form())
			{
				offScreen.BestFitToScreen(new Rectangle(screen.Right + 100, screen.Bottom + 100, 300, 200));
				Assert.Equal(FormStartPosition.WindowsDefaultLocation, offScreen.StartPosition);

				onScreen.BestFitToScreen(new Rectangle(screen.Left - 50, screen.Top + 10, 300, 200));
				Assert.Equal(FormStartPosition.Manual, onScreen.StartPosition);
				// Bounds 50 pixels past the left edge are clipped rather than moved: Left becomes
				// screen.Left and width 300 shrinks to 250.
				Assert.Equal(new Rectangle(screen.Left, screen.Top + 10, 250, 200), onScreen.DesktopBounds);
			}
		}
	}
}
