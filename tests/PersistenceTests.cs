/*
 * Runs GenericDao, ListPaged and TransactionManager against the sample database. The tests cover
 * store, load, list, evict and delete, then filtering, sorting, paging and counting, then commit
 * and rollback, and finally a Contact with its User. Most writes are followed by EndRequest so the
 * next read starts a new session, which means the order of steps inside each test matters. Rows
 * get a fresh GUID tag in UserId, so the asserts see only their own rows in the shared table.
 */
using System;
using System.Collections.Generic;
using GalsaDex.EasyMVC.Persistence;
using GalsaDex.EasyMVCSample.Domain;
using NHibernate;
using NHibernate.Criterion;
using Xunit;

namespace GalsaDex.EasyMVC.Tests
{
    public class PersistenceTests : DatabaseTest
    {
        [Fact]
        public void GenericDaoStoresLoadsListsEvictsAndDeletes()
        {
            GenericDao<User> dao = _persistenceManager.CreateDao<User>();
            User user = dao.Create();
            user.Name = "Ann";
            dao.Store(user);
            // Without ending the session, Load could return the same in-memory object, and the
            // assert would not show that the write reached the database.
            EndRequest();

            user = dao.Load(user.UserUid);
            Assert.Equal("Ann", user.Name);
            user.Name = "Anne";
            // Storing the loaded entity updates its row rather than adding one.
            dao.Store(user);
            EndRequest();

            Assert.Equal("Anne", dao.Load(user.UserUid).Name);
            Assert.Contains(dao.ListAll(), delegate(User u) { return u.UserUid == user.UserUid; });
            Assert.Contains(dao.ListUsingQuery("from User u where u.Name is not null"), delegate(User u) { return u.UserUid == user.UserUid; });

            // An evicted entity's changes are not flushed
            User evicted = dao.Load(user.UserUid);
            // The rename comes after Evict, so the session that EndRequest closes no longer tracks
            // the object and the row keeps "Anne".
            dao.Evict(evicted);
            evicted.Name = "Changed";
            EndRequest();
            Assert.Equal("Anne", dao.Load(user.UserUid).Name);
            EndRequest();

            // Deleted by uid alone, with no loaded entity.
            dao.Delete(user.UserUid);
            EndRequest();
            Assert.DoesNotContain(dao.ListAll(), delegate(User u) { return u.UserUid == user.UserUid; });
            EndRequest();
        }

        [Fact]
        public void ListPagedFiltersSortsPagesAndCounts()
        {
            // The tag filters the list to these five rows.
            string tag = StoreUsers("c", "a", "e", "b", "d");

            PageSettings pageSettings = new PageSettings();
            pageSettings.ColumnSorting.Add("Name", SortDirection.Ascending);
            pageSettings.PageSize = 2;
            pageSettings.CurrentPage = 1;
            pageSettings.CalculateTotal = true;
            // Sorted a,b,c,d,e; zero-based page 1 of size 2 skips 2 and takes 2, giving c,d. The
            // total is 5, all filtered rows, not the page length.
            Assert.Equal(new string[] { "c", "d" }, Names(UsersTagged(tag, pageSettings)));
            Assert.Equal(5, pageSettings.TotalItemCount);

            // The last page holds what is left, a page past it nothing
            pageSettings.CurrentPage = 2;
            // Page 2 skips 4 and gets e; page 3 skips 6 and gets nothing.
            Assert.Equal(new string[] { "e" }, Names(UsersTagged(tag, pageSettings)));
            pageSettings.CurrentPage = 3;
            Assert.Empty(UsersTagged(tag, pageSettings));
            EndRequest();
        }

        [Fact]
        public void ListPagedSortsDescendingForAnyDirectionButAscendingAndCountsOnlyWhenAsked()
        {
            string tag = StoreUsers("a", "c", "b");

            // Only Ascending sorts ascending, so None gives the same c,b,a as Descending.
            foreach (SortDirection direction in new SortDirection[] { SortDirection.Descending, SortDirection.None })
            {
                PageSettings pageSettings = new PageSettings();
                pageSettings.ColumnSorting.Add("Name", direction);
                pageSettings.PageSize = 10;
                Assert.Equal(new string[] { "c", "b", "a" }, Names(UsersTagged(tag, pageSettings)));
                // CalculateTotal was left false, so TotalItemCount keeps its default 0.
                Assert.Equal(0, pageSettings.TotalItemCount);
            }
            EndRequest();
        }

        [Fact]
        public void StartedTransactionIsCommittedAtTheEndAndRollbackLeavesTheDatabaseAsItWas()
        {
            GenericDao<User> dao = _persistenceManager.CreateDao<User>();
            string tag = Guid.NewGuid().ToString();

            // The started transaction is committed when EndRequest closes the session, so the
            // committed row stays.
            _transactionManager.StartTransaction();
            User committed = dao.Create();
            committed.Name = "committed";
            committed.UserId = tag;
            dao.Store(committed);
            EndRequest();

            // CloseActiveSession flushes the session after the rollback
            ITransaction transaction = _transactionManager.StartTransaction();
            User rolledBack = dao.Create();
            rolledBack.Name = "rolled back";
            rolledBack.UserId = tag;
            dao.Store(rolledBack);
            // The assert below expects only the committed row, so the row stored inside this
            // transaction must not survive EndRequest.
            _transactionManager.Rollback(transaction);
            EndRequest();

            PageSettings pageSettings = new PageSettings();
            pageSettings.PageSize = 10;
            Assert.Equal(new string[] { "committed" }, Names(UsersTagged(tag, pageSettings)));
            EndRequest();
        }

        [Fact]
        public void ContactIsStoredAndReadWithItsUser()
        {
            User user = new User();
            user.Name = "Owner";
            // The user is stored before the contact that refers to it, in the same session.
            _persistenceManager.CreateDao<User>().Store(user);
            GenericDao<Contact> contacts = _persistenceManager.CreateDao<Contact>();
            Contact contact = contacts.Create();
            contact.User = user;
            contact.Name = "Work";
            contact.MobilePhoneNumber = "0123";
            contacts.Store(contact);
            EndRequest();

            contact = contacts.Load(contact.ContactUid);
            Assert.Equal("0123", contact.MobilePhoneNumber);
            // The contact's User is read back through the mapping in a fresh session.
            Assert.Equal("Owner", contact.User.Name);
            EndRequest();
        }
    }
}
