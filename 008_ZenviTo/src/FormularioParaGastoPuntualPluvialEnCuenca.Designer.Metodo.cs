/*
 * Styles read-only result columns, wires the method selector and sizes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
    {
        /// <summary>
        /// Equal minimum and maximum sizes keep the form from being resized.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaGastoPuntualPluvialEnCuenca));
            this.dataGridViewButtonColumn38.Width = 25;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn59.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn59.Frozen = true;
            this.dataGridViewTextBoxColumn59.HeaderText = "Tv1 (min)";
            this.dataGridViewTextBoxColumn59.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn59.Name = "dataGridViewTextBoxColumn59";
            this.dataGridViewTextBoxColumn59.ReadOnly = true;
            this.dataGridViewTextBoxColumn59.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn59.Width = 85;
            this.dataGridViewButtonColumn39.Frozen = true;
            this.dataGridViewButtonColumn39.HeaderText = "";
            this.dataGridViewButtonColumn39.MinimumWidth = 25;
            this.dataGridViewButtonColumn39.Name = "dataGridViewButtonColumn39";
            this.dataGridViewButtonColumn39.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn39.Width = 25;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn60.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn60.Frozen = true;
            this.dataGridViewTextBoxColumn60.HeaderText = "Tv2 (min)";
            this.dataGridViewTextBoxColumn60.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn60.Name = "dataGridViewTextBoxColumn60";
            this.dataGridViewTextBoxColumn60.ReadOnly = true;
            this.dataGridViewTextBoxColumn60.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn60.Width = 85;
            this.dataGridViewButtonColumn40.Frozen = true;
            this.dataGridViewButtonColumn40.HeaderText = "";
            this.dataGridViewButtonColumn40.MinimumWidth = 25;
            this.dataGridViewButtonColumn40.Name = "dataGridViewButtonColumn40";
            this.dataGridViewButtonColumn40.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn40.Width = 25;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn61.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn61.Frozen = true;
            this.dataGridViewTextBoxColumn61.HeaderText = "Tv3 (min)";
            this.dataGridViewTextBoxColumn61.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn61.Name = "dataGridViewTextBoxColumn61";
            this.dataGridViewTextBoxColumn61.ReadOnly = true;
            this.dataGridViewTextBoxColumn61.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn61.Width = 85;
            this.dataGridViewButtonColumn41.Frozen = true;
            this.dataGridViewButtonColumn41.HeaderText = "";
            this.dataGridViewButtonColumn41.MinimumWidth = 25;
            this.dataGridViewButtonColumn41.Name = "dataGridViewButtonColumn41";
            this.dataGridViewButtonColumn41.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn41.Width = 25;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn62.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn62.Frozen = true;
            this.dataGridViewTextBoxColumn62.HeaderText = "Tc (min)";
            this.dataGridViewTextBoxColumn62.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn62.Name = "dataGridViewTextBoxColumn62";
            this.dataGridViewTextBoxColumn62.ReadOnly = true;
            this.dataGridViewTextBoxColumn62.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn62.Width = 85;
            this.dataGridViewTextBoxColumn63.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn63.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn63.HeaderText = "Pe (mm)";
            this.dataGridViewTextBoxColumn63.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn63.Name = "dataGridViewTextBoxColumn63";
            this.dataGridViewTextBoxColumn63.ReadOnly = true;
            this.dataGridViewTextBoxColumn63.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn64.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn64.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn64.HeaderText = "Q (m³/s)";
            this.dataGridViewTextBoxColumn64.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn64.Name = "dataGridViewTextBoxColumn64";
            this.dataGridViewTextBoxColumn64.ReadOnly = true;
            this.dataGridViewTextBoxColumn64.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewButtonColumn42.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewButtonColumn42.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dataGridViewButtonColumn42.HeaderText = "";
            this.dataGridViewButtonColumn42.MinimumWidth = 25;
            this.dataGridViewButtonColumn42.Name = "dataGridViewButtonColumn42";
            this.dataGridViewButtonColumn42.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn42.Width = 25;

            // ---- GroupBoxMetodo ----
            this.GroupBoxMetodo.Controls.Add(this.tableLayoutPanel19);
            this.GroupBoxMetodo.Location = new System.Drawing.Point(972, 7);
            this.GroupBoxMetodo.Name = "GroupBoxMetodo";
            this.GroupBoxMetodo.Size = new System.Drawing.Size(180, 45);
            this.GroupBoxMetodo.TabIndex = 10;
            this.GroupBoxMetodo.TabStop = false;
            this.GroupBoxMetodo.Text = "Método";

            // ---- TableLayoutPanel19 ----
            this.tableLayoutPanel19.ColumnCount = 2;
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel19.Controls.Add(this.ComboBoxMetodoDeGastoPico, 0, 0);
            this.tableLayoutPanel19.Controls.Add(this.ButtonResumenDeMetodosDeGastoPico, 1, 0);
            this.tableLayoutPanel19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel19.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel19.Name = "tableLayoutPanel19";
            this.tableLayoutPanel19.RowCount = 1;
            this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel19.Size = new System.Drawing.Size(174, 25);
            this.tableLayoutPanel19.TabIndex = 0;

            // ---- ComboBoxMetodoDeGastoPico ----
            this.ComboBoxMetodoDeGastoPico.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBoxMetodoDeGastoPico.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxMetodoDeGastoPico.FormattingEnabled = true;
            this.ComboBoxMetodoDeGastoPico.Location = new System.Drawing.Point(2, 2);
            this.ComboBoxMetodoDeGastoPico.Margin = new System.Windows.Forms.Padding(2);
            this.ComboBoxMetodoDeGastoPico.Name = "ComboBoxMetodoDeGastoPico";
            this.ComboBoxMetodoDeGastoPico.Size = new System.Drawing.Size(142, 23);
            this.ComboBoxMetodoDeGastoPico.TabIndex = 0;
            this.ComboBoxMetodoDeGastoPico.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMetodoDeGastoPicoSelectedIndexChanged);

            // ---- ButtonResumenDeMetodosDeGastoPico ----
            this.ButtonResumenDeMetodosDeGastoPico.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonResumenDeMetodosDeGastoPico.Location = new System.Drawing.Point(146, 0);
            this.ButtonResumenDeMetodosDeGastoPico.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonResumenDeMetodosDeGastoPico.Name = "ButtonResumenDeMetodosDeGastoPico";
            this.ButtonResumenDeMetodosDeGastoPico.Size = new System.Drawing.Size(28, 25);
            this.ButtonResumenDeMetodosDeGastoPico.TabIndex = 1;
            this.ButtonResumenDeMetodosDeGastoPico.Text = "...";
            this.ButtonResumenDeMetodosDeGastoPico.UseVisualStyleBackColor = true;
            this.ButtonResumenDeMetodosDeGastoPico.Click += new System.EventHandler(this.ButtonResumenDeMetodosDeGastoPicoClick);

            // ---- FormularioParaGastoPuntualPluvialEnCuenca ----
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1159, 342);
            this.Controls.Add(this.GroupBoxMetodo);
            this.Controls.Add(this.GroupBoxDatosHidrologicos);
            this.Controls.Add(this.GroupBoxCaracteristicas);
            this.Controls.Add(this.ButtonCancelar);
            this.Controls.Add(this.ButtonAceptar);
            this.Controls.Add(this.GroupBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1175, 380);
            this.MinimumSize = new System.Drawing.Size(1175, 380);
            this.Name = "FormularioParaGastoPuntualPluvialEnCuenca";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gasto Puntual Pluvial";
            this.VisibleChanged += new System.EventHandler(this.FormularioParaGastoPuntualPluvialEnTramoVisibleChanged);

            // Resume layout
            this.GroupBoxDatosHidrologicos.ResumeLayout(false);
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel18.PerformLayout();
            this.GroupBoxCaracteristicas.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.GroupBox.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.TabPageCondicionesAhora.ResumeLayout(false);
            this.TabControlAhora.ResumeLayout(false);
            this.TabPageRacionalAhora.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewRacionalAhora)).EndInit();
            this.TabPageTR55Ahora.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewTR55Ahora)).EndInit();
            this.TabPageVenTChowAhora.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewVenTChowAhora)).EndInit();
            this.TabPageHUTAhora.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewHUTAhora)).EndInit();
            this.TabPageCondicionesAntes.ResumeLayout(false);
            this.TabControlAntes.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewRacionalAntes)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewTR55Antes)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewVenTChowAntes)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel17.ResumeLayout(false);
            this.tableLayoutPanel17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewHUTAntes)).EndInit();
            this.GroupBoxMetodo.ResumeLayout(false);
            this.tableLayoutPanel19.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
