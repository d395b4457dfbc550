using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;
using ZennoZa;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using MileLio;
using GALDANEXCommon;
using ZennoZa.Elementos;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

namespace VelviLia
{
    public class Loader : IExtensionApplication
    {
        /// <summary>
        /// Subscribes to the ribbon palette set's creation event and, inside it, to the set's Load
        /// event. The ribbon is built only once that palette set loads.
        /// </summary>
        public void Initialize()
        {
            RibbonServices.RibbonPaletteSetCreated += (c, e) =>
            {
                ((PaletteSet)RibbonServices.RibbonPaletteSet).Load += (o, x) =>
                {
                    ZennoZa.Ribbon.CreateRibbon(true, false);
                };
            };
        }
        /// <summary>
        /// Nothing is released on unload.
        /// </summary>
        public void Terminate()
        {
        }
    }
}
