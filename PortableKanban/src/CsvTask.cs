/*
 * Converts board tasks to and from flat CSV rows in which every cell is a string. The constructor
 * taking a Task flattens it, turning topic, column, person and tag ids into names through the
 * shared Kanban instance. The constructor taking a list reads an already split row by position,
 * then checks the cells in a fixed order and throws with the row number and the first bad column.
 * TryParseBool is the lenient true/false reader that check relies on. The nested Scanner splits
 * raw CSV text into quoted, delimiter, line-end and plain tokens with one regular expression, and
 * is read as a forward-only cursor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PortableKanban.Data;

namespace PortableKanban
{
	/// <summary>
	/// Each cell is held as text; typed checks happen only in the list constructor, and the Task
	/// constructor only formats values for output.
	/// </summary>
	[System.Serializable]
	public class CsvTask
	{
		/// <summary>
		/// Required on import: a null or whitespace Text fails the first check.
		/// </summary>
		public string Text { get; set; }
		/// <summary>
		/// Holds the topic name, or empty when the task's topic id resolves to nothing; not checked
		/// on import.
		/// </summary>
		public string Topic { get; set; }
		/// <summary>
		/// Required on import, checked right after Text; on export it is the name of the task's
		/// column.
		/// </summary>
		public string Column { get; set; }
		/// <summary>
		/// Person name, or empty when the person lookup returns null; not checked on import.
		/// </summary>
		public string Person { get; set; }
		/// <summary>
		/// Written as the TaskPriority name; on import a blank cell is allowed, otherwise it must
		/// parse as that enum ignoring case.
		/// </summary>
		public string Priority { get; set; }
		/// <summary>
		/// Written with DateTime.ToString() and read back with DateTime.TryParse, so the round trip
		/// depends on both sides using the same current culture; unlike the other dates it may not
		/// be blank.
		/// </summary>
		public string Created { get; set; }
		/// <summary>
		/// Empty when the task has no deadline; otherwise it must parse as a date on import.
		/// </summary>
		public string Deadline { get; set; }
		/// <summary>
		/// Filled only for tasks whose Done flag is set; a non-blank value must parse as a date on
		/// import.
		/// </summary>
		public string Completed { get; set; }
		/// <summary>
		/// Receives the task's Completed timestamp when the task is canceled; the import checks
		/// never look at this cell.
		/// </summary>
		public string Canceled { get; set; }
		/// <summary>
		/// Exported with the "F2" format, so an estimate of 1.5 is written as "1.50" with the
		/// current culture's decimal separator, the same culture double.TryParse uses on import.
		/// </summary>
		public string Estimate { get; set; }
		/// <summary>
		/// Must be blank or a whole number for int.TryParse on import.
		/// </summary>
		public string Points { get; set; }
		/// <summary>
		/// Same rule as Points: blank or an int.
		/// </summary>
		public string Progress { get; set; }
		/// <summary>
		/// Copied as is in both directions with no check.
		/// </summary>
		public string Link { get; set; }
		/// <summary>
		/// Tag names joined with ';'; not checked on import.
		/// </summary>
		public string Tags { get; set; }

		/// <summary>
		/// Fifty fixed Subtask/Done pairs follow the fourteen task cells: pair k sits at positions
		/// 12+2k and 13+2k, so pair 1 is at 14 and 15 and pair 50 at 112 and 113, for at most 114
		/// cells a row.
		/// </summary>
		public string Subtask1 { get; set; }
		/// <summary>
		/// Exported as bool.ToString(), i.e. "True" or "False"; on import it is checked with
		/// TryParseBool only when Subtask1 is not blank.
		/// </summary>
		public string Done1 { get; set; }

		public string Subtask2 { get; set; }
		public string Done2 { get; set; }

		public string Subtask3 { get; set; }
		public string Done3 { get; set; }

		public string Subtask4 { get; set; }
		public string Done4 { get; set; }

		public string Subtask5 { get; set; }
		public string Done5 { get; set; }

		public string Subtask6 { get; set; }
		public string Done6 { get; set; }

		public string Subtask7 { get; set; }
		public string Done7 { get; set; }

		public string Subtask8 { get; set; }
		public string Done8 { get; set; }

		public string Subtask9 { get; set; }
		public string Done9 { get; set; }

		public string Subtask10 { get; set; }
		public string Done10 { get; set; }
		public string Subtask11 { get; set; }
		public string Done11 { get; set; }
		public string Subtask12 { get; set; }
		public string Done12 { get; set; }
		public string Subtask13 { get; set; }
		public string Done13 { get; set; }
		public string Subtask14 { get; set; }
		public string Done14 { get; set; }
		public string Subtask15 { get; set; }
		public string Done15 { get; set; }
		public string Subtask16 { get; set; }
		public string Done16 { get; set; }
		public string Subtask17 { get; set; }
		public string Done17 { get; set; }
		public string Subtask18 { get; set; }
		public string Done18 { get; set; }
		public string Subtask19 { get; set; }
		public string Done19 { get; set; }
		public string Subtask20 { get; set; }
		public string Done20 { get; set; }
		public string Subtask21 { get; set; }
		public string Done21 { get; set; }
		public string Subtask22 { get; set; }
		public string Done22 { get; set; }
		public string Subtask23 { get; set; }
		public string Done23 { get; set; }
		public string Subtask24 { get; set; }
		public string Done24 { get; set; }
		public string Subtask25 { get; set; }
		public string Done25 { get; set; }
		public string Subtask26 { get; set; }
		public string Done26 { get; set; }
		public string Subtask27 { get; set; }
		public string Done27 { get; set; }
		public string Subtask28 { get; set; }
		public string Done28 { get; set; }
		public string Subtask29 { get; set; }
		public string Done29 { get; set; }
		public string Subtask30 { get; set; }
		public string Done30 { get; set; }
		public string Subtask31 { get; set; }
		public string Done31 { get; set; }
		public string Subtask32 { get; set; }
		public string Done32 { get; set; }
		public string Subtask33 { get; set; }
		public string Done33 { get; set; }
		public string Subtask34 { get; set; }
		public string Done34 { get; set; }
		public string Subtask35 { get; set; }
		public string Done35 { get; set; }
		public string Subtask36 { get; set; }
		public string Done36 { get; set; }
		public string Subtask37 { get; set; }
		public string Done37 { get; set; }
		public string Subtask38 { get; set; }
		public string Done38 { get; set; }
		public string Subtask39 { get; set; }
		public string Done39 { get; set; }
		public string Subtask40 { get; set; }
		public string Done40 { get; set; }
		public string Subtask41 { get; set; }
		public string Done41 { get; set; }
		public string Subtask42 { get; set; }
		public string Done42 { get; set; }
		public string Subtask43 { get; set; }
		public string Done43 { get; set; }
		public string Subtask44 { get; set; }
		public string Done44 { get; set; }
		public string Subtask45 { get; set; }
		public string Done45 { get; set; }
		public string Subtask46 { get; set; }
		public string Done46 { get; set; }
		public string Subtask47 { get; set; }
		public string Done47 { get; set; }
		public string Subtask48 { get; set; }
		public string Done48 { get; set; }
		public string Subtask49 { get; set; }
		public string Done49 { get; set; }
		public string Subtask50 { get; set; }
		/// <summary>
		/// Pair 50 is the last slot, so a task's fifty-first and later subtasks have no cell to go
		/// to.
		/// </summary>
		public string Done50 { get; set; }

		/// <summary>
		/// Taken from the singleton when the object is built; only the Task constructor uses it,
		/// for id-to-name lookups.
		/// </summary>
		private Kanban _kanban = Kanban.Instance;

		/// <summary>
		/// Builds an export row from a live task; nothing here is validated, and the values are
		/// only formatted.
		/// </summary>
		public CsvTask(Task t)
		{
			Text = t.Text;
			// A missing topic becomes an empty cell rather than an error.
			var topic = _kanban.GetTopic(t.TopicId);
			Topic = topic != null ? topic.Name : string.Empty;
			// Unlike topic and person, the column lookup result is used directly, so the task's
			// ColumnId has to resolve to an existing column.
			Column = _kanban.GetColumn(t.ColumnId).Name;
			var person = _kanban.GetPerson(t.PersonId);
			Person = person != null ? person.Name : string.Empty;
			Priority = t.Priority.ToString();
			Created = t.Created.ToString();
			Deadline = t.HasDeadline ? t.Deadline.ToString() : string.Empty;
			Completed = t.Done ? t.Completed.ToString() : string.Empty;
			// Canceled and Completed both come from t.Completed; which cell gets it depends on the
			// Canceled and Done flags, and both are filled if both flags are set.
			Canceled = t.Canceled ? t.Completed.ToString() : string.Empty;
			Estimate = t.Estimate.ToString("F2");
			Points = t.Points.ToString();
			Progress = t.Progress.ToString();
			Link = t.Link;

			// Joins tag names with ';' between entries; an id with no tag still gets its
			// separator, so tags A, missing, B give "A;;B": at i=0 "A;" is added, at i=1 only ";",
			// and at i=2 "B" with no trailing separator.
			int count = t.Tags.Count;
			var sb = new StringBuilder();
			for (int i = 0; i < count; i++)
			{
				Tag tag = _kanban.GetTag(t.Tags[i]);
				if (tag != null)
				{
					sb.Append(tag.Name);
				}
				if (i < count - 1 && count > 1)
				{
					sb.Append(";");
				}
			}
			Tags = sb.ToString();
			// Copies subtasks in list order into the numbered slots; with three subtasks only
			// slots 1 to 3 are set and slots 4 to 50 stay null.
			count = t.Subtasks.Count;
			if (count >= 1)
			{
				Subtask1 = t.Subtasks[0].Text;
				Done1 = t.Subtasks[0].Done.ToString();
			}
			if (count >= 2)
			{
				Subtask2 = t.Subtasks[1].Text;
				Done2 = t.Subtasks[1].Done.ToString();
			}
			if (count >= 3)
			{
				Subtask3 = t.Subtasks[2].Text;
				Done3 = t.Subtasks[2].Done.ToString();
			}
			if (count >= 4)
			{
				Subtask4 = t.Subtasks[3].Text;
				Done4 = t.Subtasks[3].Done.ToString();
			}
			if (count >= 5)
			{
				Subtask5 = t.Subtasks[4].Text;
				Done5 = t.Subtasks[4].Done.ToString();
			}
			if (count >= 6)
			{
				Subtask6 = t.Subtasks[5].Text;
				Done6 = t.Subtasks[5].Done.ToString();
			}
			if (count >= 7)
			{
				Subtask7 = t.Subtasks[6].Text;
				Done7 = t.Subtasks[6].Done.ToString();
			}
			if (count >= 8)
			{
				Subtask8 = t.Subtasks[7].Text;
				Done8 = t.Subtasks[7].Done.ToString();
			}
			if (count >= 9)
			{
				Subtask9 = t.Subtasks[8].Text;
				Done9 = t.Subtasks[8].Done.ToString();
			}
			if (count >= 10)
			{
				Subtask10 = t.Subtasks[9].Text;
				Done10 = t.Subtasks[9].Done.ToString();
			}
			if (count >= 11)
			{
				Subtask11 = t.Subtasks[10].Text;
				Done11 = t.Subtasks[10].Done.ToString();
			}
			if (count >= 12)
			{
				Subtask12 = t.Subtasks[11].Text;
				Done12 = t.Subtasks[11].Done.ToString();
			}
			if (count >= 13)
			{
				Subtask13 = t.Subtasks[12].Text;
				Done13 = t.Subtasks[12].Done.ToString();
			}
			if (count >= 14)
			{
				Subtask14 = t.Subtasks[13].Text;
				Done14 = t.Subtasks[13].Done.ToString();
			}
			if (count >= 15)
			{
				Subtask15 = t.Subtasks[14].Text;
				Done15 = t.Subtasks[14].Done.ToString();
			}
			if (count >= 16)
			{
				Subtask16 = t.Subtasks[15].Text;
				Done16 = t.Subtasks[15].Done.ToString();
			}
			if (count >= 17)
			{
				Subtask17 = t.Subtasks[16].Text;
				Done17 = t.Subtasks[16].Done.ToString();
			}
			if (count >= 18)
			{
				Subtask18 = t.Subtasks[17].Text;
				Done18 = t.Subtasks[17].Done.ToString();
			}
			if (count >= 19)
			{
				Subtask19 = t.Subtasks[18].Text;
				Done19 = t.Subtasks[18].Done.ToString();
			}
			if (count >= 20)
			{
				Subtask20 = t.Subtasks[19].Text;
				Done20 = t.Subtasks[19].Done.ToString();
			}
			if (count >= 21)
			{
				Subtask21 = t.Subtasks[20].Text;
				Done21 = t.Subtasks[20].Done.ToString();
			}
			if (count >= 22)
			{
				Subtask22 = t.Subtasks[21].Text;
				Done22 = t.Subtasks[21].Done.ToString();
			}
			if (count >= 23)
			{
				Subtask23 = t.Subtasks[22].Text;
				Done23 = t.Subtasks[22].Done.ToString();
			}
			if (count >= 24)
			{
				Subtask24 = t.Subtasks[23].Text;
				Done24 = t.Subtasks[23].Done.ToString();
			}
			if (count >= 25)
			{
				Subtask25 = t.Subtasks[24].Text;
				Done25 = t.Subtasks[24].Done.ToString();
			}
			if (count >= 26)
			{
				Subtask26 = t.Subtasks[25].Text;
				Done26 = t.Subtasks[25].Done.ToString();
			}
			if (count >= 27)
			{
				Subtask27 = t.Subtasks[26].Text;
				Done27 = t.Subtasks[26].Done.ToString();
			}
			if (count >= 28)
			{
				Subtask28 = t.Subtasks[27].Text;
				Done28 = t.Subtasks[27].Done.ToString();
			}
			if (count >= 29)
			{
				Subtask29 = t.Subtasks[28].Text;
				Done29 = t.Subtasks[28].Done.ToString();
			}
			if (count >= 30)
			{
				Subtask30 = t.Subtasks[29].Text;
				Done30 = t.Subtasks[29].Done.ToString();
			}
			if (count >= 31)
			{
				Subtask31 = t.Subtasks[30].Text;
				Done31 = t.Subtasks[30].Done.ToString();
			}
			if (count >= 32)
			{
				Subtask32 = t.Subtasks[31].Text;
				Done32 = t.Subtasks[31].Done.ToString();
			}
			if (count >= 33)
			{
				Subtask33 = t.Subtasks[32].Text;
				Done33 = t.Subtasks[32].Done.ToString();
			}
			if (count >= 34)
			{
				Subtask34 = t.Subtasks[33].Text;
				Done34 = t.Subtasks[33].Done.ToString();
			}
			if (count >= 35)
			{
				Subtask35 = t.Subtasks[34].Text;
				Done35 = t.Subtasks[34].Done.ToString();
			}
			if (count >= 36)
			{
				Subtask36 = t.Subtasks[35].Text;
				Done36 = t.Subtasks[35].Done.ToString();
			}
			if (count >= 37)
			{
				Subtask37 = t.Subtasks[36].Text;
				Done37 = t.Subtasks[36].Done.ToString();
			}
			if (count >= 38)
			{
				Subtask38 = t.Subtasks[37].Text;
				Done38 = t.Subtasks[37].Done.ToString();
			}
			if (count >= 39)
			{
				Subtask39 = t.Subtasks[38].Text;
				Done39 = t.Subtasks[38].Done.ToString();
			}
			if (count >= 40)
			{
				Subtask40 = t.Subtasks[39].Text;
				Done40 = t.Subtasks[39].Done.ToString();
			}
			if (count >= 41)
			{
				Subtask41 = t.Subtasks[40].Text;
				Done41 = t.Subtasks[40].Done.ToString();
			}
			if (count >= 42)
			{
				Subtask42 = t.Subtasks[41].Text;
				Done42 = t.Subtasks[41].Done.ToString();
			}
			if (count >= 43)
			{
				Subtask43 = t.Subtasks[42].Text;
				Done43 = t.Subtasks[42].Done.ToString();
			}
			if (count >= 44)
			{
				Subtask44 = t.Subtasks[43].Text;
				Done44 = t.Subtasks[43].Done.ToString();
			}
			if (count >= 45)
			{
				Subtask45 = t.Subtasks[44].Text;
				Done45 = t.Subtasks[44].Done.ToString();
			}
			if (count >= 46)
			{
				Subtask46 = t.Subtasks[45].Text;
				Done46 = t.Subtasks[45].Done.ToString();
			}
			if (count >= 47)
			{
				Subtask47 = t.Subtasks[46].Text;
				Done47 = t.Subtasks[46].Done.ToString();
			}
			if (count >= 48)
			{
				Subtask48 = t.Subtasks[47].Text;
				Done48 = t.Subtasks[47].Done.ToString();
			}
			if (count >= 49)
			{
				Subtask49 = t.Subtasks[48].Text;
				Done49 = t.Subtasks[48].Done.ToString();
			}
			if (count >= 50)
			{
				Subtask50 = t.Subtasks[49].Text;
				Done50 = t.Subtasks[49].Done.ToString();
			}
		}

		/// <summary>
		/// Builds a row from cells already split out of one CSV line; lineNumber is used only in
		/// the error message. Missing trailing cells leave their properties null, and cells past
		/// position 113 are ignored.
		/// </summary>
		public CsvTask(List<string> values, int lineNumber)
		{
			if (values.Count > 0) Text = values[0];
			if (values.Count > 1) Topic = values[1];
			if (values.Count > 2) Column = values[2];
			if (values.Count > 3) Person = values[3];
			if (values.Count > 4) Priority = values[4];
			if (values.Count > 5) Created = values[5];
			if (values.Count > 6) Deadline = values[6];
			if (values.Count > 7) Completed = values[7];
			if (values.Count > 8) Canceled = values[8];
			if (values.Count > 9) Estimate = values[9];
			if (values.Count > 10) Points = values[10];
			if (values.Count > 11) Progress = values[11];
			if (values.Count > 12) Link = values[12];
			if (values.Count > 13) Tags = values[13];
			// i starts at the Tags position (13) and is increased before each read, so Subtask1
			// takes position 14 and Done50 takes 113.
			int i = 13;
			i++;
			if (values.Count > i) Subtask1 = values[i];
			i++;
			if (values.Count > i) Done1 = values[i];
			i++;
			if (values.Count > i) Subtask2 = values[i];
			i++;
			if (values.Count > i) Done2 = values[i];
			i++;
			if (values.Count > i) Subtask3 = values[i];
			i++;
			if (values.Count > i) Done3 = values[i];
			i++;
			if (values.Count > i) Subtask4 = values[i];
			i++;
			if (values.Count > i) Done4 = values[i];
			i++;
			if (values.Count > i) Subtask5 = values[i];
			i++;
			if (values.Count > i) Done5 = values[i];
			i++;
			if (values.Count > i) Subtask6 = values[i];
			i++;
			if (values.Count > i) Done6 = values[i];
			i++;
			if (values.Count > i) Subtask7 = values[i];
			i++;
			if (values.Count > i) Done7 = values[i];
			i++;
			if (values.Count > i) Subtask8 = values[i];
			i++;
			if (values.Count > i) Done8 = values[i];
			i++;
			if (values.Count > i) Subtask9 = values[i];
			i++;
			if (values.Count > i) Done9 = values[i];
			i++;
			if (values.Count > i) Subtask10 = values[i];
			i++;
			if (values.Count > i) Done10 = values[i];
			i++;
			if (values.Count > i) Subtask11 = values[i];
			i++;
			if (values.Count > i) Done11 = values[i];
			i++;
			if (values.Count > i) Subtask12 = values[i];
			i++;
			if (values.Count > i) Done12 = values[i];
			i++;
			if (values.Count > i) Subtask13 = values[i];
			i++;
			if (values.Count > i) Done13 = values[i];
			i++;
			if (values.Count > i) Subtask14 = values[i];
			i++;
			if (values.Count > i) Done14 = values[i];
			i++;
			if (values.Count > i) Subtask15 = values[i];
			i++;
			if (values.Count > i) Done15 = values[i];
			i++;
			if (values.Count > i) Subtask16 = values[i];
			i++;
			if (values.Count > i) Done16 = values[i];
			i++;
			if (values.Count > i) Subtask17 = values[i];
			i++;
			if (values.Count > i) Done17 = values[i];
			i++;
			if (values.Count > i) Subtask18 = values[i];
			i++;
			if (values.Count > i) Done18 = values[i];
			i++;
			if (values.Count > i) Subtask19 = values[i];
			i++;
			if (values.Count > i) Done19 = values[i];
			i++;
			if (values.Count > i) Subtask20 = values[i];
			i++;
			if (values.Count > i) Done20 = values[i];
			i++;
			if (values.Count > i) Subtask21 = values[i];
			i++;
			if (values.Count > i) Done21 = values[i];
			i++;
			if (values.Count > i) Subtask22 = values[i];
			i++;
			if (values.Count > i) Done22 = values[i];
			i++;
			if (values.Count > i) Subtask23 = values[i];
			i++;
			if (values.Count > i) Done23 = values[i];
			i++;
			if (values.Count > i) Subtask24 = values[i];
			i++;
			if (values.Count > i) Done24 = values[i];
			i++;
			if (values.Count > i) Subtask25 = values[i];
			i++;
			if (values.Count > i) Done25 = values[i];
			i++;
			if (values.Count > i) Subtask26 = values[i];
			i++;
			if (values.Count > i) Done26 = values[i];
			i++;
			if (values.Count > i) Subtask27 = values[i];
			i++;
			if (values.Count > i) Done27 = values[i];
			i++;
			if (values.Count > i) Subtask28 = values[i];
			i++;
			if (values.Count > i) Done28 = values[i];
			i++;
			if (values.Count > i) Subtask29 = values[i];
			i++;
			if (values.Count > i) Done29 = values[i];
			i++;
			if (values.Count > i) Subtask30 = values[i];
			i++;
			if (values.Count > i) Done30 = values[i];
			i++;
			if (values.Count > i) Subtask31 = values[i];
			i++;
			if (values.Count > i) Done31 = values[i];
			i++;
			if (values.Count > i) Subtask32 = values[i];
			i++;
			if (values.Count > i) Done32 = values[i];
			i++;
			if (values.Count > i) Subtask33 = values[i];
			i++;
			if (values.Count > i) Done33 = values[i];
			i++;
			if (values.Count > i) Subtask34 = values[i];
			i++;
			if (values.Count > i) Done34 = values[i];
			i++;
			if (values.Count > i) Subtask35 = values[i];
			i++;
			if (values.Count > i) Done35 = values[i];
			i++;
			if (values.Count > i) Subtask36 = values[i];
			i++;
			if (values.Count > i) Done36 = values[i];
			i++;
			if (values.Count > i) Subtask37 = values[i];
			i++;
			if (values.Count > i) Done37 = values[i];
			i++;
			if (values.Count > i) Subtask38 = values[i];
			i++;
			if (values.Count > i) Done38 = values[i];
			i++;
			if (values.Count > i) Subtask39 = values[i];
			i++;
			if (values.Count > i) Done39 = values[i];
			i++;
			if (values.Count > i) Subtask40 = values[i];
			i++;
			if (values.Count > i) Done40 = values[i];
			i++;
			if (values.Count > i) Subtask41 = values[i];
			i++;
			if (values.Count > i) Done41 = values[i];
			i++;
			if (values.Count > i) Subtask42 = values[i];
			i++;
			if (values.Count > i) Done42 = values[i];
			i++;
			if (values.Count > i) Subtask43 = values[i];
			i++;
			if (values.Count > i) Done43 = values[i];
			i++;
			if (values.Count > i) Subtask44 = values[i];
			i++;
			if (values.Count > i) Done44 = values[i];
			i++;
			if (values.Count > i) Subtask45 = values[i];
			i++;
			if (values.Count > i) Done45 = values[i];
			i++;
			if (values.Count > i) Subtask46 = values[i];
			i++;
			if (values.Count > i) Done46 = values[i];
			i++;
			if (values.Count > i) Subtask47 = values[i];
			i++;
			if (values.Count > i) Done47 = values[i];
			i++;
			if (values.Count > i) Subtask48 = values[i];
			i++;
			if (values.Count > i) Done48 = values[i];
			i++;
			if (values.Count > i) Subtask49 = values[i];
			i++;
			if (values.Count > i) Done49 = values[i];
			i++;
			if (values.Count > i) Subtask50 = values[i];
			i++;
			if (values.Count > i) Done50 = values[i];

			// Validation is one if/else chain, so only the first failing cell is reported, in this
			// order: Text, Column, Priority, Created, Deadline, Completed, Estimate, Points,
			// Progress, then Done1 to Done50. ok becomes true only when the chain reaches its last
			// else.
			string wrongColumn = string.Empty;
			bool ok = false;

			if (string.IsNullOrWhiteSpace(Text))
			{
				wrongColumn = "Text";
			}
			else if (string.IsNullOrWhiteSpace(Column))
			{
				wrongColumn = "Column";
			}
			else
			{
				TaskPriority p;
				// Any letter case of a member name passes; Enum.TryParse also accepts numeric
				// strings.
				if (!string.IsNullOrWhiteSpace(Priority) && !System.Enum.TryParse(Priority, true, out p))
				{
					wrongColumn = "Priority";
				}
				else
				{
					System.DateTime dt;
					// No blank check comes first here, so a missing or empty Created cell fails.
					if (!System.DateTime.TryParse(Created, out dt))
					{
						wrongColumn = "Created";
					}
					else if (!string.IsNullOrWhiteSpace(Deadline) && !System.DateTime.TryParse(Deadline, out dt))
					{
						wrongColumn = "Deadline";
					}
					else if (!string.IsNullOrWhiteSpace(Completed) && !System.DateTime.TryParse(Completed, out dt))
					{
						wrongColumn = "Completed";
					}
					else
					{
						double d;
						// A blank estimate passes; otherwise the text must parse as a double in
						// the current culture.
						if (!string.IsNullOrWhiteSpace(Estimate) && !double.TryParse(Estimate, out d))
						{
							wrongColumn = "Estimate";
						}
						else
						{
							int n;
							if (!string.IsNullOrWhiteSpace(Points) && !int.TryParse(Points, out n))
							{
								wrongColumn = "Points";
							}
							else
							{
								int prog;
								if (!string.IsNullOrWhiteSpace(Progress) && !int.TryParse(Progress, out prog))
								{
									wrongColumn = "Progress";
								}
								else
								{
									// A Done cell is checked only when its Subtask cell has text;
									// since TryParseBool treats blank as false, a subtask with an
									// empty Done cell still passes. The parsed values are thrown
									// away, because this only checks the row.
									bool result;
									if (!string.IsNullOrWhiteSpace(Subtask1) && !TryParseBool(Done1, out result))
									{
										wrongColumn = "Done1";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask2) && !TryParseBool(Done2, out result))
									{
										wrongColumn = "Done2";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask3) && !TryParseBool(Done3, out result))
									{
										wrongColumn = "Done3";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask4) && !TryParseBool(Done4, out result))
									{
										wrongColumn = "Done4";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask5) && !TryParseBool(Done5, out result))
									{
										wrongColumn = "Done5";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask6) && !TryParseBool(Done6, out result))
									{
										wrongColumn = "Done6";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask7) && !TryParseBool(Done7, out result))
									{
										wrongColumn = "Done7";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask8) && !TryParseBool(Done8, out result))
									{
										wrongColumn = "Done8";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask9) && !TryParseBool(Done9, out result))
									{
										wrongColumn = "Done9";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask10) && !TryParseBool(Done10, out result))
									{
										wrongColumn = "Done10";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask11) && !TryParseBool(Done11, out result))
									{
										wrongColumn = "Done11";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask12) && !TryParseBool(Done12, out result))
									{
										wrongColumn = "Done12";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask13) && !TryParseBool(Done13, out result))
									{
										wrongColumn = "Done13";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask14) && !TryParseBool(Done14, out result))
									{
										wrongColumn = "Done14";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask15) && !TryParseBool(Done15, out result))
									{
										wrongColumn = "Done15";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask16) && !TryParseBool(Done16, out result))
									{
										wrongColumn = "Done16";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask17) && !TryParseBool(Done17, out result))
									{
										wrongColumn = "Done17";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask18) && !TryParseBool(Done18, out result))
									{
										wrongColumn = "Done18";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask19) && !TryParseBool(Done19, out result))
									{
										wrongColumn = "Done19";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask20) && !TryParseBool(Done20, out result))
									{
										wrongColumn = "Done20";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask21) && !TryParseBool(Done21, out result))
									{
										wrongColumn = "Done21";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask22) && !TryParseBool(Done22, out result))
									{
										wrongColumn = "Done22";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask23) && !TryParseBool(Done23, out result))
									{
										wrongColumn = "Done23";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask24) && !TryParseBool(Done24, out result))
									{
										wrongColumn = "Done24";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask25) && !TryParseBool(Done25, out result))
									{
										wrongColumn = "Done25";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask26) && !TryParseBool(Done26, out result))
									{
										wrongColumn = "Done26";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask27) && !TryParseBool(Done27, out result))
									{
										wrongColumn = "Done27";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask28) && !TryParseBool(Done28, out result))
									{
										wrongColumn = "Done28";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask29) && !TryParseBool(Done29, out result))
									{
										wrongColumn = "Done29";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask30) && !TryParseBool(Done30, out result))
									{
										wrongColumn = "Done30";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask31) && !TryParseBool(Done31, out result))
									{
										wrongColumn = "Done31";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask32) && !TryParseBool(Done32, out result))
									{
										wrongColumn = "Done32";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask33) && !TryParseBool(Done33, out result))
									{
										wrongColumn = "Done33";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask34) && !TryParseBool(Done34, out result))
									{
										wrongColumn = "Done34";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask35) && !TryParseBool(Done35, out result))
									{
										wrongColumn = "Done35";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask36) && !TryParseBool(Done36, out result))
									{
										wrongColumn = "Done36";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask37) && !TryParseBool(Done37, out result))
									{
										wrongColumn = "Done37";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask38) && !TryParseBool(Done38, out result))
									{
										wrongColumn = "Done38";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask39) && !TryParseBool(Done39, out result))
									{
										wrongColumn = "Done39";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask40) && !TryParseBool(Done40, out result))
									{
										wrongColumn = "Done40";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask41) && !TryParseBool(Done41, out result))
									{
										wrongColumn = "Done41";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask42) && !TryParseBool(Done42, out result))
									{
										wrongColumn = "Done42";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask43) && !TryParseBool(Done43, out result))
									{
										wrongColumn = "Done43";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask44) && !TryParseBool(Done44, out result))
									{
										wrongColumn = "Done44";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask45) && !TryParseBool(Done45, out result))
									{
										wrongColumn = "Done45";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask46) && !TryParseBool(Done46, out result))
									{
										wrongColumn = "Done46";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask47) && !TryParseBool(Done47, out result))
									{
										wrongColumn = "Done47";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask48) && !TryParseBool(Done48, out result))
									{
										wrongColumn = "Done48";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask49) && !TryParseBool(Done49, out result))
									{
										wrongColumn = "Done49";
									}
									else if (!string.IsNullOrWhiteSpace(Subtask50) && !TryParseBool(Done50, out result))
									{
										wrongColumn = "Done50";
									}
									else
									{
										ok = true;
									}
								}
							}
						}
					}
				}
			}

			if (!ok)
			{
				throw new System.Runtime.Serialization.InvalidDataContractException("Wrong data at line " + lineNumber + ", column \"" + wrongColumn + "\"");
			}
		}

		/// <summary>
		/// Tries bool.TryParse first, which takes "true" or "false" in any case. Failing that, "0",
		/// null or whitespace give false and "1" gives true, all as success. Anything else, such as
		/// "yes", returns false with result false. The "0" and "1" checks are exact, so " 1" is
		/// rejected.
		/// </summary>
		public static bool TryParseBool(string value, out bool result)
		{
			bool ok = bool.TryParse(value, out result);
			if (!ok)
			{
				if (value == "0" || string.IsNullOrWhiteSpace(value))
				{
					ok = true;
					result = false;
				}
				if (value == "1")
				{
					ok = true;
					result = true;
				}
			}
			return ok;
		}

		/// <summary>
		/// A forward-only cursor over regex matches. The enumerator starts before the first match,
		/// so Next must be called once before Current, IsDelimiter or IsEol give a token.
		/// </summary>
		private class Scanner
		{
			/// <summary>
			/// Enumerator over every match of the tokenizing pattern in the input text, in order.
			/// </summary>
			private IEnumerator<Match> Tokenizer { get; set; }
			/// <summary>
			/// Returns empty once the input is used up; otherwise the text of the current token.
			/// </summary>
			public string Current
			{
				get
				{
					if (!HasData)
					{
						return string.Empty;
					}
					// Groups are searched from last to first, so the one alternative that matched
					// wins over group 0, the whole match. A quoted field gives its inner text with
					// doubled quotes collapsed, e.g. "a""b" becomes a"b, and an empty quoted field
					// "" gives an empty string because group 1 succeeds with no characters.
					return Tokenizer.Current.Groups.Cast<Group>().Reverse().First((g) => g.Success)
									.Value.Replace("\"\"", "\"");
				}
			}

			/// <summary>
			/// Once MoveNext has returned false, HasData stays false and MoveNext is not called
			/// again, because the &amp;&amp; stops at the first operand.
			/// </summary>
			public void Next()
			{
				HasData = HasData && Tokenizer.MoveNext();
			}

			/// <summary>
			/// True from construction until the enumerator runs out; not a sign that Next has
			/// already been called.
			/// </summary>
			public bool HasData { get; private set; }

			/// <summary>
			/// Group 2 is the delimiter alternative of the pattern.
			/// </summary>
			public bool IsDelimiter
			{
				get
				{
					return HasData && Tokenizer.Current.Groups[2].Success;
				}
			}

			/// <summary>
			/// Group 3 matches one line break as one token: "\n", "\n\r", "\r\n" or "\r".
			/// </summary>
			public bool IsEol
			{
				get
				{
					return HasData && Tokenizer.Current.Groups[3].Success;
				}
			}

			/// <summary>
			/// Builds one alternation of quoted field, delimiter, line end and unquoted run, in
			/// that order, so a quote starts a quoted token before anything else is tried. The
			/// delimiter is inserted both as a pattern and inside a character class without
			/// escaping, so it must mean itself in both places, as "," or ";" do.
			/// </summary>
			public Scanner(string delimiter, string data)
			{
				var pattern = string.Join("|"
					, "\"((?:\"\"|[^\"])*)\""  //Quoted 
					, "(" + delimiter + ")"			   //Delimiter
					, "(\\n\\r?|\\r\\n?)"      //EOL 
					, "([^\"\\n\\r" + delimiter + "]+)");  //Non-quoted 

				// Matches finds each next match from where the last one ended, so characters no
				// alternative accepts, such as an unpaired quote, produce no token and are
				// skipped.
				Tokenizer = System.Text.RegularExpressions.Regex.Matches(data, pattern
						, RegexOptions.Compiled | RegexOptions.Singleline)
							.Cast<Match>().GetEnumerator();
				// Set before any MoveNext so that the first Next call moves onto the first match.
				HasData = true;
			}

		}
	}
}
