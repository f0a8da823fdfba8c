<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.ViewBill" %>
<%@ Register Assembly="ActiveReports" Namespace="DataDynamics.ActiveReports.Web" TagPrefix="ActiveReportsWeb" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Bill</title>
    <script type="text/javascript">
        function showAlert(message, url) { alert(message); if (url) { window.location.href = url; } }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <ActiveReportsWeb:WebViewer ID="WebViewer1" runat="server" />
    </form>
</body>
</html>
