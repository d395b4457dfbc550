using LiteDB;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using System.IO;
using Xunit;

namespace Tests.MileLio
{
    public class ModeloTests
    {
        [Fact]
        public void TuberiaGuardaSuPolilineaComoReferencia()
        {
            using (var db = new LiteDatabase(new MemoryStream()))
            {
                var polilinea = new Polilinea { Handle = "2A", Geometria = "LINESTRING (0 0, 10 0)" };
                db.GetCollection<Polilinea>("Polilinea").Insert(polilinea);
                var tuberia = new Tuberia { Nombre = "T1", Longitud = 10, Polilinea = polilinea };
                db.GetCollection<Tuberia>("Tuberia").Insert(tuberia);

                var crudo = db.GetCollection("Tuberia").FindById(tuberia.Id);
                Assert.Equal("Polilinea", crudo["Polilinea"]["$ref"].AsString);

                var leida = db.GetCollection<Tuberia>("Tuberia").Include(t => t.Polilinea).FindById(tuberia.Id);
                Assert.Equal("T1", leida.Nombre);
                Assert.Equal("2A", leida.Polilinea.Handle);
            }
        }
    }
}
