/*
 * Stores FormularioGeografico records. Lookup by id loads the Capas and Estilos arrays and the
 * Poligonos, Polilineas, Puntos and Triangulaciones lists as full documents.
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

    public class RepositorioFormularioGeografico : RepositorioBase<FormularioGeografico>, IRepositorioFormularioGeografico
    {
        public RepositorioFormularioGeografico(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Include treats arrays as it treats lists: it resolves each element reference, so Capa[]
        /// and EstiloTexto[] come back with every member filled.
        /// </summary>
        public override FormularioGeografico EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<Capa[]>(p => p.Capas)
                .Include<EstiloTexto[]>(p => p.Estilos)
                .Include<List<Poligono>>(p => p.Poligonos)
                .Include<List<Polilinea>>(p => p.Polilineas)
                .Include<List<Punto>>(p => p.Puntos)
                .Include<List<Triangulacion>>(p => p.Triangulaciones)
                .FindById(id);
        }
    }
}
