using MileLio.BaseDatos;
using MileLio.Topografia.Extra;
using LiteDB;

namespace MileLio.Topografia.Formularios
{
    public class FormularioPerfil : FormularioReticulaBase
    {
        /// <summary>
        /// nameof drops the namespace, so this reads collection "Perfil", the same one
        /// FormularioReticula uses.
        /// </summary>
        [BsonRef (nameof( MileLio.Topografia.Extra.Perfil))]
        public MileLio.Topografia.Extra.Perfil Perfil { get; set; }
    }
}
