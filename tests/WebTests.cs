/*
 * Sends HTTP requests to the running sample app and checks routing by controller-action.mvc names,
 * parameter binding, views, redirects, action exceptions and automatic transactions. Rows are
 * prepared and checked directly through the DatabaseTest helpers, which then close their session.
 * One shared client that does not follow redirects is used, so 302 answers can be asserted, and
 * every call blocks on Result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using GalsaDex.EasyMVCSample.Domain;
using Xunit;

namespace GalsaDex.EasyMVC.Tests
{
    /// <summary>
    /// Requests to the sample web app that scripts/start.sh serves on EASYMVC_PORT
    /// </summary>
    public class WebTests : DatabaseTest
    {
        /// <summary>
        /// Created once and shared by all tests.
        /// </summary>
        private static readonly HttpClient _client = CreateClient();

        private static HttpClient CreateClient()
        {
            HttpClientHandler handler = new HttpClientHandler();
            // Keeps the 302 from Save and Delete visible instead of following it.
            handler.AllowAutoRedirect = false;
            HttpClient client = new HttpClient(handler);
            client.BaseAddress = new Uri("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("EASYMVC_PORT") ?? "8080") + "/");
            return client;
        }

        private static HttpResponseMessage Get(string path)
        {
            return _client.GetAsync(path).Result;
        }

        private static HttpResponseMessage Post(string path, Dictionary<string, string> form)
        {
            return _client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        }

        private static string Body(HttpResponseMessage response)
        {
            // Asserting 200 first makes an error page fail the test instead of being searched for
            // text.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        private static void AssertRedirectsToList(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("/user.mvc", response.Headers.Location.ToString());
        }

        [Fact]
        public void ControllerWithoutActionRendersItsDefaultViewWithTheModel()
        {
            StoreUsers("Listed");
            // Counted after storing, so the total includes the new user; zero-based page 0 shows
            // as "Page 1".
            int total = UserCount();

            Assert.Contains("Page 1, " + total + " users", Body(Get("user.mvc")));

            // An empty action name runs the default action, and no view is there for it
            Assert.Equal(HttpStatusCode.NotFound, Get("user-.mvc").StatusCode);
        }

        [Fact]
        public void ActionGetsGuidTextAndNumberParametersAndItsView()
        {
            string tag = Guid.NewGuid().ToString();
            Dictionary<string, string> form = new Dictionary<string, string>();
            // An empty GUID field binds as Guid.Empty: a new user
            form["userUid"] = "";
            form["name"] = "Zed";
            form["userId"] = tag;
            AssertRedirectsToList(Post("user-save.mvc", form));

            List<User> saved = UsersTagged(tag);
            Assert.Equal(new string[] { "Zed" }, Names(saved));
            // The stored uid in the query string binds to Edit's Guid parameter and loads the user
            // into the form.
            Assert.Contains("value=\"Zed\"", Body(Get("user-edit.mvc?userUid=" + saved[0].UserUid)));

            // The page number binds, and the view the action names is found in mvc.config
            int total = UserCount();
            // For example, a total of 25 gives (24)/10 = 2, shown as "Page 3, 25 users"; a total
            // of 20 gives 1, shown as "Page 2".
            int lastPage = (total - 1) / 10;
            Assert.Contains("Page " + (lastPage + 1) + ", " + total + " users", Body(Get("user-page.mvc?page=" + lastPage)));
        }

        [Fact]
        public void ActionExceptionRendersTheViewItNames()
        {
            string tag = Guid.NewGuid().ToString();
            Dictionary<string, string> form = new Dictionary<string, string>();
            form["name"] = "";
            form["userId"] = tag;
            Assert.Contains("A user needs a name", Body(Post("user-save.mvc", form)));
            // The name check throws before storing, so nothing carries the tag.
            Assert.Empty(UsersTagged(tag));
        }

        [Fact]
        public void CommaSeparatedValuesBindToAnArray()
        {
            List<User> users = UsersTagged(StoreUsers("One", "Two", "Three"));
            // The comma-separated text is split into a Guid array for Delete; the first and third
            // users go and "Two" remains.
            AssertRedirectsToList(Get("user-delete.mvc?userUids=" + users[0].UserUid + "," + users[2].UserUid));
            Assert.Equal(new string[] { "Two" }, Names(UsersTagged(users[0].UserId)));
        }

        [Fact]
        public void ControllerIsFoundInTheMappingFileElseTheDefaultControllerServes()
        {
            StoreUsers("Counted");
            int total = UserCount();
            // home.mvc shows the user count through its controller, while about.mvc, served by
            // BaseController, still renders its view.
            Assert.Contains(total + " users", Body(Get("home.mvc")));

            Assert.Contains("<title>About</title>", Body(Get("about.mvc")));
        }

        [Fact]
        public void FailingActionRollsBackItsAutoTransaction()
        {
            List<User> users = UsersTagged(StoreUsers("Kept"));
            // The random GUID has no user, so Delete fails after removing "Kept"; the 500 and the
            // surviving row show that the first delete was rolled back.
            HttpResponseMessage response = Get("user-delete.mvc?userUids=" + users[0].UserUid + "," + Guid.NewGuid());
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal(new string[] { "Kept" }, Names(UsersTagged(users[0].UserId)));
        }
    }
}
