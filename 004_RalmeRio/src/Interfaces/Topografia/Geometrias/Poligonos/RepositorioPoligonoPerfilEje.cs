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
    /// Clase de repositorio para la gestión de polígonos de perfil de eje.
    /// </summary>
    public class RepositorioPoligonoPerfilEje : RepositorioBase<Poligono>, IRepositorioPoligonoPerfilEje
    {
        /// <summary>
        /// Constructor de la clase RepositorioPoligonoPerfilEje.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioPoligonoPerfilEje(ILiteDatabase db) : base(db)
        {
        }
        /// <summary>
        /// Obtiene el formulario de eje asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El formulario de eje asociado al polígono.</returns>
        public FormularioEje ObtenerFormularioEje(string Handle)
        {
            // The chain runs polygon → Perfil → FormularioPerfil → PerfilLongitudinal →
            // FormularioEje. That is five queries counting the polygon lookup.
            RepositorioFormularioEje repositorioFormularioEje = new RepositorioFormularioEje(DB);
            // This re-runs the polygon, profile and profile-form lookups from the handle.
            PerfilLongitudinal perfilLongitudinal = ObtenerPerfilLongitudinal(Handle);
            // The IdPadre of the longitudinal profile is read as the id of an axis form. A null at
            // any earlier step returns null.
            if (perfilLongitudinal != null) return repositorioFormularioEje.EncontrarPorId(perfilLongitudinal.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene el formulario de perfil asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El formulario de perfil asociado al polígono.</returns>
        public FormularioPerfil ObtenerFormularioPerfil(string Handle)
        {
            // The profile form is reached through the profile the polygon belongs to, so the
            // polygon's IdPadre must be a Perfil id.
            RepositorioFormularioPerfil repositorioFormularioPerfil = new RepositorioFormularioPerfil(DB);
            // ObtenerPerfil makes its own lookup of the polygon by handle.
            Perfil perfil = ObtenerPerfil(Handle);
            // The profile's IdPadre is read as the id of a profile form. A missing profile stops
            // the chain here.
            if (perfil != null) return repositorioFormularioPerfil.EncontrarPorId(perfil.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene el eje asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El eje asociado al polígono.</returns>
        public Eje ObtenerGranPadre(string Handle)
        {
            // Crea un repositorio para acceder a los ejes
            RepositorioEje repositorioEje = new RepositorioEje(DB);

            // Obtiene el polígono asociado al manejador proporcionado
            Poligono poligono = ObtenerPorHandle(Handle);

            // Si el polígono no es nulo, devuelve el eje asociado al gran padre del polígono
            if (poligono != null) return repositorioEje.EncontrarPorId(poligono.IdGranPadre);
            // The Eje comes from the grandparent id stored on the polygon. Nothing here checks it
            // against the axis reached through the profile chain.
            return null;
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
        /// Obtiene el perfil longitudinal asociado al polígono con el manejador proporcionado.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El perfil longitudinal asociado al polígono.</returns>
        public PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle)
        {
            // Crea un repositorio para acceder a los perfiles longitudinales
            RepositorioPerfilLongitudinal repositorioFormularioEje = new RepositorioPerfilLongitudinal(DB);

            // Obtiene el formulario de perfil asociado al manejador proporcionado
            FormularioPerfil formularioPerfil = ObtenerFormularioPerfil(Handle);

            // Si el formulario de perfil no es nulo, devuelve el perfil longitudinal asociado al padre del perfil
            if (formularioPerfil != null) return repositorioFormularioEje.EncontrarPorId(formularioPerfil.IdPadre);
            // The profile form's IdPadre is read as the id of a PerfilLongitudinal.
            return null;
        }

        /// <summary>
        /// Obtiene un polígono por su manejador.
        /// </summary>
        /// <param name="Handle">Manejador del polígono.</param>
        /// <returns>El polígono asociado al manejador.</returns>
        public Poligono ObtenerPorHandle(string Handle)
        {
            // FindOne returns the first polygon with this handle. Every chain here starts from
            // that record.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// Returns the polygons whose handle is in the list and whose grandparent axis is
        /// IdGranPadre.
        /// </summary>
        public List<Poligono> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Polygons from other axes that share a handle are left out. An empty list returns an
            // empty result.
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }


    }
}
