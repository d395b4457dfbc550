/*
 * Reads FormularioCurvas forms through the base repository; lookup by id also loads their layers,
 * styles and both curve lists.
 */
using RalmeRio.Interfaces;
using RalmeRio.Interfaces.Topografia.Formularios;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace RalmeRio.Implementaciones.Topografia.Formularios
{
    public class RepositorioFormularioCurvas : RepositorioBase<FormularioCurvas>, IRepositorioFormularioCurvas
    {
        public RepositorioFormularioCurvas(ILiteDatabase db) : base(db) { }
        public override FormularioCurvas EncontrarPorId(ObjectId id)
        {
            // Each Include resolves one reference from its own collection, so a new referenced
            // property needs its own Include here to come back loaded.
            return this.Collection.Include(p => p.Capas).Include(p => p.Estilos)
                .Include(p => p.CurvasDelgadas).Include(p => p.CurvasGruesas)
                .FindById(id);
        }
    }
}
