using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PortableKanban.Data
{
	/// <summary>
	/// Defines task sort order
	/// </summary>
	[Serializable]
	public sealed class TaskSortOrder
	{
		/// <summary>
		/// Indicates whether the sorting is enabled or disabled
		/// </summary>
		public bool AutoSort { get; set; }

		/// <summary>
		/// Order of sorting parameters
		/// </summary>
		public List<Parameter> Parameters { get; set; }

		/// <summary>
		/// Creates a new instance of the TaskSortOrder class
		/// </summary>
		public TaskSortOrder()
		{
			AutoSort = false;
			Parameters = new List<Parameter>();
		}

		/// <summary>
		/// Creates a new TaskSortOrder object with the default settings
		/// </summary>
		public static TaskSortOrder Default
		{
			get
			{
				return new TaskSortOrder
					{
						Parameters =
						{
							new Parameter { Field = FieldOption.Completed, SortOrder = SortOrderOption.Descending },
							new Parameter { Field = FieldOption.Deadline, SortOrder = SortOrderOption.Ascending },
							new Parameter { Field = FieldOption.Priority, SortOrder = SortOrderOption.Descending },
							new Parameter { Field = FieldOption.Topic, SortOrder = SortOrderOption.Ascending },
							new Parameter { Field = FieldOption.Person, SortOrder = SortOrderOption.Ascending }
						}
					};
			}
		}

		/// <summary>
		/// Creates a copy of the specified TaskSortOrder object
		/// </summary>
		public TaskSortOrder DeepClone()
		{
			return new TaskSortOrder
			{
				AutoSort = AutoSort,
				Parameters = Parameters.Select(x => new Parameter { Field = x.Field, SortOrder = x.SortOrder }).ToList()
			};
		}

		/// <summary>
		/// Indicates whether some other TaskSortOrder object is equal to this one
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			
			if (obj is TaskSortOrder)
			{
				var sortOrder = obj as TaskSortOrder;
				return AutoSort.Equals(sortOrder.AutoSort) && Parameters.SequenceEqual(sortOrder.Parameters);
			}

			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type
		/// </summary>
		public override int GetHashCode()
		{
			return AutoSort.GetHashCode();
		}

		/// <summary>
		/// Provides parameters for sorting tasks
		/// </summary>
		[Serializable]
		public sealed class Parameter
		{
			/// <summary>
			/// Task field to be sorted by
			/// </summary>
			public FieldOption Field { get; set; }

			/// <summary>
			/// Sort order (ascending/descending)
			/// </summary>
			public SortOrderOption SortOrder { get; set; }

			/// <summary>
			/// Creates a new instance of the Parameter class
			/// </summary>
			public Parameter()
			{
				Field = FieldOption.None;
				SortOrder = SortOrderOption.Ascending;
			}

			/// <summary>
			/// Indicates whether some other Parameter object is equal to this one
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj == null)
					return false;

				if (obj is Parameter)
				{
					var parameter = obj as Parameter;
					if (Field.Equals(parameter.Field))
						return SortOrder.Equals(parameter.SortOrder);
				}

				return false;
			}

			/// <summary>
			/// Serves as a hash function for a particular type
			/// </summary>
			public override int GetHashCode()
			{
				return Field.GetHashCode();
			}
		}

		/// <summary>
		/// Defines sort order
		/// </summary>
		public enum SortOrderOption
		{
			Ascending,
			Descending
		}

		/// <summary>
		/// Defines sort fields of a Task object
		/// </summary>
		public enum FieldOption
		{
			[Description("<none>")]
			None,
			Created,
			Deadline,
			[Description("Completed/Canceled")]
			Completed,
			Topic,
			Person,
			Priority,
			Estimate,
			[Description("Spent time")]
			Spent,
			Points,
			Progress,
			[Description("Task Text")]
			Text
		}
	}
}
