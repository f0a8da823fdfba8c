<%@ Page Title="eDR" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="CustomerPortal_BriteZoNew.eDR" %>
<%@ Register Assembly="ActiveReports" Namespace="DataDynamics.ActiveReports.Web" TagPrefix="ActiveReportsWeb" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lblDR" runat="server" /></h2>
    <asp:HiddenField ID="hdndrno" runat="server" />
    <asp:HiddenField ID="hdndrurl" runat="server" />
    <asp:HiddenField ID="hdnfname" runat="server" />
    <a id="btndownload" runat="server" href="#">Download PDF</a>
    <iframe id="pdfviewer" style="width:100%;height:600px"></iframe>
    <ActiveReportsWeb:WebViewer ID="WebViewer1" runat="server" />
</asp:Content>
