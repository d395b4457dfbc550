using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace Tests.ZenviTo
{
    public class ZenviToTests
    {
        static ZenviToTests() { CommandLine.Load(typeof(global::ZenviTo.Aplicacion).Assembly); }

        /// <summary>Runs typed input (commands and their answers) as the host does, each window answered by Usuario with the
        /// given text box values.</summary>
        internal static void Ejecutar(string Entrada, params (string Control, string Texto)[] Valores) => Ejecutar(Entrada, Usuario.Atender(Texto => { }, Valores));

        /// <summary>Runs typed input as the host does, while the timer answers the windows.</summary>
        internal static void Ejecutar(string Entrada, Timer Timer)
        {
            CommandLine.Out = new StringWriter();
            CommandLine.In = new StringReader(Entrada);
            Timer.Start();
            try { for (string Linea; (Linea = CommandLine.In.ReadLine()) != null;) CommandLine.Execute(Linea); }
            finally { Timer.Stop(); }
        }

        internal static List<Entity> Modelo()
        {
            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var Modelo = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                return Modelo.Cast<ObjectId>().Select(x => (Entity)tr.GetObject(x, OpenMode.ForRead)).ToList();
            }
        }

        /// <summary>Two traces recognized as network "A": the drawing before the test's commands run.</summary>
        static void Red()
        {
            CommandLine.NewDrawing();
            Ejecutar("HTPDU_REDES_TRAZO\n0,0\n100,0\n100,50\n\nHTPDU_REDES_RECONOCER\nall\n", ("TextBoxSufijoDeCapa", "A"));
        }

        [Fact]
        public void ReconocerHaceUnPozoEnCadaExtremoYUnTramoEnCadaTrazo()
        {
            Red();
            var Red_ = Modelo().Where(E => E.Layer == "HTPDU_RED_A").ToList();
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(100, 0, 0), new Point3d(100, 50, 0) }, Red_.OfType<Circle>().Select(C => C.Center));
            Assert.Contains(Red_.OfType<Line>(), L => L.StartPoint.DistanceTo(L.EndPoint) > 90 && L.EndPoint.X == 100);
            // The traces stay as drawn.
            Assert.Equal(2, Modelo().OfType<Line>().Count(L => L.Layer == "GALDANEXTrazos"));
        }

        [Fact]
        public void ConfigurarConservandoCambiosDeUsuarioLlevaElRadioNuevoALosPozosQueElUsuarioNoCambio()
        {
            Red();
            Func<Circle[]> Pozos = () => Modelo().OfType<Circle>().OrderBy(C => C.Center.X + C.Center.Y).ToArray();
            // The user paints the first manhole by hand.
            using (var tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                ((Circle)tr.GetObject(Pozos()[0].ObjectId, OpenMode.ForWrite)).ColorIndex = 3;
                tr.Commit();
            }
            Ejecutar("HTPDU_REDES_CONFIGURAR\n" + Pozos()[1].Handle + "\n", ("NumericUpDownRadioDeLosPozos", "5"), ("CheckBoxConservarCambiosDeUsuario", "True"));
            Assert.Equal(new[] { 3.0, 5, 5 }, Pozos().Select(C => C.Radius));
            Assert.Equal(3, Pozos()[0].ColorIndex);
        }

        [Fact]
        public void EliminarBorraLaRedEntera()
        {
            Red();
            var Pozo = Modelo().OfType<Circle>().First();
            Ejecutar("HTPDU_REDES_ELIMINAR\n" + Pozo.Handle + "\n");
            Assert.DoesNotContain(Modelo(), E => E.Layer == "HTPDU_RED_A");
        }

        [Fact]
        public void NumerarSigueLaRedDesdeElPozoInicial()
        {
            Red();
            var Final = Modelo().OfType<Circle>().Single(C => C.Center == new Point3d(100, 50, 0));
            Ejecutar("HTPDU_POZOS_NUMERAR_POZOS\n" + Final.Handle + "\n10\n");
            var Pozos = global::ZenviTo.Aplicacion.Documentos.Single().Pozos.Values;
            Assert.Equal(new[] { "10", "11", "12" }, new[] { new Point3d(100, 50, 0), new Point3d(100, 0, 0), Point3d.Origin }.Select(P => Pozos.Single(Pozo => Pozo.Centro == P).Id));
        }

        [Fact]
        public void ReconocerCuencaLaCopiaEnSuCapaConSuNombre()
        {
            CommandLine.NewDrawing();
            var Contorno = new Polyline();
            foreach (var (X, Y) in new[] { (0, 0), (200, 0), (200, 100), (0, 100) }) Contorno.AddVertexAt(Contorno.NumberOfVertices, new Point2d(X, Y), 0, 0, 0);
            Contorno.Closed = true;
            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(Contorno);
                tr.AddNewlyCreatedDBObject(Contorno, true);
                tr.Commit();
            }
            Ejecutar("HTPDU_CUENCA_RECONOCER\n" + Contorno.Handle + "\n", ("TextBoxSufijoDeCapa", "C1"));
            var Cuenca = Modelo().Where(E => E.Layer == "HTPDU_CUENCA_C1").ToList();
            Assert.Equal(20000, Cuenca.OfType<Polyline>().Single().Area, 6);
            Assert.Equal("C1", Cuenca.OfType<MText>().Single().Contents);
        }

        [Fact]
        public void ElKmlSeLeeYSeProyectaALaMallaAlbers()
        {
            string Kml = Path.GetTempFileName();
            File.WriteAllText(Kml, "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Placemark><Polygon><outerBoundaryIs><LinearRing><coordinates>-102,12,0 -101.99,12,0 -101.99,12.01,0 -102,12,0</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark></Document></kml>");
            var Cuenca = typeof(global::ZenviTo.Cuenca);
            var Poligonos = (System.Collections.IList)Cuenca.GetMethod("ReadKMLPolygon", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Kml });
            var Puntos = (List<ProjNet.Geometries.XY>)Cuenca.GetMethod("Custom_Albers2", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { ((SharpKml.Dom.Polygon)Poligonos[0]).OuterBoundary.LinearRing.Coordinates });
            // The grid's origin is -102°, 12° at (2 500 000, 0); 0.01° of longitude there is about 1.1 km.
            Assert.Equal(4, Puntos.Count);
            Assert.Equal(2500000, Puntos[0].X, 3);
            Assert.Equal(0, Puntos[0].Y, 3);
            Assert.InRange(Puntos[1].X - Puntos[0].X, 1090, 1120);
        }

        [Fact]
        public void ElCalculoHidraulicoDeUnaRedPequeñaDaElTuboMenorConSuTirante()
        {
            CommandLine.NewDrawing();
            Ejecutar("HTPDU_REDES_TRAZO\n0,0\n100,0\n200,0\n\nHTPDU_REDES_TRAZO\n100,50\n100,0\n\nHTPDU_REDES_RECONOCER\nall\n", ("TextBoxSufijoDeCapa", "A"));
            var Red_ = global::ZenviTo.Aplicacion.Documentos.Single().Redes.Values.Single();
            // The smallest pipe allowed is the PVC 200 (0.1902 m inside), at 5 ‰ or more.
            Red_.ClaveDeDiametro = "PVCS1E200";
            Red_.PendienteMinima = 5;
            var Pozo = Modelo().OfType<Circle>().First().Handle;
            // The calculation asks for the flow direction first.
            Ejecutar("HTPDU_TRAMOS_SENTIDO_DE_FLUJO\n" + Pozo + "\nHTPDU_CALCULO_HIDRAULICO\n" + Pozo + "\n");
            Assert.All(Red_.Tramos, T => { Assert.Equal("PVCS1E200", T.ClaveDeDiametro); Assert.Equal(1, T.NumeroDeTubos); });

            // The last reach carries the 1000 people: 1000 · 200 l/día · 80 % = 1.85 l/s, times Harmon's 3.8 and 1.5 of
            // safety, 10.56 l/s. Full at 5 ‰ (n = 0.010) the pipe carries 26.4 l/s: a ratio of 0.40, a depth ratio of 0.44.
            var Tramos = global::ZenviTo.MotorParaCalculoHidraulico.Calcular(Red_).Tramos;
            var Ultimo = Tramos.Single(T => T.PoblacionTotal == 1000);
            Assert.Equal(10.56, Ultimo.GastoMaximoExtraordinario, 2);
            Assert.Equal(0.40, Ultimo.RelacionDeGastoMaximo, 2);
            Assert.Equal(0.44, Ultimo.RelacionDeTiranteMaximo, 2);
        }

        /// <summary>A KML basin linked by Thiessen to the sample stations of Morelos; its outline.</summary>
        internal static Polyline CuencaConThiessen()
        {
            CommandLine.NewDrawing();
            // A basin of about 5 x 3 km around Cuernavaca (18.9186°, -99.2342°) and Chapultepec (18.905°, -99.21°), two of
            // the three sample stations of Morelos; Cuautla (-98.95°) lies 27 km east.
            string Kml = Path.ChangeExtension(Path.GetTempFileName(), ".kml");
            File.WriteAllText(Kml, "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Placemark><Polygon><outerBoundaryIs><LinearRing><coordinates>-99.25,18.9,0 -99.2,18.9,0 -99.2,18.93,0 -99.25,18.93,0 -99.25,18.9,0</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark></Document></kml>");
            Ejecutar("HTPDU_CUENCA_IMPORTAR_KML\nHTPDU_ESTACIONES_INSERTAR_MODIFICAR\nInsertar\n", ("owner.fileNameComboBox", Kml), ("TextBoxSufijoDeCapa", "C1"),
                ("CheckedListBoxEstados", "Morelos"), ("CheckBoxMostrarTodasLasEstaciones", "True"));
            var Contorno = Modelo().OfType<Polyline>().Single(P => P.Layer == "HTPDU_CUENCA_C1");
            Ejecutar("HTPDU_METODOS_DE_PRECIPITACION_POLIGONOS_THIESSEN\n" + Contorno.Handle + "\n" + Modelo().OfType<DBPoint>().First().Handle + "\n");
            return Contorno;
        }

        [Fact]
        public void ThiessenDeUnaCuencaDeKmlEncuentraLasEstacionesQueCaenEnElla()
        {
            CuencaConThiessen();
            var Cuenca = global::ZenviTo.Aplicacion.Documentos.Single().Cuencas.Values.Single();
            Assert.Equal(new[] { "Chapultepec", "Cuernavaca" }, Cuenca.AreasDeInfluencia.Values.Select(A => A.PoligonoDeThiessen.Estacion.Nombre).OrderBy(N => N));
        }

        [Fact]
        public void ElGastoHabitacionalAgregadoGuardaLoQueSeEscribeYDaSuGasto()
        {
            Red();
            var Tramo = global::ZenviTo.Aplicacion.Documentos.Single().Tramos.Values.First();
            using (var Formulario = new global::ZenviTo.FormularioParaGastoPuntualSanitario(new global::ZenviTo.FormularioParaGastosPuntualesSanitarios.GastoPuntualSanitario(Tramo, "GPS-1")))
            {
                Formulario.Show();
                ((Button)Usuario.Campo(Formulario, "ButtonAgregarGastoHabitacional")).PerformClick();
                // Each value written raises CellValueChanged, whose handler writes the cell again: under Mono a plain grid loops.
                var Fila = ((DataGridView)Usuario.Campo(Formulario, "DataGridViewGastosHabitacionales")).Rows[0];
                Fila.Cells[1].Value = "1000";
                Fila.Cells[2].Value = "200";
                Fila.Cells[3].Value = "80";
                Assert.Equal(1000, Fila.Cells[1].Value);
                // 1000 · 200 l/día · 80 %, times Harmon's 3.8 and 1.5 of safety.
                Assert.Equal("10.556", Fila.Cells[5].Value);
                // A header's click on that stored number and a new row's text sorts them by number, as the grid sorts.
                Fila.DataGridView.CancelEdit();
                ((Button)Usuario.Campo(Formulario, "ButtonAgregarGastoHabitacional")).PerformClick();
                Fila.DataGridView.Sort(Fila.DataGridView.Columns[1], System.ComponentModel.ListSortDirection.Descending);
                Assert.Equal(new object[] { 1000, "0" }, Fila.DataGridView.Rows.Cast<DataGridViewRow>().Select(R => R.Cells[1].Value));
            }
        }

        [Fact]
        public void ElGastoRacionalEsCiaEnHectareasYCeroSiFaltaUnFactor()
        {
            // 1 ha, C = 0.8, 100 mm/h: 2.778 * 1 * 0.8 * 100 / 1000 m³/s.
            Assert.Equal(0.22224, global::ZenviTo.MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(10000, 0.8, 100), 5);
            Assert.Equal(0, global::ZenviTo.MotorParaMetodosDeGastoPico.RacionalAmericano.Gasto(10000, 0, 100));
        }

        [Fact]
        public void ElTR55NoDaGastoSiLaLluviaNoPasaDeLaAbstraccionInicial()
        {
            // CN 60 holds back 0.2 · (25400/60 - 254) = 33.87 mm at first; 1 mm/h over the day is 24 mm: no runoff.
            double PrecipitacionEnExceso = -1;
            Assert.Equal(0, global::ZenviTo.MotorParaMetodosDeGastoPico.TR55.Gasto(10000, 60, 30, 1, 1, 2, ref PrecipitacionEnExceso));
            Assert.Equal(0, PrecipitacionEnExceso);
        }

        [Fact]
        public void CadaTipoDeTormentaDelTR55TomaSuPropiaTabla()
        {
            // 1 km², CN 80, Tc 1 h, 5 mm/h over the day: each storm type's constant gives the flow of the type of that name.
            var Tipos = global::ZenviTo.MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta.ToList();
            Func<int, double> Gasto = Indice => { double Exceso = 0; return global::ZenviTo.MotorParaMetodosDeGastoPico.TR55.Gasto(1000000, 80, 60, 5, 1, Indice, ref Exceso); };
            Assert.Equal(Gasto(Tipos.IndexOf("I")), Gasto(global::ZenviTo.MotorParaMetodosDeGastoPico.TR55.IndiceDeTipoDeTormentaI));
            Assert.Equal(Gasto(Tipos.IndexOf("II")), Gasto(global::ZenviTo.MotorParaMetodosDeGastoPico.TR55.IndiceDeTipoDeTormentaII));
            Assert.Equal(Gasto(Tipos.IndexOf("III")), Gasto(global::ZenviTo.MotorParaMetodosDeGastoPico.TR55.IndiceDeTipoDeTormentaIII));
        }

        [Fact]
        public void UnFactorDeCorreccionFraccionarioSeAplicaALasCurvasIDTr()
        {
            // Fifteen annual maxima, corrected at first by 1; then by 1.13, as a station's factor usually is.
            var Registros = Enumerable.Range(0, 15).Select(A => new global::ZenviTo.MotorParaCurvasIDTr.Registro(2000 + A, 40 + A * 3.5)).ToList();
            var Motor = new global::ZenviTo.MotorParaCurvasIDTr.MotorDeCalculo(new global::ZenviTo.MotorParaCurvasIDTr.Datos(false, Registros, 1500, 1, 0, false, 0, 0,
                new List<int> { 2, 5, 10, 25, 50, 100 }, new List<int> { 5, 10, 15, 30, 60, 120 }, 0, 0));
            typeof(global::ZenviTo.MotorParaCurvasIDTr.MotorDeCalculo).GetMethod("MOD_ModificarFactorDeCorreccion", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Motor, new object[] { 1.13 });
            Assert.Equal(1.13, Motor.GET_FactorDeCorreccion);
            Assert.Equal(40 * 1.13, Registros[0].Precipitacion, 9);
        }

        [Fact]
        public void BransbyWilliamsElevaElAreaAlCuadrado()
        {
            // 4 km², 1 km at 1 %: 1 km / (1.5 · 2.257 km) · (4² / 0.01)^0.2 h = 77.52 min.
            Assert.Equal(77.52, global::ZenviTo.MotorParaTiemposDeViaje.TiempoDeViajeDos.CalcularAlgoritmoBransBay(4000000, 1000, 0.01), 2);
        }

        [Fact]
        public void CrearEstacionAbreConPueblaYSuMunicipio64Elegidos()
        {
            using (var Formulario = new global::ZenviTo.FormularioParaCrearEstacion(new List<int>()))
            {
                Assert.Equal(32, ((ComboBox)Usuario.Campo(Formulario, "ComboBoxEstados")).Items.Count);
                Assert.Equal("Puebla", ((ComboBox)Usuario.Campo(Formulario, "ComboBoxEstados")).Text);
                // Puebla's municipalities by name: the 64th is Esperanza.
                Assert.Equal("Esperanza", ((ComboBox)Usuario.Campo(Formulario, "ComboBoxMunicipios")).Text);
            }
        }

        [Fact]
        public void UnaEstacionDelUsuarioEntraALaNubeEnSuPuntoProyectado()
        {
            CommandLine.NewDrawing();
            var Documento = global::ZenviTo.Aplicacion.Documentos.Single();
            int Estado = BraroMex.Hidrologia.Estados.FindIndex(E => E.Nombre == "Morelos");
            var Registros = Enumerable.Range(0, 36).Select(M => Tuple.Create(new DateTime(2000 + M / 12, M % 12 + 1, 15), 20.0 + M % 7 * 10)).ToList();
            // As Mis estaciones' Aceptar does: a station of the user's in Cuautla, at 18.85°, -99°.
            Documento.CrearEstaciones(new List<global::ZenviTo.FormularioParaMisEstaciones.MiEstacion> { new global::ZenviTo.FormularioParaMisEstaciones.MiEstacion(99001, "Mi estación", Estado,
                BraroMex.Hidrologia.Estados[Estado].Municipios.FindIndex(M => M.Nombre == "Cuautla"), true, "RH18", 18.85, -99, 1300, Registros) });
            try
            {
                Ejecutar("HTPDU_ESTACIONES_INSERTAR_MODIFICAR\nInsertar\n", ("TextBoxSufijoDeCapa", "E"), ("CheckedListBoxEstados", "Morelos"), ("CheckBoxMostrarTodasLasEstaciones", "True"));
                // The KML import's Albers grid puts that point at (2 815 455.83, 757 650.95).
                var Punto = Documento.NubesDeEstaciones.Values.Single().Estaciones.Values.Single(E => E.Clave == 99001).Ubicacion;
                Assert.Equal(2815455.83, Punto.X, 2);
                Assert.Equal(757650.95, Punto.Y, 2);
            }
            finally { Documento.CrearEstaciones(new List<global::ZenviTo.FormularioParaMisEstaciones.MiEstacion>()); }
        }

        [Fact]
        public void UnDibujoConUnaEstacionDelUsuarioAbiertoDosVecesLaRegistraUnaVez()
        {
            CommandLine.NewDrawing();
            var Documento = global::ZenviTo.Aplicacion.Documentos.Single();
            int Estado = BraroMex.Hidrologia.Estados.FindIndex(E => E.Nombre == "Morelos");
            Documento.CrearEstaciones(new List<global::ZenviTo.FormularioParaMisEstaciones.MiEstacion> { new global::ZenviTo.FormularioParaMisEstaciones.MiEstacion(99002, "Mi estación", Estado,
                BraroMex.Hidrologia.Estados[Estado].Municipios.FindIndex(M => M.Nombre == "Cuautla"), true, "RH18", 18.85, -99, 1300, new List<Tuple<DateTime, double>>()) });
            try
            {
                // The same drawing opened again in the session: AutoCAD makes a new document of it and raises DocumentCreated.
                var Dibujos = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager;
                typeof(DocumentCollection).GetMethod("Add", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Dibujos, new object[] { Documento.Document.Database });
                var Otro = global::ZenviTo.Aplicacion.Documentos.Single(D => D.Equals(Dibujos.MdiActiveDocument));
                Assert.Equal(99002, Otro.Estaciones.Values.Single().Clave);
                Assert.Single(BraroMex.Hidrologia.Estaciones[99002].Municipio.Estaciones, E => E.Clave == 99002);
            }
            finally { Documento.CrearEstaciones(new List<global::ZenviTo.FormularioParaMisEstaciones.MiEstacion>()); }
        }

        [Fact]
        public void CrearEstacionOrdenaLosRegistrosPorFecha()
        {
            using (var Formulario = new global::ZenviTo.FormularioParaCrearEstacion(new List<int>()))
            {
                Formulario.Show();
                foreach (var Fecha in new[] { new DateTime(2018, 7, 15), new DateTime(2019, 8, 3), new DateTime(2017, 1, 1) })
                {
                    ((DateTimePicker)Usuario.Campo(Formulario, "DateTimePickerNuevoRegistro")).Value = Fecha;
                    ((Button)Usuario.Campo(Formulario, "ButtonAgregarRegistro")).PerformClick();
                }
                var Rejilla = (DataGridView)Usuario.Campo(Formulario, "DataGridViewPrecipitaciones");
                Assert.Equal(new[] { "01/01/2017", "15/07/2018", "03/08/2019" }, Rejilla.Rows.Cast<DataGridViewRow>().Select(R => (string)R.Cells[0].Value));
            }
        }

        [Fact]
        public void LaXDelUltimoRegistroLoQuitaYLaVentanaSigue()
        {
            using (var Formulario = new global::ZenviTo.FormularioParaCrearEstacion(new List<int>()))
            {
                Formulario.Show();
                foreach (var Fecha in new[] { new DateTime(2018, 7, 15), new DateTime(2019, 8, 3) })
                {
                    ((DateTimePicker)Usuario.Campo(Formulario, "DateTimePickerNuevoRegistro")).Value = Fecha;
                    ((Button)Usuario.Campo(Formulario, "ButtonAgregarRegistro")).PerformClick();
                }
                var Rejilla = (DataGridView)Usuario.Campo(Formulario, "DataGridViewPrecipitaciones");
                // The grid's own click on the last row's X, as the mouse gives it.
                var X = Rejilla.GetCellDisplayRectangle(2, 1, false);
                typeof(DataGridView).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Rejilla, new object[] { new MouseEventArgs(MouseButtons.Left, 1, X.X + X.Width / 2, X.Y + X.Height / 2, 0) });
                System.Windows.Forms.Application.DoEvents();
                Assert.Equal("15/07/2018", Assert.Single(Rejilla.Rows.Cast<DataGridViewRow>()).Cells[0].Value);
            }
        }

        [Fact]
        public void MisEstacionesAceptadasDosVecesDejanCadaEstacionEnSuMunicipio()
        {
            CommandLine.NewDrawing();
            var Documento = global::ZenviTo.Aplicacion.Documentos.Single();
            var Lugares = new[] { ("Morelos", "Cuautla", 99003), ("Aguascalientes", "Aguascalientes", 99004) };
            var Estaciones = Lugares.Select(E =>
            {
                int Estado = BraroMex.Hidrologia.Estados.FindIndex(X => X.Nombre == E.Item1);
                return new global::ZenviTo.FormularioParaMisEstaciones.MiEstacion(E.Item3, "Mi estación", Estado, BraroMex.Hidrologia.Estados[Estado].Municipios.FindIndex(M => M.Nombre == E.Item2),
                    true, "RH18", 18.85, -99, 1300, new List<Tuple<DateTime, double>>());
            }).ToList();
            try
            {
                Documento.CrearEstaciones(Estaciones);
                Documento.CrearEstaciones(Estaciones);
                foreach (var (Estado, Municipio, Clave) in Lugares)
                    Assert.Single(BraroMex.Hidrologia.Estados.Single(E => E.Nombre == Estado).Municipios.Single(M => M.Nombre == Municipio).Estaciones, E => E.Clave == Clave);
            }
            finally { Documento.CrearEstaciones(new List<global::ZenviTo.FormularioParaMisEstaciones.MiEstacion>()); }
        }
    }

    /// <summary>The user at the drainage windows: a timer gives each window the text box values (a check box or a checked
    /// list's item gets "True" or its text ticked), reads it and accepts it (its accept button, else its Aceptar); a
    /// window without either gets its first button (Yes, OK). Loaded into the host as a plug-in, it gives the layer
    /// suffix "A" and writes each window's title and labels on the command line.</summary>
    public class Usuario : Autodesk.AutoCAD.Runtime.IExtensionApplication
    {
        public void Initialize() =>
            Atender(Texto => Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + Texto + "\n"), ("TextBoxSufijoDeCapa", "A")).Start();

        public void Terminate() { }

        internal static Timer Atender(Action<string> Leer, params (string Control, string Texto)[] Valores)
        {
            var Timer = new Timer { Interval = 200 };
            Timer.Tick += (Objeto, Evento) =>
            {
                foreach (Form Form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(F => F.Visible).ToList())
                {
                    Leer(Form.Text + ": " + string.Join(" ", Form.Controls.OfType<Label>().Select(L => L.Text)));
                    var Aceptar = Form.AcceptButton ?? Todos(Form).OfType<Button>().FirstOrDefault(B => B.Text == "Aceptar");
                    if (Aceptar == null)
                    {
                        var Boton = Form.Controls.OfType<Button>().FirstOrDefault();
                        Form.BeginInvoke(Boton == null ? (Action)Form.Close : Boton.PerformClick);
                        continue;
                    }
                    foreach (var (Control, Texto) in Valores)
                        if (Campo(Form, Control) is CheckBox Casilla) Casilla.Checked = bool.Parse(Texto);
                        else if (Campo(Form, Control) is CheckedListBox Lista) Lista.SetItemChecked(Lista.FindStringExact(Texto), true);
                        else if (Campo(Form, Control) is Control C) C.Text = Texto;
                    Form.BeginInvoke((Action)Aceptar.PerformClick);
                }
            };
            return Timer;
        }

        static IEnumerable<Control> Todos(Control Control) => Control.Controls.Cast<Control>().SelectMany(C => Todos(C).Prepend(C));

        /// <summary>A field of the window, or of a field of it ("owner.fileNameComboBox": a file dialog's name box).</summary>
        internal static object Campo(object Objeto, string Nombre)
        {
            foreach (string Parte in Nombre.Split('.'))
            {
                var T = Objeto?.GetType();
                while (T != null && T.GetField(Parte, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null) T = T.BaseType;
                Objeto = T?.GetField(Parte, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(Objeto);
            }
            return Objeto;
        }
    }
}
