using MileLio.BaseDatos;
using System.Windows.Media;
using System.Windows;
using LiteDB;
using MileLio.Topografia.Extra;
using System;
using System.Collections.Generic;

namespace MileLio.Topografia.Formularios
{
    public class FormularioSecciones : FormularioReticulaBase
    {
        public int Columnas { get; set; }

        public Tuple<double, double> Distancia { get; set; }

        /// <summary>
        /// Color is a WPF struct, so this record depends on PresentationCore.
        /// </summary>
        public Color ColorHileraAisladora { get; set; }

        /// <summary>
        /// Only the ids are kept; the sections live in collection "Seccion".
        /// </summary>
        [BsonRef (nameof(Seccion))]
        public List<Seccion> Secciones { get; set; }
    }
}
