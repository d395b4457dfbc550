using Autodesk.AutoCAD.DatabaseServices;

namespace ZennoZa.Dibujos
{
    /// <summary>
    /// Bloque de tipo dibujo 
    /// </summary>
    public class DibujosBloque: DibujosSP
    {
        /// <summary>
        /// Empty constructor; all state and behaviour come from DibujosSP.
        /// </summary>
        public DibujosBloque()
        {
            
        }
    }
}
