/*
 * Resolves a polyline of a grid profile, found by drawing handle, to its parents. The polyline's
 * IdPadre names its Perfil, whose IdPadre names the FormularioReticula, while IdGranPadre leads
 * straight to the Reticula. ObtenerFormularioReticula builds on ObtenerPerfil, which builds on
 * ObtenerPorHandle, and a null at any step is returned as is.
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
    /// Repositorio de la polilinea del <see cref="LineaPerfilReticula"/>
    /// </summary>
    public class RepositorioPolilineaPerfilReticula : RepositorioBase<Polilinea>, IRepositorioPolilineaPerfilReticula
    {
        public RepositorioPolilineaPerfilReticula(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// Three lookups: the polyline, its Perfil, then the form, each through a newly built
        /// repository over the same database.
        /// </summary>
        public FormularioReticula ObtenerFormularioReticula(string Handle)
        {
            RepositorioFormularioReticula repFormularioReticula = new RepositorioFormularioReticula(this.DB);
            Perfil perfil = ObtenerPerfil(Handle);
            if (perfil != null)
            {
                return repFormularioReticula.EncontrarPorId(perfil.IdPadre);
            }
            return null;
        }

        /// <summary>
        /// Needs no Perfil: one read of the polyline and one of the Reticula.
        /// </summary>
        public Reticula ObtenerGranPadre(string Handle)
        {
            RepositorioReticula repReticula = new RepositorioReticula(this.DB);
            Polilinea polilinea = ObtenerPorHandle(Handle);
            if (polilinea != null)
            {
                return repReticula.EncontrarPorId(polilinea.IdGranPadre);
            }
            return null;
        }

        public List<Polilinea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Only polylines under the given grand parent id are returned, even when other handles
            // in the list exist elsewhere.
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

        public Polilinea ObtenerPorHandle(string Handle)
        {
            return this.Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
