<%@ WebService Language="C#" Class="ReportExecutionService" %>
// Stand-in for the report server, a renderer, not rebuilt: Render names the format, report and parameters.
using System.Collections;
using System.Web.Services;
using System.Web.Services.Protocols;
using ReportExecution2005;

[WebService(Namespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
public class ReportExecutionService : WebService
{
    static Hashtable executions = Hashtable.Synchronized(new Hashtable());
    public ExecutionHeader ExecutionHeaderValue;
    [WebMethod, SoapHeader("ExecutionHeaderValue", Direction = SoapHeaderDirection.Out)]
    public void LoadReport(string Report, string HistoryID)
    {
        ExecutionHeaderValue = new ExecutionHeader { ExecutionID = System.Guid.NewGuid().ToString() };
        executions[ExecutionHeaderValue.ExecutionID] = Report;
    }
    [WebMethod, SoapHeader("ExecutionHeaderValue")]
    public void SetExecutionParameters(ParameterValue[] Parameters, string ParameterLanguage)
    {
        foreach (ParameterValue parameter in Parameters)
            executions[ExecutionHeaderValue.ExecutionID] += " " + parameter.Name + "=" + parameter.Value;
    }
    [WebMethod, SoapHeader("ExecutionHeaderValue")]
    public byte[] Render(string Format, string DeviceInfo, out string Extension, out string MimeType, out string Encoding, out Warning[] Warnings, out string[] StreamIds)
    {
        Extension = Format == "IMAGE" ? "tif" : Format.ToLower();
        MimeType = "text/plain"; Encoding = null; Warnings = null; StreamIds = null;
        return System.Text.Encoding.UTF8.GetBytes(Format + " " + executions[ExecutionHeaderValue.ExecutionID]);
    }
}
