using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Geometrias.Poligonos;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Poligonos
{
    /// <summary>
    /// Clase de repositorio para la gestión de polígonos de reticulas.
    /// </summary>
    public class RepositorioPoligonoPerfilReticula : RepositorioBase<Poligono>, IRepositorioPoligonoPerfilReticula

    {
        /// <summary>
        /// Constructor de la clase RepositorioPoligonoPerfilReticula.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioPoligonoPerfilReticula(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Obtiene el formulario de retícula asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El formulario de retícula asociado al polígono.</returns>
        public FormularioReticula ObtenerFormularioReticula(string Handle)
        {
            // The chain is polygon → Perfil → FormularioReticula, with no longitudinal-profile
            // step, unlike the axis polygons.
            RepositorioFormularioReticula repositorioFormularioReticula = new RepositorioFormularioReticula(DB);
            // This looks up the polygon by handle once more inside ObtenerPerfil.
            Perfil perfil = ObtenerPerfil(Handle);
            // The profile's IdPadre is read as the id of a grid form. A missing polygon or profile
            // gives null.
            if (perfil != null) return repositorioFormularioReticula.EncontrarPorId(perfil.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene la retícula asociada al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>La retícula asociada al polígono.</returns>
        public Reticula ObtenerGranPadre(string Handle)
        {
            // Crea un repositorio para acceder a las retículas
            RepositorioReticula repositorioReticula = new RepositorioReticula(DB);

            // Obtiene el polígono asociado al manejador proporcionado
            Poligono poligono = ObtenerPorHandle(Handle);

            // Si el polígono no es nulo, devuelve la retícula asociada al gran padre del polígono
            if (poligono != null) return repositorioReticula.EncontrarPorId(poligono.IdGranPadre);
            // The Reticula comes from the grandparent id stored on the polygon, not through the
            // profile and form.
            return null;
        }

        /// <summary>
        /// Obtiene la lista de polígonos que coinciden con los manejadores y el gran padre proporcionados.
        /// </summary>
        /// <param name="Handles">Lista de manejadores de los polígonos.</param>
        /// <param name="IdGranPadre">Id del gran padre de los polígonos.</param>
        /// <returns>Lista de polígonos que coinciden con los criterios proporcionados.</returns>
        public List<Poligono> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Retorna la lista de polígonos que coinciden con los manejadores y el gran padre proporcionados
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        /// <summary>
        /// Obtiene el perfil asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El perfil asociado al polígono.</returns>
        public Perfil ObtenerPerfil(string Handle)
        {
            // Crea un repositorio para acceder a los perfiles
            RepositorioPerfil repositorioPerfil = new RepositorioPerfil(DB);

            // Obtiene el polígono asociado al manejador proporcionado
            Poligono poligono = ObtenerPorHandle(Handle);

            // Si el polígono no es nulo, devuelve el perfil asociado al padre del polígono
            if (poligono != null) return repositorioPerfil.EncontrarPorId(poligono.IdPadre);
            // The polygon's IdPadre is read as the id of a Perfil.
            return null;
        }

        /// <summary>
        /// Obtiene un polígono por su manejador.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El polígono asociado al manejador.</returns>
        public Poligono ObtenerPorHandle(string Handle)
        {
            // Only the first polygon with this handle is used, and every chain in this class
            // starts from it.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
