<%@ Page Title="View POD" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.ViewPod" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>View POD</h2>
    Docket No. <asp:TextBox ID="txtGrNo" runat="server" />
    <asp:Button ID="btnSubmit" runat="server" Text="View" OnClick="btnSubmit_Click" />
    <p><span id="lblD" runat="server"></span> <span id="lblDate" runat="server"></span></p>
    <p id="lblPOD" runat="server"></p>
    <asp:Image ID="Image1" runat="server" Width="400" />
    <p><a id="btnmobile" runat="server" visible="false">Open POD</a>
       <asp:LinkButton ID="DownloadLink" runat="server" Text="Download" OnClick="DownloadLink_Click" /></p>
</asp:Content>
