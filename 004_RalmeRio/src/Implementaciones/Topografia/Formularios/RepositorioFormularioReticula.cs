/*
 * Stores FormularioReticula records; lookup by id loads their Capas, Estilos and the single
 * referenced Perfil.
 */
namespace RalmeRio.Implementaciones.Topografia.Formularios
{
    using RalmeRio;
    using RalmeRio.Interfaces.Topografia.Formularios;
    using MileLio.AutoCAD;
    using MileLio.Topografia.Extra;
    using MileLio.Topografia.Formularios;
    using LiteDB;

    public class RepositorioFormularioReticula : RepositorioBase<FormularioReticula>, IRepositorioFormularioReticula
    {
        public RepositorioFormularioReticula(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Only the Perfil itself is included, not its own references. Its Graduacion, Lineas and
        /// other members stay unloaded unless RepositorioPerfil.EncontrarPorId reads it.
        /// </summary>
        public override FormularioReticula EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<Capa[]>(p => p.Capas)
                .Include<EstiloTexto[]>(p => p.Estilos)
                .Include<Perfil>(p => p.Perfil)
                .FindById(id);
        }
    }
}
