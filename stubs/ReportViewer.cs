// Stand-in for Microsoft's ReportViewer: Render writes its input as text.
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : Control
    {
        private PageSettings pagina = new PageSettings();

        public LocalReport LocalReport { get; } = new LocalReport();

        public PageSettings GetPageSettings()
        {
            return pagina;
        }

        public void SetPageSettings(PageSettings pageSettings)
        {
            pagina = pageSettings;
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }

    public class Warning
    {
    }

    public class LocalReport
    {
        private string recurso;
        private Assembly assembly;

        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

        public string ReportEmbeddedResource
        {
            get { return recurso; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                recurso = value;
                assembly = Assembly.GetCallingAssembly();
            }
        }

        /// <summary>
        /// Unlike Microsoft's LocalReport.Render, which renders the report in the requested format,
        /// this stub ignores format and returns UTF-8 text instead. The text lists each deviceInfo
        /// element and then every DataField of each DataSet for each row of the matching data
        /// source, with byte arrays shown only as their length. Every out value is null.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            mimeType = encoding = fileNameExtension = null;
            streams = null;
            warnings = null;
            StringBuilder saida = new StringBuilder();
            foreach (XElement elemento in XElement.Parse(deviceInfo).Elements())
            {
                saida.AppendLine(elemento.Name + ": " + elemento.Value);
            }

            foreach (XElement dataSet in XElement.Load(assembly.GetManifestResourceStream(recurso)).Descendants().Where(e => e.Name.LocalName == "DataSet"))
            {
                foreach (object linha in (IEnumerable)DataSources.Single(d => d.Name == (string)dataSet.Attribute("Name")).Value)
                {
                    foreach (XElement campo in dataSet.Descendants(dataSet.Name.Namespace + "DataField"))
                    {
                        object valor = linha.GetType().GetProperty(campo.Value).GetValue(linha);
                        saida.AppendLine(campo.Value + ": " + (valor is byte[] ? ((byte[])valor).Length + " bytes" : valor));
                    }
                }
            }

            return Encoding.UTF8.GetBytes(saida.ToString());
        }
    }
}
