using MileLio.BaseDatos;
using MileLio.Topografia.Geometrias;
using System;
using System.Collections.Generic;
using LiteDB;
using MileLio.Topografia.Extra;

namespace MileLio.Topografia.Formularios
{
    public class FormularioEje : FormularioBase
    {
        /// <summary>
        /// A two-value tuple, stored inline unlike the referenced members below.
        /// </summary>
        public Tuple<double,double> DistanciaInicial { get; set; }

        public double Intervalos { get; set; }

        public bool Invertir { get; set; }

        public double CadenamientoDerecha { get; set; }

        public double CadenamientoIzquierda { get; set; }

        [BsonRef(nameof(Polilinea))]
        public Polilinea EjePrincipal { get; set; }

        /// <summary>
        /// Cadenamientos, Perfiles and Seccionamientos are id lists, resolved only when a query
        /// includes them.
        /// </summary>
        [BsonRef (nameof(Cadenamiento))]
        public List<Cadenamiento> Cadenamientos { get; set; }

        /// <summary>
        /// nameof keeps only the last identifier, so the collections are "PerfilLongitudinal" and
        /// "Seccionamientos".
        /// </summary>
        [BsonRef (nameof(MileLio.Topografia.PerfilLongitudinal))]
        public List<MileLio.Topografia.PerfilLongitudinal> Perfiles { get; set; }

        [BsonRef(nameof(MileLio.Topografia.Seccionamientos))]
        public List<MileLio.Topografia.Seccionamientos> Seccionamientos { get; set; }

    }
}
