<%@ Page Title="Bills" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.BillReport" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Bill Report</h2>
    From <asp:TextBox ID="txtFromDate" runat="server" /> To <asp:TextBox ID="txtToDate" runat="server" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtToDate" ControlToCompare="txtFromDate" Operator="GreaterThanEqual" Type="Date" ErrorMessage="To date must not be before from date" />
    <asp:Button ID="btnGet" runat="server" Text="Get" OnClick="btnGet_Click" />
    <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
    <asp:Label ID="errormsg" runat="server" ForeColor="Red" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="BillNo" HeaderText="Bill No." />
            <asp:BoundField DataField="BillDate" HeaderText="Bill Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Amount" HeaderText="Amount" />
            <asp:HyperLinkField HeaderText="Bill" Text="View" Target="_blank" DataNavigateUrlFields="BillId" DataNavigateUrlFormatString="~/ViewBill.aspx?Id={0}" />
        </Columns>
    </asp:GridView>
</asp:Content>
