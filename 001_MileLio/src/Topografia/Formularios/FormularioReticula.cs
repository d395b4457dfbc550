using MileLio.BaseDatos;
using MileLio.Topografia.Extra;
using LiteDB;

namespace MileLio.Topografia.Formularios
{
    public class FormularioReticula: FormularioReticulaBase
    {
       /// <summary>
       /// Shares collection "Perfil" with FormularioPerfil.
       /// </summary>
       [BsonRef(nameof(MileLio.Topografia.Extra.Perfil))]
        public MileLio.Topografia.Extra.Perfil Perfil { get; set; }
    }
}
