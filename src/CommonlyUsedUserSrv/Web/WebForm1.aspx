<%@ Page Language="C#" Inherits="VALRELIO.Org.CommonlyUsedUser.WebForm1" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
