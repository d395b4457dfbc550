/*
 * Creates an empty multiline text whose attachment point comes from an integer, adds it to the
 * current drawing space and echoes the integer to the command line.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

using Z = Dreambuild.AutoCAD;


using AcadApp = Autodesk.AutoCAD.ApplicationServices;
using System.Windows;
using Map = Mapsui.Map;
using Point = Mapsui.Geometries.Point;
using Rect = Mapsui.Geometries.BoundingBox;

namespace TorraRix
{    
    public class FuncionesExtra
    {
        private RalmeRio.ServicioDatosT SD;

        public FuncionesExtra()
        {
            SD = AccesoDB.Instancia;
        }

        public void ProbarTexto(int Numero)
        {
            MText MTex = new MText();
            // An enum cast accepts any integer, including values with no named AttachmentPoint
            // member.
            MTex.Attachment = (AttachmentPoint)Numero;
            Z.Draw.AddToCurrentSpace((Entity)MTex, null);
            Z.Interaction.WriteLine("Numero: " + Numero.ToString());
        }
        
    }
}
