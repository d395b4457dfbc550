/*
 * Reads axis polylines by drawing handle and climbs from one to the records above it. IdPadre
 * gives the FormularioEje and IdGranPadre gives the Eje, each loaded through its own repository on
 * the same database. Each climb first loads the polyline with ObtenerPorHandle and returns null
 * when no polyline has that handle.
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
    /// Manejador BD para la clase Entidad que contiene las coordenadas de las polilineaeje calculadas
    /// </summary>
    public class RepositorioPolilineaEje : RepositorioBase<MileLio.Topografia.Geometrias.Polilinea>, IRepositorioPolilineaEje
    {
        /// <inheritdoc />
        public RepositorioPolilineaEje(ILiteDatabase db) : base(db)
        {
        }        
        #region PorHandle
        /// <see cref="IRepositorioPolilineaEje.ObtenerFormularioEje(string)"/>
        public MileLio.Topografia.Formularios.FormularioEje ObtenerFormularioEje(string Handle)
        {
            RepositorioFormularioEje Rformulario = new RepositorioFormularioEje(DB);
            // The handle lookup comes first, because without a polyline there is no IdPadre to
            // follow.
            Polilinea OPolyl = ObtenerPorHandle(Handle);

            if (OPolyl != null)
                return Rformulario.EncontrarPorId(OPolyl.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioPolilineaEje.ObtenerGranPadre(string)"/>
        public Eje ObtenerGranPadre(string Handle)
        {
            RepositorioEje Rseccionamiento = new RepositorioEje(DB);
            Polilinea OPolyl = ObtenerPorHandle(Handle);

            if (OPolyl != null)
                return Rseccionamiento.EncontrarPorId(OPolyl.IdGranPadre);

            return null;
        }
        #endregion
        /// <see cref="IRepositorioPolilineaEje.ObtenerLista(List{string}, ObjectId)"/>
        public List<Polilinea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Keeps polylines whose handle is in the list and whose IdGranPadre matches the given
            // id; an empty list gives an empty list.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }
        /// <see cref="IRepositorioPolilineaEje.ObtenerPolilineas(List{string}, ObjectId)"/>
        public List<Polilinea> ObtenerPolilineas(List<string> Handles, ObjectId IdGranPadre)
        {
            // Runs the same filter as ObtenerLista, so both return the same polylines for the same
            // arguments.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }
        /// <see cref="IRepositorioPolilineaEje.ObtenerPorHandle(string)"/>
        public MileLio.Topografia.Geometrias.Polilinea ObtenerPorHandle(string Handle)
        {
            // Returns the first match or null; both climbing methods rely on that null.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
