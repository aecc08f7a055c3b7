/*
 * Fills a Reporting Services local report with certificate data and photo rows, either for an
 * on-screen ReportViewer or rendered to PDF bytes. GerarCertificadoCIS loads the three
 * BindingSources and binds them to the embedded report, and GerarPDF runs it on a temporary viewer
 * before rendering. The BindingSources live on the instance and are refilled on each call.
 */
using GeradorCertificadoCISDominio;
using Microsoft.Reporting.WinForms;
using System;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace GeradorCertificadoCIS
{
    public class Gerador
    {
        public BindingSource bdsCertificadoCIS { get; set; }
        public BindingSource bdsFotos { get; set; }
        public BindingSource bdsFotosTripla { get; set; }

        public Gerador()
        {
            bdsCertificadoCIS = new BindingSource();
            // Giving the type first makes the source a typed, empty list before any item is added.
            bdsCertificadoCIS.DataSource = typeof(EntradaCertificadoCIS);

            bdsFotos = new BindingSource();
            bdsFotos.DataSource = typeof(FotoLinha);

            bdsFotosTripla = new BindingSource();
            bdsFotosTripla.DataSource = typeof(FotoLinhaTripla);
        }

        public void GerarCertificadoCIS(ReportViewer reportViewer, EntradaCertificadoCIS entrada, double marginLeft, double marginTop)
        {
            reportViewer.LocalReport.DataSources.Clear();

            // The sources are reused across calls, so earlier rows are removed before adding this
            // certificate's.
            bdsCertificadoCIS.Clear();
            bdsCertificadoCIS.Add(entrada);
            bdsFotos.Clear();
            bdsFotosTripla.Clear();

            // A null photo list leaves its data source empty rather than failing.
            if (entrada.FotosVeiculo != null)
            {
                foreach (FotoLinha fotoLinha in entrada.FotosVeiculo)
                {
                    bdsFotos.Add(fotoLinha);
                }
            }

            if (entrada.FotosVeiculoTripla != null)
            {
                foreach (FotoLinhaTripla fotoLinhaTripla in entrada.FotosVeiculoTripla)
                {
                    bdsFotosTripla.Add(fotoLinhaTripla);
                }
            }

            reportViewer.LocalReport.DataSources.Clear();
            // Each name given here must match a dataset name inside the embedded report.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("bdsCertificadoCIS", bdsCertificadoCIS));
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("bdsFotos", bdsFotos));
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("bdsFotosTripla", bdsFotosTripla));

            reportViewer.LocalReport.ReportEmbeddedResource = "GeradorCertificadoCIS.Reports.rptCertificadoCIS.rdlc";

            reportViewer.SetPageSettings(SetMargins(reportViewer.GetPageSettings(), marginLeft, marginTop));
            reportViewer.Refresh();
        }

        public byte[] GerarPDF(EntradaCertificadoCIS entrada, double margemEsquerda, double margemTopo)
        {
            Warning[] warnings;
            string[] streamids;
            string mimeType;
            string encoding;
            string filenameExtension;

            ReportViewer reportViewer = new ReportViewer();

            GerarCertificadoCIS(reportViewer, entrada, margemEsquerda, margemTopo);

            // The invariant culture keeps a dot as the decimal separator, so 12.5 stays "12.5mm"
            // even where the current culture writes "12,5".
            string formato = "<DeviceInfo> <OutputFormat>PDF</OutputFormat> <PageWidth>21cm</PageWidth> <PageHeight>29.7cm</PageHeight> <MarginTop>" + margemTopo.ToString(CultureInfo.InvariantCulture) + "mm</MarginTop> <MarginLeft>" + margemEsquerda.ToString(CultureInfo.InvariantCulture) + "mm</MarginLeft></DeviceInfo>";

            byte[] bytes = reportViewer.LocalReport.Render("PDF", formato, out mimeType, out encoding, out filenameExtension, out streamids, out warnings);
            // The temporary viewer is disposed only after rendering has produced the bytes;
            // warnings and other outputs are not used.
            reportViewer.Dispose();

            return bytes;
        }

        private PageSettings SetMargins(PageSettings settings, double marginLeft, double marginTop)
        {
            // Margins take hundredths of an inch, and dividing by .25 multiplies by four, so 10
            // becomes 40 and 2.6 becomes Math.Round(10.4), which is 10.
            settings.Margins = new Margins
            {
                Left = (int)Math.Round(marginLeft / .25),
                Right = 0,
                Top = (int)Math.Round(marginTop / .25),
                Bottom = 0
            };

            return settings;
        }
    }
}
