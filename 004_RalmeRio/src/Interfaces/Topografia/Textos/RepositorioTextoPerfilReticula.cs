using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Textos;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Interfaces.Topografia.Textos
{

    /// <summary>
    /// Clase de repositorio para la gestión de textos de reticulas.
    /// </summary>
    public class RepositorioTextoPerfilReticula : RepositorioBase<Texto>, IRepositorioTextoPerfilReticula
    {

        /// <summary>
        /// Constructor de la clase RepositorioTextoPerfilReticula.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioTextoPerfilReticula(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Obtiene el formulario de la retícula asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El formulario de la retícula asociado al texto.</returns>
        public FormularioReticula ObtenerFormularioReticula(string Handle)
        {
            // The chain here is only two steps: text → Perfil → FormularioReticula. So a grid
            // profile's IdPadre points straight to a grid form, with no longitudinal-profile step
            // like the one in the axis chain.
            RepositorioFormularioReticula repositorioFormularioReticula = new RepositorioFormularioReticula(DB);
            // This looks up the text by handle once more inside ObtenerPerfil.
            Perfil perfil = ObtenerPerfil(Handle);
            // The profile's IdPadre is read as the id of a grid form. A missing text or profile
            // gives null.
            if (perfil != null) return repositorioFormularioReticula.EncontrarPorId(perfil.IdPadre);
            else return null;
        }
        /// <summary>
        /// Obtiene la retícula asociada al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>La retícula asociada al texto.</returns>
        public Reticula ObtenerGranPadre(string Handle)
        {
            // Crea un repositorio para acceder a las retículas
            RepositorioReticula repositorioReticula = new RepositorioReticula(DB);

            // Obtiene el texto asociado al handle proporcionado
            Texto textoCurvaNivel = ObtenerPorHandle(Handle);

            // Si el texto no es nulo, devuelve la retícula asociada al gran padre del texto
            if (textoCurvaNivel != null) return repositorioReticula.EncontrarPorId(textoCurvaNivel.IdGranPadre);
            // The Reticula is read from the grandparent id stored on the text, not reached through
            // the profile and form.
            return null;
        }

        /// <summary>
        /// Obtiene la lista de textos que coinciden con los handles y el gran padre proporcionados.
        /// </summary>
        /// <param name="Handles">Lista de handles de los textos.</param>
        /// <param name="IdGranPadre">Id del gran padre de los textos.</param>
        /// <returns>Lista de textos que coinciden con los criterios proporcionados.</returns>
        public List<Texto> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Retorna la lista de textos que coinciden con los handles y el gran padre proporcionados
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        /// <summary>
        /// Obtiene el perfil asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El perfil asociado al texto.</returns>
        public Perfil ObtenerPerfil(string Handle)
        {
            // Crea un repositorio para acceder a los perfiles
            RepositorioPerfil repositorioPerfil = new RepositorioPerfil(DB);

            // Obtiene el texto asociado al handle proporcionado
            Texto textoCurvaNivel = ObtenerPorHandle(Handle);

            // Si el texto no es nulo, devuelve el perfil asociado al padre del texto
            if (textoCurvaNivel != null) return repositorioPerfil.EncontrarPorId(textoCurvaNivel.IdPadre);
            // The text's IdPadre is read as the id of a Perfil. A text attached to anything else
            // gives null or an unrelated profile.
            return null;
        }

        /// <summary>
        /// Obtiene un texto a partir de su handle.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El texto que coincide con el handle proporcionado.</returns>
        public Texto ObtenerPorHandle(string Handle)
        {
            // Every chain in this class starts here. Only the first record with the given handle
            // is ever used.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
