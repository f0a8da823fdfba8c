<%@ Page Title="Change Password" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.ChangePassword" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Change Password</h2>
    <p>Old Password <asp:TextBox ID="txtOldPassword" runat="server" TextMode="Password" /></p>
    <p>New Password <asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" /></p>
    <p>Confirm Password <asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtNewPassword" ErrorMessage="New and confirm password do not match" /></p>
    <asp:Button ID="btnSubmit" runat="server" Text="Change" OnClick="btnSubmit_Click" />
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
