using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.ZenviTo
{
    public class GastoPluvialTests
    {
        // ZenviToTests loads the plug-in into the host once.
        static GastoPluvialTests() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ZenviToTests).TypeHandle); }

        /// <summary>Types the text in a cell of the grid as a user does (each key through the cell's editor) and presses Tab.</summary>
        static void Escribir(DataGridView Rejilla, int Columna, string Texto)
        {
            Rejilla.CurrentCell = Rejilla.Rows[0].Cells[Columna];
            Rejilla.BeginEdit(true);
            var Editor = (TextBox)Rejilla.EditingControl;
            foreach (char Tecla in Texto)
            {
                var Evento = new KeyPressEventArgs(Tecla);
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Editor, new object[] { Evento });
                if (!Evento.Handled) Editor.SelectedText = Tecla.ToString();
            }
            var Tab = Message.Create(Editor.Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero);
            Editor.PreProcessMessage(ref Tab);
        }

        [Fact]
        public void ElGastoPuntualDeUnaCuencaConTiempoDeViajeSeAceptaYSeGuarda()
        {
            var Contorno = ZenviToTests.CuencaConThiessen();

            // The user adds a surface of 1 ha with C 0.6, opens its Tv3 and adds a channel, and accepts both windows.
            var Timer = new Timer { Interval = 200 };
            Timer.Tick += (Objeto, Evento) =>
            {
                var Formulario = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(F => F.Visible);
                if (Formulario is global::ZenviTo.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnCuenca)
                {
                    var Cauces = (DataGridView)Usuario.Campo(Formulario, "DataGridView");
                    ((Button)Usuario.Campo(Formulario, "ButtonAgregar")).PerformClick();
                    foreach (var (Columna, Texto) in new[] { (0, "1500"), (2, "0.5"), (3, "0.015"), (4, "15") }) Escribir(Cauces, Columna, Texto);
                    ((Button)Usuario.Campo(Formulario, "ButtonAceptar")).PerformClick();
                }
                else if (Usuario.Campo(Formulario, "DataGridViewRacionalAhora") is DataGridView Superficies)
                {
                    if (Superficies.Rows.Count == 0)
                    {
                        ((Button)Usuario.Campo(Formulario, "ButtonAgregarSuperficieRacionalAhora")).PerformClick();
                        Escribir(Superficies, 1, "10000");
                        Escribir(Superficies, 3, "0.6");
                        // Its Tv3 "...".
                        Formulario.BeginInvoke((Action)(() => typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Superficies, new object[] { new DataGridViewCellEventArgs(10, 0) })));
                    }
                    else if ((string)Superficies.Rows[0].Cells[9].Value != "0.00") ((Button)Usuario.Campo(Formulario, "ButtonAceptar")).PerformClick();
                }
            };
            ZenviToTests.Ejecutar("HTPDU_PLUVIAL_GASTO_PUNTUAL\n" + Contorno.Handle + "\n\n", Timer);

            // What the window shows when it is opened again.
            var Cuenca = global::ZenviTo.Aplicacion.Documentos.Single().Cuencas.Values.Single();
            var Gasto = new global::ZenviTo.GastoPuntualPluvialEnCuenca(Cuenca.GastoPuntualPluvial);
            var Superficie = Gasto.SuperficiesAhora.Single();
            Assert.Equal(10000, Superficie.Area);
            Assert.Equal(0.6, Superficie.CoeficienteDeEscurrimiento);
            // Manning in a wide channel: v = 0.5^(2/3) · (15 / 1500)^(1/2) / 0.015 = 4.20 m/s, so 1500 m take 5.95 min.
            Assert.Equal(5.95, Superficie.TiempoDeConcentracion, 2);
            // 2.778 · C · i · A (ha) l/s, in m³/s.
            Assert.Equal(2.778 * 0.6 * Cuenca.IntensidadDeLluvia(5.95) * 1 / 1000, Gasto.GastoAhora, 6);
        }

        [Fact]
        public void ElNTecleadoEnElTiempoDeViajeDeUnTramoGuardaTresDecimales()
        {
            Autodesk.AutoCAD.ApplicationServices.CommandLine.NewDrawing();
            ZenviToTests.Ejecutar("HTPDU_REDES_TRAZO\n0,0\n100,0\n\nHTPDU_REDES_RECONOCER\nall\n", ("TextBoxSufijoDeCapa", "A"));
            var Tramo = global::ZenviTo.Aplicacion.Documentos.Single().Tramos.Values.Single();
            var Superficie = new global::ZenviTo.GastoPuntualPluvialEnTramo.Superficie(new global::ZenviTo.GastoPuntualPluvialEnTramo(Tramo, "GPP1"), "S-1");
            // The reach's Tv3: a channel of 1500 m, y 0.5, n 0.015 and ΔH 15 typed in, then Aceptar.
            using (var Formulario = new global::ZenviTo.FormularioParaGastoPuntualPluvialTiempoDeViajeTresEnTramo(Superficie))
            {
                Formulario.Show();
                ((Button)Usuario.Campo(Formulario, "ButtonAgregar")).PerformClick();
                foreach (var (Columna, Texto) in new[] { (0, "1500"), (2, "0.5"), (3, "0.015"), (4, "15") }) Escribir((DataGridView)Usuario.Campo(Formulario, "DataGridView"), Columna, Texto);
                ((Button)Usuario.Campo(Formulario, "ButtonAceptar")).PerformClick();
            }
            Assert.Equal(0.015, Superficie.CaucesEnCanal.Single().NumeroDeRugosidad);
            Assert.Equal(5.95, Superficie.CaucesEnCanal.Single().TiempoDeViaje, 2);
        }

        [Fact]
        public void ElTipoElegidoEnLaListaDeGastosDeUnTramoSeGuarda()
        {
            ZenviToTests.CuencaConThiessen();
            ZenviToTests.Ejecutar("HTPDU_REDES_TRAZO\n0,0\n100,0\n\nHTPDU_REDES_RECONOCER\nall\n", ("TextBoxSufijoDeCapa", "A"));
            var Documento = global::ZenviTo.Aplicacion.Documentos.Single();
            var Tramo = Documento.Tramos.Values.Single();
            // A flow on the reach as its window keeps it: 2 ha, C 0.7, a channel travel time of 5.95 min.
            var Gasto = new global::ZenviTo.GastoPuntualPluvialEnTramo(Tramo, "GPP1") { Cuenca = Documento.Cuencas.Values.Single() };
            var Superficie = new global::ZenviTo.GastoPuntualPluvialEnTramo.Superficie(Gasto, "S-1") { Area = 20000, CoeficienteDeEscurrimiento = 0.7 };
            Superficie.CaucesEnCanal.Add(new global::ZenviTo.GastoPuntualPluvialEnTramo.Superficie.CauceEnCanal(Superficie, 1500, 0.5, 0.015, 0, 0.01, 5.95));
            Gasto.SuperficiesAhora.Add(Superficie);
            Tramo.AgregarGastoPuntualPluvial(Gasto);

            // In the list, the user picks Consecutivo in the row's Tipo cell and accepts.
            var Timer = new Timer { Interval = 200 };
            Timer.Tick += (Objeto, Evento) =>
            {
                if (!(System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(F => F.Visible) is global::ZenviTo.FormularioParaGastosPuntualesPluvialesEnTramo Formulario)) return;
                var Rejilla = (DataGridView)Usuario.Campo(Formulario, "DataGridView");
                if ((string)Rejilla.Rows[0].Cells[5].Value == "Consecutivo") ((Button)Usuario.Campo(Formulario, "ButtonAceptar")).PerformClick();
                else
                {
                    Rejilla.CurrentCell = Rejilla.Rows[0].Cells[5];
                    Rejilla.BeginEdit(true);
                    ((ComboBox)Rejilla.EditingControl).SelectedItem = "Consecutivo";
                    Rejilla.EndEdit();
                }
            };
            ZenviToTests.Ejecutar("HTPDU_PLUVIAL_GASTO_PUNTUAL\n" + ZenviToTests.Modelo().First(E => Tramo.Contiene(E.ObjectId)).Handle + "\nAñadir\n\n", Timer);
            // What the list shows when the reach is picked again.
            Assert.False(Tramo.GastosPuntualesPluviales.Single().Concurrente);

            // The reach's table of point flows, built from its own data: a row per flow and the total, in l/s.
            var Bloque = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)typeof(global::ZenviTo.Tramo).GetMethod("DibujarGastoPuntualesPluviales", BindingFlags.Static | BindingFlags.NonPublic,
                null, new[] { typeof(global::ZenviTo.Documento), typeof(global::ZenviTo.Tramo) }, null).Invoke(null, new object[] { Documento, Tramo });
            var Lps = (Tramo.GastosPuntualesPluviales.Single().GastoAhora * 1000).ToString("N");
            using (var tr = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                var Textos = Bloque.Cast<Autodesk.AutoCAD.DatabaseServices.ObjectId>().Select(Id => tr.GetObject(Id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead))
                    .OfType<Autodesk.AutoCAD.DatabaseServices.MText>().Select(T => T.Contents).ToList();
                Assert.Equal(new[] { "GPP1", "Racional", "Consecutivo", Lps }, Textos.SkipWhile(T => T != "GPP1").Take(4));
                Assert.Contains("Gasto Total: " + Lps + " (lps)", Textos);
            }
        }
    }
}
