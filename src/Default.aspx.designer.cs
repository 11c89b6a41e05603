public partial class _Default
{
    protected System.Web.UI.WebControls.Panel TaxInvoice;
    protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
}
