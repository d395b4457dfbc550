/*
 * Reads FormularioEje forms through the base repository; lookup by id loads six references at
 * once.
 */
using RalmeRio.Interfaces;
using RalmeRio.Interfaces.Topografia.Formularios;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace RalmeRio.Implementaciones.Topografia.Formularios
{
    /// <summary>
    /// Repositorio del formulario del eje
    /// </summary>
    public class RepositorioFormularioEje : RepositorioBase<FormularioEje>, IRepositorioFormularioEje
    {
        public RepositorioFormularioEje(ILiteDatabase db) : base(db) { }

        public override FormularioEje EncontrarPorId(ObjectId id)
        {
            // The section and profile polyline and polygon repositories end their parent chains
            // with this lookup, so every FormularioEje they return has Capas, Estilos,
            // EjePrincipal, Cadenamientos, Perfiles and Seccionamientos already loaded.
            return Collection.Include(p => p.Capas).Include(p => p.Estilos)
                .Include(p => p.EjePrincipal).Include(p => p.Cadenamientos)
                .Include(p => p.Perfiles).Include(p => p.Seccionamientos)
                .FindById(id);
        }

    }
}
