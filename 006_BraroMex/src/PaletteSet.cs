/*
 * A per-document AutoCAD palette set that hosts user controls as tabs. It hides while its document
 * is inactive and reappears when that document becomes current again, unless the user hid it. It
 * alternates between two document-manager subscriptions so that only one is active at a time: the
 * deactivation handler arms the reactivation handler, and the reverse. It disposes itself when its
 * document's database is disposed.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BraroMex
{
    internal class PaletteSet : Autodesk.AutoCAD.Windows.PaletteSet
    {
        private readonly Document Document;
        /// <summary>
        /// Kept in the same order as the palettes added to the base set, so an index here matches
        /// the base set's palette index.
        /// </summary>
        private readonly List<UserControl> Controls = new List<UserControl>();
        private bool Closed = false;

        private static event EventHandler PaletteClosed;
        internal PaletteSet(Document Document, string Name) : base(Name)
        {
            this.Document = Document;
            Icon = System.Drawing.Icon.FromHandle(Properties.Resources.GALDANEXIcon.GetHicon());
            Style = PaletteSetStyles.ShowPropertiesMenu | PaletteSetStyles.ShowAutoHideButton | PaletteSetStyles.ShowCloseButton;
            Visible = false;
            Document.Database.Disposed += DatabaseDisposed;
            Core.Application.DocumentManager.DocumentToBeDeactivated += DocumentToBeDeactivated;
            StateChanged += MyStateChanged;
        }
        internal PaletteSet AddControl(string Name, UserControl UserControl)
        {
            // A control already present is ignored, which keeps the list and palette indices
            // aligned.
            if (Controls.Contains(UserControl)) return this;
            Add(Name, UserControl);
            Controls.Add(UserControl);
            // The 25-pixel allowance is added only once there are two or more controls. For
            // example, adding a second control of 300x400 sets the size to 325x410.
            int Extra = 0;
            if (Controls.Count > 1) Extra = 25;
            MinimumSize = new Size(UserControl.Width + Extra, UserControl.Height + 10);
            Size = new Size(UserControl.Width + Extra, UserControl.Height + 10);
            return this;
        }

         internal PaletteSet Activate(UserControl UserControl)
        {
            if (!Controls.Contains(UserControl)) return this;
            Activate(Controls.IndexOf(UserControl));
            // Reopening a control clears the flag set when the user hid the set, so it can
            // reappear on document switches.
            Closed = false;
            return this;
        }

        internal PaletteSet Remove(UserControl UserControl)
        {
            if (!Controls.Contains(UserControl)) return this;
            bool Visible = this.Visible;
            // The set is hidden during removal. It is shown again only if it was visible before
            // and still has controls.
            this.Visible = false;
            int Index = Controls.IndexOf(UserControl);
            // When the removed control is not the first, the previous tab is made active before
            // removal.
            if (Index > 0) Activate(Index - 1);
            Controls.Remove(UserControl);
            Remove(Index);
            this.Visible = Visible && Controls.Count > 0;
            return this;
        }

        /// <summary>
        /// Unsubscribes both document-manager handlers before closing and disposing the set.
        /// </summary>
        private void DatabaseDisposed(object Object, EventArgs EventArgs)
        {
            Core.Application.DocumentManager.DocumentToBeDeactivated -= DocumentToBeDeactivated;
            Core.Application.DocumentManager.DocumentBecameCurrent -= DocumentBecameCurrent;
            Visible = false;
            Close();
            Dispose();
        }

        private void DocumentToBeDeactivated(object Object, DocumentCollectionEventArgs DocumentCollectionEventArgs)
        {
            if (Document != null && Document == DocumentCollectionEventArgs.Document)
            {
                Visible = false;
                Core.Application.DocumentManager.DocumentBecameCurrent += DocumentBecameCurrent;
                Core.Application.DocumentManager.DocumentToBeDeactivated -= DocumentToBeDeactivated;
            }
        }

        private void DocumentBecameCurrent(object Object, DocumentCollectionEventArgs DocumentCollectionEventArgs)
        {
            if (Document != null && Document == DocumentCollectionEventArgs.Document)
            {
                // Visibility is restored only if the user did not hide the set and it still has
                // controls.
                if (!Closed) Visible = Controls.Count > 0;
                Core.Application.DocumentManager.DocumentToBeDeactivated += DocumentToBeDeactivated;
                Core.Application.DocumentManager.DocumentBecameCurrent -= DocumentBecameCurrent;
            }
        }
        private void MyStateChanged(object Object, PaletteSetStateEventArgs PaletteSetStateEventArgs)
        {
            // A Hide state marks the set as closed, so it stays hidden on later document switches.
            if (PaletteSetStateEventArgs.NewState == StateEventIndex.Hide) Closed = true;

        }
    }
}
