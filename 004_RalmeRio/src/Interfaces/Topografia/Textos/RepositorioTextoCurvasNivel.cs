using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Implementaciones.Topografia.Geometrias;
using RalmeRio.Interfaces.Topografia.Textos;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Interfaces.Topografia.Textos
{
    /// <summary>
    /// Clase de repositorio para la gestión de textos de curvas de nivel.
    /// </summary>
    public class RepositorioTextoCurvasNivel : RepositorioBase<Texto>, IRepositorioTextoCurvasNivel
    {
        /// <summary>
        /// Constructor de la clase RepositorioTextoCurvasNivel.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioTextoCurvasNivel(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Obtiene la curva asociada al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>La curva asociada al texto.</returns>
        public Curva ObtenerCurva(string Handle)
        {
            // The text's IdPadre is read as the id of a Curva, so this repository is only meant
            // for texts whose direct parent is a contour line.
            RepositorioCurva repositorioCurva = new RepositorioCurva(DB);
            // This is the first link of every chain in this class. When it finds nothing, every
            // method below that builds on it also returns null.
            Texto textoCurvaNivel = ObtenerPorHandle(Handle);
            // A null result here can mean either that no text has this handle or that no Curva has
            // the stored IdPadre. The caller cannot tell which.
            if (textoCurvaNivel != null) return repositorioCurva.EncontrarPorId(textoCurvaNivel.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene las curvas de nivel asociadas al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>Las curvas de nivel asociadas al texto.</returns>
        public CurvasNivel ObtenerCurvasNivel(string Handle)
        {
            // The chain runs text → Curva → FormularioCurvas → CurvasNivel. Each link reads the
            // IdPadre of the record found before it.
            RepositorioCurvasNivel repositorioCurvasNivel = new RepositorioCurvasNivel(DB);
            // This re-runs the whole chain from the handle, so getting CurvasNivel costs four
            // queries: text, curve, form, and this one.
            FormularioCurvas formularioCurvas = ObtenerFormularioCurvas(Handle);
            // The form's IdPadre is taken to be the id of a CurvasNivel set. If the stored ids do
            // not follow this order, the wrong type is read and a null or mismatched record comes
            // back.
            if (formularioCurvas != null) return repositorioCurvasNivel.EncontrarPorId(formularioCurvas.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene el formulario de curvas asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El formulario de curvas asociado al texto.</returns>
        public FormularioCurvas ObtenerFormularioCurvas(string Handle)
        {
            // This is the second link of the chain. The form is reached through the curve, never
            // straight from the text.
            RepositorioFormularioCurvas repositorioFormularioCurvas = new RepositorioFormularioCurvas(DB);
            // This call makes its own lookup of the text by handle.
            Curva curva = ObtenerCurva(Handle);
            // A curve that has no form stops the chain here, and every higher link then returns
            // null.
            if (curva != null) return repositorioFormularioCurvas.EncontrarPorId(curva.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene el formulario geográfico asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El formulario geográfico asociado al texto.</returns>
        public FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            // The geographic form is the top of this chain: text → Curva → FormularioCurvas →
            // CurvasNivel → FormularioTriangulacion → Triangulacion → FormularioGeografico. That
            // is seven queries in all.
            RepositorioFormularioGeografico repositorioFormularioTriangulacion = new RepositorioFormularioGeografico(DB);
            // The triangulation is found through the whole chain, not through the text's own ids.
            Triangulacion triangulacion = ObtenerTriangulacion(Handle);
            // The triangulation's IdPadre is read as the id of a geographic form. A null at any
            // earlier link ends up here as a null result.
            if (triangulacion != null) return repositorioFormularioTriangulacion.EncontrarPorId(triangulacion.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene el formulario de triangulación asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El formulario de triangulación asociado al texto.</returns>
        public FormularioTriangulacion ObtenerFormularioTriangulacion(string Handle)
        {
            // Crea un repositorio para acceder a los formularios de triangulación
            RepositorioFormularioTriangulacion repositorioFormularioTriangulacion = new RepositorioFormularioTriangulacion(DB);

            // Obtiene las curvas de nivel asociadas al texto
            CurvasNivel curvasNivel = ObtenerCurvasNivel(Handle);

            // Si las curvas de nivel no son nulas, devuelve el formulario de triangulación asociado a ellas
            if (curvasNivel != null)
                return repositorioFormularioTriangulacion.EncontrarPorId(curvasNivel.IdPadre);
            else
                return null;
        }

        /// <summary>
        /// Obtiene la superficie asociada al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>La superficie asociada al texto.</returns>
        public Superficie ObtenerGranPadre(string Handle)
        {
            // Crea un repositorio para acceder a las superficies
            RepositorioSuperficie repositorioSuperficie = new RepositorioSuperficie(DB);

            // Obtiene el texto a partir del handle
            Texto textoCurvaNivel = ObtenerPorHandle(Handle);

            // Si el texto no es nulo, devuelve la superficie asociada al gran padre del texto
            if (textoCurvaNivel != null) return repositorioSuperficie.EncontrarPorId(textoCurvaNivel.IdGranPadre);
            // ObtenerGranPadre skips the chain and uses IdGranPadre stored on the text, so it
            // takes two queries, not seven. The stored grandparent must agree with the chain,
            // because nothing here checks that it does.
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
        /// Obtiene un texto a partir de su handle.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El texto que coincide con el handle proporcionado.</returns>
        public Texto ObtenerPorHandle(string Handle)
        {
            // FindOne gives back only the first match. If two texts share a handle, the other one
            // cannot be reached by handle.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// Obtiene la triangulación asociada al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>La triangulación asociada al texto.</returns>
        public Triangulacion ObtenerTriangulacion(string Handle)
        {
            // Crea un repositorio para acceder a las triangulaciones
            RepositorioTriangulacion repositorioTriangulacion = new RepositorioTriangulacion(DB);

            // Obtiene el formulario de triangulación asociado al texto
            FormularioTriangulacion formularioTriangulacion = ObtenerFormularioTriangulacion(Handle);

            // Si el formulario de triangulación no es nulo, devuelve la triangulación asociada al identificador del formulario
            if (formularioTriangulacion != null) return repositorioTriangulacion.EncontrarPorId(formularioTriangulacion.IdPadre);
            // A triangulation is reached only through a triangulation form. A text that belongs
            // straight to a triangulation is not found this way.
            return null;
        }
    }
}
