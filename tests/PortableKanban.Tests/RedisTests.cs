/*
 * Runs the Redis data provider against a redis-server process started for the test class.
 * RedisServer takes a free loopback port from a listener on port 0, starts the server with
 * persistence off, and polls until it accepts a connection. xUnit shares one instance across the
 * class through IClassFixture and disposes it at the end. Each test points the roaming settings at
 * that server and at a database index of its own, and Dispose switches the source back to local
 * files. Two Kanban instances opened on one database act as two clients.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using PortableKanban.Data;
using Xunit;

namespace PortableKanban.Tests
{
	/// <summary>
	/// A redis-server of the tests' own on a free loopback port.
	/// </summary>
	public sealed class RedisServer : IDisposable
	{
		private readonly Process _server;

		public RedisServer()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Port 0 lets the system assign a free port; the listener is stopped so that
			// redis-server can bind the same number.
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			_server = Process.Start(new ProcessStartInfo("redis-server", "--bind 127.0.0.1 --port " + Port + " --save \"\" --appendonly no") { UseShellExecute = false, RedirectStandardOutput = true });
			// Up to 100 tries 100 ms apart, about ten seconds; after the last try the constructor
			// returns without raising an error.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					using (new TcpClient("127.0.0.1", Port))
					{
						return;
					}
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}

		public int Port { get; private set; }

		public void Dispose()
		{
			_server.Kill();
			_server.WaitForExit();
		}
	}

	public class RedisTests : IClassFixture<RedisServer>, IDisposable
	{
		/// <summary>
		/// Static so the value keeps rising across the instances xUnit creates per test, the first
		/// test getting index 1.
		/// </summary>
		private static int _database;

		public RedisTests(RedisServer server)
		{
			TestBoard.ClearProgramFiles();
			RoamingSettings settings = Settings.Instance.RoamingSettings;
			settings.DataSource = RoamingSettings.DataSourceOption.RedisServer;
			settings.DbServer = "127.0.0.1";
			settings.DbPort = server.Port;
			// Each test has a database of its own.
			settings.DbIndex = ++_database;
			settings.AutoUpdate = false;
		}

		public void Dispose()
		{
			Settings.Instance.RoamingSettings.DataSource = RoamingSettings.DataSourceOption.Local;
			Settings.Instance.RoamingSettings.AutoUpdate = true;
			TestBoard.ClearProgramFiles();
		}

		private static Kanban Open()
		{
			return Kanban.Load(new RedisProvider(null, null));
		}

		/// <summary>
		/// The providers report a failing server in message boxes: any one fails the test.
		/// </summary>
		private static void WithoutMessages(Action action)
		{
			Assert.Empty(Dialogs.Answer(action));
		}

		[Fact]
		public void WhatOneClientStoresOrDeletesTheOtherSeesAfterSync()
		{
			WithoutMessages(StoreAndDelete);
		}

		private static void StoreAndDelete()
		{
			Kanban first = Open();
			Kanban second = Open();
			Column column = new Column() { Name = "To do" };
			first.StoreColumn(column);
			first.StoreTask(new Task() { ColumnId = column.Id, Text = "shared", Tags = { Guid.NewGuid() } });

			// The second client sees the first client's writes only after Sync.
			second.Sync();
			Assert.Equal("shared", second.Tasks.Single().Text);
			Assert.Equal(column.Id, second.Tasks.Single().ColumnId);

			// Deleting the column on the second client also removes its task there, and after Sync
			// the first client has neither.
			second.DeleteColumn(column.Id);
			Assert.Empty(second.Tasks);
			first.Sync();
			Assert.Empty(first.Columns);
			Assert.Empty(first.Tasks);
		}

		[Fact]
		public void StoringACopyThatAnotherClientChangedAsksBeforeOverwriting()
		{
			List<string> messages = Dialogs.Answer(() =>
			{
				Kanban first = Open();
				Kanban second = Open();
				first.StoreColumn(new Column() { Name = "first" });
				second.Sync();
				Column theirs = second.Columns.Single();
				theirs.Name = "second";
				second.StoreColumn(theirs);

				Column mine = first.Columns.Single();
				mine.Name = "mine";
				first.StoreColumn(mine);
				// The first client's copy is stale, so storing it asks; the "No" answer keeps the
				// other client's "second". Storing again from the refreshed copy asks nothing, so
				// exactly one message is shown.
				Assert.Equal("second", first.Columns.Single().Name);

				mine = first.Columns.Single();
				mine.Name = "mine";
				first.StoreColumn(mine);
				second.Sync();
				Assert.Equal("mine", second.Columns.Single().Name);
			}, null, new[] { "No" });

			Assert.Contains("changed by another user", messages.Single());
		}

		[Fact]
		public void TheMainWindowShowsAnotherClientsChangeAtOnce()
		{
			WithoutMessages(ShowAnotherClientsChange);
		}

		private static void ShowAnotherClientsChange()
		{
			// With AutoUpdate on, the open window picks up server changes; the loop below pumps
			// messages for up to 100 rounds of 50 ms, about five seconds, until the header shows
			// the new task.
			Settings.Instance.RoamingSettings.AutoUpdate = true;
			Kanban other = Open();
			Column column = new Column() { Name = "To do" };
			other.StoreColumn(column);

			using (Form1 form = MainWindowTests.ShowMainWindow())
			{
				Assert.Equal("To do (0)", Dialogs.AllControls(form).OfType<Label>().Single().Text);
				other.StoreTask(new Task() { ColumnId = column.Id, Text = "from the other client" });

				for (int i = 0; i < 100 && Dialogs.AllControls(form).OfType<Label>().Single().Text != "To do (1)"; i++)
				{
					Application.DoEvents();
					Thread.Sleep(50);
				}
				Assert.Equal("To do (1)", Dialogs.AllControls(form).OfType<Label>().Single().Text);
				form.Close();
			}
			other.Dispose();
		}
	}
}
