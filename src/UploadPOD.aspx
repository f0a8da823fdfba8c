<%@ Page Title="Upload POD" Language="C#" MasterPageFile="~/Master.Master" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.UploadPOD" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Upload POD</h2>
    Docket No. <asp:TextBox ID="txtGRNo" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtGRNo" ValidationGroup="gr" ErrorMessage="Enter the docket no." />
    <asp:Button ID="btnGetGR" runat="server" Text="Get" OnClick="btnGetGR_Click" ValidationGroup="gr" />
    <asp:Label ID="lblerr" runat="server" ForeColor="Red" />
    <asp:HiddenField ID="hdnPODUploadSize" runat="server" />
    <asp:HiddenField ID="hdnPODUploadSizeUnit" runat="server" />
    <div id="panelpod" runat="server" visible="false">
        <p>GR Date: <span id="grdate" runat="server"></span> To: <span id="stationto" runat="server"></span>
           Consignor: <span id="consignor" runat="server"></span> Consignee: <span id="consignee" runat="server"></span></p>
        <p>Delivery Date <asp:TextBox ID="txtDRDate" runat="server" />
           <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDRDate" ValidationGroup="upload" ErrorMessage="Enter the delivery date" /></p>
        <p>Remark <asp:TextBox ID="txtRemark" runat="server" /></p>
        <asp:HiddenField ID="hfgrid" runat="server" />
        <asp:HiddenField ID="hfImageData" runat="server" />
        <a id="upffileclick" runat="server" href="#" onclick="document.getElementById(fileInputId).click(); return false;">Choose POD (PDF, JPG, PNG)</a>
        <asp:FileUpload ID="fuUpload" runat="server" accept=".pdf,.jpg,.jpeg,.png" onchange="readPod(this)" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="fuUpload" ValidationGroup="upload" ErrorMessage="Please Select File To Upload." />
        <asp:CustomValidator ID="CustomValidator1" runat="server" ValidationGroup="upload" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="Docket Not found" />
        <asp:Button ID="btnUpdatePOD" runat="server" Text="Upload POD" OnClick="btnUpdatePOD_Click" ValidationGroup="upload" />
        <a id="viewPOD" runat="server" visible="false" target="_blank">View POD</a>
    </div>
    <script type="text/javascript">
        var fileInputId = '<%= fuUpload.ClientID %>';
        // A chosen JPG/PNG goes to the server as a data URL in hfImageData.
        function readPod(input) {
            var hidden = document.getElementById('<%= hfImageData.ClientID %>');
            hidden.value = '';
            if (!input.files || !input.files[0] || !/\.(jpe?g|png)$/i.test(input.files[0].name)) return;
            var reader = new FileReader();
            reader.onload = function (e) { hidden.value = e.target.result; };
            reader.readAsDataURL(input.files[0]);
        }
    </script>
</asp:Content>
