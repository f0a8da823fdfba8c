<%@ Page Title="Forgot Password" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.ForgetPassword1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Forgot Password</h2>
    <p>E-mail <asp:TextBox ID="txtEmailId" runat="server" /></p>
    <asp:Button ID="btnSubmit" runat="server" Text="Send" OnClick="btnSubmit_Click" />
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
