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
    /// Clase de repositorio para la gestión de textos de perfil de eje.
    /// </summary>
    public class RepositorioTextoPerfil : RepositorioBase<Texto>, IRepositorioTextoPerfilEje
    {
        /// <summary>
        /// Constructor de la clase RepositorioTextoPerfil.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioTextoPerfil(ILiteDatabase db) : base(db)
        {
        }


        /// <summary>
        /// Obtiene el formulario del eje asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El formulario del eje asociado al texto.</returns>
        public FormularioEje ObtenerFormularioEje(string Handle)
        {
            // The chain runs text → Perfil → FormularioPerfil → PerfilLongitudinal →
            // FormularioEje. That is five queries counting the text lookup.
            RepositorioFormularioEje repositorioFormularioEje = new RepositorioFormularioEje(DB);
            // The longitudinal profile is found through the profile form, and that call repeats
            // the text and profile lookups.
            PerfilLongitudinal perfilLongitudinal = ObtenerPerfilLongitudinal(Handle);
            // The IdPadre of the longitudinal profile is read as the id of an axis form. A null at
            // any earlier link returns null.
            if (perfilLongitudinal != null) return repositorioFormularioEje.EncontrarPorId(perfilLongitudinal.IdPadre);
            else return null;

        }

        /// <summary>
        /// Obtiene el formulario de perfil asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El formulario de perfil asociado al texto.</returns>
        public FormularioPerfil ObtenerFormularioPerfil(string Handle)
        {
            // The form is reached through the profile the text belongs to, so the text's IdPadre
            // must point to a Perfil.
            RepositorioFormularioPerfil repositorioFormularioPerfil = new RepositorioFormularioPerfil(DB);
            // ObtenerPerfil makes its own lookup of the text by handle.
            Perfil perfil = ObtenerPerfil(Handle);
            // The profile's IdPadre is read as the id of a profile form. A missing profile stops
            // the chain here.
            if (perfil != null) return repositorioFormularioPerfil.EncontrarPorId(perfil.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene el eje asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El eje asociado al texto.</returns>
        public Eje ObtenerGranPadre(string Handle)
        {
            // Crea un repositorio para acceder a los ejes
            RepositorioEje repositorioEje = new RepositorioEje(DB);

            // Obtiene el texto asociado al handle proporcionado
            Texto textoCurvaNivel = ObtenerPorHandle(Handle);

            // Si el texto no es nulo, devuelve el eje asociado al gran padre del texto
            if (textoCurvaNivel != null) return repositorioEje.EncontrarPorId(textoCurvaNivel.IdGranPadre);
            // This jumps straight to the Eje stored as IdGranPadre on the text, so it costs two
            // queries. No check is made that this axis is the same one reached through the profile
            // chain.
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
            // Both the perfil and reticula text repositories read IdPadre as a Perfil id. What
            // tells them apart is only where the chain goes after the profile.
            return null;
        }

        /// <summary>
        /// Obtiene el perfil longitudinal asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El perfil longitudinal asociado al texto.</returns>
        public PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle)
        {
            // Crea un repositorio para acceder a los perfiles longitudinales
            RepositorioPerfilLongitudinal repositorioFormularioEje = new RepositorioPerfilLongitudinal(DB);

            // Obtiene el formulario de perfil asociado al texto proporcionado
            FormularioPerfil formularioPerfil = ObtenerFormularioPerfil(Handle);

            // Si el formulario de perfil no es nulo, devuelve el perfil longitudinal asociado al identificador del formulario
            if (formularioPerfil != null) return repositorioFormularioEje.EncontrarPorId(formularioPerfil.IdPadre);
            // The profile form's IdPadre is read as the id of a PerfilLongitudinal, the link
            // between a profile and its axis.
            return null;
        }

        /// <summary>
        /// Obtiene un texto a partir de su handle.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El texto que coincide con el handle proporcionado.</returns>
        public Texto ObtenerPorHandle(string Handle)
        {
            // FindOne returns the first text with this handle. A handle stored twice is resolved
            // to whichever record the query reaches first.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
