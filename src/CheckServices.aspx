<%@ Page Title="Check Services" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.CheckServices" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Check Services</h2>
    <p>Pincode From <asp:TextBox ID="txtPincodeFrom" runat="server" MaxLength="6" />
        <asp:Label ID="lblPincodeFrom" runat="server" /> <asp:Label ID="lblPincodeFromIsODA" runat="server" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtPincodeFrom" ValidationExpression="\d{6}" ErrorMessage="Enter a 6 digit pincode" /></p>
    <p>Pincode To <asp:TextBox ID="txtPincodeTo" runat="server" MaxLength="6" />
        <asp:Label ID="lblPincodeTo" runat="server" /> <asp:Label ID="lblPincodeToIsODA" runat="server" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPincodeTo" ValidationExpression="\d{6}" ErrorMessage="Enter a 6 digit pincode" /></p>
    <asp:Button ID="btnSubmit" runat="server" Text="Check" OnClick="btnSubmit_Click" />
    <p><asp:Label ID="lblerror" runat="server" /></p>
</asp:Content>
