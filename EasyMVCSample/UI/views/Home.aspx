<%@ Page Language="C#" %>
<%@ Import Namespace="GalsaDex.EasyMVC.Common" %>
<%@ Import Namespace="GalsaDex.EasyMVCSample.Domain" %>
<% PagedList<User> users = (PagedList<User>)Context.Items["model"]; %>
<html>
<head><title>EasyMVC sample</title></head>
<body>
<h1>EasyMVC sample</h1>
<p><a href="user.mvc"><%= users.PageSetting.TotalItemCount %> users</a></p>
<p><a href="about.mvc">About</a></p>
</body>
</html>
