/*
 * Stores Seccion records. Lookup by id resolves the same four references as a Perfil (Graduacion,
 * Lineas, Marco, Perfiles), plus Dren, Eje, HilerasAisladoras, Instalaciones and Recubierta.
 */
namespace RalmeRio.Implementaciones.Topografia.Extra
{
    using RalmeRio;
    using RalmeRio.Interfaces.Topografia.Extra;
    using MileLio.AutoCAD;
    using MileLio.Topografia.Extra;
    using MileLio.Topografia.Geometrias;
    using LiteDB;
    using System.Collections.Generic;

    public class RepositorioSeccion : RepositorioBase<Seccion>, IRepositorioSeccion
    {
        public RepositorioSeccion(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// A reference left out of this chain comes back unloaded, so any new referenced member of
        /// Seccion needs its own Include here.
        /// </summary>
        public override Seccion EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<List<Texto>>(x => x.Graduacion)
                .Include<List<Linea>>(x => x.Lineas)
                .Include<Poligono>(x => x.Marco)
                .Include<List<Polilinea>>(x => x.Perfiles)
                .Include<Circulo>(x => x.Dren)
                .Include<Linea>(x => x.Eje)
                .Include<List<Linea>>(x => x.HilerasAisladoras)
                .Include<List<Circulo>>(x => x.Instalaciones)
                .Include<List<Linea>>(x => x.Recubierta)
                .FindById(id);
        }
    }
}
