/*
 * Holds one contact's details: a name, five address lines, three phone numbers, an identifying
 * Guid and a reference to the owning User. Each value is a property that reads and writes its own
 * private field without checks or conversion. Every member is virtual, so a subclass can override
 * any accessor. Linking to a User here does not touch that user's Contacts set, so the two sides
 * stay separate.
 */
using System;
namespace GalsaDex.MVCSample.Domain
{
    public class Contact
    {
        public Contact() { }
        /// <summary>
        /// Setting this does not add the contact to the user's Contacts set; the caller must update
        /// both sides.
        /// </summary>
        private User _user;
        private string _name;
        /// <summary>
        /// All string fields start as null and are stored exactly as given, so null, empty or
        /// untrimmed values pass through unchanged.
        /// </summary>
        private string _addressLine1;
        private string _addressLine2;
        private string _addressLine3;
        private string _addressLine4;
        private string _addressLine5;
        private string _homePhoneNumber;
        private string _workPhoneNumber;
        private string _mobilePhoneNumber;
        /// <summary>
        /// Starts as Guid.Empty, and no code here generates an id, so a new Contact reports the
        /// empty Guid until one is assigned.
        /// </summary>
        private Guid _contactUid = Guid.Empty;
        public virtual Guid ContactUid
        {
            get { return _contactUid; }
            set { _contactUid = value; }
        }
        public virtual User User
        {
            get { return _user; }
            set { _user = value; }
        }
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public virtual string AddressLine1
        {
            get { return _addressLine1; }
            set { _addressLine1 = value; }
        }
        public virtual string AddressLine2
        {
            get { return _addressLine2; }
            set { _addressLine2 = value; }
        }
        public virtual string AddressLine3
        {
            get { return _addressLine3; }
            set { _addressLine3 = value; }
        }
        public virtual string AddressLine4
        {
            get { return _addressLine4; }
            set { _addressLine4 = value; }
        }
        public virtual string AddressLine5
        {
            get { return _addressLine5; }
            set { _addressLine5 = value; }
        }
        public virtual string HomePhoneNumber
        {
            get { return _homePhoneNumber; }
            set { _homePhoneNumber = value; }
        }
        public virtual string WorkPhoneNumber
        {
            get { return _workPhoneNumber; }
            set { _workPhoneNumber = value; }
        }
        public virtual string MobilePhoneNumber
        {
            get { return _mobilePhoneNumber; }
            set { _mobilePhoneNumber = value; }
        }
    }
}
