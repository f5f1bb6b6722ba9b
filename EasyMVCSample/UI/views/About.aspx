<%@ Page Language="C#" %>
<html>
<head><title>About</title></head>
<body>
<h1>EasyMVC sample</h1>
<p>A list of users, kept with NHibernate.</p>
<p><a href="home.mvc">Home</a></p>
</body>
</html>
