using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia.Geometrias.Lineas;
using MileLio.BaseDatos;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Lineas
{
    /// <summary>
    /// Clase de repositorio para la gestión de líneas de cadenamiento.
    /// </summary>
    public class RepositorioLineaCadenamiento : RepositorioBase<Linea>, IRepositorioLineaCadenamiento
    {
        /// <summary>
        /// Constructor de la clase RepositorioLineaCadenamiento.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioLineaCadenamiento(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Obtiene el cadenamiento asociado a la línea con el identificador proporcionado.
        /// </summary>
        /// <param name="Handle">Identificador de la línea.</param>
        /// <returns>El cadenamiento asociado a la línea.</returns>
        public Cadenamiento ObtenerCadenamiento(string Handle)
        {
            // The chain runs line → Cadenamiento → FormularioEje, and the line's IdPadre is read
            // as the id of a chainage.
            RepositorioCadenamiento repositorioCadenamiento = new RepositorioCadenamiento(DB);
            // Only the first line with this handle is used.
            Linea linea = ObtenerPorHandle(Handle);
            // A missing line or chainage gives null. ObtenerCadenamientos relies on that null to
            // skip the handle.
            if (linea != null) return repositorioCadenamiento.EncontrarPorId(linea.IdPadre);
            else return null;
        }

        /// <summary>
        /// Obtiene una lista de cadenamientos asociados a los identificadores proporcionados.
        /// </summary>
        /// <param name="Handles">Lista de identificadores de las líneas.</param>
        /// <returns>Lista de cadenamientos asociados a las líneas.</returns>
        public List<Cadenamiento> ObtenerCadenamientos(List<string> Handles)
        {
            // The results keep the order of Handles. For example, with handles a, b and c, where b
            // has no chainage, the result is [chainage of a, chainage of c].
            List<Cadenamiento> cadenamientos = new List<Cadenamiento>();
            // Each handle takes two queries, a line and its chainage, so n handles cost 2n
            // queries.
            foreach (string handle in Handles)
            {
                // A handle repeated in the list, or two lines sharing a chainage, adds the same
                // chainage more than once. No duplicates are removed.
                Cadenamiento cadenamiento = ObtenerCadenamiento(handle);
                // Handles that have no line or no chainage are dropped without any error, so the
                // result can be shorter than Handles.
                if (cadenamiento != null) cadenamientos.Add(cadenamiento);
            }
            // An empty handle list gives an empty list, never null.
            return cadenamientos;
        }

        /// <summary>
        /// Obtiene el formulario de eje asociado a la línea con el identificador proporcionado.
        /// </summary>
        /// <param name="Handle">Identificador de la línea.</param>
        /// <returns>El formulario de eje asociado a la línea.</returns>
        public FormularioEje ObtenerFormularioEje(string Handle)
        {
            // Crea un repositorio para acceder a los formularios de eje
            RepositorioFormularioEje repositorioFormularioEje = new RepositorioFormularioEje(DB);

            // Obtiene el cadenamiento asociado al identificador de la línea proporcionado
            Cadenamiento cadenamiento = ObtenerCadenamiento(Handle);

            // Si el cadenamiento no es nulo, devuelve el formulario de eje asociado al padre del cadenamiento
            if (cadenamiento != null) return repositorioFormularioEje.EncontrarPorId(cadenamiento.IdPadre);
            // The chainage's IdPadre is read as the id of an axis form. A null at any earlier link
            // returns null.
            return null;
        }

        /// <summary>
        /// Obtiene el eje asociado a la línea con el identificador proporcionado.
        /// </summary>
        /// <param name="Handle">Identificador de la línea.</param>
        /// <returns>El eje asociado a la línea.</returns>
        public Eje ObtenerGranPadre(string Handle)
        {
            // Crea un repositorio para acceder a los ejes
            RepositorioEje repositorioEje = new RepositorioEje(DB);

            // Obtiene la línea asociada al identificador proporcionado
            Linea linea = ObtenerPorHandle(Handle);

            // Si la línea no es nula, devuelve el eje asociado al gran padre de la línea
            if (linea != null) return repositorioEje.EncontrarPorId(linea.IdGranPadre);
            // The Eje comes from the grandparent id stored on the line, in one step, without
            // walking through the chainage and the form.
            return null;
        }

        /// <summary>
        /// Obtiene la lista de líneas que coinciden con los manejadores y el gran padre proporcionados.
        /// </summary>
        /// <param name="Handles">Lista de manejadores de las líneas.</param>
        /// <param name="IdGranPadre">Id del gran padre de las líneas.</param>
        /// <returns>Lista de líneas que coinciden con los criterios proporcionados.</returns>
        public List<Linea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Retorna la lista de líneas que coinciden con los manejadores y el gran padre proporcionados
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        /// <summary>
        /// Obtiene la línea con el identificador proporcionado desde la colección de líneas.
        /// </summary>
        /// <param name="Handle">Identificador de la línea.</param>
        /// <returns>La línea correspondiente al identificador proporcionado.</returns>
        public Linea ObtenerPorHandle(string Handle)
        {
            // FindOne returns the first line with this handle. A handle stored twice is resolved
            // to only one of the records.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }
    }
}
