/*
 * Ties together the parts of a connection label: four Texto references for node number,
 * piezometric head, ground level and height, three Linea references and a Circulo, plus an
 * IdGranPadre link. Each part lives in its own collection, so the label document only stores their
 * Ids.
 */
using MileLio.BaseDatos;
using MileLio.Topografia.Geometrias;
using LiteDB;

namespace MileLio.SPE.ElementosFisicos
{
    public class EtiquetaConexion : EntidadBase
    {
        public ObjectId IdGranPadre { get; set; }
        [BsonRef("Texto")]
        public AutoCAD.Texto NumeroDeNodo { get; set; }
        [BsonRef("Texto")]
        public AutoCAD.Texto CotaPiezometrica { get; set; }
        [BsonRef("Texto")]
        public AutoCAD.Texto CotaDeTerreno { get; set; }
        [BsonRef("Texto")]
        public AutoCAD.Texto Altura { get; set; }
        [BsonRef("Linea")]
        public Linea Superior { get; set; }
        [BsonRef("Linea")]
        public Linea Media { get; set; }
        [BsonRef("Linea")]
        public Linea Inferior { get; set; }
        [BsonRef("Circulo")]
        public Circulo Circulo { get; set; }
    }
}
