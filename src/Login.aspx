<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Login</title></head>
<body>
    <form id="form1" runat="server">
        <h2>Customer Login</h2>
        <p>User Name <asp:TextBox ID="txtUserName" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Label ID="msg" runat="server" Visible="false" ForeColor="Red" /></p>
        <asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
        <asp:Button ID="btnTrackShipment" runat="server" Text="Track Shipment" OnClick="btnTrack_Click" />
        <p><a href="ForgetPassword.aspx">Forgot password?</a></p>
    </form>
</body>
</html>
