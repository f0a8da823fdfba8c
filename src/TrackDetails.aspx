<%@ Page Title="Track Details" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.TrackDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Repeater ID="rptTrackDetails" runat="server" Visible="false">
        <HeaderTemplate><table border="1"><tr><th>GR No.</th><th>GR Date</th><th>From</th><th>To</th><th>Consignor</th><th>Consignee</th><th>Status</th><th>Delivery Date</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# Eval("GRNo") %></td><td><%# Eval("GRDate", "{0:dd/MM/yyyy}") %></td><td><%# Eval("StationFrom") %></td><td><%# Eval("StationTo") %></td><td><%# Eval("ConsignorName") %></td><td><%# Eval("ConsigneeName") %></td><td><%# Eval("Status") %></td><td><%# Eval("DeliveryDate", "{0:dd/MM/yyyy}") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
