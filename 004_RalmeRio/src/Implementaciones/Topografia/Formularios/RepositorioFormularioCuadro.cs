/*
 * Reads FormularioCuadro forms through the base repository, loading their Capas and Estilos
 * references on lookup by id.
 */
using RalmeRio.Interfaces;
using RalmeRio.Interfaces.Topografia.Formularios;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace RalmeRio.Implementaciones.Topografia.Formularios
{
    /// <summary>
    /// Repositorio del formulario de los cuadros de texto
    /// </summary>
    public class RepositorioFormularioCuadro : RepositorioBase<FormularioCuadro>, IRepositorioFormularioCuadro
    {
        public RepositorioFormularioCuadro(ILiteDatabase db) : base(db) { }

        public override FormularioCuadro EncontrarPorId(ObjectId id)
        {
            // Without Include, LiteDB leaves the referenced Capas and Estilos holding only their
            // ids; FindById yields null for an unknown id.
            return Collection.Include(p => p.Capas).Include(p => p.Estilos).FindById(id);
        }
    }
}
