using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PortableKanban
{
	/// <summary>
	/// A property-grid object built at run time: each CustomProperty added shows as one property.
	/// A CustomClass held as a property's value shows as an expandable node.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class CustomClass : CustomTypeDescriptor
	{
		private readonly List<CustomProperty> _properties = new List<CustomProperty>();

		public void Add(CustomProperty property)
		{
			_properties.Add(property);
		}

		public override TypeConverter GetConverter()
		{
			return new ExpandableObjectConverter();
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		/// <summary>
		/// Only the properties that carry every given attribute (the grid asks for browsable ones).
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptor[] descriptors = _properties.Select((p, i) => new CustomPropertyDescriptor(p, i))
				.Where(d => attributes == null || d.Attributes.Contains(attributes)).ToArray();
			return new PropertyDescriptorCollection(descriptors);
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		/// <summary>
		/// Nested nodes show no text of their own beside the expand box.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}

		private sealed class CustomPropertyDescriptor : PropertyDescriptor
		{
			private readonly CustomProperty _property;

			public CustomPropertyDescriptor(CustomProperty property, int index)
				: base("Property" + index, new Attribute[] { new DisplayNameAttribute(property.DisplayName), new DescriptionAttribute(property.Description),
					new BrowsableAttribute(property.IsBrowsable), new ReadOnlyAttribute(property.IsReadOnly) })
			{
				_property = property;
			}

			public override Type ComponentType
			{
				get { return typeof(CustomClass); }
			}

			public override bool IsReadOnly
			{
				get { return _property.IsReadOnly; }
			}

			public override Type PropertyType
			{
				get { return _property.Value != null ? _property.Value.GetType() : typeof(object); }
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override object GetValue(object component)
			{
				return _property.Value;
			}

			public override void ResetValue(object component)
			{
			}

			/// <summary>
			/// The edited value is kept and handed to the property's callback.
			/// </summary>
			public override void SetValue(object component, object value)
			{
				_property.Value = value;
				if (_property.OnValueChanged != null)
				{
					_property.OnValueChanged(value);
				}
				OnValueChanged(component, EventArgs.Empty);
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// One entry of a CustomClass: its value, how the grid shows it and the callback that receives
	/// an edited value (null when nothing needs to know).
	/// </summary>
	public sealed class CustomProperty
	{
		public CustomProperty(object value, string displayName, string description, bool browsable, bool readOnly, Action<object> onValueChanged)
		{
			Value = value;
			DisplayName = displayName;
			Description = description;
			IsBrowsable = browsable;
			IsReadOnly = readOnly;
			OnValueChanged = onValueChanged;
		}

		public object Value { get; set; }

		public string DisplayName { get; private set; }

		public string Description { get; private set; }

		public bool IsBrowsable { get; private set; }

		public bool IsReadOnly { get; private set; }

		public Action<object> OnValueChanged { get; private set; }
	}
}
