using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using GALDANEXCommon;
using MileLio.AutoCAD;
using MileLio.SPE.Complementos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using RalmeRio;
using Xunit;
using ZennoZa.Dibujos;
using ZennoZa.Elementos;
using Dimension = MileLio.AutoCAD.Dimension;
using ObjectIdDB = LiteDB.ObjectId;

namespace Tests.VelviLia
{
    public class ComandosTests
    {
        static string Ejecutar(string Comando, string Respuestas)
        {
            CommandLine.NewDrawing();
            CommandLine.Load(typeof(global::VelviLia.Comandos).Assembly);
            var Salida = new StringWriter();
            CommandLine.Out = Salida;
            CommandLine.In = new StringReader(Respuestas);
            CommandLine.Execute(Comando);
            return Salida.ToString();
        }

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
            Ejecutar("HTPSP_SISTEMA_TRAZAR", "\n0,0\n100,0\n\n");

            Assert.Empty(Lineas());
        }

        [Fact]
        public void LosDetallesMuestranCadaCategoria()
        {
            var Categorias = new List<string>();
            var Timer = new Timer { Interval = 200 };
            Timer.Tick += (Objeto, Evento) =>
            {
                foreach (Form Form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(F => F.Visible).ToList())
                {
                    Categorias.AddRange(((TreeView)Form.Controls.Find("TreeView", true).Single()).Nodes.Cast<TreeNode>().Select(N => N.Text));
                    Form.BeginInvoke((System.Action)Form.Close);
                }
            };
            Timer.Start();
            try { Ejecutar("HTPSP_HERRAMIENTAS_INSERTARDETALLES", ""); }
            finally { Timer.Stop(); }

            Assert.Equal(new[] { "Caja de Válvulas", "Hidrantes y Válvulas", "Notas Hidráulicas", "Toma Domiciliaria", "Zanja", "Amanco Wavin", "Bludren", "Sitma" }, Categorias);
        }

        [Fact]
        public void LosTrazosSeUnenSoloDentroDeLaTolerancia()
        {
            List<Line> Trazos() => new List<Line> { new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0)), new Line(new Point3d(10.4, 0, 0), new Point3d(20, 0, 0)) };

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
            var Inp = Path.GetTempFileName();
            File.WriteAllText(Inp, Red(40));
            Assert.Equal(0, ESistema.Calcular(null, null, Inp, Inp + ".out", Inp + ".rpt"));
            ESistema.Close();
            // Una conexión por encima de la carga del embalse: aviso 6, presiones negativas.
            File.WriteAllText(Inp, Red(120));
            Assert.Equal(6, ESistema.Calcular(null, null, Inp, Inp + ".out", Inp + ".rpt"));
            ESistema.Close();
            // Sin archivo de entrada: error 302, el proyecto se cierra sin resolver.
            Assert.Equal(302, ESistema.Calcular(null, null, Inp + ".no", Inp + ".out", Inp + ".rpt"));
        }

        /// <summary>Un embalse que alimenta dos conexiones y un depósito cuyo nivel inicial ocupa 14 caracteres, como lo guarda el sistema.</summary>
        static Sistema RedEnMemoria()
        {
            var Ninguno = new Patron { Nombre = "_N/A", Multiplicadores = new List<double>() };
            var SinCurva = new MileLio.SPE.Complementos.Curva { Nombre = "_N/A", Puntos = new List<System.Tuple<double, double>>() };
            Circulo En(double X) => new Circulo { Centro = System.Tuple.Create(X, 0.0, 0.0) };
            Conexion Nodo(string Nombre, double Elevacion, double X) => new Conexion { Id = ObjectIdDB.NewObjectId(), Nombre = Nombre, ElevacionDeLaTuberia = Elevacion, DemandaBase = 5, Patron = Ninguno, Demandas = new List<Demanda>(), Circulo = En(X) };
            var S = new Sistema
            {
                PatronPorDefecto = Ninguno, CurvaPorDefecto = SinCurva, Patrones = new List<Patron>(), Curvas = new List<MileLio.SPE.Complementos.Curva>(),
                Conexiones = new List<Conexion> { Nodo("N1", 50, 100), Nodo("N2", 40, 200) },
                Embalses = new List<Embalse> { new Embalse { Id = ObjectIdDB.NewObjectId(), Nombre = "E1", AlturaTotal = 100, PatronDeAltura = Ninguno, Circulo = En(0) } },
                Depositos = new List<Deposito> { new Deposito { Id = ObjectIdDB.NewObjectId(), Nombre = "D1", ElevacionDeLaTuberia = 60, NivelInicial = 2.123456789012, NivelMaximo = 10, Diametro = 20, CurvaDeVolumen = SinCurva, Circulo = En(300) } },
                Tuberias = new List<Tuberia>(), Bombas = new List<Bomba>(), Valvulas = new List<Valvula>(),
                Opciones = new Opciones { UnidadesDeCaudal = "LPS", EcuacionDePerdidas = "D-W", PesoEspecifico = 1, ViscosidadRelativa = 1, IteraccionesMaximas = 40, Precision = 0.001, CHECKFREQ = 2, MAXCHECK = 10, FactorDemanda = 1, ExponenteEmisores = 0.5, DifusividadRelativa = 1, ToleranciaDeCalidad = 0.01, DuracionTotal = "0", IntervaloCalculoHidraulico = "1:00", IntervaloCalculoCalidad = "0:05", IntervaloPatrones = "1:00", TiempoInicioPatron = "0:00", IntervaloIniforme = "1:00", TiempoInicioInforme = "0:00", TiempoInicioReloj = "12 am", Estadistica = "NONE" },
            };
            ElementoC[] Nodos = { S.Embalses[0], S.Conexiones[0], S.Conexiones[1], S.Depositos[0] };
            for (int i = 0; i < 3; i++)
                S.Tuberias.Add(new Tuberia { Nombre = "T" + (i + 1), Inicial = Nodos[i].Id, Final = Nodos[i + 1].Id, Longitud = 100, Diametro = 200, Rugosidad = 0.0015, EstadoInicial = "OPEN" });
            return S;
        }

        [Fact]
        public void LaRedExportadaSeCalculaAunqueUnTramoNoTengaUnoDeSusNodos()
        {
            var Inp = Path.GetTempFileName();
            var SinNodo = ObjectIdDB.NewObjectId();
            foreach (var Agregar in new System.Action<Sistema>[]
            {
                S => { },
                S => S.Tuberias.Add(new Tuberia { Nombre = "T4", Inicial = S.Conexiones[1].Id, Final = SinNodo, Longitud = 100, Diametro = 200, EstadoInicial = "OPEN" }),
                S => S.Bombas.Add(new Bomba { Id = ObjectIdDB.NewObjectId(), Nombre = "B1", Inicial = S.Conexiones[0].Id, Final = SinNodo, Potencia = 10, CurvaCaracteristica = S.CurvaPorDefecto, CurvaDeRend = S.CurvaPorDefecto, Patron = S.PatronPorDefecto }),
                S => S.Valvulas.Add(new Valvula { Nombre = "V1", Inicial = SinNodo, Final = S.Conexiones[1].Id, Diametro = 200, Tipo = "PRV", Consigna = 30 }),
            })
            {
                var Red = RedEnMemoria();
                Agregar(Red);
                File.Delete(Inp);
                ESistema.GenerarINP(Red, Inp);
                // El tramo sin nodo queda fuera y los demás se escriben.
                Assert.Equal(0, ESistema.Calcular(null, null, Inp, Inp + ".out", Inp + ".rpt"));
                ESistema.Close();
                // Cada campo del depósito queda aparte aunque llene su ancho.
                Assert.Equal(new[] { "D1", "60", "2.123456789012", "0", "10", "20", "0", ";" }, File.ReadAllLines(Inp).Single(L => L.StartsWith(" D1 ") && L.EndsWith(";")).Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries));
            }
        }

        [Fact]
        public void EliminarValvulasYTuberiasBorraSusDibujosYSusRegistros()
        {
            CommandLine.NewDrawing();
            var db = HostApplicationServices.WorkingDatabase;
            string Dibujo()
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var Linea = new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0));
                    ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(Linea);
                    tr.AddNewlyCreatedDBObject(Linea, true);
                    tr.Commit();
                    return Linea.ObjectId.Handle.Value.ToString();
                }
            }
            using (var SD = new ServicioDatosSP(Variables.ModuloSistemasPresurizados))
            {
                // Los elementos llevan sus partes completas, como los del sistema leído.
                Dimension Etiqueta() { var D = new Dimension { Handle = Dibujo() }; SD.RepositorioDimension.Crear(D); return D; }
                Polilinea Linea() { var P = new Polilinea { Handle = Dibujo() }; SD.RepositorioPolilinea.Crear(P); return P; }
                var Bloque = new Bloque { Handle = Dibujo() };
                SD.RepositorioBloque.Crear(Bloque);
                var Valvula = new Valvula { Nombre = "V1", Bloque = Bloque, EtiquetaSuperior = Etiqueta(), EtiquetaInferior = Etiqueta(), Polilinea = Linea() };
                SD.RepositorioValvula.Crear(Valvula);
                var Tuberia = new Tuberia { Nombre = "T1", EtiquetaSuperior = Etiqueta(), EtiquetaInferior = Etiqueta(), Polilinea = Linea() };
                SD.RepositorioTuberia.Crear(Tuberia);
                var Red = new Sistema { Nombre = "R1" };

                new DibujosValvulas(SD, Red).EliminarValvulas(new List<Valvula> { Valvula });
                new DibujosTuberias(SD, Red).EliminarTuberias(new List<Tuberia> { Tuberia });

                using (var tr = db.TransactionManager.StartTransaction())
                    Assert.All(((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>(), x => Assert.True(x.IsErased));
                Assert.Empty(SD.RepositorioValvula.Todos());
                Assert.Empty(SD.RepositorioTuberia.Todos());
                Assert.Empty(SD.RepositorioBloque.Todos());
                Assert.Empty(SD.RepositorioDimension.Todos());
            }
        }

        [Fact]
        public void ElDetalleElegidoEsElQueSeInserta()
        {
            Directory.CreateDirectory(Path.GetTempPath() + "GALDANEX");
            File.WriteAllText(Path.GetTempPath() + "GALDANEX/DATOS_DE_PROYECTO.dwg", "dwg");
            var Timer = new Timer { Interval = 200 };
            Timer.Tick += (Objeto, Evento) =>
            {
                foreach (Form Form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(F => F.Visible).ToList())
                {
                    Timer.Stop();
                    var Arbol = (TreeView)Form.Controls.Find("TreeView", true).Single();
                    Arbol.SelectedNode = Arbol.Nodes.Cast<TreeNode>().Single(N => N.Text == "Notas Hidráulicas");
                    ((ListView)Form.Controls.Find("ListView", true).Single()).Items.Cast<ListViewItem>().Single(I => I.Text == "DATOS DE PROYECTO").Selected = true;
                    // Solo el dibujo ya descargado se inserta sin conexión.
                    var Insertar = (Button)Form.Controls.Find("ButtonInsertar", true).Single();
                    if (Insertar.Text == "Insertar") Insertar.PerformClick(); else Form.Close();
                }
            };
            Timer.Start();
            try { Ejecutar("HTPSP_HERRAMIENTAS_INSERTARDETALLES", "0,0\n\n\n"); }
            finally { Timer.Stop(); }

            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var Modelo = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                Assert.Equal(new[] { "DATOS_DE_PROYECTO" }, Modelo.Cast<ObjectId>().Select(x => tr.GetObject(x, OpenMode.ForRead)).OfType<BlockReference>().Select(x => x.Name));
            }
        }
    }
}
