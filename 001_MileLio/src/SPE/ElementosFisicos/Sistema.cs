/*
 * Stored root of one network: lists and defaults for pumps, connections, curves, demands, tanks,
 * reservoirs, patterns, pipes and valves, its Opciones, and the layers, text styles and dimension
 * styles for each drawn part, all as references to separate LiteDB collections. It also keeps
 * element Ids as strings, starting numbers, per-symbol scales, a tolerance and project location
 * data.
 */
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.Complementos;
using LiteDB;
using System;
using System.Collections.Generic;

namespace MileLio.SPE.ElementosFisicos
{
    public class Sistema : EntidadBase
    {
        /// <summary>
        /// Each reference here needs an Include when loading; otherwise the referenced object comes
        /// back with only its Id.
        /// </summary>
        [BsonRef("Bomba")] public List<Bomba> Bombas { get; set; }
        [BsonRef("Conexion")] public Conexion ConexionPorDefecto { get; set; }
        [BsonRef("Conexion")] public List<Conexion> Conexiones { get; set; }
        /// <summary>
        /// CurvaPorDefecto and PatronPorDefecto point into the same collections as Curvas and
        /// Patrones; nothing here keeps the default and the list in step.
        /// </summary>
        [BsonRef("Curva")] public Curva CurvaPorDefecto { get; set; }
        [BsonRef("Demanda")] public Demanda DemandaPorDefecto { get; set; }
        [BsonRef("Deposito")] public List<Deposito> Depositos { get; set; }
        [BsonRef("Embalse")] public List<Embalse> Embalses { get; set; }
        [BsonRef("Opciones")] public Opciones Opciones { get; set; }
        [BsonRef("Curva")] public List<Curva> Curvas { get; set; }
        [BsonRef("Patron")] public List<Patron> Patrones { get; set; }
        [BsonRef("Patron")] public Patron PatronPorDefecto { get; set; }
        [BsonRef("Tuberia")] public List<Tuberia> Tuberias { get; set; }
        [BsonRef("Valvula")] public List<Valvula> Valvulas { get; set; }
        //Capas
        [BsonRef("Capa")] public Capa CapaDeConexion_Anotaciones { get; set; }
        [BsonRef("Capa")] public Capa CapaDeTuberia_Anotacion { get; set; }
        [BsonRef("Capa")] public Capa CapaDeConexion_Numeracion { get; set; }
        [BsonRef("Capa")] public Capa CapaDeTuberia_Bomba { get; set; }
        [BsonRef("Capa")] public Capa CapaDeConexion_Simbolo { get; set; }
        [BsonRef("Capa")] public Capa CapaDeConexion_Embalse { get; set; }
        [BsonRef("Capa")] public Capa CapaDeConexion_Deposito { get; set; }
        [BsonRef("Capa")] public Capa CapaDeTuberia_Linea { get; set; }
        [BsonRef("Capa")] public Capa CapaDeTuberia_Valvula { get; set; }
        [BsonRef("Capa")] public Capa CapaDeTuberia_SentidoDeFlujo { get; set; }
        [BsonRef("Capa")] public Capa CapaDeDetalles { get; set; }
        // Estilos de Texto
        [BsonRef("EstiloTexto")] public EstiloTexto EstiloTextoDeConexion_Anotacion { get; set; }
        [BsonRef("EstiloTexto")] public EstiloTexto EstiloTextoDeConexion_Numeracion { get; set; }
        [BsonRef("EstiloTexto")] public EstiloTexto EstiloTextoDeTuberia_Anotacion { get; set; }
        // Estilos de Cota
        [BsonRef("EstiloDimension")] public EstiloDimension EstiloDimension_Superior { get; set; }
        [BsonRef("EstiloDimension")] public EstiloDimension EstiloDimension_Inferior { get; set; }

        /// <summary>
        /// Element Ids kept as strings, unlike the ObjectId links elsewhere, so they must be
        /// converted before comparing with Id fields.
        /// </summary>
        public List<string> IdsElementosT { get; set; }
        public List<string> IdsElementosC { get; set; }

        public int IdInicialC { get; set; }
        public int IdInicialT { get; set; }
        public double EscalaConexion { get; set; }
        public double EscalaDeBomba { get; set; }
        public double EscalaDeValvula { get; set; }
        public double EscalaEmbalse { get; set; }
        public double EscalaDeposito { get; set; }
        public double EscalaSentidoDeFlujo { get; set; }
        public string SufijoDeCapa { get; set; }
        public string Nombre { get; set; }
        /// <summary>
        /// Computed with no setter: Nombre "Red1" gives "HTPSP_Sistema_Red1", and a null Nombre
        /// gives just the prefix, since concatenating null adds nothing.
        /// </summary>
        public string NombreCapa { get { return "HTPSP_Sistema_" + Nombre; } }
        public double Tolerancia { get; set; }
        public String NombreDeProyecyto { get; set; }
        /// <summary>
        /// Estado and Municipio each keep an integer beside a separate text form; nothing here
        /// keeps the two consistent.
        /// </summary>
        public int Estado { get; set; }
        public string EstadoStr { get; set; }
        public int Municipio { get; set; }
        public string MunicipioStr { get; set; }
        public string Localidad { get; set; }
        /// <summary>
        /// Fecha is free text, separate from the FechaCreacion inherited from EntidadBase.
        /// </summary>
        public string Fecha { get; set; }
        public bool GenerarMemoria { get; set; }
    }
}
