<%@ Page Title="MIS Report" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.Datewisereportnew" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Date Wise MIS Report</h2>
    From <asp:TextBox ID="txtFromDate" runat="server" /> To <asp:TextBox ID="txtToDate" runat="server" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtToDate" ControlToCompare="txtFromDate" Operator="GreaterThanEqual" Type="Date" ErrorMessage="To date must not be before from date" />
    Station From <asp:DropDownList ID="ddlStationFrom" runat="server" /> Station To <asp:DropDownList ID="ddlStationTo" runat="server" />
    <asp:Button ID="btnGet" runat="server" Text="Get" OnClick="btnGet_Click" />
    <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
    <asp:Label ID="errormsg" runat="server" ForeColor="Red" />
    <asp:GridView ID="Gridtrack" runat="server" AutoGenerateColumns="false" OnRowDataBound="Gridtrack_RowDataBound">
        <Columns>
            <asp:BoundField DataField="GRNo" HeaderText="GR No." />
            <asp:HyperLinkField HeaderText="eGR" Text="eGR" Target="_blank" DataNavigateUrlFields="GRId,ConsignorId,ConsigneeId" DataNavigateUrlFormatString="~/CustomerPortal_BriteZoNew/eGR.aspx?GR={0}&amp;Cr={1}&amp;Ce={2}" />
            <asp:BoundField DataField="GRDate" HeaderText="GR Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="StationFrom" HeaderText="From" />
            <asp:BoundField DataField="StationTo" HeaderText="To" />
            <asp:BoundField DataField="ConsignorName" HeaderText="Consignor" />
            <asp:BoundField DataField="ConsigneeName" HeaderText="Consignee" />
            <asp:BoundField DataField="PrivateMarka" HeaderText="Private Marka" />
            <asp:BoundField DataField="Packages" HeaderText="Packages" />
            <asp:BoundField DataField="Weight" HeaderText="Weight" />
            <asp:BoundField DataField="Status" HeaderText="Status" />
            <asp:BoundField DataField="DeliveryDate" HeaderText="Delivery Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Remark" HeaderText="Remark" />
            <asp:TemplateField HeaderText="POD"><ItemTemplate></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
