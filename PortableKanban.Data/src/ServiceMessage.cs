/*
 * Models a command message from one sender id to one recipient id, with a string parameter and a
 * creation-time tick stamp. Properties are plain field accessors with no change notification, and
 * unlike CustomFieldDescriptor, Parameter accepts null. DeepClone and Equals cover all six fields,
 * while the hash uses only the Id.
 */
namespace PortableKanban.Data
{
    using System;

    [Serializable]
    public sealed class ServiceMessage : IKanbanObject<ServiceMessage>
    {
        private Guid _id = Guid.NewGuid();
        private Guid _senderId = Guid.Empty;
        private Guid _recepientId = Guid.Empty;
        /// <summary>
        /// Unused stays the command until a caller assigns Update.
        /// </summary>
        private ServiceMessageCommand _command = ServiceMessageCommand.Unused;
        private string _parameter = string.Empty;
        private long _timeStamp = DateTime.UtcNow.Ticks;

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public Guid SenderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }

        public Guid RecepientId
        {
            get { return _recepientId; }
            set { _recepientId = value; }
        }

        public ServiceMessageCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public string Parameter
        {
            get { return _parameter; }
            // No null coalescing here, so a null parameter is kept as null; DeepClone and Equals
            // both handle that case.
            set { _parameter = value; }
        }

        public long TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>
        /// string.Copy gives the clone its own string instance, unless the parameter is null. All
        /// other fields are value types and copy directly.
        /// </summary>
        public ServiceMessage DeepClone()
        {
            return new ServiceMessage
            {
                _id = this._id,
                _senderId = this._senderId,
                _recepientId = this._recepientId,
                _command = this._command,
                _parameter = this._parameter == null ? null : string.Copy(this._parameter),
                _timeStamp = this._timeStamp,
            };
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is ServiceMessage)) return false;
            var other = obj as ServiceMessage;
            return _id.Equals(other._id)
                && _senderId.Equals(other._senderId)
                && _recepientId.Equals(other._recepientId)
                && _command.Equals(other._command)
                && string.Equals(_parameter, other._parameter)
                && _timeStamp.Equals(other._timeStamp);
        }

        /// <summary>
        /// Any two messages that Equals accepts share an Id, so hashing the Id alone keeps the hash
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }
    }

    public enum ServiceMessageCommand
    {
        Unused,
        Update,
    }
}
