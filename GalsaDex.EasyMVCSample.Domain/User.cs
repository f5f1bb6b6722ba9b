/*
 * Holds a user's name, login id, password and Guid id, plus an untyped set of that user's
 * contacts, all as virtual pass-through properties with no checks.
 */
using System;
using System.Collections.Generic;
using Iesi.Collections;

namespace GalsaDex.EasyMVCSample.Domain
{
    public class User
    {
		
		private string _name;
		private string _userId;
		private string _password;
		private Guid _userUid = Guid.Empty;
		
		/// <summary>
		/// Stays null until assigned, so a new User returns null from Contacts and callers must
		/// supply a set before adding.
		/// </summary>
		private Iesi.Collections.ISet _contacts = null;
		
		public User()
		{ }
		
		public virtual Guid  UserUid {
				get { return _userUid; }
				set { _userUid = value; }
				}
		
		public virtual string  Name {
				get { return _name; }
				set { _name = value; }
				}
		
		public virtual string  UserId {
				get { return _userId; }
				set { _userId = value; }
				}
		
		public virtual string  Password {
				get { return _password; }
				set { _password = value; }
				}
		
		public virtual Iesi.Collections.ISet Contacts {
				get { return _contacts; }
				set { _contacts = value; }
				}
		
    }
}
