/*
 * Manages surfaces and their geographic geometry (points, polylines, polygons and texts) through
 * the shared data service, keeping the drawing and the database in step. Drawing entities are
 * matched to stored records by their handle written as a decimal string, usually restricted to one
 * parent surface id. Creation, update and deletion go through a DibujosGeograficos built on the
 * service, mostly together with the surface's form, and the changing methods persist through
 * SD.GuardarDB(). Other methods export selected geometry to KML or CSV, read points, relabel a
 * point and zoom to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using RalmeRio;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix.Dibujos;
using TorraRix.Geometrias;

namespace TorraRix
{
    public class FuncionesSuperficie
    {
        /// <summary>
        /// Shared data service from AccesoDB.Instancia; ObtenerSD hands this same instance to
        /// callers.
        /// </summary>
        ServicioDatosT SD;

        public FuncionesSuperficie()
        {
            SD = AccesoDB.Instancia;
        }

        public ServicioDatosT ObtenerSD()
        {
            return SD;
        }

        public List<string> ObtenerSuperficies()
        {
            return SD.RepositorioSuperficie.ObtenerSuperficiesNombres();
        }

        /// <summary>
        /// Collects the stored points, polylines and polygons whose handles are among ids and that
        /// belong to IdGranPadre. It then writes them to a KML file when Op is true or to a CSV
        /// file otherwise, and returns whatever Archivo reports.
        /// </summary>
        public bool ExportarElementos(ObjectId[] ids,LiteDB.ObjectId IdGranPadre,bool Op)
        {
            DibujosGeograficos Dibujo;
            List<Punto> Puntos = new();
            List<Polilinea> Polilineas = new();
            List<Poligono> Poligonos = new();
            List<MileLio.AutoCAD.Texto> Textos = new();
            Dibujo = new DibujosGeograficos(SD);
            Puntos = SD.RepositorioPunto.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(),IdGranPadre);
            Polilineas = SD.RepositorioPolilineaGeografica.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            Poligonos = SD.RepositorioPoligonoGeografico.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            if (Op) return Archivo.CrearKML("Superficie",Puntos,Polilineas,Poligonos);
            else return Archivo.CrearCSV("Superficie", Puntos, Polilineas, Poligonos);
        }
        /// <summary>
        /// Filters the surface's own in-memory point list instead of querying the repository,
        /// keeping points whose handle string is among the selected ids; selected handles with no
        /// matching point are simply absent from the result.
        /// </summary>
        public List<Punto> ObtenerPuntos(ObjectId[] ids, Superficie Superficie)
        {
            DibujosGeograficos Dibujo = new DibujosGeograficos(SD);
            List<Punto> Puntos = new();
            List<string> ListaHandles = ids.Select(x => x.Handle.Value.ToString()).ToList();
            Puntos = Superficie.FormularioGeografico.Puntos.FindAll(x =>  ListaHandles.Contains(x.Handle));
            return Puntos;

        }


        public Superficie ObtenerSuperficie(ObjectId id)
        {
            return SD.RepositorioSuperficie.ObtenerSuperficie(id.Handle.Value.ToString());
        }

        public Punto ObtenerPunto(ObjectId id)
        {
            return SD.RepositorioPunto.ObtenerPorHandle(id.Handle.Value.ToString());
        }

        public Punto ObtenerPunto(string id)
        {
            return SD.RepositorioPunto.ObtenerPorIdentificador(id);
        }

        /// <summary>
        /// Deletes, from both the drawing and storage, the points, polylines, polygons and texts
        /// tied to the selected handles under IdGranPadre. Empty categories are skipped, and the
        /// database is saved once at the end.
        /// </summary>
        public void EliminarElementos(ObjectId[] ids, LiteDB.ObjectId IdGranPadre)
        {
            DibujosGeograficos Dibujo;
            List<Punto> Puntos = new();
            List<Polilinea> Polilineas = new();
            List<Poligono> Poligonos = new();
            List<MileLio.AutoCAD.Texto> Textos = new();
            Dibujo = new DibujosGeograficos(SD);
            Puntos = SD.RepositorioPunto.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            Polilineas = SD.RepositorioPolilineaGeografica.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            Poligonos = SD.RepositorioPoligonoGeografico.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            Textos = SD.RepositorioTextoGeografico.ObtenerLista(ids.Select(x => x.Handle.Value.ToString()).ToList(), IdGranPadre);
            if (Puntos.Count > 0) Dibujo.EliminarPuntosTopograficos(Puntos);
            if (Polilineas.Count > 0) Dibujo.EliminarPolilineasTopograficos(Polilineas);
            if (Poligonos.Count > 0) Dibujo.EliminarPoligonosTopograficos(Poligonos);
            if (Textos.Count > 0) Dibujo.EliminarTextosTopograficos(Textos);
           SD.GuardarDB();
        }

        /// <summary>
        /// Each list is erased through the drawer before it is replaced with an empty one, because
        /// the drawer is handed the items still in the list; triangulations on the form are left in
        /// place.
        /// </summary>
        public void EliminarGeometrias(FormularioGeografico Formulario)
        {
            DibujosGeograficos Dibujo = new DibujosGeograficos(SD, Formulario);
            Dibujo.EliminarPuntosTopograficos(Formulario.Puntos);
            Formulario.Puntos = new();
            Dibujo.EliminarPolilineasTopograficos(Formulario.Polilineas);
            Formulario.Polilineas = new();
            Dibujo.EliminarPoligonosTopograficos(Formulario.Poligonos);
            Formulario.Poligonos = new();
           SD.GuardarDB();
        }

        public void CrearSuperficie(FormularioGeografico Formulario)
        {
            // The new id is set as the form's parent before the drawer is built, so the form and
            // the CrearFormulario(Id) call both carry the id under which the surface record is
            // saved below.
            LiteDB.ObjectId Id = LiteDB.ObjectId.NewObjectId();
            Formulario.IdPadre = Id;
            DibujosGeograficos Dibujo = new DibujosGeograficos(SD, Formulario);
            Superficie Superficie = new Superficie()
            {
                Id = Id,
                Nombre = Formulario.Nombre,
                FormularioGeografico = Dibujo.CrearFormulario(Id),
                FechaCreacion = DateTime.Now,

            };
            SD.RepositorioSuperficie.Crear(Superficie);
           SD.GuardarDB();
        }

        /// <summary>
        /// Redraws the form's geometry under the surface id, then stores the updated surface and
        /// saves.
        /// </summary>
        public void ActualizarSuperficie(Superficie Superficie)
        {
            DibujosGeograficos Dibujo = new DibujosGeograficos(SD, Superficie.FormularioGeografico);
            Dibujo.ActualizarFormulario(Superficie.Id);
            SD.RepositorioSuperficie.Actualizar(Superficie);
           SD.GuardarDB();
        }
        /// <summary>
        /// Removes the surface in dependency order: its triangulations first, then the drawn form,
        /// then the repository record under the form's IdPadre, followed by a single save.
        /// </summary>
        public void EliminarSuperficie(FormularioGeografico Formulario)
        {
            DibujosGeograficos Dibujo = new DibujosGeograficos(SD, Formulario);
            FuncionesTriangulacion Funciones = new FuncionesTriangulacion(this);
            Formulario.Triangulaciones.ForEach(x => Funciones.EliminarTriangulacion(x));
            Dibujo.EliminarFormulario();
            SD.RepositorioSuperficie.Eliminar(Formulario.IdPadre);
           SD.GuardarDB();
        }

        /// <summary>
        /// Replaces a point's labels: the old labels are erased, new ones are built from Etiquetas
        /// at the point's stored X, Y and Z, and the point is redrawn. If no surface matches the
        /// point's IdGranPadre, nothing changes and nothing is saved.
        /// </summary>
        public void ActualizarPunto(Punto Punto, string[] Etiquetas)
        {
           Superficie Superf = SD.RepositorioSuperficie.EncontrarPorId(Punto.IdGranPadre);
            if(Superf != null)
            {
                DibujosGeograficos Dibujo = new DibujosGeograficos(SD, Superf.FormularioGeografico);
                Dibujo.EliminarPuntoEtiquetasTopografico(Punto);
                Punto.Etiquetas = Crear.CrearEtiquetas(Etiquetas, new NetTopologySuite.Geometries.Point(Punto.Posicion.Item1, Punto.Posicion.Item2, Punto.Posicion.Item3), Punto.Id);
                Dibujo.ActualizarPuntoTopografico(Punto);
                SD.GuardarDB();
            }
        }

        /// <summary>
        /// Zooms to a point and its labels by turning the stored decimal handle strings back into
        /// ObjectIds. If the point's own handle does not parse or resolve, nothing is zoomed even
        /// when labels exist; labels that do not resolve are skipped.
        /// </summary>
        public void ZoomPunto(Punto Punto)
        {
            List<ObjectId> Ids = new();
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            if (long.TryParse(Punto.Handle, out long Han) && db.TryGetObjectId(new Handle(Han), out ObjectId Id))
            {
                if (Id != ObjectId.Null) Ids.Add(Id);
                if (Punto.Etiquetas != null)
                {
                    foreach (MileLio.AutoCAD.Texto Etiqueta in Punto.Etiquetas)
                    {
                        // Han and Id are reused from the point lookup, and each label's parse
                        // overwrites them.
                        if (long.TryParse(Etiqueta.Handle, out Han) && db.TryGetObjectId(new Handle(Han), out Id)) Ids.Add(Id);
                    }
                }
                Interaction.ZoomObjects(Ids);
            }
        }

    }
}
