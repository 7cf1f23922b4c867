/*
 * Serializable record of a change: the sending client's id, the entity type, whether it was stored
 * or deleted, and the affected ids.
 */
using System;
using System.Collections.Generic;

namespace PortableKanban.Data
{
    [Serializable]
    public sealed class UpdateMessage
    {
        public enum UpdateOperation
        {
            Store,
            Delete
        }

        /// <summary>
        /// Private, so code outside the class must supply all four values through the public
        /// constructor.
        /// </summary>
        UpdateMessage()
        {
        }

        public UpdateMessage(Guid clientId, Type objectType, UpdateOperation operation, List<Guid> ids)
        {
            ClientId = clientId;
            ObjectType = objectType;
            Operation = operation;
            // Keeps the caller's list itself, so later changes to it show through Ids.
            Ids = ids;
        }

        public Guid ClientId { get; set; }
        public Type ObjectType { get; set; }
        public UpdateOperation Operation { get; set; }
        public List<Guid> Ids { get; set; }
    }
}
