using GeradorCertificadoCIS;
using GeradorCertificadoCISDominio;
using System.Collections.Generic;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        EntradaCertificadoCIS entrada = new EntradaCertificadoCIS { Placa = args[1], FotosVeiculo = new List<FotoLinha>() };
        for (int i = 2; i < args.Length; i += 2)
        {
            entrada.FotosVeiculo.Add(new FotoLinha { Foto1 = File.ReadAllBytes(args[i]), Foto2 = i + 1 < args.Length ? File.ReadAllBytes(args[i + 1]) : null });
        }

        File.WriteAllBytes(args[0], new Gerador().GerarPDF(entrada, 10, 10));
    }
}
