/*
 * Writes the bytes GerarPDF returns for the plate args[1] to file args[0].
 */
using GeradorCertificadoCIS;
using GeradorCertificadoCISDominio;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        File.WriteAllBytes(args[0], new Gerador().GerarPDF(new EntradaCertificadoCIS { Placa = args[1] }, 10, 10));
    }
}
