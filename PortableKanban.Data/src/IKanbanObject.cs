/*
 * Contract for stored entities: Guid key, timestamp and deep copy.
 */
using System;

namespace PortableKanban.Data
{
    public interface IKanbanObject<T>
    {
        Guid Id { get; set; }
        long TimeStamp { get; set; }
        T DeepClone();
    }
}
