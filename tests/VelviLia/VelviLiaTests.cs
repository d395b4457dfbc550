/*
 * Runs the drawing commands of the VelviLia assembly through the CommandLine host and checks what
 * they leave in the drawing, with a few tests calling ESistema directly. Each command run starts a
 * new drawing, loads the command assembly, and feeds the answers from a string, one line per
 * prompt. Lineas then reads the current space back. The detail-window tests start a WinForms timer
 * before the command runs. The timer acts on each visible form while the command waits on it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using ZennoZa.Elementos;

namespace Tests.VelviLia
{
    public class ComandosTests
    {
        /// <summary>
        /// Every call starts a new drawing, so entities from an earlier test never reach the next
        /// one's checks. The captured output is returned as text.
        /// </summary>
        static string Ejecutar(string Comando, string Respuestas)
        {
            CommandLine.NewDrawing();
            // The assembly is loaded before Execute so that the command name is known to the host.
            CommandLine.Load(typeof(global::VelviLia.Comandos).Assembly);
            var Salida = new StringWriter();
            CommandLine.Out = Salida;
            CommandLine.In = new StringReader(Respuestas);
            CommandLine.Execute(Comando);
            return Salida.ToString();
        }

        /// <summary>
        /// Opens the current space read-only in a transaction that is disposed without commit,
        /// since nothing is written. Only Line entities are kept, in the order the space enumerates
        /// them.
        /// </summary>
        static List<Line> Lineas()
        {
            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var Modelo = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                return Modelo.Cast<ObjectId>().Select(x => tr.GetObject(x, OpenMode.ForRead)).OfType<Line>().ToList();
            }
        }

        [Fact]
        public void TrazarDibujaUnaCadenaDeTrazosEnSuCapa()
        {
            // Three points and an empty answer give two segments, (0,0)-(100,0) and
            // (100,0)-(100,50). The checks on L[0] and L[1] depend on the segments being stored in
            // drawing order.
            Ejecutar("HTPSP_SISTEMA_TRAZAR", "0,0\n100,0\n100,50\n\n");

            var L = Lineas();
            Assert.Equal(2, L.Count);
            Assert.All(L, x => Assert.Equal("GALDANEXTrazos", x.Layer));
            Assert.Equal(new Point3d(100, 0, 0), L[0].EndPoint);
            Assert.Equal(L[0].EndPoint, L[1].StartPoint);
            Assert.Equal(new Point3d(100, 50, 0), L[1].EndPoint);
        }

        [Fact]
        public void TrazarSinPrimerPuntoNoDibujaNada()
        {
            // The first answer is empty, so the command gets no first point. The points after it
            // must not produce any line.
            Ejecutar("HTPSP_SISTEMA_TRAZAR", "\n0,0\n100,0\n\n");

            Assert.Empty(Lineas());
        }

        [Fact]
        public void LosDetallesMuestranCadaCategoria()
        {
            var Categorias = new List<string>();
            // The timer fires every 200 ms while the command's window is open. ToList copies
            // OpenForms so that closing a form does not change the collection being looped over.
            var Timer = new Timer { Interval = 200 };
            Timer.Tick += (Objeto, Evento) =>
            {
                foreach (Form Form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(F => F.Visible).ToList())
                {
                    // Only the tree's top-level nodes are read, so the list holds categories and
                    // not their entries.
                    Categorias.AddRange(((TreeView)Form.Controls.Find("TreeView", true).Single()).Nodes.Cast<TreeNode>().Select(N => N.Text));
                    // The close is posted with BeginInvoke, so it runs after the tree has been
                    // read and the tick handler has returned.
                    Form.BeginInvoke((System.Action)Form.Close);
                }
            };
            Timer.Start();
            try { Ejecutar("HTPSP_HERRAMIENTAS_INSERTARDETALLES", ""); }
            finally { Timer.Stop(); }

            // The comparison is ordered, so the categories must appear in exactly this node order.
            Assert.Equal(new[] { "Caja de Válvulas", "Hidrantes y Válvulas", "Notas Hidráulicas", "Toma Domiciliaria", "Zanja", "Amanco Wavin", "Bludren", "Sitma" }, Categorias);
        }

        [Fact]
        public void LosTrazosSeUnenSoloDentroDeLaTolerancia()
        {
            // A local function builds new lines on every call, so neither LimpiarTrazos call sees
            // lines the other has handled. The gap between (10,0) and (10.4,0) is 0.4.
            List<Line> Trazos() => new List<Line> { new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0)), new Line(new Point3d(10.4, 0, 0), new Point3d(20, 0, 0)) };

            // With tolerance 1, the 0.4 gap is joined into one chain of three points. The joint
            // keeps (10,0), and (10.4,0) does not appear in the result.
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(20, 0, 0) }, ESistema.LimpiarTrazos(Trazos(), 1));
            // Sin unir quedan dos cadenas y solo una se toma como red.
            Assert.Equal(2, ESistema.LimpiarTrazos(Trazos(), 0.1).Count);
        }

        /// <summary>Red en el formato que escribe GenerarINP: un embalse que alimenta dos conexiones.</summary>
        static string Red(double ElevacionN2) => string.Join("\n",
            "[JUNCTIONS]", " N1\t50\t10\t\t;", " N2\t" + ElevacionN2 + "\t5\t\t;",
            "[RESERVOIRS]", " E1\t100\t\t;",
            "[PIPES]", " T1\tE1\tN1\t1000\t200\t0.0015\t0\tOPEN\t;", " T2\tN1\tN2\t500\t100\t0.0015\t0\tOPEN\t;",
            "[OPTIONS]", " Units\tLPS", " Headloss\tD-W", "[TIMES]", " Duration\t0", "[END]");

        [Fact]
        public void ElCalculoDevuelveElCodigoQueDecideSiSeCarganResultados()
        {
            // One temporary file serves as input for all three runs, and the output and report
            // paths are derived from its name.
            var Inp = Path.GetTempFileName();
            File.WriteAllText(Inp, Red(40));
            // A return of 0 means the network solved without a warning.
            Assert.Equal(0, ESistema.Calcular(null, null, Inp, Inp + ".out", Inp + ".rpt"));
            // Close is called between runs so that each Calcular starts its own project.
            ESistema.Close();
            // Una conexión por encima de la carga del embalse: aviso 6, presiones negativas.
            File.WriteAllText(Inp, Red(120));
            Assert.Equal(6, ESistema.Calcular(null, null, Inp, Inp + ".out", Inp + ".rpt"));
            ESistema.Close();
            // Sin archivo de entrada: error 302, el proyecto se cierra sin resolver.
            Assert.Equal(302, ESistema.Calcular(null, null, Inp + ".no", Inp + ".out", Inp + ".rpt"));
        }

        [Fact]
        public void ElDetalleElegidoEsElQueSeInserta()
        {
            // The GALDANEX folder is created under the temp path, and a file named after the
            // chosen detail is written there before the command runs.
            Directory.CreateDirectory(Path.GetTempPath() + "GALDANEX");
            File.WriteAllText(Path.GetTempPath() + "GALDANEX/DATOS_DE_PROYECTO.dwg", "dwg");
            var Timer = new Timer { Interval = 200 };
            Timer.Tick += (Objeto, Evento) =>
            {
                foreach (Form Form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(F => F.Visible).ToList())
                {
                    // The timer is stopped at the first visible form, so the selection and the
                    // click happen only once.
                    Timer.Stop();
                    var Arbol = (TreeView)Form.Controls.Find("TreeView", true).Single();
                    Arbol.SelectedNode = Arbol.Nodes.Cast<TreeNode>().Single(N => N.Text == "Notas Hidráulicas");
                    ((ListView)Form.Controls.Find("ListView", true).Single()).Items.Cast<ListViewItem>().Single(I => I.Text == "DATOS DE PROYECTO").Selected = true;
                    // Solo el dibujo ya descargado se inserta sin conexión.
                    var Insertar = (Button)Form.Controls.Find("ButtonInsertar", true).Single();
                    // If the button does not read Insertar, the form is closed instead, and the
                    // block check below then fails.
                    if (Insertar.Text == "Insertar") Insertar.PerformClick(); else Form.Close();
                }
            };
            Timer.Start();
            // "0,0" answers the insertion point, and the empty lines answer the prompts that
            // follow.
            try { Ejecutar("HTPSP_HERRAMIENTAS_INSERTARDETALLES", "0,0\n\n\n"); }
            finally { Timer.Stop(); }

            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var Modelo = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                // Exactly one block reference must exist, and its name uses underscores where the
                // list item uses spaces.
                Assert.Equal(new[] { "DATOS_DE_PROYECTO" }, Modelo.Cast<ObjectId>().Select(x => tr.GetObject(x, OpenMode.ForRead)).OfType<BlockReference>().Select(x => x.Name));
            }
        }
    }
}
