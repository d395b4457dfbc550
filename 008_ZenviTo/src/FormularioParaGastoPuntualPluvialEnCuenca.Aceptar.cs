/*
 * Handles the dialog's Accept button and releases the form's resources. It checks every surface
 * edited in the dialog, writes the chosen mode, peak-flow method and surfaces into the shared
 * model, and reads the model's resulting flow. If that flow is zero, it puts back a snapshot of
 * the earlier model state and keeps the dialog open. Otherwise the dialog closes with an OK
 * result.
 */
using BraroMex;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
    {
        /// <summary>
        /// Returns early without closing on the first invalid surface, so each click shows at most
        /// one warning.
        /// </summary>
        private void ButtonAceptarClick(Object Object, EventArgs EventArgs)
        {
            // The Ahora list is checked before the Antes list, and each surface needs a flow
            // before its concentration time is checked.
            foreach (GastoPuntualPluvialEnCuenca.Superficie S in SuperficiesAhora)
            {
                if (!S.TieneGasto)
                {
                    MyMessageBox.Show("Superficie", "Es necesario indicar Gasto sobre la Superficie Ahora [" + S.Id + "]", MyMessageBoxIcon.Warning);
                    return;
                }
                // Compares with exact zero, so only a value of zero is rejected here.
                if (S.TiempoDeConcentracion == 0)
                {
                    MyMessageBox.Show("Superficie", "Es necesario indicar Tiempo de Concentración sobre la Superficie Ahora [" + S.Id + "]", MyMessageBoxIcon.Warning);
                    return;
                }
            }
            foreach (GastoPuntualPluvialEnCuenca.Superficie S in SuperficiesAntes)
            {
                if (!S.TieneGasto)
                {
                    MyMessageBox.Show("Superficie", "Es necesario indicar Gasto sobre la Superficie Antes [" + S.Id + "]", MyMessageBoxIcon.Warning);
                    return;
                }
                if (S.TiempoDeConcentracion == 0)
                {
                    MyMessageBox.Show("Superficie", "Es necesario indicar Tiempo de Concentración sobre la Superficie Antes [" + S.Id + "]", MyMessageBoxIcon.Warning);
                    return;
                }
            }
            // Saves the model's mode, method index and surface lists before overwriting them. The
            // list copies hold the same surface objects, so a rollback restores those instances.
            var ConcurrenteAnterior = GastoPuntualPluvialEnCuenca.Concurrente;
            var IndiceAnterior = GastoPuntualPluvialEnCuenca.IndiceDeMetodoDeGastoPico;
            var SuperficiesAhoraAnteriores = new List<GastoPuntualPluvialEnCuenca.Superficie>(GastoPuntualPluvialEnCuenca.SuperficiesAhora);
            var SuperficiesAntesAnteriores = new List<GastoPuntualPluvialEnCuenca.Superficie>(GastoPuntualPluvialEnCuenca.SuperficiesAntes);
            GastoPuntualPluvialEnCuenca.Concurrente = RadioButtonConcurrente.Checked;
            GastoPuntualPluvialEnCuenca.IndiceDeMetodoDeGastoPico = ComboBoxMetodoDeGastoPico.SelectedIndex;
            // Each model list is cleared and refilled with new surface objects built from the
            // model and the dialog's surface. The dialog's own objects are never placed in the
            // model.
            GastoPuntualPluvialEnCuenca.SuperficiesAhora.Clear();
            SuperficiesAhora.ForEach(S => GastoPuntualPluvialEnCuenca.SuperficiesAhora.Add(new GastoPuntualPluvialEnCuenca.Superficie(GastoPuntualPluvialEnCuenca, S)));
            GastoPuntualPluvialEnCuenca.SuperficiesAntes.Clear();
            SuperficiesAntes.ForEach(S => GastoPuntualPluvialEnCuenca.SuperficiesAntes.Add(new GastoPuntualPluvialEnCuenca.Superficie(GastoPuntualPluvialEnCuenca, S)));
            // This check runs only after the method and surfaces are written, because GastoAhora
            // is read from the model. On zero flow the dialog stays open, and the model gets its
            // previous values back.
            if (GastoPuntualPluvialEnCuenca.GastoAhora == 0)
            {
                // The method name is looked up with the index just written, so the warning names
                // the method the user picked.
                MyMessageBox.Show("Gasto Puntual Pluvial", "El Gasto " + MotorParaMetodosDeGastoPico.NombreDeMetodos[GastoPuntualPluvialEnCuenca.IndiceDeMetodoDeGastoPico] + " es de cero." + Environment.NewLine + "Debes seleccionar otro método de Gasto Pico.", MyMessageBoxIcon.Warning);
                GastoPuntualPluvialEnCuenca.Concurrente = ConcurrenteAnterior;
                GastoPuntualPluvialEnCuenca.IndiceDeMetodoDeGastoPico = IndiceAnterior;
                GastoPuntualPluvialEnCuenca.SuperficiesAhora.Clear();
                SuperficiesAhoraAnteriores.ForEach(S => GastoPuntualPluvialEnCuenca.SuperficiesAhora.Add(S));
                GastoPuntualPluvialEnCuenca.SuperficiesAntes.Clear();
                SuperficiesAntesAnteriores.ForEach(S => GastoPuntualPluvialEnCuenca.SuperficiesAntes.Add(S));
                return;
            }
            // Setting DialogResult to OK before closing is what tells the caller the model was
            // updated.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
          // components is null when the designer created no components, so it is disposed only
          // when present and only on an explicit dispose.
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }
}
}
