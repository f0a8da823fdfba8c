<%@ Page Title="Home" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.Home" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Dashboard</h2>
    <table>
        <tr><td>Today's Shipments</td><td><asp:Label ID="lblTodaysShipments" runat="server" /></td></tr>
        <tr><td>Yesterday's Shipments</td><td><asp:Label ID="lblYesterdayShipments" runat="server" /></td></tr>
        <tr><td>Total Shipments</td><td><asp:Label ID="lblTotalShipments" runat="server" /></td></tr>
        <tr><td>Booked</td><td><asp:Label ID="lblTotalBookedShipments" runat="server" /></td></tr>
        <tr><td>In Transit</td><td><asp:Label ID="lblTotalInTransitShipments" runat="server" /></td></tr>
        <tr><td>Delivered</td><td><asp:Label ID="lblTotalDeliveredShipments" runat="server" /></td></tr>
    </table>
</asp:Content>
