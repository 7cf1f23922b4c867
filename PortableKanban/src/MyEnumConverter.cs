/*
 * Converts values of one enum type to and from strings, using a member's DescriptionAttribute text
 * when it has one and its name otherwise.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace PortableKanban
{
	internal class MyEnumConverter: EnumConverter
	{
		private Type _enumType;

		public MyEnumConverter(Type type)
			: base(type)
		{
			_enumType = type;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// The value is turned into its member name, then into that field's attribute; e.g. a
			// member Low marked [Description("Low priority")] becomes "Low priority", while an
			// unmarked member becomes its name.
			DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(_enumType.GetField(Enum.GetName(_enumType, value)), typeof(DescriptionAttribute));
			if (description != null)
			{
				return description.Description;
			}

			return value.ToString();
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Looks for a member whose description equals the text exactly; with no match the text
			// is parsed as a member name, so both "Low priority" and "Low" give Low.
			foreach (FieldInfo fi in _enumType.GetFields())
			{
				DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
				if (description != null && (string)value == description.Description) 
				{
					return Enum.Parse(_enumType, fi.Name);
				}
			}

			return Enum.Parse(_enumType, (string)value);
		}
	}
}
