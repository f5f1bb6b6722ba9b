<%@ Page Language="C#" %>
<%@ Import Namespace="GalsaDex.EasyMVCSample.Domain" %>
<% User user = (User)Context.Items["model"]; %>
<html>
<head><title>Edit user</title></head>
<body>
<h1>Edit user</h1>
<form action="user-save.mvc" method="post">
<input type="hidden" name="userUid" value="<%= user.UserUid %>" />
<p>Name <input type="text" name="name" value="<%= Server.HtmlEncode(user.Name) %>" /></p>
<p>User id <input type="text" name="userId" value="<%= Server.HtmlEncode(user.UserId) %>" /></p>
<p>Password <input type="password" name="password" value="<%= Server.HtmlEncode(user.Password) %>" /></p>
<input type="submit" value="Save" />
</form>
<p><a href="user.mvc">Back to the users</a></p>
</body>
</html>
