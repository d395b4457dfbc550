/*
 * Builds LiteDB BsonMapper configurations that tell the database which members of the topography
 * and pressurized-system classes are stored as references to documents in other collections rather
 * than as embedded copies. Estructura picks a builder by module name, and each builder creates a
 * fresh mapper, turns on field mapping and registers DbRef rules type by type. The second argument
 * of each DbRef is the collection where the referenced documents must live, so saving code has to
 * insert those objects into collections with exactly those names. When a document is read back,
 * referenced members are filled only if the query includes them, one level at a time.
 */
using GALDANEXCommon;
using MileLio.AutoCAD;
using MileLio.SPE.Complementos;
using MileLio.SPE.DTO;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using RalmeRio;
using LiteDB;
using System;

namespace RalmeRio
{
    /// <summary>
    /// Holds only static factory methods and keeps no state, so every call returns a newly
    /// configured mapper.
    /// </summary>
    public class Estructuras
    {
        /// <summary>
        /// Compares Modulo with the module constants from Variables. A null Modulo throws
        /// NullReferenceException because Equals is called on it. Only the topography module yields
        /// a mapper; for every other value the method returns null, so callers must check the
        /// result before handing it to a LiteDatabase.
        /// </summary>
        public static BsonMapper Estructura(string Modulo)
        {
            if(Modulo.Equals(Variables.ModuloTopografia))
            {
                return Topografia();
            }
            else if(Modulo.Equals(Variables.ModuloSistemasPresurizados))
            {
                return null;
            }
            else
            {
                return null;
            }
        }
       
        /// <summary>
        /// Registers the reference rules for the topography classes, grouped by the class that owns
        /// them. Several owners share target collections such as Capa, EstiloTexto, Texto and
        /// Linea, so one stored layer or text style document can be referenced from many forms.
        /// </summary>
        private static BsonMapper Topografia()
        {
            BsonMapper mapper = new BsonMapper();
            // With IncludeFields set, public fields are mapped alongside properties, so DbRef
            // rules on members declared as fields take effect too.
            mapper.IncludeFields = true;

            #region Topografia
            #region Superficie
            // A Superficie is saved with its FormularioGeografico as a reference into the
            // FormularioGeografico collection. That form in turn points to Polilinea, Punto,
            // Poligono, Capa and EstiloTexto documents, and each Punto points to Texto, so a fully
            // loaded surface needs includes at three levels.
            mapper.Entity<Superficie>().DbRef(x => x.FormularioGeografico, "FormularioGeografico");
            mapper.Entity<Triangulacion>().DbRef(x => x.FormularioTriangulacion, "FormularioTriangulacion");
            mapper.Entity<CurvasNivel>().DbRef(x => x.FormularioCurvas, "FormularioCurvas");
            #endregion

            #region TransitoHidraulico
            // Axis, longitudinal profile and sectioning objects follow the same pattern, each
            // holding only a reference to its form document.
            mapper.Entity<Eje>().DbRef(x => x.FormularioEje, "FormularioEje");
            mapper.Entity<PerfilLongitudinal>().DbRef(x => x.FormularioPerfil, "FormularioPerfil");
            mapper.Entity<Seccionamientos>().DbRef(x => x.FormularioSecciones, "FormularioSecciones");
            #endregion

            #region ArmadoPlantillas
            // Construction tables and grids likewise reference their forms, which carry only
            // layer, style and profile references.
            mapper.Entity<CuadroConstruccion>().DbRef(x => x.FormularioCuadro, "FormularioCuadro");
            mapper.Entity<Reticula>().DbRef(x => x.FormularioReticula, "FormularioReticula");
            #endregion

            #region Generales
            // Repeated Entity<Perfil>() calls add rules to the same type mapping, so these four
            // lines together describe one Perfil document. The collection name need not match the
            // member: Perfiles points at Polilinea and Graduacion at Texto.
            mapper.Entity<Perfil>().DbRef(x => x.Lineas, "Linea");
            mapper.Entity<Perfil>().DbRef(x => x.Marco, "Poligono");
            mapper.Entity<Perfil>().DbRef(x => x.Perfiles, "Polilinea");
            mapper.Entity<Perfil>().DbRef(x => x.Graduacion, "Texto");

            // A Cadenamiento refers to its label text and its line rather than embedding them.
            mapper.Entity<Cadenamiento>().DbRef(x => x.Etiqueta, "Texto");
            mapper.Entity<Cadenamiento>().DbRef(x => x.Linea, "Linea");

            // Seccion sends several members to the same collection: Eje, HilerasAisladoras, Lineas
            // and Recubierta all go to Linea, and Dren and Instalaciones go to Circulo. The
            // members stay distinct because each reference is stored under its own member name
            // with the target document's id.
            mapper.Entity<Seccion>().DbRef(x => x.Eje, "Linea");
            mapper.Entity<Seccion>().DbRef(x => x.Graduacion, "Texto");
            mapper.Entity<Seccion>().DbRef(x => x.HilerasAisladoras, "Linea");
            mapper.Entity<Seccion>().DbRef(x => x.Marco, "Poligono");
            mapper.Entity<Seccion>().DbRef(x => x.Perfiles, "Polilinea");
            mapper.Entity<Seccion>().DbRef(x => x.Lineas, "Linea");
            mapper.Entity<Seccion>().DbRef(x => x.Recubierta, "Linea");
            mapper.Entity<Seccion>().DbRef(x => x.Dren, "Circulo");
            mapper.Entity<Seccion>().DbRef(x => x.Instalaciones, "Circulo");

            // When a member is a collection, LiteDB stores an array of references with one entry
            // per element, so each element is saved in its own collection and this document keeps
            // only the ids.
            mapper.Entity<FormularioGeografico>().DbRef(x => x.Polilineas, "Polilinea");
            mapper.Entity<FormularioGeografico>().DbRef(x => x.Puntos, "Punto");
            mapper.Entity<FormularioGeografico>().DbRef(x => x.Poligonos, "Poligono");
            mapper.Entity<FormularioGeografico>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioGeografico>().DbRef(x => x.Estilos, "EstiloTexto");

            // Triangulation forms reference CurvasNivel documents. Through the FormularioCurvas
            // rule above and the Curva rules below, that chain reaches individual curves and then
            // their label texts.
            mapper.Entity<FormularioTriangulacion>().DbRef(x => x.Triangulos, "Triangulo");
            mapper.Entity<FormularioTriangulacion>().DbRef(x => x.Puntos, "Punto");
            mapper.Entity<FormularioTriangulacion>().DbRef(x => x.CurvasDeNivel, "CurvasNivel");
            mapper.Entity<FormularioTriangulacion>().DbRef(x => x.Contornos, "Poligono");
            mapper.Entity<FormularioTriangulacion>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioTriangulacion>().DbRef(x => x.Estilos, "EstiloTexto");

            // Point labels go to Texto, which adds another level: loading a triangulation with its
            // points and their labels needs one include for Puntos and another for their
            // Etiquetas.
            mapper.Entity<Punto>().DbRef(x => x.Etiquetas, "Texto");

            // Thin and thick curves share the Curva collection; what separates them is which
            // member of the form holds the reference.
            mapper.Entity<FormularioCurvas>().DbRef(x => x.CurvasDelgadas, "Curva");
            mapper.Entity<FormularioCurvas>().DbRef(x => x.CurvasGruesas, "Curva");
            mapper.Entity<FormularioCurvas>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioCurvas>().DbRef(x => x.Estilos, "EstiloTexto");

            // Curve labels are also references into Texto, so a curve document holds only the ids
            // of its label texts.
            mapper.Entity<MileLio.Topografia.Geometrias.Curva>().DbRef(x => x.Etiquetas, "Texto");

            // The axis form points to its main polyline plus the profiles, stations, sectionings,
            // layers and text styles kept in their own collections.
            mapper.Entity<FormularioEje>().DbRef(x => x.EjePrincipal, "Polilinea");
            // Forms refer to PerfilLongitudinal documents, and those in turn refer to forms, profiles,
            // lines, polygons, polylines and texts, so loading a full axis requires nested includes at each level.
            mapper.Entity<FormularioEje>().DbRef(x => x.Perfiles, "PerfilLongitudinal");
            mapper.Entity<FormularioEje>().DbRef(x => x.Cadenamientos, "Cadenamiento");
            mapper.Entity<FormularioEje>().DbRef(x => x.Seccionamientos, "Seccionamientos");
            mapper.Entity<FormularioEje>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioEje>().DbRef(x => x.Estilos, "EstiloTexto");

            // Profile forms and grid forms both reference a Perfil document, whose own rules above
            // resolve to lines, polygons, polylines and texts.
            mapper.Entity<FormularioPerfil>().DbRef(x => x.Perfil, "Perfil");
            mapper.Entity<FormularioPerfil>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioPerfil>().DbRef(x => x.Estilos, "EstiloTexto");

            // Section forms reference Seccion documents, which fan out further into Linea, Texto,
            // Poligono, Polilinea and Circulo.
            mapper.Entity<FormularioSecciones>().DbRef(x => x.Secciones, "Seccion");
            mapper.Entity<FormularioSecciones>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioSecciones>().DbRef(x => x.Estilos, "EstiloTexto");

            // Construction-table forms map only their layer and style references; any other
            // members keep LiteDB's default embedded serialization.
            mapper.Entity<FormularioCuadro>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioCuadro>().DbRef(x => x.Estilos, "EstiloTexto");

            mapper.Entity<FormularioReticula>().DbRef(x => x.Perfil, "Perfil");
            mapper.Entity<FormularioReticula>().DbRef(x => x.Capas, "Capa");
            mapper.Entity<FormularioReticula>().DbRef(x => x.Estilos, "EstiloTexto");
            #endregion
            #endregion
            // Each call builds a new mapper instance, so configuring one caller's mapper further
            // does not affect another's.
            return mapper;
        }

        /// <summary>
        /// Builds the mapper for Bomba, Conexion, Deposito, Embalse, Tuberia, Valvula, Opciones,
        /// Sistema and their label classes, using the same reference-by-collection scheme as the
        /// topography mapper.
        /// </summary>
        private static BsonMapper SistemasPresurizados()
        {
            BsonMapper mapper = new BsonMapper();
            // Same field-mapping switch as the topography mapper, needed for the same reason.
            mapper.IncludeFields = true;

            #region Generales
            // Bomba holds two Patron references and two Curva references. Each pair targets a
            // single collection, so a pattern or curve used by several pumps can be one stored
            // document referenced by id.
            mapper.Entity<Bomba>().DbRef(x => x.Bloque, "Bloque");
            mapper.Entity<Bomba>().DbRef(x => x.Polilinea, "Polilinea");
            mapper.Entity<Bomba>().DbRef(x => x.EtiquetaInferior, "Dimension");
            mapper.Entity<Bomba>().DbRef(x => x.EtiquetaSuperior, "Dimension");
            mapper.Entity<Bomba>().DbRef(x => x.Patron, "Patron");
            mapper.Entity<Bomba>().DbRef(x => x.PatronDePrecios, "Patron");
            mapper.Entity<Bomba>().DbRef(x => x.CurvaCaracteristica, "Curva");
            mapper.Entity<Bomba>().DbRef(x => x.CurvaDeRend, "Curva");

            // Conexion, Deposito and Embalse each reference a drawing circle, a numbering text and
            // an EtiquetaConexion document, which in turn refers to texts, lines and a circle.
            mapper.Entity<Conexion>().DbRef(x => x.Circulo, "Circulo");
            mapper.Entity<Conexion>().DbRef(x => x.Numeracion, "Texto");
            mapper.Entity<Conexion>().DbRef(x => x.PatronDeTiempo, "Patron");
            mapper.Entity<Conexion>().DbRef(x => x.Demandas, "Demanda");
            mapper.Entity<Conexion>().DbRef(x => x.Patron, "Patron");
            mapper.Entity<Conexion>().DbRef(x => x.EtiquetaConexion, "EtiquetaConexion");

            mapper.Entity<Deposito>().DbRef(x => x.Circulo, "Circulo");
            mapper.Entity<Deposito>().DbRef(x => x.Numeracion, "Texto");
            mapper.Entity<Deposito>().DbRef(x => x.PatronDeTiempo, "Patron");
            mapper.Entity<Deposito>().DbRef(x => x.Bloque, "Bloque");
            mapper.Entity<Deposito>().DbRef(x => x.CurvaDeVolumen, "Curva");
            mapper.Entity<Deposito>().DbRef(x => x.EtiquetaConexion, "EtiquetaConexion");

            mapper.Entity<Embalse>().DbRef(x => x.Circulo, "Circulo");
            mapper.Entity<Embalse>().DbRef(x => x.Numeracion, "Texto");
            mapper.Entity<Embalse>().DbRef(x => x.Bloque, "Bloque");
            mapper.Entity<Embalse>().DbRef(x => x.PatronDeTiempo, "Patron");
            mapper.Entity<Embalse>().DbRef(x => x.PatronDeAltura, "Patron");
            mapper.Entity<Embalse>().DbRef(x => x.EtiquetaConexion, "EtiquetaConexion");

            // Every legend setting of Opciones points into Patron, so an edited pattern document
            // changes what each option referencing it resolves to on the next load.
            mapper.Entity<Opciones>().DbRef(x => x.PatronDePrecios, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.PatronPredeterminado, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_Calidad, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_Caudal, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_CoeficienteDeFlujo, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_CoeficienteDePared, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_Diametro, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_FactorFriccion, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_Longitud, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_PerdidasInit, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_Rugosidad, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_Velocidad, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Linea_VelocidadDeReaccion, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Nodo_Altura, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Nodo_Calidad, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Nodo_CalidadInicial, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Nodo_Cota, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Nodo_Demanda, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Nodo_DemandaBase, "Patron");
            mapper.Entity<Opciones>().DbRef(x => x.Leyenda_Nodo_Presion, "Patron");

            // Sistema ties the network together. It holds collections of elements plus single
            // default references such as ConexionPorDefecto, CurvaPorDefecto, DemandaPorDefecto
            // and PatronPorDefecto, which point into the same collections as the lists, so a
            // default is an ordinary stored document.
            mapper.Entity<Sistema>().DbRef(x => x.Bombas, "Bomba");
            mapper.Entity<Sistema>().DbRef(x => x.Conexiones, "Conexion");
            mapper.Entity<Sistema>().DbRef(x => x.ConexionPorDefecto, "Conexion");
            mapper.Entity<Sistema>().DbRef(x => x.CurvaPorDefecto, "Curva");
            mapper.Entity<Sistema>().DbRef(x => x.Curvas, "Curva");
            mapper.Entity<Sistema>().DbRef(x => x.DemandaPorDefecto, "Demanda");
            mapper.Entity<Sistema>().DbRef(x => x.Depositos, "Deposito");
            mapper.Entity<Sistema>().DbRef(x => x.Embalses, "Embalse");
            mapper.Entity<Sistema>().DbRef(x => x.Opciones, "Opciones");
            mapper.Entity<Sistema>().DbRef(x => x.Patrones, "Patron");
            mapper.Entity<Sistema>().DbRef(x => x.PatronPorDefecto, "Patron");
            mapper.Entity<Sistema>().DbRef(x => x.Tuberias, "Tuberia");
            mapper.Entity<Sistema>().DbRef(x => x.Valvulas, "Valvula");
            // Each layer choice is a separate reference into the one Capa collection, so two
            // settings may point to the same layer document or to different ones.
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeConexion_Anotaciones, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeConexion_Deposito, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeConexion_Embalse, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeConexion_Numeracion, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeConexion_Simbolo, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeTuberia_Anotacion, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeTuberia_Bomba, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeTuberia_Linea, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeTuberia_SentidoDeFlujo, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.CapaDeTuberia_Valvula, "Capa");
            mapper.Entity<Sistema>().DbRef(x => x.EstiloTextoDeConexion_Anotacion, "EstiloTexto");
            mapper.Entity<Sistema>().DbRef(x => x.EstiloTextoDeConexion_Numeracion, "EstiloTexto");
            mapper.Entity<Sistema>().DbRef(x => x.EstiloTextoDeTuberia_Anotacion, "EstiloTexto");
            mapper.Entity<Sistema>().DbRef(x => x.EstiloDimension_Superior, "EstiloDimension");
            mapper.Entity<Sistema>().DbRef(x => x.EstiloDimension_Inferior, "EstiloDimension");

            // Tuberia and Valvula share the drawing members of Bomba: a block, a polyline and
            // upper and lower Dimension labels. Tuberia also references FactorPerdidas.
            mapper.Entity<Tuberia>().DbRef(x => x.Bloque, "Bloque");
            mapper.Entity<Tuberia>().DbRef(x => x.PerdidasMenores, "FactorPerdidas");
            mapper.Entity<Tuberia>().DbRef(x => x.Polilinea, "Polilinea");
            mapper.Entity<Tuberia>().DbRef(x => x.EtiquetaInferior, "Dimension");
            mapper.Entity<Tuberia>().DbRef(x => x.EtiquetaSuperior, "Dimension");

            mapper.Entity<Valvula>().DbRef(x => x.Bloque, "Bloque");
            mapper.Entity<Valvula>().DbRef(x => x.Polilinea, "Polilinea");
            mapper.Entity<Valvula>().DbRef(x => x.EtiquetaInferior, "Dimension");
            mapper.Entity<Valvula>().DbRef(x => x.EtiquetaSuperior, "Dimension");

            // A connection label is assembled from four Texto, three Linea and one Circulo
            // reference.
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.Altura, "Texto");
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.CotaDeTerreno, "Texto");
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.CotaPiezometrica, "Texto");
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.NumeroDeNodo, "Texto");
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.Superior, "Linea");
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.Media, "Linea");
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.Inferior, "Linea");
            mapper.Entity<EtiquetaConexion>().DbRef(x => x.Circulo, "Circulo");

            // Dimension documents reference their text and style. Fully loading a pipe label
            // therefore takes includes from Tuberia to Dimension, and from there to Texto and
            // EstiloDimension.
            mapper.Entity<Dimension>().DbRef(x => x.Texto, "Texto");
            mapper.Entity<Dimension>().DbRef(x => x.EstiloDimension, "EstiloDimension");
            #endregion
            return mapper;
        }
    }
}
