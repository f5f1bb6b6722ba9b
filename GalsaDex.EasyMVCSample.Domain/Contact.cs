/*
 * Holds one contact's name, five free-form address lines, home, work and mobile phone numbers, and
 * a link back to its owning User. Every property is a virtual pass-through to its field with no
 * validation, so null and empty values are stored exactly as given.
 */
using System;

namespace GalsaDex.EasyMVCSample.Domain
{
    public class Contact
    {
		/// <summary>
		/// Assigning this does not add the contact to User.Contacts, so callers must keep both
		/// sides of the link in step themselves.
		/// </summary>
		private User _user;
		private string _name;
		private string _addressLine1;
		private string _addressLine2;
		private string _addressLine3;
		private string _addressLine4;
		private string _addressLine5;
		private string _homePhoneNumber;
		private string _workPhoneNumber;
		private string _mobilePhoneNumber;
		/// <summary>
		/// Starts as Guid.Empty and nothing here generates a value, so a new contact keeps the
		/// empty id until one is assigned.
		/// </summary>
		private Guid _contactUid = Guid.Empty;
		
		public Contact()
		{ }
		
		public virtual Guid  ContactUid {
				get { return _contactUid; }
				set { _contactUid = value; }
				}
		
		public virtual User  User {
				get { return _user; }
				set { _user = value; }
				}
		
		public virtual string  Name {
				get { return _name; }
				set { _name = value; }
				}
		
		public virtual string  AddressLine1 {
				get { return _addressLine1; }
				set { _addressLine1 = value; }
				}
		
		public virtual string  AddressLine2 {
				get { return _addressLine2; }
				set { _addressLine2 = value; }
				}
		
		public virtual string  AddressLine3 {
				get { return _addressLine3; }
				set { _addressLine3 = value; }
				}
		
		public virtual string  AddressLine4 {
				get { return _addressLine4; }
				set { _addressLine4 = value; }
				}
		
		public virtual string  AddressLine5 {
				get { return _addressLine5; }
				set { _addressLine5 = value; }
				}
		
		public virtual string  HomePhoneNumber {
				get { return _homePhoneNumber; }
				set { _homePhoneNumber = value; }
				}
		
		public virtual string  WorkPhoneNumber {
				get { return _workPhoneNumber; }
				set { _workPhoneNumber = value; }
				}
		
		public virtual string  MobilePhoneNumber {
				get { return _mobilePhoneNumber; }
				set { _mobilePhoneNumber = value; }
				}
		
    }
}
