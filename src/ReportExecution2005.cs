/*
 * Calls a report execution SOAP service through the base class's Invoke. LoadReport takes an
 * execution header from the response into ExecutionHeaderValue. The other two calls send that same
 * header back, so they must follow LoadReport on the same instance to act on the loaded report.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace ReportExecution2005
{
    [WebServiceBinding(Namespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
    public class ReportExecutionService : SoapHttpClientProtocol
    {
        public ExecutionHeader ExecutionHeaderValue;
        [SoapHeader("ExecutionHeaderValue", Direction = SoapHeaderDirection.Out), SoapDocumentMethod]
        public void LoadReport(string Report, string HistoryID)
        {
            Invoke("LoadReport", new object[] { Report, HistoryID });
        }
        [SoapHeader("ExecutionHeaderValue"), SoapDocumentMethod]
        public void SetExecutionParameters(ParameterValue[] Parameters, string ParameterLanguage)
        {
            Invoke("SetExecutionParameters", new object[] { Parameters, ParameterLanguage });
        }
        [SoapHeader("ExecutionHeaderValue"), SoapDocumentMethod]
        public byte[] Render(string Format, string DeviceInfo, out string Extension, out string MimeType, out string Encoding, out Warning[] Warnings, out string[] StreamIds)
        {
            object[] results = Invoke("Render", new object[] { Format, DeviceInfo });
            // Invoke returns the response's return value first, then the out values in declaration
            // order, so index 0 holds the rendered bytes and indexes 1 to 5 fill Extension through
            // StreamIds.
            Extension = (string)results[1]; MimeType = (string)results[2]; Encoding = (string)results[3]; Warnings = (Warning[])results[4]; StreamIds = (string[])results[5];
            return (byte[])results[0];
        }
    }
    public class ParameterValue { public string Name, Value; }
    public class Warning { }
    public class ExecutionHeader : SoapHeader { public string ExecutionID; }
}
