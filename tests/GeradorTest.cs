/*
 * xUnit tests that drive Gerador through the stub viewer. One reuses a Gerador and a viewer for
 * two GerarCertificadoCIS calls and checks that margins and data-source row counts reflect only
 * the second call. The other checks GerarPDF's text output under a comma-decimal culture.
 */
using GeradorCertificadoCIS;
using GeradorCertificadoCISDominio;
using Microsoft.Reporting.WinForms;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class GeradorTest
{
    [Fact]
    public void ReusarGeradorNaoMisturaFotos()
    {
        Gerador gerador = new Gerador();
        ReportViewer reportViewer = new ReportViewer();
        gerador.GerarCertificadoCIS(reportViewer, new EntradaCertificadoCIS { FotosVeiculo = new List<FotoLinha> { new FotoLinha() } }, 10, 10);
        gerador.GerarCertificadoCIS(reportViewer, new EntradaCertificadoCIS(), 10, 5);

        Assert.Contains("Left=40 Right=0 Top=20", reportViewer.GetPageSettings().ToString());
        // The exact sequence of three names means the second call left no extra sources behind. A
        // bdsFotos count of 0 means the first call's single photo row did not carry over.
        Assert.Equal(new[] { "bdsCertificadoCIS 1", "bdsFotos 0", "bdsFotosTripla 0" }, reportViewer.LocalReport.DataSources.Select(d => d.Name + " " + ((BindingSource)d.Value).Count));
    }

    [Fact]
    public void GerarPDFEscreveMargensComPonto()
    {
        // Under pt-BR, 12.5 formats as 12,5, so the margin assertion fails if margins are written
        // with the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        EntradaCertificadoCIS entrada = new EntradaCertificadoCIS { Placa = "ABC1D23", FotosVeiculoTripla = new List<FotoLinhaTripla> { new FotoLinhaTripla { Foto3 = new byte[3] } } };

        string saida = Encoding.UTF8.GetString(new Gerador().GerarPDF(entrada, 12.5, 10));

        Assert.Contains("MarginLeft: 12.5mm", saida);
        Assert.Contains("Placa: ABC1D23", saida);
        Assert.Contains("Foto3: 3 bytes", saida);
    }
}
