<%@ Page Title="Private Marka Wise" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.PrivateMarkaWise" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Private Marka Wise</h2>
    <asp:TextBox ID="txtPrivateMarka" runat="server" />
    <asp:Button ID="btnSubmit" runat="server" Text="Search" OnClick="btnSubmit_Click" />
    <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />

    <asp:Repeater ID="Repeater1" runat="server">
        <HeaderTemplate><table border="1"><tr><th>GR No.</th><th>GR Date</th><th>From</th><th>To</th><th>Consignor</th><th>Consignee</th><th>Part</th><th>Private Marka</th><th>Packages</th><th>Weight</th><th>Status</th><th>Delivery Date</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# Eval("GRNo") %></td><td><%# Eval("GRDate", "{0:dd/MM/yyyy}") %></td><td><%# Eval("StationFrom") %></td><td><%# Eval("StationTo") %></td><td><%# Eval("ConsignorName") %></td><td><%# Eval("ConsigneeName") %></td><td><%# Eval("PartName") %></td><td><%# Eval("PrivateMarka") %></td><td><%# Eval("Packages") %></td><td><%# Eval("Weight") %></td><td><%# Eval("Status") %></td><td><%# Eval("DeliveryDate", "{0:dd/MM/yyyy}") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
