<%@ Page Language="C#" %>
<html>
<head><title>Invalid user</title></head>
<body>
<p>A user needs a name.</p>
<p><a href="javascript:history.back()">Back</a></p>
</body>
</html>
