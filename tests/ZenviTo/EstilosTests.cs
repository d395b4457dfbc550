using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace Tests.ZenviTo
{
    public class EstilosTests
    {
        // ZenviToTests loads the plug-in into the host once.
        static EstilosTests() { RuntimeHelpers.RunClassConstructor(typeof(ZenviToTests).TypeHandle); }

        static void Ejecutar(string Entrada, params (string Control, string Texto)[] Valores)
        {
            CommandLine.Out = new StringWriter();
            CommandLine.In = new StringReader(Entrada);
            var Timer = Usuario.Atender(Texto => { }, Valores);
            Timer.Start();
            try { for (string Linea; (Linea = CommandLine.In.ReadLine()) != null;) CommandLine.Execute(Linea); }
            finally { Timer.Stop(); }
        }

        static Circle[] Pozos()
        {
            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
                return ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>().Select(x => tr.GetObject(x, OpenMode.ForRead)).OfType<Circle>().OrderBy(C => C.Center.X + C.Center.Y).ToArray();
        }

        [Fact]
        public void ConfigurarConservandoCambiosDeUsuarioLlevaElRadioNuevoALosPozosQueElUsuarioNoCambio()
        {
            CommandLine.NewDrawing();
            Ejecutar("HTPDU_REDES_TRAZO\n0,0\n100,0\n100,50\n\nHTPDU_REDES_RECONOCER\nall\n", ("TextBoxSufijoDeCapa", "A"));
            // The user paints the first manhole by hand.
            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                ((Circle)tr.GetObject(Pozos()[0].ObjectId, OpenMode.ForWrite)).ColorIndex = 3;
                tr.Commit();
            }
            Ejecutar("HTPDU_REDES_CONFIGURAR\n" + Pozos()[1].Handle + "\n", ("NumericUpDownRadioDeLosPozos", "5"), ("CheckBoxConservarCambiosDeUsuario", "True"));
            Assert.Equal(new[] { 3.0, 5, 5 }, Pozos().Select(C => C.Radius));
            Assert.Equal(3, Pozos()[0].ColorIndex);
        }
    }
}
