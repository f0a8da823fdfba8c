<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.SendMIS" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SendMIS</title></head>
<body>
    <form id="form1" runat="server">SendMIS done.</form>
</body>
</html>
