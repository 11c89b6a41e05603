// Stand-in for Microsoft's ReportViewer web control, which no registry serves: shows the report last refreshed.
using System.Collections.Generic;
using System.Web.UI;

namespace Microsoft.Reporting.WebForms
{
    public class ReportParameter
    {
        string text;
        public ReportParameter(string name, string value) { text = name + "=" + value; }
        public override string ToString() { return text; }
    }
    public class ServerReport
    {
        public string ReportPath;
        internal string Shown;
        string parameters;
        public void SetParameters(IEnumerable<ReportParameter> parameters) { this.parameters = string.Join(" ", parameters); }
        public void Refresh() { Shown = ReportPath + " " + parameters; }
    }
    public class ReportViewer : Control
    {
        public int ZoomPercent;
        public bool ShowParameterPrompts;
        public ServerReport ServerReport = new ServerReport();
        /// <summary>
        /// Writes only the last refresh as encoded text; the real control renders its full viewer.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) { writer.WriteEncodedText(ServerReport.Shown); }
    }
}
