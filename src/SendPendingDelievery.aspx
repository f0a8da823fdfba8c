<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.SendPendingDelievery" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SendPendingDelievery</title></head>
<body>
    <form id="form1" runat="server">SendPendingDelievery done.</form>
</body>
</html>
