<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.SendPendingPODAuto" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SendPendingPODAuto</title></head>
<body>
    <form id="form1" runat="server">SendPendingPODAuto done.</form>
</body>
</html>
