<%@ Page Language="C#" %>
<%@ Import Namespace="GalsaDex.EasyMVC.Common" %>
<%@ Import Namespace="GalsaDex.EasyMVCSample.Domain" %>
<% PagedList<User> users = (PagedList<User>)Context.Items["model"];
   int page = users.PageSetting.CurrentPage; %>
<html>
<head><title>Users</title></head>
<body>
<h1>Users</h1>
<form action="user-delete.mvc" method="post">
<table>
<% foreach (User user in users.List) { %>
  <tr>
    <td><input type="checkbox" name="userUids" value="<%= user.UserUid %>" /></td>
    <td><a href="user-edit.mvc?userUid=<%= user.UserUid %>"><%= Server.HtmlEncode(user.Name) %></a></td>
    <td><%= Server.HtmlEncode(user.UserId) %></td>
  </tr>
<% } %>
</table>
<input type="submit" value="Delete selected" />
</form>
<p>Page <%= page + 1 %>, <%= users.PageSetting.TotalItemCount %> users
<% if (page > 0) { %><a href="user-page.mvc?page=<%= page - 1 %>">Previous</a><% } %>
<% if ((page + 1) * users.PageSetting.PageSize < users.PageSetting.TotalItemCount) { %><a href="user-page.mvc?page=<%= page + 1 %>">Next</a><% } %>
</p>
<p><a href="user-edit.mvc">New user</a></p>
</body>
</html>
