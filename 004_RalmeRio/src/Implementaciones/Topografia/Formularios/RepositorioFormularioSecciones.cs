/*
 * Stores FormularioSecciones records; lookup by id loads their Capas, Estilos and the list of
 * referenced Seccion documents.
 */
namespace RalmeRio.Implementaciones.Topografia.Formularios
{
    using RalmeRio;
    using RalmeRio.Interfaces.Topografia.Formularios;
    using MileLio.AutoCAD;
    using MileLio.Topografia.Extra;
    using MileLio.Topografia.Formularios;
    using LiteDB;
    using System.Collections.Generic;

    public class RepositorioFormularioSecciones : RepositorioBase<FormularioSecciones>, IRepositorioFormularioSecciones
    {
        public RepositorioFormularioSecciones(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Each Seccion in the list is loaded, but its own references are not.
        /// RepositorioSeccion.EncontrarPorId fills those for a single Seccion.
        /// </summary>
        public override FormularioSecciones EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<Capa[]>(p => p.Capas)
                .Include<EstiloTexto[]>(p => p.Estilos)
                .Include<List<Seccion>>(p => p.Secciones)
                .FindById(id);
        }
    }
}
