/*
 * Finds section text records by drawing handle and climbs the section hierarchy from them. Each
 * method steps one IdPadre level by calling the one below: Texto to Seccion, Seccion to
 * FormularioSecciones, that to Seccionamientos, and that to FormularioEje. ObtenerGranPadre reads
 * the Eje directly from the text's IdGranPadre. A null at any level stops the climb and is
 * returned.
 */
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Textos;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia.Textos
{
    /// <summary>
    /// Manejador BD para los instancia de texto tipo seccion
    /// </summary>
    public class RepositorioTextoSeccion : RepositorioBase<Texto>, IRepositorioTextoSeccion
    {
        /// <summary>
        /// Constructor que recibe la base de datos
        /// </summary>
        public RepositorioTextoSeccion(ILiteDatabase db) : base(db)
        {

        }

        #region PorHandle
        /// <see cref="IRepositorioTextoSeccion.ObtenerFormularioEje(string)"/>
        public FormularioEje ObtenerFormularioEje(string Handle)
        {
            RepositorioFormularioEje Reps = new RepositorioFormularioEje(DB);
            // ObtenerSeccionamientos runs the lower lookups first, so this method reads the text,
            // section, section form and sectioning before it loads the axis form.
            Seccionamientos SeccionamientosPadre = ObtenerSeccionamientos(Handle);
            if (SeccionamientosPadre != null)
                return Reps.EncontrarPorId(SeccionamientosPadre.IdPadre);
            return null;
        }
        /// <see cref="IRepositorioTextoSeccion.ObtenerFormularioSecciones(string)"/>
        public FormularioSecciones ObtenerFormularioSecciones(string Handle)
        {
            RepositorioFormularioSecciones Rfs = new RepositorioFormularioSecciones(DB);
            Seccion SeccionPadre = ObtenerSeccion(Handle);
            if (SeccionPadre != null)
                return Rfs.EncontrarPorId(SeccionPadre.IdPadre);
            return null;
        }
        /// <see cref="IRepositorioTextoSeccion.ObtenerGranPadre(string)"/>
        public Eje ObtenerGranPadre(string Handle)
        {
            RepositorioEje Re = new RepositorioEje(DB);
            // Skips the chain, because IdGranPadre points straight to the axis, so the answer does
            // not depend on the section or form records.
            Texto OTexto = ObtenerPorHandle(Handle);
            if (OTexto != null)
                return Re.EncontrarPorId(OTexto.IdGranPadre);
            return null;
        }
        #endregion
        /// <see cref="IRepositorioTextoSeccion.ObtenerLista(List{string}, LiteDB.ObjectId)"/>
        public List<Texto> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Returns only texts with a listed handle under the given axis id; an empty handle
            // list gives an empty list.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }
        /// <see cref="IRepositorioTextoSeccion.ObtenerPorHandle(string)"/>
        public Texto ObtenerPorHandle(string Handle)
        {
            // Returns the first text with the handle, or null; every climbing method tests for
            // that null.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
        #region PorHandle
        /// <see cref="IRepositorioTextoSeccion.ObtenerSeccion(string)"/>
        public Seccion ObtenerSeccion(string Handle)
        {
            RepositorioSeccion Rs = new RepositorioSeccion(DB);
            Texto OTexto = ObtenerPorHandle(Handle);
            if (OTexto != null)
                return Rs.EncontrarPorId(OTexto.IdPadre);
            return null;
        }
        /// <see cref="IRepositorioTextoSeccion.ObtenerSeccionamientos(string)"/>
        public Seccionamientos ObtenerSeccionamientos(string Handle)
        {
            RepositorioSeccionamientos Rs = new RepositorioSeccionamientos(DB);
            // The section form's IdPadre points to the Seccionamientos above it.
            FormularioSecciones Formulario = ObtenerFormularioSecciones(Handle);
            if (Formulario != null)
                return Rs.EncontrarPorId(Formulario.IdPadre);
            return null;
        }
        #endregion
    }
}
