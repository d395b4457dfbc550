/*
 * Loads a construction table by id from the LiteDB collection, overriding the base lookup so the
 * linked form and that form's layers and styles are fetched with the record rather than left as
 * bare references.
 */
using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Interfaces.Topografia;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using LiteDB;

namespace RalmeRio.Implementaciones.Topografia
{
  public class RepositorioCuadroConstruccion : RepositorioBase<CuadroConstruccion>, IRepositorioCuadroConstruccion
  {
    public RepositorioCuadroConstruccion(ILiteDatabase db) : base(db) { }

    public override CuadroConstruccion EncontrarPorId(ObjectId id)
    {
      return Collection.Include(p => p.FormularioCuadro). // Include formulario
                        Include(p => p.FormularioCuadro.Capas). // Include capas
                        Include(p => p.FormularioCuadro.Estilos). // Include estilos
                        FindById(id);
    }
  }
}
