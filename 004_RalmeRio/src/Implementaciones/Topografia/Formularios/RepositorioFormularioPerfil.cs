/*
 * Reads FormularioPerfil forms through the base repository, with lookup by id loading Capas,
 * Estilos and Perfil.
 */
using RalmeRio.Interfaces;
using RalmeRio.Interfaces.Topografia.Formularios;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace RalmeRio.Implementaciones.Topografia.Formularios
{
    /// <summary>
    /// Repositorio del formulario del perfil
    /// </summary>
    public class RepositorioFormularioPerfil : RepositorioBase<FormularioPerfil>, IRepositorioFormularioPerfil
    {
        public RepositorioFormularioPerfil(ILiteDatabase db) : base(db) { }

        public override FormularioPerfil EncontrarPorId(ObjectId id)
        {
            // RepositorioPolilineaPerfilEje uses this lookup partway up its chain, then reads the
            // form's IdPadre to reach the PerfilLongitudinal; a null result ends that chain.
            return this.Collection.Include(p => p.Capas).Include(p => p.Estilos)
                .Include(p => p.Perfil).FindById(id);
        }
    }
}
