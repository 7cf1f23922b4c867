/*
 * Builds a four-column table of checked lists, check boxes and enum drop-downs from the given
 * lists and filter values and the view's own settings. On OK, it copies every control's state back
 * onto the same View object the caller passed in. Entries travel as Tuple<Guid, string> pairs, so
 * checked items map straight back to ids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;
using View = PortableKanban.Data.View;

namespace PortableKanban
{
	/// <summary>
	/// Edits a view in place: the columns it shows, the topics, persons and tags whose tasks it
	/// shows (with or without any of them), the priority range and the deadline, status and
	/// completion filters. OK writes them to the view; Cancel leaves it as it was.
	/// </summary>
	public sealed class ViewBox : Form
	{
		private readonly View _view;
		private readonly TableLayoutPanel _table = new TableLayoutPanel() { ColumnCount = 4 };
		private readonly CheckedListBox _columns;
		private readonly CheckedListBox _topics;
		private readonly CheckedListBox _persons;
		private readonly CheckedListBox _tags;
		private readonly CheckBox _withNoTopics = new CheckBox() { Text = "With no topic" };
		private readonly CheckBox _withNoPersons = new CheckBox() { Text = "With no person" };
		private readonly CheckBox _withNoTags = new CheckBox() { Text = "With no tags" };
		private readonly CheckBox _withAnyTopic = new CheckBox() { Text = "With any topic" };
		private readonly CheckBox _withAnyPerson = new CheckBox() { Text = "With any person" };
		private readonly CheckBox _withAnyTag = new CheckBox() { Text = "With any tag" };
		private readonly EnumComboBox _minPriority;
		private readonly EnumComboBox _maxPriority;
		private readonly EnumComboBox _deadline;
		private readonly EnumComboBox _status;
		private readonly EnumComboBox _completed;

		public ViewBox(List<Column> columns, List<Topic> topics, List<Person> persons, List<Tag> tags, bool withNoTopics, bool withNoPersons, bool withNoTags,
			bool withAnyTopic, bool withAnyPerson, bool withAnyTag, DeadlineOption deadline, StatusOption status, CompletedOption completed, View view)
		{
			_view = view;
			// Each list checks the entries whose ids the view already holds. An id in the view
			// with no matching entry does not appear, and OK drops it.
			_columns = CreateList(columns.Select(x => Tuple.Create(x.Id, x.Name)), view.Columns);
			_topics = CreateList(topics.Select(x => Tuple.Create(x.Id, x.Name)), view.Topics);
			_persons = CreateList(persons.Select(x => Tuple.Create(x.Id, x.Name)), view.Persons);
			_tags = CreateList(tags.Select(x => Tuple.Create(x.Id, x.Name)), view.Tags);
			_withNoTopics.Checked = withNoTopics;
			_withNoPersons.Checked = withNoPersons;
			_withNoTags.Checked = withNoTags;
			_withAnyTopic.Checked = withAnyTopic;
			_withAnyPerson.Checked = withAnyPerson;
			_withAnyTag.Checked = withAnyTag;
			// EnumComboBox selects by Array.IndexOf, so a value that is not one of the enum's
			// defined values gives index -1 and leaves the box empty.
			_minPriority = new EnumComboBox(typeof(TaskPriority), view.MinPriority);
			_maxPriority = new EnumComboBox(typeof(TaskPriority), view.MaxPriority);
			_deadline = new EnumComboBox(typeof(DeadlineOption), deadline);
			_status = new EnumComboBox(typeof(StatusOption), status);
			_completed = new EnumComboBox(typeof(CompletedOption), completed);

			for (int i = 0; i < 4; i++)
			{
				_table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
			}
			AddRow(SizeType.AutoSize, new Label() { Text = "Columns:" }, new Label() { Text = "Topics:" }, new Label() { Text = "Persons:" }, new Label() { Text = "Tags:" });
			AddRow(SizeType.Percent, _columns, _topics, _persons, _tags);
			// A null slot leaves that cell empty, so these check boxes sit under the topic, person
			// and tag lists and not under columns.
			AddRow(SizeType.AutoSize, null, _withNoTopics, _withNoPersons, _withNoTags);
			AddRow(SizeType.AutoSize, null, _withAnyTopic, _withAnyPerson, _withAnyTag);
			AddRow(SizeType.AutoSize, new Label() { Text = "Priority from:" }, new Label() { Text = "Priority to:" }, new Label() { Text = "Deadline:" }, new Label() { Text = "Status:" });
			AddRow(SizeType.AutoSize, _minPriority, _maxPriority, _deadline, _status);
			AddRow(SizeType.AutoSize, new Label() { Text = "Completed:" }, _completed, null, null);

			// Build docks the table above the OK and Cancel buttons. OkButton_Click is attached to
			// the returned OK button and runs as the dialog closes with OK.
			DialogLayout.Build(this, "View " + view.Name, _table, new Size(640, 480)).Click += OkButton_Click;
		}

		private static CheckedListBox CreateList(IEnumerable<Tuple<Guid, string>> items, List<Guid> selected)
		{
			// Items are the tuples themselves, shown through Item2 (the name), so CheckedItems
			// hands back the Guid in Item1.
			CheckedListBox list = new CheckedListBox() { CheckOnClick = true, DisplayMember = "Item2", Dock = DockStyle.Fill, IntegralHeight = false };
			foreach (Tuple<Guid, string> item in items)
			{
				list.Items.Add(item, selected.Contains(item.Item1));
			}
			return list;
		}

		private static List<Guid> Selected(CheckedListBox list)
		{
			// Ids come back in list order, which is the order of the lists passed in, not the
			// order in which they were checked.
			return list.CheckedItems.Cast<Tuple<Guid, string>>().Select(x => x.Item1).ToList();
		}

		private void AddRow(SizeType sizeType, params Control[] controls)
		{
			// Every row gets weight 100, but AutoSize rows ignore it. The lists' row is the only
			// Percent row, so it takes all the spare height.
			_table.RowStyles.Add(new RowStyle(sizeType, 100f));
			for (int i = 0; i < controls.Length; i++)
			{
				if (controls[i] != null)
				{
					controls[i].Dock = DockStyle.Fill;
					// RowCount before the increment is the index of the row being filled. The
					// first call places its controls in row 0 and then raises RowCount to 1.
					_table.Controls.Add(controls[i], i, _table.RowCount);
				}
			}
			_table.RowCount++;
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// Each list is replaced with a new one, so the view keeps no reference into the
			// dialog's controls.
			_view.Columns = Selected(_columns);
			_view.Topics = Selected(_topics);
			_view.Persons = Selected(_persons);
			_view.Tags = Selected(_tags);
			_view.WithNoTopics = _withNoTopics.Checked;
			_view.WithNoPersons = _withNoPersons.Checked;
			_view.WithNoTags = _withNoTags.Checked;
			_view.WithAnyTopic = _withAnyTopic.Checked;
			_view.WithAnyPerson = _withAnyPerson.Checked;
			_view.WithAnyTag = _withAnyTag.Checked;
			_view.MinPriority = (TaskPriority)_minPriority.Value;
			_view.MaxPriority = (TaskPriority)_maxPriority.Value;
			_view.Deadline = (DeadlineOption)_deadline.Value;
			_view.Status = (StatusOption)_status.Value;
			_view.Completed = (CompletedOption)_completed.Value;
		}
	}
}
