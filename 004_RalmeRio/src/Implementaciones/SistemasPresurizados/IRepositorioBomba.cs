/*
 * Repository contract for Bomba under a Sistema that adds upper and lower label dimensions looked
 * up by handle, and a lookup by name within a parent id.
 */
using MileLio.AutoCAD;
using MileLio.SPE.DTO;
using MileLio.SPE.ElementosFisicos;
using LiteDB;

namespace RalmeRio.Implementaciones.SistemasPresurizados
{
    public interface IRepositorioBomba : RalmeRio.Interfaces.IRepositorioGeometriaBase<Bomba, Sistema>
    {
        Dimension ObtenerEtiquetaTuberiaSuperior(string handle);
        Dimension ObtenerEtiquetaTuberiaInferior(string handle);

        Bomba ObtenerPorNombre(ObjectId IdPadre, string Nombre);
    }
}
