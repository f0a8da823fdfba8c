<%@ Page Title="eGR" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="CustomerPortal_BriteZoNew.eGR" %>
<%@ Register Assembly="ActiveReports" Namespace="DataDynamics.ActiveReports.Web" TagPrefix="ActiveReportsWeb" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lblGR" runat="server" /></h2>
    <asp:HiddenField ID="hdngrno" runat="server" />
    <asp:HiddenField ID="hdngrurl" runat="server" />
    <asp:HiddenField ID="hdnfname" runat="server" />
    <a id="btndownload" runat="server" href="#">Download PDF</a>
    <iframe id="pdfviewer" style="width:100%;height:600px"></iframe>
    <ActiveReportsWeb:WebViewer ID="WebViewer1" runat="server" />
</asp:Content>
