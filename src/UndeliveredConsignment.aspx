<%@ Page Title="Undelivered Consignments" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.UndeliveredConsignment" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Undelivered Consignments</h2>
    Station From <asp:DropDownList ID="ddlStationFrom" runat="server" /> Station To <asp:DropDownList ID="ddlStationTo" runat="server" />
    <asp:Button ID="btnGet" runat="server" Text="Get" OnClick="btnGet_Click" />
    <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
    <asp:Label ID="errormsg" runat="server" ForeColor="Red" />
    <asp:GridView ID="Gridtrack" runat="server" AutoGenerateColumns="false" OnRowDataBound="Gridtrack_RowDataBound">
        <Columns>
            <asp:BoundField DataField="GRNo" HeaderText="GR No." />
            <asp:BoundField DataField="GRDate" HeaderText="GR Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="StationFrom" HeaderText="From" />
            <asp:BoundField DataField="StationTo" HeaderText="To" />
            <asp:BoundField DataField="ConsignorName" HeaderText="Consignor" />
            <asp:BoundField DataField="ConsigneeName" HeaderText="Consignee" />
            <asp:BoundField DataField="Packages" HeaderText="Packages" />
            <asp:BoundField DataField="Status" HeaderText="Status" />
            <asp:TemplateField HeaderText="POD"><ItemTemplate></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
