/*
 * Looks up points, falling back on RepositorioTextoPunto when a handle or identifier matches a
 * text rather than a point. Lookups by id and by handle return points with their Etiquetas loaded.
 * ObtenerPorHandle feeds ObtenerFormularioGeografico and ObtenerGranPadre, so a text's handle also
 * leads to its point's form and Superficie. ObtenerPorIdentificador finds the point through the
 * text whose content matches.
 */
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Geometrias;
using RalmeRio.Interfaces.Topografia.Textos;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia.Geometrias
{
    /// <summary>
    /// Repositorio del punto
    /// </summary>
    public class RepositorioPunto : RepositorioBase<Punto>, IRepositorioPunto
    {
        public RepositorioPunto(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// Include loads the Etiquetas references; ObtenerPorIdentificador goes through this
        /// override.
        /// </summary>
        public override Punto EncontrarPorId(ObjectId id)
        {
            return this.Collection.Include(x => x.Etiquetas).FindById(id);
        }

        public FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            RepositorioFormularioGeografico repFormularioGeografico = new RepositorioFormularioGeografico(this.DB);
            Punto punto = ObtenerPorHandle(Handle);
            if (punto != null)
            {
                return repFormularioGeografico.EncontrarPorId(punto.IdPadre);
            }
            return null;
        }

        /// <summary>
        /// When ObtenerPorHandle finds a point, even one reached through a text, its IdGranPadre
        /// gives the Superficie; otherwise RepositorioTextoPunto gets a second try at the handle.
        /// </summary>
        public Superficie ObtenerGranPadre(string Handle)
        {
            RepositorioSuperficie repSuperficie = new RepositorioSuperficie(this.DB);
            RepositorioTextoPunto repTextoPunto = new RepositorioTextoPunto(this.DB);
            Punto punto = ObtenerPorHandle(Handle);
            if (punto != null)
            {
                return repSuperficie.EncontrarPorId(punto.IdGranPadre);
            }
            return repTextoPunto.ObtenerGranPadre(Handle);
        }

        public List<Punto> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // The explicit skip of 0 and limit of int.MaxValue ask for every match; unlike the
            // handle lookup, Etiquetas are not loaded here.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre), 0, int.MaxValue).ToList();
        }

        public Punto ObtenerPorHandle(string Handle)
        {
            RepositorioTextoPunto repTextoPunto = new RepositorioTextoPunto(this.DB);
            Punto punto = Collection.Include(x => x.Etiquetas).FindOne(x => x.Handle.Equals(Handle));
            if (punto != null) { return punto; }
            // Returns whatever RepositorioTextoPunto yields for the handle, null included.
            return repTextoPunto.ObtenerPunto(Handle);
        }

        public Punto ObtenerPorIdentificador(string Id)
        {
            RepositorioTextoPunto repTextoPunto = new RepositorioTextoPunto(this.DB);
            Texto texto = repTextoPunto.ObtenerPorContenido(Id);
            if (texto != null)
            {
                return this.EncontrarPorId(texto.IdPadre);
            }
            return null;
        }

        /// <summary>
        /// Same handle filter as ObtenerLista but across all Superficies, with no IdGranPadre
        /// check.
        /// </summary>
        public List<Punto> ObtenerPuntos(List<string> Handles)
        {
            return Collection.Find(x => Handles.Contains(x.Handle), 0, int.MaxValue).ToList();
        }
    }
}
