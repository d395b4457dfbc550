/*
 * Reads surface polylines by drawing handle and climbs one step up from them: IdPadre leads to the
 * FormularioGeografico, and IdGranPadre leads to the Superficie. Each climb loads the polyline
 * first and returns null when the handle is unknown. ObtenerLista filters a set of handles within
 * one surface.
 */
using LiteDB;
using System.Collections.Generic;
using System.Linq;
using RalmeRio.Interfaces.Topografia;
using RalmeRio.Implementaciones.Topografia.Formularios;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Geometrias;
using MileLio.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Geometrias;

namespace RalmeRio.Implementaciones.Topografia.Geometrias
{
    /// <summary>
    /// Manejador BD para la clase Entidad que contiene las coordenadas de las polilineasuperficie calculadas
    /// </summary>
    public class RepositorioPolilineaSuperficie : RepositorioBase<MileLio.Topografia.Geometrias.Polilinea>, IRepositorioPolilineaSuperficie
    {
        /// <inheritdoc />
        public RepositorioPolilineaSuperficie(ILiteDatabase db) : base(db)
        {
        }
        #region PorHandle
        /// <see cref="IRepositorioPolilineaSuperficie.ObtenerFormularioGeografico(string)"/>
        public MileLio.Topografia.Formularios.FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            RepositorioFormularioGeografico Rformulario = new RepositorioFormularioGeografico(DB);
            // Without this lookup there is no IdPadre to follow; a null here makes the method
            // return null.
            Polilinea OPolyl = ObtenerPorHandle(Handle);

            if (OPolyl != null)
                return Rformulario.EncontrarPorId(OPolyl.IdPadre);

            return null;
        }

        /// <see cref="IRepositorioPolilineaSuperficie.ObtenerGranPadre(string)"/>
        public Superficie ObtenerGranPadre(string Handle)
        {
            RepositorioSuperficie Rseccionamiento = new RepositorioSuperficie(DB);
            Polilinea OPolyl = ObtenerPorHandle(Handle);

            if (OPolyl != null)
            {
                // IdGranPadre skips the form and points straight to the surface.
                return Rseccionamiento.EncontrarPorId(OPolyl.IdGranPadre);

            }

            return null;
        }
        #endregion
        /// <see cref="IRepositorioPolilineaSuperficie.ObtenerLista(List{string}, ObjectId)"/>
        public List<Polilinea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Example: handles {"A1","B2"}, where "B2" is stored under another surface, return
            // only the "A1" polyline.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }
        /// <see cref="IRepositorioPolilineaSuperficie.ObtenerPorHandle(string)"/>
        public Polilinea ObtenerPorHandle(string Handle)
        {
            // FindOne returns the first polyline with the handle, or null.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
