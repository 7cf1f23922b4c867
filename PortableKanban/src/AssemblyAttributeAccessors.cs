using System.Reflection;

namespace PortableKanban
{
	/// <summary>
	/// The program's own assembly attributes, which the project file sets.
	/// </summary>
	internal static class AssemblyAttributeAccessors
	{
		private static readonly Assembly _assembly = typeof(AssemblyAttributeAccessors).Assembly;

		public static string AssemblyVersion
		{
			get { return _assembly.GetName().Version.ToString(); }
		}

		public static string AssemblyCopyright
		{
			// When the assembly carries no such attribute, GetCustomAttribute yields null and this
			// getter throws; the description and product getters below behave the same way.
			get { return _assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright; }
		}

		public static string AssemblyDescription
		{
			get { return _assembly.GetCustomAttribute<AssemblyDescriptionAttribute>().Description; }
		}

		public static string AssemblyProduct
		{
			get { return _assembly.GetCustomAttribute<AssemblyProductAttribute>().Product; }
		}
	}
}
