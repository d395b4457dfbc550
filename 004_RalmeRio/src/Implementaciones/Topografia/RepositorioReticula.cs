/*
 * Loads one grid document by id with its nested referenced sub-documents resolved, so callers get
 * the form, its layers, styles and profile data filled in rather than only the reference ids.
 */
using RalmeRio.Interfaces.Topografia;
using MileLio.Topografia;
using LiteDB;

namespace RalmeRio.Implementaciones.Topografia
{
    public class RepositorioReticula : RepositorioBase<Reticula>, IRepositorioReticula
    {
        public RepositorioReticula(ILiteDatabase db) : base(db) { }

        /// <summary>
        /// LiteDB's Include resolves references in the order listed, so each path (Perfil before
        /// Perfil.Graduacion, etc.) comes after the path it passes through; FindById returns null
        /// when no document has the id.
        /// </summary>
        public override Reticula EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include(p => p.FormularioReticula)
                .Include(p => p.FormularioReticula.Capas)
                .Include(p => p.FormularioReticula.Estilos)
                .Include(p => p.FormularioReticula.Perfil)
                .Include(p => p.FormularioReticula.Perfil.Graduacion)
                .Include(p => p.FormularioReticula.Perfil.Lineas)
                .Include(p => p.FormularioReticula.Perfil.Marco)
                .Include(p => p.FormularioReticula.Perfil.Perfiles)
                .FindById(id);
        }
    }
}
