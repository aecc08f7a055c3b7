/*
 * Plain input types for a certificate: a plate plus two photo-row lists, one holding two image
 * byte arrays per row and one holding three.
 */
using System.Collections.Generic;

namespace GeradorCertificadoCISDominio
{
    public class EntradaCertificadoCIS
    {
        public string Placa { get; set; }
        /// <summary>
        /// Neither list is initialized here, so both stay null unless the caller sets them.
        /// </summary>
        public List<FotoLinha> FotosVeiculo { get; set; }
        public List<FotoLinhaTripla> FotosVeiculoTripla { get; set; }
    }

    public class FotoLinha
    {
        public byte[] Foto1 { get; set; }
        public byte[] Foto2 { get; set; }
    }

    public class FotoLinhaTripla
    {
        public byte[] Foto1 { get; set; }
        public byte[] Foto2 { get; set; }
        public byte[] Foto3 { get; set; }
    }
}
