/*
 * Lists, edits, saves and deletes User entities, reading and writing them through a GenericDao
 * that PersistenceManager creates for each action. Each action leaves its result in Model and
 * sometimes names a view in ViewName. DefaultAction and Page share ListPage, which builds one
 * name-sorted page together with its settings.
 */
using System;
using GalsaDex.EasyMVC.Common;
using GalsaDex.EasyMVC.Controllers;
using GalsaDex.EasyMVC.Exceptions;
using GalsaDex.EasyMVC.Persistence;
using GalsaDex.EasyMVCSample.Domain;

namespace GalsaDex.EasyMVCSample.Controllers
{
    public class UserController : BaseController
    {
        /// <summary>
        /// With 10 users per page, zero-based page 2 holds the 21st to 30th users in name order.
        /// </summary>
        private const int UsersPerPage = 10;

        /// <summary>
        /// The first page of users, by name
        /// </summary>
        public override object DefaultAction()
        {
            Model = ListPage(0);
            return Model;
        }

        public void Page(int page)
        {
            Model = ListPage(page);
            ViewName = "page";
        }

        public void Edit(Guid userUid)
        {
            GenericDao<User> dao = PersistenceManager.CreateDao<User>();
            // Guid.Empty asks for a new, unsaved User to fill the form; WebTests shows that an
            // empty userUid field binds to it.
            if (userUid == Guid.Empty)
                Model = dao.Create();
            else
                Model = dao.Load(userUid);
        }

        public void Save(Guid userUid, string name, string userId, string password)
        {
            // Checked before any DAO call, so a missing or empty name stores nothing; WebTests
            // finds the message in the rendered response.
            if (string.IsNullOrEmpty(name))
                throw new ActionException("A user needs a name", "invalid");

            GenericDao<User> dao = PersistenceManager.CreateDao<User>();
            User user = (userUid == Guid.Empty) ? dao.Create() : dao.Load(userUid);
            user.Name = name;
            user.UserId = userId;
            user.Password = password;
            dao.Store(user);
            // After a save, WebTests expects a 302 redirect to user.mvc.
            ViewName = "list";
        }

        public void Delete(Guid[] userUids)
        {
            GenericDao<User> dao = PersistenceManager.CreateDao<User>();
            // A null array, as when the request has no userUids, deletes nothing but still goes to
            // the list.
            if (userUids != null)
            {
                foreach (Guid userUid in userUids)
                    dao.Delete(userUid);
            }
            ViewName = "list";
        }

        private PagedList<User> ListPage(int page)
        {
            PageSettings pageSettings = new PageSettings();
            pageSettings.CurrentPage = page;
            pageSettings.PageSize = UsersPerPage;
            // Fills TotalItemCount so the page view can show the total next to the page number.
            pageSettings.CalculateTotal = true;
            pageSettings.ColumnSorting.Add("Name", SortDirection.Ascending);

            PagedList<User> users = new PagedList<User>();
            users.List = PersistenceManager.CreateDao<User>().ListPaged(pageSettings);
            users.PageSetting = pageSettings;
            return users;
        }
    }
}
