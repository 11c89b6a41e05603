<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="_Default" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<form runat="server">
<asp:ImageButton ID="exportToPDF" runat="server" AlternateText="PDF" OnClick="exportToPDF_Click" />
<asp:ImageButton ID="exportToTIFF" runat="server" AlternateText="TIFF" OnClick="exportToTIFF_Click" />
<asp:ImageButton ID="exportToWebArchive" runat="server" AlternateText="MHTML" OnClick="exportToWebArchive_Click" />
<asp:Panel ID="TaxInvoice" runat="server" Visible="false">
<asp:ImageButton ID="exportTaxInvoiceToPDF" runat="server" AlternateText="Tax PDF" OnClick="exportTaxInvoiceToPDF_Click" />
<asp:ImageButton ID="exportTaxInvoiceToTIFF" runat="server" AlternateText="Tax TIFF" OnClick="exportTaxInvoiceToTIFF_Click" />
<asp:ImageButton ID="exportTaxInvoiceToWebArchive" runat="server" AlternateText="Tax MHTML" OnClick="exportTaxInvoiceToWebArchive_Click" />
</asp:Panel>
<rsweb:ReportViewer ID="ReportViewer1" runat="server" />
</form>
