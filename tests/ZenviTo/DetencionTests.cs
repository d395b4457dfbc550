using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using ZenviTo;

namespace Tests.ZenviTo
{
    public class DetencionTests
    {
        // ZenviToTests loads the plug-in into the host once.
        static DetencionTests() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ZenviToTests).TypeHandle); }

        [Fact]
        public void ElVolumenDeUnaCuencaDaSuSistemaDeRegulacionYEsteCreceUnaHilera()
        {
            var Contorno = ZenviToTests.CuencaConThiessen().Handle;
            var Cuenca = Aplicacion.Documentos.Single().Cuencas.Values.Single();

            // Its storm point flow, as the point-flow window keeps it: 1 ha, C 0.6, a channel travel time of 5.95 min.
            var Gasto = new GastoPuntualPluvialEnCuenca(Cuenca.GastoPuntualPluvial) { HabilitadoParaGastoPuntualPluvial = true };
            var Superficie = new GastoPuntualPluvialEnCuenca.Superficie(Gasto, "S-1") { Area = 10000, CoeficienteDeEscurrimiento = 0.6, Point2dCollection = new Point2dCollection { new Point2d(0, 0), new Point2d(100, 0), new Point2d(100, 100), new Point2d(0, 100) } };
            Superficie.CaucesEnCanal.Add(new GastoPuntualPluvialEnCuenca.Superficie.CauceEnCanal(Superficie, 1500, 0.5, 0.015, 0, 0.01, 5.95));
            Gasto.SuperficiesAhora.Add(Superficie);
            Gasto.AplicarCambiosDeGastos();

            // Rational flow 2.778 · 0.6 · 196.22 mm/h · 1 ha = 0.32706 m³/s. The volumetric method (MAPAS 2015) sums a triangle
            // rising and falling over 5.95 min minute by minute: 0.32706 · 60 · (0+1+…+5 + 5.9+4.9+…+0.9) / 5.95 = 116.75 m³.
            ZenviToTests.Ejecutar("HTPDU_RETENCION_DETENCION_CALCULAR_VOLUMEN\n" + Contorno + "\nHTPDU_RETENCION_DETENCION_PRE_DISEÑO\n" + Contorno + "\n0,0\n", ("TextBoxSufijoDeCapa", "S1"));
            Assert.Equal(116.75, Cuenca.GastoPuntualPluvial.VolumenDeRegulacion, 2);
            var Sistema = Cuenca.GastoPuntualPluvial.SistemaDeRegulacion;
            Assert.Single(Sistema.Hileras);
            // The drawn system stores the volume its pre-design promised.
            Assert.True(Sistema.VolumenAlmacenado >= 116.75, Sistema.VolumenAlmacenado.ToString());

            // A row of 3 chambers added at the end of the system.
            ZenviToTests.Ejecutar("HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_AGREGAR_HILERA\nFinal\n" + Sistema.Hileras.Values.First().TapaSuperior.Handle + "\n3\n");
            Assert.Equal(3, Sistema.Hileras.Values.Last().NoDeCamaras);

            // Deleted and pre-designed again 6 m wide: 122 chambers in 5 rows of unequal length hold the volume as drawn.
            ZenviToTests.Ejecutar("HTPDU_HERRAMIENTAS_DE_DISEÑO_ELIMINAR\n" + Sistema.Hileras.Values.First().TapaSuperior.Handle + "\nHTPDU_RETENCION_DETENCION_PRE_DISEÑO\n" + Contorno + "\n500,500\n",
                ("TextBoxSufijoDeCapa", "R1"), ("NumericUpDownAnchoDisponible", "6"));
            Sistema = Cuenca.GastoPuntualPluvial.SistemaDeRegulacion;
            Assert.Equal(new[] { 25, 25, 24, 24, 24 }, Sistema.Hileras.Values.Select(H => H.NoDeCamaras));
            Assert.True(Sistema.VolumenAlmacenado >= Sistema.VolumenNecesario, Sistema.VolumenAlmacenado.ToString());

            // A row whose top cap the drawing lost is reopened and updated: its bottom cap still follows the row.
            var Hilera = Sistema.Hileras.Values.First();
            global::ZenviTo.Aplicacion.EraseProtection.Disable();
            using (var tr = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                tr.GetObject(Hilera.TapaSuperior.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite).Erase();
                tr.Commit();
            }
            global::ZenviTo.Aplicacion.EraseProtection.Enable();
            var Reabierta = new SistemaDeRegulacion.Hilera(Sistema, Hilera.ObjectId);
            Reabierta.Actualizar();
            Reabierta.ActualizarCamaras(0, 10, 7);
            Assert.Equal(7, ZenviToTests.Modelo().OfType<Autodesk.AutoCAD.DatabaseServices.BlockReference>().Single(B => B.ObjectId == Reabierta.TapaInferior.ObjectId).Position.X);
        }
    }
}
