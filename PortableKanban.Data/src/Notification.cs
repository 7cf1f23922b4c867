/*
 * Describes a change message: which client acted, on which object type, with what operation, and
 * which ids were affected.
 */
namespace PortableKanban.Data
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public sealed class Notification
    {
        private Notification()
        {
        }

        public Notification(Guid clientId, Type objectType, Operations operation, IEnumerable<Guid> ids)
        {
            ClientId = clientId;
            ObjectType = objectType;
            Operation = operation;
            // Copies ids into a new list so later changes to the caller's sequence do not reach
            // this notification; null yields an empty list.
            Ids = (ids != null) ? new List<Guid>(ids) : new List<Guid>();
        }

        public Guid ClientId { get; set; }

        public Type ObjectType { get; set; }

        public Operations Operation { get; set; }

        public List<Guid> Ids { get; set; }

        public enum Operations
        {
            Store,
            Delete,
            UnsubscribeFromUpdates,
        }
    }
}
