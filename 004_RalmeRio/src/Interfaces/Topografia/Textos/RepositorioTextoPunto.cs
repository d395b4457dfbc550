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
    /// Clase de repositorio para la gestión de textos de puntos.
    /// </summary>
    public class RepositorioTextoPunto : RepositorioBase<Texto>, IRepositorioTextoPunto
    {
        /// <summary>
        /// Constructor de la clase RepositorioTextoPunto.
        /// </summary>
        /// <param name="db">Instancia de la base de datos LiteDB.</param>
        public RepositorioTextoPunto(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Obtiene el formulario geográfico asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El formulario geográfico asociado al texto.</returns>
        public FormularioGeografico ObtenerFormularioGeografico(string Handle)
        {
            // Crea un repositorio para acceder a los formularios geográficos
            RepositorioFormularioGeografico repositorioFormularioTriangulacion = new RepositorioFormularioGeografico(DB);

            // Obtiene el punto asociado al texto proporcionado
            Punto punto = ObtenerPunto(Handle);

            // Si el punto no es nulo, devuelve el formulario geográfico asociado al identificador del punto
            if (punto != null) return repositorioFormularioTriangulacion.EncontrarPorId(punto.IdPadre);
            // Here the chain is short: text → Punto → FormularioGeografico. The point's IdPadre is
            // read as the id of a geographic form.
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

            // Obtiene el texto asociado al handle proporcionado
            Texto textoCurvaNivel = ObtenerPorHandle(Handle);

            // Si el texto no es nulo, devuelve la superficie asociada al identificador del gran padre del texto
            if (textoCurvaNivel != null) return repositorioSuperficie.EncontrarPorId(textoCurvaNivel.IdGranPadre);
            // This uses the superficie id stored on the text. It does not walk up through the
            // point and the form, so the two routes agree only if the stored ids agree.
            return null;
        }

        /// <summary>
        /// Obtiene la lista de textos que coinciden con los handles y el gran padre proporcionados.
        /// </summary>
        /// <param name="Handles">Handles de los textos.</param>
        /// <param name="IdGranPadre">Identificador del gran padre de los textos.</param>
        /// <returns>Lista de textos que coinciden con los criterios proporcionados.</returns>
        public List<Texto> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
        {
            // Retorna la lista de textos que coinciden con los handles y el gran padre proporcionados
            return Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
        }

        /// <summary>
        /// Obtiene un texto a partir de su contenido.
        /// </summary>
        /// <param name="Contenido">Contenido del texto.</param>
        /// <returns>El texto que coincide con el contenido proporcionado.</returns>
        public Texto ObtenerPorContenido(string Contenido)
        {
            // The text is matched on its content, not its handle, and only the first match comes
            // back. Several points labelled with the same content cannot be told apart here.
            return Collection.FindOne(x => x.Contenido.Equals(Contenido));
        }

        /// <summary>
        /// Obtiene un texto a partir de su handle.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El texto que coincide con el handle proporcionado.</returns>
        public Texto ObtenerPorHandle(string Handle)
        {
            // This is the single entry point for every chain in this class. Duplicate handles make
            // it return just the first stored text.
            return Collection.FindOne(x => x.Handle.Equals(Handle));
        }

        /// <summary>
        /// Obtiene el punto asociado al texto con el handle proporcionado.
        /// </summary>
        /// <param name="Handle">Handle del texto.</param>
        /// <returns>El punto asociado al texto.</returns>
        public Punto ObtenerPunto(string Handle)
        {
            // Crea un repositorio para acceder a los puntos
            RepositorioPunto repositorioPunto = new RepositorioPunto(DB);

            // Obtiene el texto asociado al handle proporcionado
            Texto textoCurvaNivel = ObtenerPorHandle(Handle);

            // Si el texto no es nulo, devuelve el punto asociado al identificador del padre del texto
            if (textoCurvaNivel != null) return repositorioPunto.EncontrarPorId(textoCurvaNivel.IdPadre);
            // The text's IdPadre is read as the id of a Punto, so this works only for texts
            // attached straight to a point.
            return null;
        }

        /// <summary>
        /// Obtiene una lista de textos a partir de sus handles.
        /// </summary>
        /// <param name="Handles">Lista de handles de los textos.</param>
        /// <returns>Lista de textos que coinciden con los handles proporcionados.</returns>
        public List<Texto> ObtenerTextos(List<string> Handles)
        {
            // Unlike ObtenerLista, this does not filter by grandparent. Texts with these handles
            // come back from any surface, and an empty list matches nothing.
            return Collection.Find(x => Handles.Contains(x.Handle)).ToList();
        }
    }
}
