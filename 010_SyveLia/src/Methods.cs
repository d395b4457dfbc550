/*
 * Decides whether a ribbon tab appears for the current selection: ShowMyTab applies three checks
 * in turn and only opens the single selected entity, read-only, once the cheaper count and type
 * tests pass.
 */
using System.Windows;
using System.Windows.Controls;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using Autodesk.AutoCAD.Windows;

namespace SyveLia
{
    public class Methods
    {

        /// <summary>
        /// Ribbon visibility callback: true only for a single selected block reference carrying
        /// "GALDANEXTopografia" xdata. The cast assumes the caller always passes a Selection.
        /// </summary>
        public static bool ShowMyTab(object selObj)
        {
            bool show = false;
            Autodesk.AutoCAD.Windows.Data.Selection selection = (Autodesk.AutoCAD.Windows.Data.Selection)selObj;
            // test 1
            if (selection.Count != 1 || !selection.ContainsOnly(new string[] { "BlockReference" }))
            {
                // Fails for zero, two or more items, or any mix such as a block plus a line.
                return show;
            }
            // test 2
            var selectedItem = selection[0] as Autodesk.AutoCAD.Windows.Data.IDataItem;
            if (selectedItem == null)
            {
                return show;
            }
            // test 3

            var trans = selectedItem.StartTransaction(OpenMode.ForRead);
            if (trans != null)
            {
                var block = trans.Item as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                if (block != null)
                {
                    // A null buffer means the block has no xdata under that application name;
                    // using accepts null and disposes the buffer otherwise.
                    using (var xdata = block.GetXDataForApplication("GALDANEXTopografia"))
                    {
                        if (xdata != null)
                        {
                            show = true;
                        }
                    }
                }
                // Committed whether or not the item was a block; nothing was opened for write.
                trans.Commit();
            }
            return show;
        }
    }
}
