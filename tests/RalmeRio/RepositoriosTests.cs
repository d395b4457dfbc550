/*
 * Checks the LiteDB repositories for pressurized-system pipes on an in-memory database, without
 * AutoCAD. A pipe is stored alongside its polyline, its upper label and that label's text as
 * separate records. Each part is tied to the pipe by IdPadre and to the system by IdGranPadre. The
 * tests find the pipe from any part's handle and delete it part by part.
 */
using LiteDB;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using RalmeRio.Implementaciones.AutoCAD;
using RalmeRio.Implementaciones.SistemasPresurizados;
using System.IO;
using Xunit;

namespace Tests.RalmeRio
{
    public class RepositoriosTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty in-memory
        /// database and its own system id.
        /// </summary>
        private readonly LiteDatabase DB = new LiteDatabase(new MemoryStream());
        private readonly ObjectId IdSistema = ObjectId.NewObjectId();

        /// <summary>A pipe of the system drawn as a polyline "2A" with an upper label "2B" (text "2C").</summary>
        private Tuberia CrearTuberia()
        {
            var id = ObjectId.NewObjectId();
            // The parts are created first so that the pipe can hold the stored records. The label
            // is given the stored text, which makes pipe, label and text a chain of three records.
            var polilinea = new RepositorioPolilinea(DB).Crear(new Polilinea { Handle = "2A", IdPadre = id, IdGranPadre = IdSistema });
            var texto = new RepositorioTextoSistema(DB).Crear(new Texto { Handle = "2C", IdPadre = id, IdGranPadre = IdSistema });
            var etiqueta = new RepositorioDimension(DB).Crear(new Dimension { Handle = "2B", IdPadre = id, IdGranPadre = IdSistema, Texto = texto });
            return new RepositorioTuberia(DB).Crear(new Tuberia { Id = id, IdPadre = IdSistema, Nombre = "T1", Polilinea = polilinea, EtiquetaSuperior = etiqueta });
        }

        [Fact]
        public void UnaTuberiaSeEncuentraPorElHandleDeCualquieraDeSusPartes()
        {
            var tuberia = CrearTuberia();
            var repositorio = new RepositorioTuberia(DB);

            // The polyline's handle and the label's handle both lead to the pipe. The loaded label
            // brings back its text with handle "2C", and an unknown handle gives null.
            Assert.Equal(tuberia.Id, repositorio.ObtenerPorHandle("2A").Id);
            Assert.Equal("2C", repositorio.ObtenerPorHandle("2B").EtiquetaSuperior.Texto.Handle);
            Assert.Null(repositorio.ObtenerPorHandle("FF"));
        }

        [Fact]
        public void AlEliminarUnaTuberiaConSusPartesNoQuedaNadaDeElla()
        {
            // The pipe is read back through EncontrarPorId rather than taken from the created
            // object, so the part ids come from what the database returns.
            var tuberia = new RepositorioTuberia(DB).EncontrarPorId(CrearTuberia().Id);

            // As the pressurized-systems part deletes a pipe: its parts by the ids that EncontrarPorId brings, then the pipe.
            new RepositorioTextoSistema(DB).Eliminar(tuberia.EtiquetaSuperior.Texto.Id);
            new RepositorioDimension(DB).Eliminar(tuberia.EtiquetaSuperior.Id);
            new RepositorioPolilinea(DB).Eliminar(tuberia.Polilinea.Id);
            // Eliminar returns true for a pipe that existed.
            Assert.True(new RepositorioTuberia(DB).Eliminar(tuberia.Id));

            // With the label record gone, its handle no longer finds the pipe, and the part
            // repositories are left empty.
            Assert.Null(new RepositorioTuberia(DB).ObtenerPorHandle("2B"));
            Assert.Empty(new RepositorioPolilinea(DB).Todos());
            Assert.Empty(new RepositorioDimension(DB).Todos());
        }
    }
}
