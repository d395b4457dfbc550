using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BraroMex;
using Xunit;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Tests
{
    public class BraroMexTests
    {
        private const string Plugin = "BRAROMEXPRUEBA";

        // The drawing as a plug-in's Documento wraps it (008's ZenviTo.Documento does the same).
        private class DocumentoDePrueba : Documento
        {
            private static readonly Overrules.EraseProtection Proteccion = new Overrules.EraseProtection(Plugin);
            internal DocumentoDePrueba() : base(Plugin, Application.DocumentManager.MdiActiveDocument, new string[0]) { }
            internal override Overrules.EraseProtection EraseProtection => Proteccion;
        }

        // A plug-in object with stored properties, as 008's Pozo or Tramo.
        private class ObjetoDePrueba : GALDANEXObjeto
        {
            private readonly DBText DBText;
            internal ObjetoDePrueba(Documento Documento, DBText DBText) : base(Documento) { this.DBText = DBText; InicializarGALDANEXPropiedades(); }
            internal override string GALDANEXTipo => "ObjetoDePrueba";
            internal override string HandlePadre => Documento.Handle;
            internal override DBObject DBObject => DBText;
            protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades => new ObservableDictionary<string, string> { { "Profundidad", "1.50" }, { "Id", "" } };
            internal string this[string Clave] { get => GALDANEXPropiedades[Clave]; set => GALDANEXPropiedades[Clave] = value; }
        }

        private static T Agregar<T>(Documento Documento, T Entity) where T : Entity
        {
            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                BlockTable BlockTable = (BlockTable)Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead);
                ((BlockTableRecord)Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite)).AppendEntity(Entity);
                Transaction.AddNewlyCreatedDBObject(Entity, true);
                Transaction.Commit();
            }
            return Entity;
        }

        [Fact]
        public void LaProteccionNoDejaBorrarLosObjetosDelPlugin()
        {
            var Documento = new DocumentoDePrueba();
            Documento.EraseProtection.Enable();
            var Estilo = new Estilo(Documento, true, Color.Red, 0);
            ObjectId Protegido = Estilo.ObjectId;

            var Error = Assert.Throws<AcException>(() => Documento.EliminarObjeto(Protegido));
            Assert.Equal(ErrorStatus.NotApplicable, Error.ErrorStatus);
            Assert.False(Protegido.IsErased);

            // Objects without the plug-in's XData are not protected.
            ObjectId Libre = Agregar(Documento, new Line(Point3d.Origin, new Point3d(1, 1, 0))).ObjectId;
            Documento.EliminarObjeto(Libre);
            Assert.True(Libre.IsErased);

            // Borrar lifts the protection for its own erase only.
            Estilo.Borrar();
            Assert.True(Protegido.IsErased);
            Assert.Throws<AcException>(() => Documento.EliminarObjeto(new Estilo(Documento, true, Color.Red, 0).ObjectId));
        }

        [Fact]
        public void ElCatalogoSeBuscaPorClave()
        {
            // "PEADCS1E18" is the default diameter of 008's Red and Tramo; keys ignore case.
            var Diametro = Catalogos.Diametros["PEADCS1E18"];
            Assert.Same(Catalogos.Materiales["peadc"], Diametro.Material);
            Assert.Same(Catalogos.Espesores["PEADCS1E"], Diametro.Espesor);
            Assert.Same(Catalogos.Series["PEADCS1"], Diametro.Espesor.Serie);
            Assert.Equal("inch", Catalogos.Unidades[Diametro.Material.IndiceDeUnidad]);
            // The next pipe larger than 0.40 m inside is the 18" (0.4572 m).
            Assert.Same(Diametro, Diametro.Material.BuscarSiguienteDiametroEfectivo(0.40));
            Assert.Equal("SC 310", Catalogos.Camaras.Todas["SC310"].Nombre);
            Assert.Equal(18, Catalogos.Accesorios.Todos.Count);
            Assert.Throws<KeyNotFoundException>(() => Catalogos.Diametros["PEADCS1E19"]);
        }

        [Fact]
        public void LaTriangulacionDeUnosPuntosDaSusCarasYCurvasDeNivel()
        {
            // A 3 x 3 grid, 10 apart, on the plane z = x + y + 0.25.
            var Puntos = new List<Point3d>();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Puntos.Add(new Point3d(i * 10, j * 10, i * 10 + j * 10 + 0.25));

            List<Face> Caras = Topografia.Triangulacion(Puntos);
            Assert.Equal(8, Caras.Count);
            Assert.All(Caras, C => Assert.All(new short[] { 0, 1, 2 }.Select(I => C.GetVertexAt(I)), P => Assert.Equal(P.X + P.Y + 0.25, P.Z, 6)));
            // Triangles with an edge at or over DistanciaMaxima are left out (the diagonals are 14.1).
            Assert.Empty(Topografia.Triangulacion(Puntos, DistanciaMaxima: 12));

            // One contour every 5 from 5 to 40, each a straight chain x + y = level - 0.25.
            List<Entity> Curvas = Topografia.CurvasDeNivel(Caras, 5);
            Assert.Equal(new double[] { 5, 10, 15, 20, 25, 30, 35, 40 }, Curvas.Cast<Polyline3d>().Select(C => C.StartPoint.Z).OrderBy(Z => Z));
            Assert.All(Curvas.Cast<Polyline3d>(), C =>
            {
                Assert.Equal(C.StartPoint.Z, C.EndPoint.Z);
                Assert.Equal(C.StartPoint.Z, C.StartPoint.X + C.StartPoint.Y + 0.25, 6);
                Assert.Equal(C.EndPoint.Z, C.EndPoint.X + C.EndPoint.Y + 0.25, 6);
            });
        }

        [Fact]
        public void LasPropiedadesDeUnObjetoSeGuardanEnElDibujoYSeLeen()
        {
            var Documento = new DocumentoDePrueba();
            DBText Texto = Agregar(Documento, new DBText());
            new ObjetoDePrueba(Documento, Texto)["Profundidad"] = "2.75";

            var Leido = new ObjetoDePrueba(Documento, Texto);
            Assert.Equal("2.75", Leido["Profundidad"]);
            Assert.Equal("", Leido["Id"]);
            // The XData header: application, type and parent handle.
            Assert.Equal(new object[] { Plugin, "ObjetoDePrueba", Documento.Handle }, Texto.GetXDataForApplication(Plugin).AsArray().Select(V => V.Value));
        }

        [Fact]
        public void UnDiccionarioConGuionesBajosSeLeeDelDibujoComoSeGuardo()
        {
            var Documento = new DocumentoDePrueba();
            // As 008's Red keeps a roughness coefficient per material key.
            var Coeficientes = new GALDANEXDiccionario<double>(Documento);
            Coeficientes.Add("PEAD_C", 0.009);
            Coeficientes.Add("PVC", 0.011);
            var Textos = new GALDANEXDiccionario<string>(Documento);
            Textos.Add("Nota", "tramo_1");

            var Leidos = new GALDANEXDiccionario<double>(Documento, Coeficientes.Handle);
            Assert.Equal(new[] { "PEAD_C", "PVC" }, Leidos.Keys);
            Assert.Equal(new[] { 0.009, 0.011 }, Leidos.Values);
            Assert.Equal("tramo_1", new GALDANEXDiccionario<string>(Documento, Textos.Handle)["Nota"]);
        }

        [Fact]
        public void LasEstacionesPluviometricasSeLeenDelArchivoIncluido()
        {
            var Estacion = Hidrologia.Estaciones[17002];
            Assert.Equal("Morelos", Estacion.Municipio.Estado.Nombre);
            Assert.Equal("Cuernavaca", Estacion.Municipio.Nombre);
            Assert.Equal("Chapultepec" + System.Environment.NewLine + "17002" + System.Environment.NewLine + "Suspendida", Estacion.Description);
            Assert.Equal(240, Estacion.RegistrosPluviales.Count);
            Assert.Equal(Hidrologia.NombresDeEstados, Hidrologia.Estados.Select(E => E.Nombre));
        }

        [Fact]
        public void LasCurvasDeNivelSiguenLasAristasALaCotaDeLaCurva()
        {
            // A 3 x 3 grid, 10 apart, whose columns lie at -0.5, 0 and 1: level 0 runs along x = 10 and level 1 along x = 20.
            var Puntos = new List<Point3d>();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Puntos.Add(new Point3d(i * 10, j * 10, new[] { -0.5, 0, 1 }[i]));

            List<Polyline3d> Curvas = Topografia.CurvasDeNivel(Topografia.Triangulacion(Puntos), 1).Cast<Polyline3d>().OrderBy(C => C.StartPoint.Z).ToList();
            Assert.Equal(new double[] { 0, 1 }, Curvas.Select(C => C.StartPoint.Z));
            Assert.All(Curvas, C =>
            {
                double X = 10 + C.StartPoint.Z * 10;
                Assert.Equal(new[] { X, X }, new[] { C.StartPoint.X, C.EndPoint.X });
                Assert.Equal(new[] { 0.0, 20 }, new[] { C.StartPoint.Y, C.EndPoint.Y }.OrderBy(Y => Y));
                Assert.Equal(20, C.GetDistanceAtParameter(C.EndParam), 6);
            });
        }
    }
}
