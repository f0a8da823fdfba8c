<%@ Page Title="Track Shipment" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.TrackShipment1" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function openModal() { document.getElementById('multipleModal').style.display = 'block'; }
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Track Shipment</h2>
    Consignment No. <asp:TextBox ID="txtTrackingNo" runat="server" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtTrackingNo" ValidationExpression="^[A-Za-z0-9/\-]+$" ErrorMessage="Enter a valid consignment no." />
    <asp:Button ID="btnSubmit" runat="server" Text="Track" OnClick="btnTrack_Click" />
    <asp:Label ID="lblerror" runat="server" Visible="false" ForeColor="Red" />
    <table id="tblDetails" runat="server" visible="false" border="1">
        <tr><td>GR No.</td><td><asp:Label ID="lblGRNo" runat="server" /></td></tr>
        <tr><td>E-Way Bill No.</td><td><asp:Label ID="lblEWBNo" runat="server" /></td></tr>
        <tr><td>Date</td><td><asp:Label ID="lblDate" runat="server" /></td></tr>
        <tr><td>From</td><td><asp:Label ID="lblStationFrom" runat="server" /></td></tr>
        <tr><td>To</td><td><asp:Label ID="lblStationTo" runat="server" /></td></tr>
        <tr id="consr" runat="server" visible="false"><td>Consignor</td><td><asp:Label ID="lblConsinorName" runat="server" /></td></tr>
        <tr id="consee" runat="server" visible="false"><td>Consignee</td><td><asp:Label ID="lblPartyName" runat="server" /></td></tr>
        <tr id="txtPrivateMarka" runat="server" visible="false"><td>Private Marka</td><td><asp:Label ID="lblPrivateMarka" runat="server" /></td></tr>
        <tr><td>Status</td><td><asp:Label ID="lblStatus" runat="server" /></td></tr>
    </table>
    <asp:GridView ID="grdViewTrackSingle" runat="server" Visible="false" />
    <asp:Repeater ID="RepeatInformation" runat="server" Visible="false">
        <HeaderTemplate><table id="invoices" border="1"><tr><th>Invoice No.</th><th>Invoice Date</th><th>Invoice Value</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# Eval("InvoiceNo") %></td><td><%# Eval("InvoiceDate", "{0:dd/MM/yyyy}") %></td><td><%# Eval("InvoiceValue") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <div id="multipleModal" style="display:none">
        <h3>Several consignments have this number</h3>
        <asp:GridView ID="grdViewTrackMultiple" runat="server" Visible="false" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="GRNo" HeaderText="GR No." />
                <asp:BoundField DataField="GRDate" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                <asp:BoundField DataField="StationFrom" HeaderText="From" />
                <asp:BoundField DataField="StationTo" HeaderText="To" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Button ID="btnTrackByGRNo" runat="server" Text="Track" OnCommand="btnTrackByGRNo_Command"
                            CommandArgument='<%# Eval("GRNo") + "|" + Eval("GRDate") + "|" + Eval("GRId") + "|" + Eval("PartyId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
