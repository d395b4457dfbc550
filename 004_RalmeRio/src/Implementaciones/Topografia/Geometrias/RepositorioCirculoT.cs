/*
 * Resolves, from a drawing handle stored on a Circulo document, the records above it in the
 * section hierarchy. Each lookup climbs one IdPadre level by calling the method a level below:
 * Circulo to Seccion, Seccion to FormularioSecciones, that to Seccionamientos, and that to
 * FormularioEje. ObtenerGranPadre skips the chain and reads the Eje straight from IdGranPadre. A
 * null at any step stops the climb and is passed up, so a handle that no circle carries gives null
 * at every level.
 */
using System            ;
using LiteDB            ;
using System.Collections.Generic;
using System.Linq                   ;
using RalmeRio.Interfaces.Topografia ;
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using MileLio.AutoCAD             ;
using System.Windows                ;
using MileLio.Topografia          ;
using MileLio.Topografia.Geometrias;
using RalmeRio.Interfaces.Topografia.Geometrias;
using MileLio.Topografia.Extra    ;

namespace RalmeRio.Implementaciones.Topografia.Geometrias
{
    /// <summary>
    ///     Comandos para la clase Entidad de la base de datos Circulo
    /// </summary>
    public class RepositorioCirculoT: RepositorioBase<Circulo>, IRepositorioCirculoT
    {
        /// <inheritdoc />
        public RepositorioCirculoT(ILiteDatabase db) : base(db)
        {
        }

        #region PorHandle
        /// <see cref="IRepositorioCirculoT.ObtenerFormularioEje(string)"/>
        public MileLio.Topografia.Formularios.FormularioEje ObtenerFormularioEje(string Handle)
        {
            // ObtenerSeccionamientos runs the lower lookups before this query: it calls
            // ObtenerFormularioSeccionamientos, which calls ObtenerSeccion, which loads the
            // circle. The handle lookup is therefore repeated on every call.
            RepositorioFormularioEje Rseccionamiento = new RepositorioFormularioEje(DB);
            Seccionamientos PadreSeccionamiento = ObtenerSeccionamientos(Handle);

            if (PadreSeccionamiento != null)
                return Rseccionamiento.EncontrarPorId(PadreSeccionamiento.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioCirculoT.ObtenerFormularioSeccionamientos(string)"/>
        public MileLio.Topografia.Formularios.FormularioSecciones ObtenerFormularioSeccionamientos(string Handle)
        {
            RepositorioFormularioSecciones Rseccionamiento = new RepositorioFormularioSecciones(DB);
            Seccion PadreSeccion = ObtenerSeccion(Handle);

            if (PadreSeccion != null)
                return Rseccionamiento.EncontrarPorId(PadreSeccion.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioCirculoT.ObtenerGranPadre(string)"/>
        public Eje ObtenerGranPadre(string Handle)
        {
            RepositorioEje Rseccionamiento = new RepositorioEje(DB);
            // Goes straight to the axis through IdGranPadre instead of the section chain, so the
            // answer does not depend on the Seccion or form records being present.
            MileLio.Topografia.Geometrias.Circulo Ocirculo = ObtenerPorHandle(Handle);
            if (Ocirculo != null)
                return Rseccionamiento.EncontrarPorId(Ocirculo.IdGranPadre);

            return null;
        }
        #endregion
        /// <see cref="IRepositorioCirculoT.ObtenerLista(List{string}, LiteDB.ObjectId)"/>
        public List<Circulo> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Returns only circles whose handle is in the list and whose IdGranPadre equals the
            // given id. For example, handles {"A1","B2"}, where "B2" is stored under another axis,
            // give just the "A1" circle. An empty list gives an empty result.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }
        /// <see cref="IRepositorioCirculoT.ObtenerPorHandle(string)"/>
        public Circulo ObtenerPorHandle(string Handle)
        {
            // FindOne gives the first circle with the handle, or null when none matches; that null
            // is what makes every climbing method above return null.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
        #region PorHandle
        /// <see cref="IRepositorioCirculoT.ObtenerSeccion(string)"/>
        public Seccion ObtenerSeccion(string Handle)
        {
            RepositorioSeccion Rseccion = new RepositorioSeccion(DB);
            Circulo OCirculo = ObtenerPorHandle(Handle);

            if (OCirculo != null)
                return Rseccion.EncontrarPorId(OCirculo.IdPadre);

            return null;
        }
        /// <see cref="IRepositorioCirculoT.ObtenerSeccionamientos(string)"/>
        public Seccionamientos ObtenerSeccionamientos(string Handle)
        {
            RepositorioSeccionamientos Rseccion = new RepositorioSeccionamientos(DB);
            // The Seccionamientos are reached through the FormularioSecciones, whose IdPadre
            // points one level up.
            MileLio.Topografia.Formularios.FormularioSecciones FormularioSeccionamiento = ObtenerFormularioSeccionamientos(Handle);

            if (FormularioSeccionamiento != null)
                return Rseccion.EncontrarPorId(FormularioSeccionamiento.IdPadre);

            return null;
        }
        #endregion
    }
}
