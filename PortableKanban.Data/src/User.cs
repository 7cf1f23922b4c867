/*
 * Defines a serializable kanban user that raises PropertyChanged through one SetField helper and
 * validates its name through IDataErrorInfo. Every setter goes through SetField, which compares
 * the old and new values and raises the event only on a real change. The password is stored only
 * as EncryptedPassword, and Password converts to and from it through Crypto on each access. Equals
 * compares every persisted field but hashing uses only Id, and DeepClone copies the backing fields
 * without raising any events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

namespace PortableKanban.Data
{
    [Serializable]
    public sealed class User : IKanbanObject<User>, IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Static and shared by all instances; IsAdmin ignores it and checks only the Id.
        /// </summary>
        public static string AdminName = "Administrator";
        /// <summary>
        /// The identity IsAdmin tests against; any User whose Id equals this value counts as admin
        /// whatever its Role.
        /// </summary>
        public static Guid AdminId = new Guid("E8E29158-D70D-44B1-A1BA-4949D52790A0");

        /// <summary>
        /// A fresh id for each new user; DeepClone overwrites it with the source's id.
        /// </summary>
        private Guid _id = Guid.NewGuid();
        private string _name = "New User";
        private string _initials = string.Empty;
        private string _email = string.Empty;
        private string _encryptedPassword = string.Empty;
        private UserRole _role = UserRole.User;
        /// <summary>
        /// Creation time in UTC ticks; no setter in this class refreshes it when other properties
        /// change.
        /// </summary>
        private long _timeStamp = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Validation messages keyed by property name, filled only by the IDataErrorInfo indexer;
        /// DeepClone does not copy it and Equals does not compare it.
        /// </summary>
        private Dictionary<string, string> _errors = new Dictionary<string, string>();

        public Guid Id
        {
            get { return _id; }
            set { SetField(ref _id, value); }
        }

        public string Name
        {
            get { return _name; }
            // Null becomes an empty string, so Equals can call _name.Equals without a null check
            // and the Name validation reports it as empty.
            set { SetField(ref _name, value ?? string.Empty); }
        }

        public string Initials
        {
            get { return _initials; }
            set { SetField(ref _initials, value ?? string.Empty); }
        }

        [DisplayName("E-mail")]
        public string Email
        {
            get { return _email; }
            set { SetField(ref _email, value ?? string.Empty); }
        }

        [DataMember(Name = "Password")]
        [Browsable(false)]
        public string EncryptedPassword
        {
            get { return _encryptedPassword; }
            // The notification is raised as "Password", not as this property's own name, so
            // bindings to Password refresh when the stored value changes.
            set { SetField(ref _encryptedPassword, value ?? string.Empty, "Password"); }
        }

        [IgnoreDataMember]
        public string Password
        {
            // Computed on every read from EncryptedPassword, since there is no plain field; the
            // setter therefore ends up in EncryptedPassword's setter and its change notification.
            get { return Crypto.Decrypt(EncryptedPassword); }
            set { EncryptedPassword = Crypto.Encrypt(value); }
        }        
        
        public UserRole Role
        {
            get { return _role; }
            set { SetField(ref _role, value); }
        }

        public long TimeStamp
        {
            get { return _timeStamp; }
            set { SetField(ref _timeStamp, value); }
        }

        public User DeepClone()
        {
            // The initializer writes backing fields directly, so the clone raises no
            // PropertyChanged; it starts with no subscribers and an empty error map. Field
            // initializers run first, so the new Guid and timestamp are replaced by the source's
            // values.
            return new User
            {
                _id = _id,
                _name = _name,
                _initials = _initials,
                _email = _email,
                _encryptedPassword = _encryptedPassword,
                _role = _role,
                _timeStamp = _timeStamp
            };
        }

        [IgnoreDataMember]
        public bool IsAdmin
        {
            get { return Id == AdminId; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var objAsUser = obj as User;
            if (objAsUser != null)
            {
                // Every persisted field must match, so two users with the same Id but different
                // Names are not equal.
                return (_id.Equals(objAsUser._id))
                       && (_name.Equals(objAsUser._name))
                       && (_initials.Equals(objAsUser._initials))
                       && (_email.Equals(objAsUser._email))
                       && (_encryptedPassword.Equals(objAsUser._encryptedPassword))
                       && (_role.Equals(objAsUser._role))
                       && (_timeStamp.Equals(objAsUser._timeStamp));
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashing only Id stays consistent with Equals because equal users always share an Id;
            // changing Id after the user is stored in a hashed collection leaves it under its old
            // hash.
            return _id.GetHashCode();
        }

        #region IDataErrorInfo

        string IDataErrorInfo.Error
        {
            get
            {
                // Joins non-empty messages in key order with no separator, e.g. "Name: Name should
                // not be empty". It shows only what the indexer has stored, so it is empty until
                // the indexer has run.
                var stringBuilder = new StringBuilder();
                foreach (var key in _errors.Keys.OrderBy(x => x))
                {
                    if (_errors[key] != string.Empty)
                    {
                        stringBuilder.Append(key);
                        stringBuilder.Append(": ");
                        stringBuilder.Append(_errors[key]);
                    }
                }

                return stringBuilder.ToString();
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                var error = string.Empty;

                // Only Name is validated; any other column name returns empty and leaves _errors
                // untouched. The result is also stored so that Error can report it.
                if (columnName == "Name")
                {
                    if (string.IsNullOrWhiteSpace(Name))
                        error = "Name should not be empty";

                    _errors["Name"] = error;
                }

                return error;
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The default comparer gives value equality for Guid, string, enum and long; an
            // unchanged value raises no event and returns false.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                return true;
            }

            return false;
        }

        #endregion
    }
}
