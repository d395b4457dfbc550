/*
 * Resolves a polyline of an axis's longitudinal profile, given its drawing handle, to the records
 * it hangs from. Parents are linked by IdPadre, from Polilinea to Perfil, FormularioPerfil,
 * PerfilLongitudinal and FormularioEje. Each method takes one step on top of the method for the
 * step below, so the chain is walked from the polyline every time. ObtenerGranPadre reaches the
 * Eje directly through the polyline's IdGranPadre, and any missing level yields null.
 */
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Geometrias;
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
    /// Repositorio de la polilinea del <see cref="LineaPerfilEje"/>
    /// </summary>
    public class RepositorioPolilineaPerfilEje : RepositorioBase<Polilinea>, IRepositorioPolilineaPerfilEje
    {
        public RepositorioPolilineaPerfilEje(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// Via ObtenerPerfilLongitudinal, ObtenerFormularioPerfil and ObtenerPerfil, this makes
        /// five lookups, the first being the polyline by handle.
        /// </summary>
        public FormularioEje ObtenerFormularioEje(string Handle)
        {
            RepositorioFormularioEje repFormularioEje = new RepositorioFormularioEje(this.DB);
            PerfilLongitudinal perfilLongitudinal = ObtenerPerfilLongitudinal(Handle);
            if (perfilLongitudinal != null)
            {
                return repFormularioEje.EncontrarPorId(perfilLongitudinal.IdPadre);
            }
            return null;
        }

        /// <summary>
        /// The FormularioPerfil comes back with Capas, Estilos and Perfil loaded, through
        /// RepositorioFormularioPerfil's own lookup.
        /// </summary>
        public FormularioPerfil ObtenerFormularioPerfil(string Handle)
        {
            RepositorioFormularioPerfil repFormPerfil = new RepositorioFormularioPerfil(this.DB);
            Perfil perfil = ObtenerPerfil(Handle);
            if (perfil != null)
            {
                return repFormPerfil.EncontrarPorId(perfil.IdPadre);
            }
            return null;
        }

        public Eje ObtenerGranPadre(string Handle)
        {
            RepositorioEje repEje = new RepositorioEje(this.DB);
            Polilinea polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                return repEje.EncontrarPorId(polilinea.IdGranPadre);
            }
            return null;
        }

        /// <summary>
        /// Matches documents whose handle is in the list and whose IdGranPadre equals the given id;
        /// no order is imposed on the result.
        /// </summary>
        public List<Polilinea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        public Perfil ObtenerPerfil(string Handle)
        {
            RepositorioPerfil repPerfil = new RepositorioPerfil(this.DB);
            Polilinea polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                return repPerfil.EncontrarPorId(polilinea.IdPadre);
            }
            return null;
        }

        public PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle)
        {
            RepositorioPerfilLongitudinal repLongitudinal = new RepositorioPerfilLongitudinal(this.DB);
            FormularioPerfil formularioPerfil = ObtenerFormularioPerfil(Handle);
            if (formularioPerfil != null)
            {
                return repLongitudinal.EncontrarPorId(formularioPerfil.IdPadre);
            }
            return null;
        }

        /// <summary>
        /// Returns null when no polyline has the handle; when several share it, only one is
        /// returned.
        /// </summary>
        public Polilinea ObtenerPorHandle(string Handle)
        {
            return this.Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
