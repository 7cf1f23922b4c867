/*
 * Holds one Column together with its Task list; both fields start null.
 */
using System.Collections.Generic;

namespace PortableKanban.Data
{
    public sealed class ViewColumn
    {
        public Column Column;

        public List<Task> Tasks;
    }
}
