/*
 * Exercises LocalFileProvider on real files in a fresh folder. A board written through one
 * provider is read back through another. A damaged file is recovered first from its .tmp copy,
 * then from its .bak copy. A .lock file written for another machine keeps the provider from
 * holding the lock or changing the board. NewBoard writes a board with one column and one task and
 * disposes its provider before returning, so each test starts with no .lock file on disk.
 */
using System;
using System.IO;
using System.Linq;
using PortableKanban;
using PortableKanban.Data;
using Xunit;

namespace PortableKanban.Tests
{
	public class LocalFileProviderTests
	{
		private static string NewBoard(string text)
		{
			string file = Path.Combine(TestBoard.NewFolder(), "board.pk3");
			using (LocalFileProvider provider = new LocalFileProvider(file, null))
			{
				Kanban kanban = Kanban.Load(provider);
				Column column = new Column() { Name = "To do" };
				kanban.StoreColumn(column);
				kanban.StoreTask(new Task() { ColumnId = column.Id, Text = text });
				// Sync is the step that puts the stored column and task into the file that the
				// tests reload.
				kanban.Sync();
			}
			return file;
		}

		[Fact]
		public void SavesAndLoadsUnderItsLock()
		{
			string file = NewBoard("first");
			Assert.True(File.Exists(file));
			Assert.False(File.Exists(file + ".lock"));

			using (LocalFileProvider provider = new LocalFileProvider(file, null))
			{
				Assert.True(provider.Status);
				Assert.True(provider.IsLocked);
				Assert.True(File.Exists(file + ".lock"));
				Kanban kanban = Kanban.Load(provider);
				Assert.Equal("To do", kanban.Columns.Single().Name);
				Assert.Equal("first", kanban.Tasks.Single().Text);
			}
			Assert.False(File.Exists(file + ".lock"));
		}

		[Fact]
		public void RecoversFromTempThenBackupWhenTheFileIsDamaged()
		{
			string file = NewBoard("old");
			using (LocalFileProvider provider = new LocalFileProvider(file, null))
			{
				Kanban kanban = Kanban.Load(provider);
				Task task = kanban.Tasks.Single();
				task.Text = "new";
				kanban.StoreTask(task);
				kanban.Sync();
			}
			// The second Sync leaves the earlier content in the .bak file, so the backup holds
			// "old" while the board, and the .tmp copy made next, hold "new".
			Assert.Contains("old", File.ReadAllText(file + ".bak"));

			File.Copy(file, file + ".tmp");
			// A file zeroed by a crash while it was written.
			File.WriteAllBytes(file, new byte[16]);
			LocalFileProvider fromTemp = null;
			// With the board unreadable, the constructor turns to the .tmp copy first; the list
			// Dialogs.Dismiss returns must hold a text naming that file.
			Assert.Contains(Dialogs.Dismiss(() => fromTemp = new LocalFileProvider(file, null)), x => x.Contains(file + ".tmp"));
			Assert.Equal("new", Kanban.Load(fromTemp).Tasks.Single().Text);
			fromTemp.Dispose();

			// Removing the .tmp leaves only the backup, so the same recovery now falls back to
			// .bak and yields the older text.
			File.Delete(file + ".tmp");
			LocalFileProvider fromBackup = null;
			Assert.Contains(Dialogs.Dismiss(() => fromBackup = new LocalFileProvider(file, null)), x => x.Contains(file + ".bak"));
			Assert.Equal("old", Kanban.Load(fromBackup).Tasks.Single().Text);
			fromBackup.Dispose();
		}

		[Fact]
		public void RefusesAFileLockedOnAnotherMachine()
		{
			string file = NewBoard("mine");
			// A lock record whose MachineName is not this machine's.
			string otherLock = "{\"MachineName\":\"another-machine\",\"UserName\":\"someone\",\"SID\":\"S-1\",\"AppPath\":\"C:\\\\PortableKanban.exe\"}";
			File.WriteAllText(file + ".lock", otherLock);
			string before = File.ReadAllText(file);

			using (LocalFileProvider provider = new LocalFileProvider(file, null))
			{
				Assert.False(provider.IsLocked);
				// Status and IsLocked are both false, the board loads empty, and the Sync below
				// must leave both the data file and the foreign lock exactly as they were.
				Assert.False(provider.Status);
				Kanban kanban = Kanban.Load(provider);
				Assert.Empty(kanban.Tasks);
				kanban.StoreColumn(new Column());
				kanban.Sync();
			}
			Assert.Equal(before, File.ReadAllText(file));
			Assert.Equal(otherLock, File.ReadAllText(file + ".lock"));
		}
	}
}
