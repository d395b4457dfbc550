/*
 * Loads an Opciones document by id from its LiteDB collection with its referenced price pattern,
 * default pattern and every line and node legend resolved through Include. Callers therefore
 * receive those members as populated documents rather than bare references, at the cost of one
 * extra lookup per included reference.
 */
using RalmeRio.Interfaces.SistemasPresurizados;
using MileLio.SPE.ElementosFisicos;
using LiteDB;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public class RepositorioOpciones : RepositorioBase<Opciones>, IRepositorioOpciones
    {
        public RepositorioOpciones(ILiteDatabase db) : base(db)
        {
        }

        /// <summary>
        /// This overrides the base lookup so that every reference property needed by callers is
        /// listed in the Include chain. A reference left out of the chain comes back with only its
        /// id filled when LiteDB loads it, so any new reference property on Opciones must be added
        /// here. FindById returns null when no document has the given id.
        /// </summary>
        public override Opciones EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include(x => x.PatronDePrecios)
                .Include(x => x.PatronPredeterminado)
                .Include(x => x.Leyenda_Linea_Calidad)
                .Include(x => x.Leyenda_Linea_Caudal)
                .Include(x => x.Leyenda_Linea_CoeficienteDeFlujo)
                .Include(x => x.Leyenda_Linea_CoeficienteDePared)
                .Include(x => x.Leyenda_Linea_Diametro)
                .Include(x => x.Leyenda_Linea_FactorFriccion)
                .Include(x => x.Leyenda_Linea_Longitud)
                .Include(x => x.Leyenda_Linea_PerdidasInit)
                .Include(x => x.Leyenda_Linea_Rugosidad)
                .Include(x => x.Leyenda_Linea_Velocidad)
                .Include(x => x.Leyenda_Linea_VelocidadDeReaccion)
                .Include(x => x.Leyenda_Nodo_Altura)
                .Include(x => x.Leyenda_Nodo_Calidad)
                .Include(x => x.Leyenda_Nodo_CalidadInicial)
                .Include(x => x.Leyenda_Nodo_Cota)
                .Include(x => x.Leyenda_Nodo_Demanda)
                .Include(x => x.Leyenda_Nodo_DemandaBase)
                .Include(x => x.Leyenda_Nodo_Presion)
                .FindById(id);
        }
    }
}
