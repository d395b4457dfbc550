/*
 * Registers AutoCAD command names under the HTPT_HERRAMIENTAS prefix for generating, editing and
 * deleting cuadro and reticula elements. Every method body is empty, so running any of these
 * commands returns at once without prompting or changing the drawing.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;
namespace NortaVia.Comandos
{
    /// <summary>
    /// AutoCAD finds these handlers through their CommandMethod attributes, and the class holds no
    /// state.
    /// </summary>
    public class HerramientasComandos
    {
        //Crear Cuadro
        [CommandMethod("HTPT_HERRAMIENTAS_CUADRO_GENERAR")]
        public void GenerarCuadro()
        {
        }

        //Editar cuadro
        [CommandMethod("HTPT_HERRAMIENTAS_CUADRO_EDITAR")]
        public void EditarCuadro()
        {
        }

        //Eliminar cuadro
        [CommandMethod("HTPT_HERRAMIENTAS_CUADRO_ELIMINAR")]
        public void EliminarCuadro()
        {
        }


        //Crear reticula
        [CommandMethod("HTPT_HERRAMIENTAS_RETICULA_GENERAR")]
        public void GenerarReticula()
        {
        }


        //Editar reticula
        [CommandMethod("HTPT_HERRAMIENTAS_RETICULA_EDITAR")]
        public void EditarReticula()
        {

        }


        //Eliminar reticula
        [CommandMethod("HTPT_HERRAMIENTAS_RETICULA_ELIMINAR")]
        public void EliminarReticula()
        {

        }
    }
}
