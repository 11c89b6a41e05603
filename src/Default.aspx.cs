/*
 * Shows a server-side report for one record, chosen by the rid query value, and lets the user
 * download it as a file. Page_Load first calls a stored procedure with the current time, that id
 * and the session's ProcEAN value. An empty result ends the request with 403; otherwise the
 * returned IsTaxInvoice flag decides whether the tax invoice controls are shown. The viewer then
 * loads the on-screen report with XML_UID set to the same id. Each export button calls
 * doDocumentExport with a format and form type, which renders a print report through the report
 * execution web service and writes the bytes straight to the response.
 */
using System;
using System.Security.Principal;
using Microsoft.Reporting.WebForms;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using ReportExecution2005;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.Configuration;
using System.Net;

public partial class _Default : System.Web.UI.Page
{
    /// <summary>
    /// Set from the rid query value on every load, so the export handlers, which run after
    /// Page_Load on a postback, read the same id.
    /// </summary>
    string UniqueId = "0";
    string DSH_DC_Indicator = string.Empty;
    string DSH_DC = string.Empty;
    #region Enum

    /// <summary>
    /// doDocumentExport maps each member to the report server rendering format name of the same
    /// spelling.
    /// </summary>
    protected enum ExportFormat
    {
        PDF = 0,
        IMAGE = 1,
        MHTML = 2

    }
    /// <summary>
    /// Selects which print report doDocumentExport loads.
    /// </summary>
    protected enum TypeOfForm
    {

        TaxInvoice = 0,
        RemittanceAdvise = 1
    }
    #endregion


    /// <summary>
    /// Get the current profile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    /// <summary>
    /// Get the application instance.
    /// </summary>
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        ReportViewer1.ZoomPercent = 100;
        // A missing rid gives null, which Convert.ToInt32 below turns into 0; a non-numeric value
        // makes that conversion throw.
        UniqueId = Request.QueryString["rid"];

        string connectionString =
          System.Configuration.ConfigurationManager.
          ConnectionStrings["connectionString"].ToString();

        using (SqlConnection con = new SqlConnection(connectionString))
        {
            con.Open();

            SqlCommand cmd = new SqlCommand("updateRAViewedDate", con);
            // The date is sent as text formatted with the server's current culture.
            cmd.Parameters.AddWithValue("@LastViewedDate", DateTime.Now.ToString());
            cmd.Parameters.AddWithValue("@XML_UID", Convert.ToInt32(this.UniqueId));
            cmd.Parameters.AddWithValue("@EAN_Number", Convert.ToString(Session["ProcEAN"]));
            cmd.CommandType = CommandType.StoredProcedure;

            // CloseConnection closes the connection when the reader is disposed; the outer using
            // disposes it as well.
            using (SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
            {
                // An empty result is treated as no access. Response.End stops the page, so the
                // report setup below is never reached. When rows exist, only the first is read.
                if (rdr.HasRows)
                {
                    rdr.Read();
                    // Tax invoice export is only offered when the record has one
                    if (Convert.ToInt32(rdr["IsTaxInvoice"]) > 0)
                    {
                        this.TaxInvoice.Visible = true;
                    }
                    else
                        this.TaxInvoice.Visible = false;
                }
                else
                {
                    Response.StatusCode = 403;
                    Response.End();
                }
            }
        }

        // Report shown on screen; exports load separate print reports.
        ReportViewer1.ServerReport.ReportPath = "/Spar/Main";

        ReportParameter[] _valueRemittanceAdvise = {new ReportParameter("XML_UID", UniqueId) };

        // Prompts are hidden so the user cannot change XML_UID away from the rid value.
        ReportViewer1.ShowParameterPrompts = false;
        ReportViewer1.ServerReport.SetParameters(_valueRemittanceAdvise);
        ReportViewer1.ServerReport.Refresh();

    }

    /// <summary>
    /// Renders through the execution web service rather than the viewer, using the credentials of
    /// the identity the request runs under.
    /// </summary>
    protected void doDocumentExport(ExportFormat exportFormat, TypeOfForm typeOfForm)
    {
        string historyID = null;
        string deviceInfo = null;
        Byte[] results;
        string mimeType = string.Empty;
        string encoding = string.Empty;
        string extension = string.Empty;
        Warning[] warnings = null;
        string[] streamIDs = null;
        string formatName = "";

        // Create a report execution service object
        ReportExecutionService rsExec = new ReportExecutionService();
        string reportServerUrl = ConfigurationManager.AppSettings["ReportServerUrl"];
        rsExec.Url = reportServerUrl + "/ReportExecution2005.asmx";
        rsExec.Credentials = System.Net.CredentialCache.DefaultCredentials;


        switch (exportFormat)
        {
            case ExportFormat.PDF:
                formatName = "PDF";
                break;
            case ExportFormat.IMAGE:
                formatName = "IMAGE";
                break;
            case ExportFormat.MHTML:
                formatName = "MHTML";
                break;
        }

        // Exactly one of these checks matches for the two enum values, so a report is always
        // loaded before SetExecutionParameters, which needs one.
        if (typeOfForm == TypeOfForm.RemittanceAdvise)
            rsExec.LoadReport("/Spar/RemittancePrint", historyID);
        if (typeOfForm == TypeOfForm.TaxInvoice)
            rsExec.LoadReport("/Spar/TaxInvoicePrint", historyID);

        ParameterValue[] parameters = new ParameterValue[1];
        parameters[0] = new ParameterValue();
        parameters[0].Name = "XML_UID";
        parameters[0].Value = UniqueId;

        rsExec.SetExecutionParameters(parameters, "en-us");

        // A null deviceInfo leaves the format's default settings.
        results = rsExec.Render(formatName, deviceInfo, out extension, out mimeType, out encoding, out warnings, out streamIDs);

        Response.ContentType = mimeType;
        // The base filename is fixed and only the extension follows the format, so a PDF render is
        // saved as pdf01 with the extension the server returns.
        Response.AddHeader("content-disposition", "attachment; filename=pdf01." + extension);
        Response.OutputStream.Write(results, 0, results.Length);
        // Ends the request so the page markup is not appended to the file bytes.
        Response.End();
    }


    /// <summary>
    /// Each handler passes one fixed format and form pair. The tax invoice handlers are reachable
    /// only when Page_Load made that control visible.
    /// </summary>
    protected void exportToPDF_Click(object sender, ImageClickEventArgs e)
    {
        doDocumentExport(ExportFormat.PDF, TypeOfForm.RemittanceAdvise);
    }

    protected void exportToTIFF_Click(object sender, ImageClickEventArgs e)
    {
        doDocumentExport(ExportFormat.IMAGE, TypeOfForm.RemittanceAdvise);
    }

    protected void exportToWebArchive_Click(object sender, ImageClickEventArgs e)
    {
        doDocumentExport(ExportFormat.MHTML, TypeOfForm.RemittanceAdvise);
    }

    protected void exportTaxInvoiceToPDF_Click(object sender, ImageClickEventArgs e)
    {
        doDocumentExport(ExportFormat.PDF, TypeOfForm.TaxInvoice);
    }

    protected void exportTaxInvoiceToTIFF_Click(object sender, ImageClickEventArgs e)
    {
        doDocumentExport(ExportFormat.IMAGE, TypeOfForm.TaxInvoice);
    }

    protected void exportTaxInvoiceToWebArchive_Click(object sender, ImageClickEventArgs e)
    {
        doDocumentExport(ExportFormat.MHTML, TypeOfForm.TaxInvoice);
    }

}
