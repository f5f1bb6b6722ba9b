/*
 * Holds a user's name, login id, password, identifying Guid and an untyped set of contacts, each
 * as a virtual property over its own private field with no checks.
 */
using System;
using Iesi.Collections;
namespace GalsaDex.MVCSample.Domain
{
    public class User
    {
        public User() { }
        private string _name;
        private string _userId;
        private string _password;
        /// <summary>
        /// Stays Guid.Empty until a caller assigns an id.
        /// </summary>
        private Guid _userUid = Guid.Empty;
        /// <summary>
        /// Starts as null, not an empty set, so a new User's Contacts must be assigned before
        /// anything is added to it.
        /// </summary>
        private ISet _contacts = null;
        public virtual Guid UserUid
        {
            get { return _userUid; }
            set { _userUid = value; }
        }
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public virtual string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        public virtual string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public virtual ISet Contacts
        {
            get { return _contacts; }
            set { _contacts = value; }
        }
    }
}
