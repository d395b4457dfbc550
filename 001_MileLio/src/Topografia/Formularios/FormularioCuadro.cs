using MileLio.BaseDatos;
using System.Windows.Media;
using System.Windows;
using System;
using System.Collections.Generic;

namespace MileLio.Topografia.Formularios
{
    public class FormularioCuadro : FormularioBase
    {
        public string Titulo { get; set; }

        public string SubTitulo { get; set; }

        public Tuple<double, double, double> Origen { get; set; }

        public bool Nomenclatura { get; set; }

        public int NumInicial { get; set; }

        public string LetraInicial { get; set; }

        public bool Invertir { get; set; }

        public bool Direccion { get; set; }

        /// <summary>
        /// Color is a WPF struct, so this record depends on PresentationCore to load.
        /// </summary>
        public Color[] Colores { get; set; }

        public double Radio { get; set; }

        public double DistanciaEje { get; set; }

        public bool PuntoInserccion { get; set; }

        public double TamañoCirculo { get; set; }

        public string EstiloTabla { get; set; }

        public string Handle { get; set; }

        /// <summary>
        /// These lists carry no BsonRef, so they are embedded in this document and grow it with
        /// every row.
        /// </summary>
        public List<Tuple<string, string>> Tramos { get; set; }

        public List<double> Distancias { get; set; }

        public List<double> Deflexiones { get; set; }

        public List<string> Rumbos { get; set; }

        public List<Tuple<string, string,string,string>> Vertices { get; set; }
    }
}
