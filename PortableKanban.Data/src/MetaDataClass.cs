/*
 * Holds schema metadata: the schema version, when and by whom it was last modified and last
 * checked, and a tick stamp. Id always returns the fixed MetaDataId and ignores assignments, so
 * every instance reports the same identity. The other setters store values directly, with no
 * change notification and no null handling.
 */
namespace PortableKanban.Data
{
    using System;

    [Serializable]
    public sealed class MetaDataClass : IKanbanObject<MetaDataClass>
    {
        private Version _schemaVersion = new Version(1, 0, 0, 0);
        /// <summary>
        /// The defaults DateTime.MinValue and Guid.Empty remain until a setter assigns a value.
        /// </summary>
        private DateTime _schemaVersionModified = DateTime.MinValue;
        private Guid _schemaVersionModifiedBy = Guid.Empty;
        private DateTime _schemaVersionChecked = DateTime.MinValue;
        private Guid _schemaVersionCheckedBy = Guid.Empty;
        private long _timeStamp = DateTime.UtcNow.Ticks;

        public static Guid MetaDataId = new Guid("ffffffff-ffff-ffff-ffff-ffffffffffff");

        public Guid Id
        {
            get { return MetaDataId; }
            set { }
        }

        public Version SchemaVersion
        {
            get { return _schemaVersion; }
            set { _schemaVersion = value; }
        }

        public DateTime SchemaVersionModified
        {
            get { return _schemaVersionModified; }
            set { _schemaVersionModified = value; }
        }

        public Guid SchemaVersionModifiedBy
        {
            get { return _schemaVersionModifiedBy; }
            set { _schemaVersionModifiedBy = value; }
        }

        public DateTime SchemaVersionChecked
        {
            get { return _schemaVersionChecked; }
            set { _schemaVersionChecked = value; }
        }

        public Guid SchemaVersionCheckedBy
        {
            get { return _schemaVersionCheckedBy; }
            set { _schemaVersionCheckedBy = value; }
        }

        public long TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        /// <summary>
        /// Copies every backing field; Id needs no copy because it is constant, and the clone
        /// shares the same Version instance.
        /// </summary>
        public MetaDataClass DeepClone()
        {
            return new MetaDataClass
            {
                _schemaVersion = this._schemaVersion,
                _schemaVersionModified = this._schemaVersionModified,
                _schemaVersionModifiedBy = this._schemaVersionModifiedBy,
                _schemaVersionChecked = this._schemaVersionChecked,
                _schemaVersionCheckedBy = this._schemaVersionCheckedBy,
                _timeStamp = this._timeStamp,
            };
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is MetaDataClass)) return false;
            var other = obj as MetaDataClass;
            // Compares all stored fields except Id, which is the same on every instance.
            return _schemaVersion.Equals(other._schemaVersion)
                && _schemaVersionModified.Equals(other._schemaVersionModified)
                && _schemaVersionModifiedBy.Equals(other._schemaVersionModifiedBy)
                && _schemaVersionChecked.Equals(other._schemaVersionChecked)
                && _schemaVersionCheckedBy.Equals(other._schemaVersionCheckedBy)
                && _timeStamp.Equals(other._timeStamp);
        }

        /// <summary>
        /// Hashes only the timestamp, which Equals also compares, so equal instances hash alike;
        /// assigning TimeStamp changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return _timeStamp.GetHashCode();
        }
    }
}
