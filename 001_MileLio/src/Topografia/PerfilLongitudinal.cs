using MileLio.BaseDatos;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace MileLio.Topografia
{
    public class PerfilLongitudinal : EntidadBase
    {
        public string Nombre { get; set; }

        /// <summary>
        /// The attribute still applies across the blank line; the id points into
        /// "FormularioPerfil".
        /// </summary>
        [BsonRef(nameof(FormularioPerfil))]

        public FormularioPerfil FormularioPerfil { get; set; }

    }
}
