/*
 * Property-only marker attribute with no data, at most once per property.
 */
using System;

namespace PortableKanban.Data
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class PluginSettingAttribute : Attribute
    {
        public PluginSettingAttribute()
        {
        }
    }
}
