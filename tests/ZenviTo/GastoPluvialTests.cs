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
    }
}
