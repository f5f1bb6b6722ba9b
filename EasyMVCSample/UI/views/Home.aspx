<%@ Page Language="C#" %>
<html>
<head><title>EasyMVC sample</title></head>
<body>
<h1>EasyMVC sample</h1>
<p><a href="user.mvc">Users</a></p>
</body>
</html>
