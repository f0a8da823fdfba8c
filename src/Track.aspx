<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.Track" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Track</title></head>
<body></body>
</html>
