<%@ Page Title="New Pickup Request" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.PickupRequestEntry" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>New Pickup Request</h2>
    <table>
        <tr><td>Pickup Date</td><td><asp:TextBox ID="txtPickupFromTime" runat="server" /></td></tr>
        <tr><td>Station From</td><td><asp:DropDownList ID="ddlStationFrom" runat="server" /></td></tr>
        <tr><td>Pickup Address</td><td><asp:TextBox ID="txtPickupAddress" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>Mobile No. From</td><td><asp:TextBox ID="txtMobileNoFrom" runat="server" /></td></tr>
        <tr><td>Station To</td><td><asp:DropDownList ID="ddlStationTo" runat="server" /></td></tr>
        <tr><td>Delivery Address</td><td><asp:TextBox ID="txtDeliveryAddress" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>Mobile No. To</td><td><asp:TextBox ID="txtMobileNoTo" runat="server" /></td></tr>
        <tr><td>Content</td><td><asp:TextBox ID="txtContent" runat="server" /></td></tr>
        <tr><td>Package</td><td><asp:DropDownList ID="ddlPackage" runat="server" /></td></tr>
        <tr><td>Weight (kg)</td><td><asp:TextBox ID="txtWeight" runat="server" /></td></tr>
        <tr><td>Quantity</td><td><asp:TextBox ID="txtQuantity" runat="server" /></td></tr>
        <tr><td>E-Way Bill No.</td><td><asp:TextBox ID="txtEWBNo" runat="server" /></td></tr>
        <tr><td>Invoice No.</td><td><asp:TextBox ID="txtInvoiceNo" runat="server" /></td></tr>
        <tr><td>Invoice Value</td><td><asp:TextBox ID="txtInvoiceValue" runat="server" /></td></tr>
        <tr><td>PO Number</td><td><asp:TextBox ID="txtPONumber" runat="server" /></td></tr>
        <tr><td>Remark</td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
</asp:Content>
