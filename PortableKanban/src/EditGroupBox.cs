using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PortableKanban.Data;

namespace PortableKanban
{
	/// <summary>
	/// Chooses the members of a group among the other persons.
	/// </summary>
	public sealed class EditGroupBox : Form
	{
		private readonly CheckedListBox _persons = new CheckedListBox() { CheckOnClick = true, DisplayMember = "Name" };

		public EditGroupBox(string name, Guid id, List<Person> persons, List<Guid> members)
		{
			foreach (Person person in persons.Where(x => x.Id != id))
			{
				_persons.Items.Add(person, members != null && members.Contains(person.Id));
			}

			DialogLayout.Build(this, "Members of " + name, _persons, new Size(300, 350));
		}

		/// <summary>
		/// The ids of the checked persons.
		/// </summary>
		public List<Guid> Members
		{
			get { return _persons.CheckedItems.Cast<Person>().Select(x => x.Id).ToList(); }
		}
	}
}
