<%@ Page Title="Feedback" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.WebForm1" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Feedback</h2>
    <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
    <p>E-mail <asp:TextBox ID="txtEmailId" runat="server" /></p>
    <p>Mobile No. <asp:TextBox ID="txtMobileNo" runat="server" /></p>
    <p>Subject <asp:TextBox ID="txtSubject" runat="server" /></p>
    <p>Message <asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSubmit" runat="server" Text="Send" OnClick="btnSubmit_Click" />
</asp:Content>
