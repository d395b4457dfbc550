/*
 * Stores FormularioTriangulacion records. Lookup by id loads the Capas and Estilos arrays, the
 * Contornos, Puntos and Triangulos lists, and the single CurvasDeNivel document.
 */
namespace RalmeRio.Implementaciones.Topografia.Formularios
{
    using RalmeRio;
    using RalmeRio.Interfaces.Topografia.Formularios;
    using MileLio.AutoCAD;
    using MileLio.Topografia;
    using MileLio.Topografia.Formularios;
    using MileLio.Topografia.Geometrias;
    using LiteDB;
    using System.Collections.Generic;

    public class RepositorioFormularioTriangulacion : RepositorioBase<FormularioTriangulacion>, IRepositorioFormularioTriangulacion
    {
        public RepositorioFormularioTriangulacion(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// CurvasDeNivel is one referenced document rather than a list, so its Include names the
        /// CurvasNivel type itself. The others name the List or array type.
        /// </summary>
        public override FormularioTriangulacion EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<Capa[]>(p => p.Capas)
                .Include<EstiloTexto[]>(p => p.Estilos)
                .Include<List<Poligono>>(p => p.Contornos)
                .Include<CurvasNivel>(p => p.CurvasDeNivel)
                .Include<List<Punto>>(p => p.Puntos)
                .Include<List<Triangulo>>(p => p.Triangulos)
                .FindById(id);
        }
    }
}
