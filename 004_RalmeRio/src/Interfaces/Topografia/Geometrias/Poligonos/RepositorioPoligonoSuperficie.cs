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

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    /// <summary>
    /// Clase de repositorio para la gestión de polígonos de superficie.
    /// </summary>
    public class RepositorioPoligonoSuperficie : RepositorioBase<Poligono>, IRepositorioPoligonoSuperficie
    {
        /// <summary>
        /// Constructor de la clase RepositorioPoligonoSuperficie.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioPoligonoSuperficie(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Obtiene el formulario geográfico asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El formulario geográfico asociado al polígono.</returns>
        public FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            // Crea un repositorio para acceder a los formularios geográficos
            RepositorioFormularioGeografico repositorioFormularioTriangulacion = new RepositorioFormularioGeografico(DB);

            // Obtiene el polígono asociado al manejador proporcionado
            Poligono poligono = ObtenerPorHandle(Handle);

            // Si el polígono no es nulo, devuelve el formulario geográfico asociado al padre del polígono
            if (poligono != null) return repositorioFormularioTriangulacion.EncontrarPorId(poligono.IdPadre);
            // A surface polygon's IdPadre is read straight as a geographic form id. A
            // triangulation polygon reaches the same form type only through three steps.
            return null;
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
            // The Superficie comes from the grandparent id stored on the polygon, in one lookup
            // after the polygon.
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
            // This filters by both handle and grandparent. An empty handle list returns an empty
            // list.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        /// <summary>
        /// Polygons are matched on handle alone, across every surface, unlike ObtenerLista.
        /// </summary>
        public List<Poligono> ObtenerPoligonos(List<string> Handles)
        {
            // Duplicate handles in the list do not duplicate results, because each stored polygon
            // is matched once.
            return Collection.Find(x => Handles.Contains(x.Handle)).ToList();
        }

        /// <summary>
        /// Obtiene un polígono por su manejador.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El polígono asociado al manejador.</returns>
        public Poligono ObtenerPorHandle(string Handle)
        {
            // Only the first polygon with this handle is returned, and every lookup in this class
            // starts from it.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

    }
}
