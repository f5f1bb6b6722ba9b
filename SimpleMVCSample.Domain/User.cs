/*
 * Plain data holder pairing a user's identifier with a name, each exposed as an overridable
 * property backed by a private field.
 */
using System;

namespace SimpleMVCSample.Domain
{
    public class User
    {
        private string _name;
        /// <summary>
        /// Stays Guid.Empty until a caller assigns an identifier.
        /// </summary>
        private Guid _userUid = Guid.Empty;

        public User()
        {

        }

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
    }
}
