using MileLio.BaseDatos;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System;
using System.Data.Common;

namespace MileLio.SPE.ElementosFisicos
{
    /// <summary>
    /// Common base for every network element, whether node or link.
    /// </summary>
    public class Elemento : EntidadBase
    {
        /// <summary>
        /// Position of the element in the simulation engine, separate from the database Id.
        /// </summary>
        public int IndexEPANET { get; set; }
        public string Descripcion { get; set; }
        public string Etiqueta { get; set; }
    }

    /// <summary>
    /// Link element with two end nodes, such as a pipe or valve.
    /// </summary>
    public class ElementoT : Elemento
    {
        /// <summary>
        /// Each BsonRef field stores only the referenced id; without Include on load these come
        /// back with just the Id set.
        /// </summary>
        [BsonRef("Bloque")]
        public AutoCAD.Bloque Bloque { get; set; }
        [BsonRef("Dimension")]
        public AutoCAD.Dimension EtiquetaSuperior { get; set; }
        [BsonRef("Dimension")]
        public AutoCAD.Dimension EtiquetaInferior { get; set; }
        [BsonRef("Polilinea")]
        public Polilinea Polilinea { get; set; }
        public double Longitud { get; set; } //Length
        public double Diametro { get; set; } //Diameter
        /// <summary>
        /// Ids of the start and end node documents; they are not checked against any collection
        /// here.
        /// </summary>
        public ObjectId Inicial { get; set; } //N1
        public ObjectId Final { get; set; } //N2
        public String Nombre { get; set; } //ID  
        /// <summary>
        /// Visitado is a public field, not a property; it is still serialised by LiteDB's default
        /// mapper, so a traversal flag left set will be saved.
        /// </summary>
        public bool Visitado;//Variable para el algoritmo de ShableCake
        public double Calidad { get; set; } //Quality = 0
    }

    /// <summary>
    /// Node element, junction, reservoir or tank, holding elevations, quality and its drawn label.
    /// </summary>
    public class ElementoC : Elemento
    {
        public string Nombre { get; set; }//ID
        public string Tipo { get; set; }// RESERVOIR TANK
        public double CotaPiezometrica { get; set; }//ELEVATION head
        public double CotaDeTerreno { get; set; }//ELEVATION ground
        public double Altura { get; set; }//ELEVATION Z
        public double ProfundidadDeLaInstalacion { get; set; }//ELEVATION depth
        public double ElevacionDeLaTuberia { get; set; }//ELEVATION tube
        public double CalidadInicial { get; set; }//QUALITY init
        public double CalidadFinal { get; set; }//QUALITY finish
        /// <summary>
        /// Same persistence caveat as ElementoT.Visitado: reset it before saving if it is only
        /// traversal state.
        /// </summary>
        public bool Visitado;//Variable para ShableCake
        [BsonRef("Circulo")]
        public Topografia.Geometrias.Circulo Circulo { get; set; }
        [BsonRef("EtiquetaConexion")]
        public EtiquetaConexion EtiquetaConexion { get; set; }
        [BsonRef("Texto")]
        public AutoCAD.Texto Numeracion { get; set; }

        //Solo para [FUENTE]
        public double CalidadDeLaFuente { get; set; }//QUALITY X~source
        public string TipoDeFuente { get; set; }// SOURCE TYPE

        //Solo para [DEMANDA]
        [BsonRef("Patron")]
        public Complementos.Patron PatronDeTiempo { get; set; } //Nombre de patron o IdPatron, solo para Demanda y Depósito

    }
}
