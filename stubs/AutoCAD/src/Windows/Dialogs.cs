// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the colour, linetype and lineweight dialogs, as WinForms dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using AcColor = Autodesk.AutoCAD.Colors.Color;

namespace Autodesk.AutoCAD.Windows
{
    public class ColorDialog
    {
        public AcColor Color { get; set; }

        public DialogResult ShowDialog()
        {
            using (var dialog = new System.Windows.Forms.ColorDialog())
            {
                if (Color != null) dialog.Color = Color.ColorValue;
                var result = dialog.ShowDialog();
                // The chosen colour always comes back as an RGB colour made by Color.FromColor,
                // never an index colour, ByLayer or ByBlock. AutoCAD's Select Color dialog also
                // offers index colours and colour books.
                if (result == DialogResult.OK) Color = AcColor.FromColor(dialog.Color);
                return result;
            }
        }
    }

    public class LinetypeDialog
    {
        public ObjectId Linetype { get; set; }
        public bool IncludeByBlockByLayer { get; set; }

        /// <summary>Lists the linetypes of the current drawing.</summary>
        public DialogResult ShowDialog()
        {
            var database = ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            var linetypes = new List<Tuple<string, ObjectId>>();
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in (LinetypeTable)transaction.GetObject(database.LinetypeTableId, OpenMode.ForRead))
                {
                    string name = ((LinetypeTableRecord)transaction.GetObject(id, OpenMode.ForRead)).Name;
                    if (IncludeByBlockByLayer || !(name.Equals("ByBlock", StringComparison.OrdinalIgnoreCase) || name.Equals("ByLayer", StringComparison.OrdinalIgnoreCase)))
                        linetypes.Add(Tuple.Create(name, id));
                }
                transaction.Commit();
            }
            int index = linetypes.FindIndex(l => l.Item2 == Linetype);
            // Only linetypes already in the drawing's table can be picked. AutoCAD's Select
            // Linetype dialog can also load linetypes from a file.
            var result = ListDialog.Show("Select Linetype", linetypes.Select(l => l.Item1).ToArray(), ref index);
            if (result == DialogResult.OK) Linetype = linetypes[index].Item2;
            return result;
        }
    }

    public class LineWeightDialog
    {
        public LineWeight LineWeight { get; set; }
        public bool IncludeByBlockByLayer { get; set; }

        public DialogResult ShowDialog()
        {
            var weights = Enum.GetValues(typeof(LineWeight)).Cast<LineWeight>()
                .Where(w => IncludeByBlockByLayer || !(w.ToString() == "ByBlock" || w.ToString() == "ByLayer")).ToList();
            int index = weights.IndexOf(LineWeight);
            // Items show the enum names, not the millimetre values that AutoCAD's Lineweight
            // dialog lists.
            var result = ListDialog.Show("Lineweight", weights.Select(w => w.ToString()).ToArray(), ref index);
            if (result == DialogResult.OK) LineWeight = weights[index];
            return result;
        }
    }

    /// <summary>A modal list to choose one item from.</summary>
    internal static class ListDialog
    {
        internal static DialogResult Show(string title, string[] items, ref int index)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, Width = 300, Height = 400 })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                list.Items.AddRange(items);
                if (index >= 0) list.SelectedIndex = index;
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                var result = form.ShowDialog();
                index = list.SelectedIndex;
                return index >= 0 ? result : DialogResult.Cancel;
            }
        }
    }
}
