<%@ Page Title="Pickup Requests" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.PickupRequest" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Pickup Requests</h2>
    From <asp:TextBox ID="txtFromDate" runat="server" /> To <asp:TextBox ID="txtToDate" runat="server" />
    <asp:Button ID="btnGet" runat="server" Text="Get" OnClick="btnGet_Click" />
    <a href="PickupRequestEntry.aspx">New Pickup Request</a>
    <asp:Repeater ID="Repeater1" runat="server">
        <HeaderTemplate><table border="1"><tr><th>Request No.</th><th>Date</th><th>Pickup Address</th><th>From</th><th>Delivery Address</th><th>To</th><th>Content</th><th>Package</th><th>Weight</th><th>Quantity</th><th>GR No.</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# Eval("RequestNo") %></td><td><%# Eval("RequestDate", "{0:dd/MM/yyyy}") %></td><td><%# Eval("PickupAddress") %></td><td><%# Eval("PickupCity") %></td><td><%# Eval("DeliveryAddress") %></td><td><%# Eval("DeliveryCity") %></td><td><%# Eval("ItemContent") %></td><td><%# Eval("PackageName") %></td><td><%# Eval("ItemWeight") %></td><td><%# Eval("ItemQuantity") %></td><td><%# Eval("GRNo") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
