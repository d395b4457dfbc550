/*
 * Draws a geographic form's points, labels, polylines and polygons through the inherited Dibujar
 * routines and mirrors each result into the SD repositories. Every create, update or delete first
 * changes the drawing and then writes the same objects to the matching repository. The form-level
 * methods cascade this across all three geometry lists, then handle layers and styles through
 * Guardado, then store or remove the form record itself. Layers, styles, the layer name and the
 * label flags are read from the form once, at construction, and reused by every drawing call.
 */
using System;
using System.Collections.Generic;
using LiteDB;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using MileLio.AutoCAD;
using RalmeRio;
using TorraRix.AutoCAD;
using GALDANEXCommon;
using Dreambuild.AutoCAD;

namespace TorraRix.Dibujos
{
    public class DibujosGeograficos : Dibujar
    {
        #region Variables
        private readonly ServicioDatosT SD;
        private readonly FormularioGeografico Formulario;
        private readonly string NombreCapa;
        private readonly Capa CapaPunto;
        private readonly Capa CapaIdentificador;
        private readonly Capa CapaDescripcion;
        private readonly Capa CapaGeometrias;
        private readonly EstiloTexto EstiloIdentificadores;
        private readonly EstiloTexto EstiloDescripciones;
        /// <summary>
        /// Per-label drawing flags taken from the form and passed unchanged to every point drawing
        /// and update call.
        /// </summary>
        private bool[] PintarEtiquetas;
        #endregion

        #region Class
        /// <summary>
        /// Capas slots 0 to 3 become the point, identifier, description and geometry layers;
        /// Estilos slots 1 and 2 become the identifier and description styles, and slot 0 is not
        /// read here. The form needs at least four layers and three styles or indexing throws.
        /// </summary>
        public DibujosGeograficos(ServicioDatosT SD, FormularioGeografico Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            CapaPunto = Formulario.Capas[0];
            CapaIdentificador = Formulario.Capas[1];
            CapaDescripcion = Formulario.Capas[2];
            CapaGeometrias = Formulario.Capas[3];
            EstiloIdentificadores = Formulario.Estilos[1];
            EstiloDescripciones = Formulario.Estilos[2];
            NombreCapa = Formulario.NombreCapa;
            PintarEtiquetas = Formulario.PintarEtiquetas;
        }

        /// <summary>
        /// Only SD is set, so Formulario, the layers, styles and NombreCapa stay null; members that
        /// read them, including every polygon method, need the other constructor.
        /// </summary>
        public DibujosGeograficos(ServicioDatosT SD)
        {
            this.SD = SD;
        }
        #endregion

        #region Formulario
        /// <summary>
        /// The geometry lists are replaced by their drawn versions before the form is saved, so the
        /// stored record holds what was drawn; the form record is written last so it also carries
        /// the layers and styles returned by Guardado. Drawing still uses the layer objects
        /// captured in the constructor, not the ones returned here.
        /// </summary>
        public FormularioGeografico CrearFormulario(ObjectId IdGranPadre)
        {
            Formulario.Puntos = CrearPuntosTopograficos(Formulario.Puntos, IdGranPadre);
            Formulario.Polilineas = CrearPolilineasTopograficas(Formulario.Polilineas, IdGranPadre);
            Formulario.Poligonos = CrearPoligonosTopograficos(Formulario.Poligonos, IdGranPadre);
            Guardado Guardado = new Guardado(SD);
            Formulario.Capas = Guardado.CrearCapas(Formulario.Capas);
            Formulario.Estilos = Guardado.CrearEstilos(Formulario.Estilos);
            SD.RepositorioFormularioGeografico.Crear(Formulario);
            return Formulario;
        }

        /// <summary>
        /// Same sequence as CrearFormulario, but layers, styles and the form record go through the
        /// update calls; the geometry lists are still drawn and inserted through the create path.
        /// </summary>
        public FormularioGeografico ActualizarFormulario(ObjectId IdGranPadre)
        {
            Formulario.Puntos = CrearPuntosTopograficos(Formulario.Puntos, IdGranPadre);
            Formulario.Polilineas = CrearPolilineasTopograficas(Formulario.Polilineas, IdGranPadre);
            Formulario.Poligonos = CrearPoligonosTopograficos(Formulario.Poligonos, IdGranPadre);
            Guardado Guardado = new Guardado(SD);
            Formulario.Capas = Guardado.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = Guardado.ActualizarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioGeografico.Actualizar(Formulario);
            return Formulario;
        }

        /// <summary>
        /// Geometries are removed first, then layers and styles, and the form record last, the
        /// reverse of how CrearFormulario builds them.
        /// </summary>
        public void EliminarFormulario()
        {
            EliminarPuntosTopograficos(Formulario.Puntos);
            EliminarPolilineasTopograficos(Formulario.Polilineas);
            EliminarPoligonosTopograficos(Formulario.Poligonos);
            Guardado Guardado = new Guardado(SD);
            Guardado.EliminarCapas(Formulario.Capas);
            Guardado.EliminarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioGeografico.Eliminar(Formulario.Id);
        }
        #endregion

        #region Punto
        /// <summary>
        /// Each label in every drawn point's Etiquetas is inserted into the text repository before
        /// the points themselves, so each point's labels are already stored when the point is
        /// written. The drawn list is returned so the caller can replace the input with it.
        /// </summary>
        public List<Punto> CrearPuntosTopograficos(List<Punto> Puntos, ObjectId IdGranPadre)
        {
            List<Punto> PuntosDibujados = DibujarPuntos(Puntos, CapaPunto, CapaIdentificador, CapaDescripcion, EstiloIdentificadores, EstiloDescripciones, NombreCapa, PintarEtiquetas, IdGranPadre);
            PuntosDibujados.ForEach(x => Array.ForEach(x.Etiquetas, y => SD.RepositorioTextoGeografico.Crear(y)));
            PuntosDibujados.ForEach(x => SD.RepositorioPunto.Crear(x));
            return PuntosDibujados;
        }

        public Punto CrearPuntoTopografico(Punto Punto, ObjectId IdGranPadre)
        {
            Punto PuntoDibujado = DibujarPunto(Punto, CapaPunto, CapaIdentificador, CapaDescripcion, EstiloIdentificadores, EstiloDescripciones, NombreCapa, PintarEtiquetas, IdGranPadre);
            Array.ForEach(PuntoDibujado.Etiquetas, x => SD.RepositorioTextoGeografico.Crear(x));
            SD.RepositorioPunto.Crear(PuntoDibujado);
            return PuntoDibujado;
        }

        /// <summary>
        /// Labels and points are written back through the update calls of their repositories; the
        /// input list is what gets returned.
        /// </summary>
        public List<Punto> ActualizarPuntosTopograficos(List<Punto> Puntos)
        {
            List<Punto> PuntosDibujados = ActualizarDibujoPuntosFeature(Puntos, CapaPunto, CapaIdentificador, CapaDescripcion, EstiloIdentificadores, EstiloDescripciones, NombreCapa, PintarEtiquetas);
            PuntosDibujados.ForEach(x => Array.ForEach(x.Etiquetas, y => SD.RepositorioTextoGeografico.Actualizar(y)));
            PuntosDibujados.ForEach(x => SD.RepositorioPunto.Actualizar(x));
            return Puntos;
        }

        public Punto ActualizarPuntoTopografico(Punto Punto)
        {
            Punto PuntoDibujado = ActualizarDibujoPuntoFeature(Punto, CapaPunto, CapaIdentificador, CapaDescripcion, EstiloIdentificadores, EstiloDescripciones, NombreCapa, PintarEtiquetas);
            Array.ForEach(PuntoDibujado.Etiquetas, x => SD.RepositorioTextoGeografico.Crear(x));
            SD.RepositorioPunto.Actualizar(PuntoDibujado);
            return PuntoDibujado;
        }

        /// <summary>
        /// The drawings go first, then every label record of every point, then the point records;
        /// the same list is returned for chaining.
        /// </summary>
        public List<Punto> EliminarPuntosTopograficos(List<Punto> Puntos)
        {
            EliminarDibujoPuntos(Puntos);
            Puntos.ForEach(x => Array.ForEach(x.Etiquetas, y => SD.RepositorioTextoGeografico.Eliminar(y.Id)));
            Puntos.ForEach(x => SD.RepositorioPunto.Eliminar(x.Id));
            return Puntos;
        }

        /// <summary>
        /// Removes loose texts from both the drawing and the text repository, independently of any
        /// point that may reference them.
        /// </summary>
        public List<Texto> EliminarTextosTopograficos(List<Texto> Textos)
        {
            EliminarDibujoTextos(Textos);
            Textos.ForEach(x => SD.RepositorioTextoGeografico.Eliminar(x.Id));
            return Textos;
        }

        public Punto EliminarPuntoTopografico(Punto Punto)
        {
            EliminarDibujoPunto(Punto);
            Array.ForEach(Punto.Etiquetas, x => SD.RepositorioTextoGeografico.Eliminar(x.Id));
            SD.RepositorioPunto.Eliminar(Punto.Id);
            return Punto;
        }

        /// <summary>
        /// Only the texts returned by the drawing removal are deleted from the repository. The
        /// array is then emptied so the point keeps no references to removed labels; the point
        /// record itself is not written here.
        /// </summary>
        public void EliminarPuntoEtiquetasTopografico(Punto Punto)
        {
            EliminarDibujosEtiquetasPunto(Punto.Etiquetas).ForEach(x => SD.RepositorioTextoGeografico.Eliminar(x.Id));
            Punto.Etiquetas = new Texto[] { };
        }
        #endregion

        #region Polilinea
        /// <summary>
        /// Polylines are drawn on the geometry layer under NombreCapa and each drawn result is
        /// inserted; the returned list replaces the input in the form.
        /// </summary>
        public List<Polilinea> CrearPolilineasTopograficas(List<Polilinea> Polilineas, ObjectId IdGranPadre)
        {
            List<Polilinea> PolilineasDibujadas = DibujarPolilineas(Polilineas, CapaGeometrias, NombreCapa, IdGranPadre);
            PolilineasDibujadas.ForEach(x => SD.RepositorioPolilineaGeografica.Crear(x));
            return PolilineasDibujadas;
        }

        public Polilinea CrearPolilineaTopografica(Polilinea Polilinea, ObjectId IdGranPadre)
        {
            Polilinea PolilineaDibujado = DibujarPolilinea(Polilinea, CapaGeometrias, NombreCapa, IdGranPadre);
            SD.RepositorioPolilineaGeografica.Crear(PolilineaDibujado);
            return PolilineaDibujado;
        }

        public Polilinea ActualizarPolilineaTopografica(Polilinea Polilinea)
        {
            Polilinea = ActualizarDibujoPolilinea(Polilinea, CapaGeometrias, NombreCapa);
            SD.RepositorioPolilineaGeografica.Actualizar(Polilinea);
            return Polilinea;
        }

        /// <summary>
        /// Unlike the single-polyline update, only the geometry layer is passed to the drawing
        /// update, without NombreCapa.
        /// </summary>
        public List<Polilinea> ActualizarPolilineasTopograficas(List<Polilinea> Polilineas)
        {
            List<Polilinea> PolilineasDibujadas = ActualizarDibujoPolilineas(Polilineas, CapaGeometrias);
            PolilineasDibujadas.ForEach(x => SD.RepositorioPolilineaGeografica.Actualizar(x));
            return PolilineasDibujadas;
        }

        /// <summary>
        /// Removes drawings first, then repository records by Id, returning the same list.
        /// </summary>
        public List<Polilinea> EliminarPolilineasTopograficos(List<Polilinea> Polilineas)
        {
            EliminarDibujoPolilineas(Polilineas);
            Polilineas.ForEach(x => SD.RepositorioPolilineaGeografica.Eliminar(x.Id));
            return Polilineas;
        }

        public Polilinea EliminarPolilineaTopografico(Polilinea Polilinea)
        {
            EliminarDibujoPolilinea(Polilinea);
            SD.RepositorioPolilineaGeografica.Eliminar(Polilinea.Id);
            return Polilinea;
        }
        #endregion

        #region Poligono
        /// <summary>
        /// Polygons read the layer name from Formulario.NombreCapa at call time rather than the
        /// NombreCapa field, which holds the same value from construction.
        /// </summary>
        public List<Poligono> CrearPoligonosTopograficos(List<Poligono> Poligonos, ObjectId IdGranPadre)
        {
            List<Poligono> PoligonosDibujados = DibujarPoligonos(Poligonos, CapaGeometrias, Formulario.NombreCapa, IdGranPadre);
            PoligonosDibujados.ForEach(x => SD.RepositorioPoligonoGeografico.Crear(x));
            return PoligonosDibujados;
        }

        /// <summary>
        /// Draws one polygon on the geometry layer under the form's layer name and inserts the
        /// drawn result.
        /// </summary>
        public Poligono CrearPoligonoTopografico(Poligono Poligono, ObjectId IdGranPadre)
        {
            Poligono PoligonoDibujado = DibujarPoligono(Poligono, CapaGeometrias, Formulario.NombreCapa, IdGranPadre);
            SD.RepositorioPoligonoGeografico.Crear(PoligonoDibujado);
            return PoligonoDibujado;
        }

        /// <summary>
        /// Redraws one polygon and writes the redrawn object back to the polygon repository.
        /// </summary>
        public Poligono ActualizarPoligonoTopografico(Poligono Poligono)
        {
            Poligono PoligonoDibujado = ActualizarDibujoPoligono(Poligono, CapaGeometrias, Formulario.NombreCapa);
            SD.RepositorioPoligonoGeografico.Actualizar(PoligonoDibujado);
            return PoligonoDibujado;
        }

        /// <summary>
        /// The layer is read live from Formulario.Capas[3]; after CrearFormulario or
        /// ActualizarFormulario replaces Capas, this picks up the layer returned by Guardado,
        /// whereas the single-polygon methods keep using CapaGeometrias from construction.
        /// </summary>
        public List<Poligono> ActualizarPoligonoTopograficos(List<Poligono> Poligonos)
        {
            List<Poligono> PoligonosDibujados = ActualizarDibujoPoligonos(Poligonos, Formulario.Capas[3]);
            PoligonosDibujados.ForEach(x => SD.RepositorioPoligonoGeografico.Actualizar(x));
            return PoligonosDibujados;
        }

        /// <summary>
        /// Deletes the drawings and then each polygon record by Id; the input list is returned
        /// unchanged.
        /// </summary>
        public List<Poligono> EliminarPoligonosTopograficos(List<Poligono> Poligonos)
        {
            EliminarDibujoPoligonos(Poligonos);
            Poligonos.ForEach(x => SD.RepositorioPoligonoGeografico.Eliminar(x.Id));
            return Poligonos;
        }

        /// <summary>
        /// Removes one polygon's drawing and its repository record, returning the same object.
        /// </summary>
        public Poligono EliminarPoligonoTopografico(Poligono Poligono)
        {
            EliminarDibujoPoligono(Poligono);
            SD.RepositorioPoligonoGeografico.Eliminar(Poligono.Id);
            return Poligono;
        }
        #endregion
    }
}
