using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Geometrias.Poligonos;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;
using RepositorioSuperficie = RalmeRio.Implementaciones.Topografia.RepositorioSuperficie;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    /// <summary>
    /// Clase de repositorio para la gestión de polígonos de triangulación.
    /// </summary>
    public class RepositorioPoligonoTriangulacion : RepositorioBase<Poligono>, IRepositorioPoligonoTriangulacion
    {

        /// <summary>
        /// Constructor de la clase RepositorioPoligonoTriangulacion.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioPoligonoTriangulacion(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Obtiene los contornos de polígonos basados en una lista de manejadores.
        /// </summary>
        /// <param name="Handles">Lista de manejadores de polígonos.</param>
        /// <returns>Lista de polígonos.</returns>
        public List<Poligono> ObtenerContornos(List<string> Handles)
        {
            // This matches on handle alone, across every triangulation. An empty handle list
            // returns an empty list.
            return Collection.Find(x => Handles.Contains(x.Handle)).ToList();
        }

        /// <summary>
        /// Obtiene el formulario geográfico asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El formulario geográfico asociado al polígono.</returns>
        public FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            // The chain runs polygon → FormularioTriangulacion → Triangulacion →
            // FormularioGeografico. That is four queries counting the polygon lookup.
            RepositorioFormularioGeografico repositorioFormularioTriangulacion = new RepositorioFormularioGeografico(DB);
            // The triangulation is reached through the triangulation form, and that call looks up
            // the polygon again.
            Triangulacion triangulacion = ObtenerTriangulacion(Handle);
            // The triangulation's IdPadre is read as the id of a geographic form. A null at an
            // earlier link returns null.
            if (triangulacion != null) return repositorioFormularioTriangulacion.EncontrarPorId(triangulacion.IdPadre);
            else return null;
        }
        /// <summary>
        /// Obtiene el formulario de triangulación asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El formulario de triangulación asociado al polígono.</returns>
        public FormularioTriangulacion ObtenerFormularioTriangulacion(string Handle)
        {
            // Crea un repositorio para acceder a los formularios de triangulación
            RepositorioFormularioTriangulacion repositorioFormularioTriangulacion = new RepositorioFormularioTriangulacion(DB);

            // Obtiene el polígono asociado al manejador proporcionado
            Poligono poligono = ObtenerPorHandle(Handle);

            // Si el polígono no es nulo, devuelve el formulario de triangulación asociado al padre del polígono
            if (poligono != null) return repositorioFormularioTriangulacion.EncontrarPorId(poligono.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene la superficie asociada al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>La superficie asociada al polígono.</returns>
        public Superficie ObtenerGranPadre(string Handle)
        {
            // Crea un repositorio para acceder a las superficies
            RepositorioSuperficie repositorioSuperficie = new RepositorioSuperficie(DB);

            // Obtiene el polígono asociado al manejador proporcionado
            Poligono poligono = ObtenerPorHandle(Handle);

            // Si el polígono no es nulo, devuelve la superficie asociada al gran padre del polígono
            if (poligono != null) return repositorioSuperficie.EncontrarPorId(poligono.IdGranPadre);
            // This uses the polygon's stored IdGranPadre as a Superficie id in a single step,
            // without walking through the triangulation.
            return null;
        }

        /// <summary>
        /// Obtiene una lista de polígonos basada en los manejadores y el identificador del gran padre.
        /// </summary>
        /// <param name="Handles">Lista de manejadores de polígonos.</param>
        /// <param name="IdGranPadre">Identificador del gran padre.</param>
        /// <returns>Lista de polígonos.</returns>
        public List<Poligono> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Both the handle and the grandparent have to match, so polygons that share a handle
            // but belong to other surfaces are left out.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        /// <summary>
        /// Obtiene un polígono por su manejador.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El polígono asociado al manejador.</returns>
        public Poligono ObtenerPorHandle(string Handle)
        {
            // FindOne returns the first polygon with this handle. The whole chain rests on handles
            // being unique in this collection.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// Obtiene la triangulación asociada al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>La triangulación asociada al polígono.</returns>
        public Triangulacion ObtenerTriangulacion(string Handle)
        {
            // Crea un repositorio para acceder a las triangulaciones
            RepositorioTriangulacion repositorioTriangulacion = new RepositorioTriangulacion(DB);

            // Obtiene el formulario de triangulación asociado al polígono
            FormularioTriangulacion formularioTriangulacion = ObtenerFormularioTriangulacion(Handle);

            // Si el formulario de triangulación no es nulo, devuelve la triangulación asociada al padre del formulario
            if (formularioTriangulacion != null) return repositorioTriangulacion.EncontrarPorId(formularioTriangulacion.IdPadre);
            else return null;
        }

    }
}
