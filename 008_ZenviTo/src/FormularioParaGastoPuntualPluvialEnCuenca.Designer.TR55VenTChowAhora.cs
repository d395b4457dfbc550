/*
 * Builds the TR55, Ven T Chow and HUT tab layouts and wires grid events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTo
{
    partial class FormularioParaGastoPuntualPluvialEnCuenca
    {
        /// <summary>
        /// All three "Agregar Superficie" buttons share one click handler.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle45 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle46 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle47 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle48 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle49 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle50 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle51 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle52 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle53 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle54 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle55 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle56 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle57 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1111, 148);
            this.tableLayoutPanel3.TabIndex = 0;
            this.tableLayoutPanel7.ColumnCount = 12;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.23572F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.79937F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.446693F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel7.Controls.Add(this.ButtonAgregarSuperficieTR55Ahora, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.label6, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.TextBoxAreaTotalTR55Ahora, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.TextBoxCurvaDeEscurrimientoTR55Ahora, 5, 0);
            this.tableLayoutPanel7.Controls.Add(this.TextBoxTiempoDeConcentracionTR55Ahora, 7, 0);
            this.tableLayoutPanel7.Controls.Add(this.TextBoxIntensidadDeLluviaTR55Ahora, 9, 0);
            this.tableLayoutPanel7.Controls.Add(this.TextBoxGastoTR55Ahora, 11, 0);
            this.tableLayoutPanel7.Controls.Add(this.label7, 4, 0);
            this.tableLayoutPanel7.Controls.Add(this.label8, 6, 0);
            this.tableLayoutPanel7.Controls.Add(this.label9, 8, 0);
            this.tableLayoutPanel7.Controls.Add(this.label10, 10, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 119);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(1111, 29);
            this.tableLayoutPanel7.TabIndex = 6;

            // 
            // ButtonAgregarSuperficieTR55Ahora
            // 
            this.ButtonAgregarSuperficieTR55Ahora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonAgregarSuperficieTR55Ahora.Location = new System.Drawing.Point(0, 0);
            this.ButtonAgregarSuperficieTR55Ahora.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonAgregarSuperficieTR55Ahora.Name = "ButtonAgregarSuperficieTR55Ahora";
            this.ButtonAgregarSuperficieTR55Ahora.Size = new System.Drawing.Size(135, 29);
            this.ButtonAgregarSuperficieTR55Ahora.TabIndex = 5;
            this.ButtonAgregarSuperficieTR55Ahora.Text = "Agregar Superficie";
            this.ButtonAgregarSuperficieTR55Ahora.UseVisualStyleBackColor = true;
            this.ButtonAgregarSuperficieTR55Ahora.Click += new System.EventHandler(this.ButtonAgregarSuperficieAhoraClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(157, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 29);
            this.label6.TabIndex = 6;
            this.label6.Text = "Área Total (m²):";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxAreaTotalTR55Ahora
            // 
            this.TextBoxAreaTotalTR55Ahora.BackColor = System.Drawing.Color.White;
            this.TextBoxAreaTotalTR55Ahora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxAreaTotalTR55Ahora.Location = new System.Drawing.Point(261, 3);
            this.TextBoxAreaTotalTR55Ahora.Name = "TextBoxAreaTotalTR55Ahora";
            this.TextBoxAreaTotalTR55Ahora.ReadOnly = true;
            this.TextBoxAreaTotalTR55Ahora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxAreaTotalTR55Ahora.TabIndex = 7;
            this.TextBoxAreaTotalTR55Ahora.Text = "0.00";
            // 
            // TextBoxCurvaDeEscurrimientoTR55Ahora
            // 
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.BackColor = System.Drawing.Color.White;
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.Location = new System.Drawing.Point(449, 3);
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.Name = "TextBoxCurvaDeEscurrimientoTR55Ahora";
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.ReadOnly = true;
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.TabIndex = 8;
            this.TextBoxCurvaDeEscurrimientoTR55Ahora.Text = "0.00";
            // 
            // TextBoxTiempoDeConcentracionTR55Ahora
            // 
            this.TextBoxTiempoDeConcentracionTR55Ahora.BackColor = System.Drawing.Color.White;
            this.TextBoxTiempoDeConcentracionTR55Ahora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxTiempoDeConcentracionTR55Ahora.Location = new System.Drawing.Point(637, 3);
            this.TextBoxTiempoDeConcentracionTR55Ahora.Name = "TextBoxTiempoDeConcentracionTR55Ahora";
            this.TextBoxTiempoDeConcentracionTR55Ahora.ReadOnly = true;
            this.TextBoxTiempoDeConcentracionTR55Ahora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxTiempoDeConcentracionTR55Ahora.TabIndex = 9;
            this.TextBoxTiempoDeConcentracionTR55Ahora.Text = "0.00";
            // 
            // TextBoxIntensidadDeLluviaTR55Ahora
            // 
            this.TextBoxIntensidadDeLluviaTR55Ahora.BackColor = System.Drawing.Color.White;
            this.TextBoxIntensidadDeLluviaTR55Ahora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxIntensidadDeLluviaTR55Ahora.Location = new System.Drawing.Point(825, 3);
            this.TextBoxIntensidadDeLluviaTR55Ahora.Name = "TextBoxIntensidadDeLluviaTR55Ahora";
            this.TextBoxIntensidadDeLluviaTR55Ahora.ReadOnly = true;
            this.TextBoxIntensidadDeLluviaTR55Ahora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxIntensidadDeLluviaTR55Ahora.TabIndex = 10;
            this.TextBoxIntensidadDeLluviaTR55Ahora.Text = "0.00";
            // 
            // TextBoxGastoTR55Ahora
            // 
            this.TextBoxGastoTR55Ahora.BackColor = System.Drawing.Color.White;
            this.TextBoxGastoTR55Ahora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxGastoTR55Ahora.Location = new System.Drawing.Point(1013, 3);
            this.TextBoxGastoTR55Ahora.Name = "TextBoxGastoTR55Ahora";
            this.TextBoxGastoTR55Ahora.ReadOnly = true;
            this.TextBoxGastoTR55Ahora.Size = new System.Drawing.Size(95, 21);
            this.TextBoxGastoTR55Ahora.TabIndex = 11;
            this.TextBoxGastoTR55Ahora.Text = "0.000";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(355, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 29);
            this.label7.TabIndex = 12;
            this.label7.Text = "N (adim):";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(543, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 29);
            this.label8.TabIndex = 13;
            this.label8.Text = "Tc (min):";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(731, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 29);
            this.label9.TabIndex = 14;
            this.label9.Text = "i (mm/hr):";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(919, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 29);
            this.label10.TabIndex = 15;
            this.label10.Text = "Q (m³/s):";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DataGridViewTR55Ahora
            // 
            this.DataGridViewTR55Ahora.AllowUserToAddRows = false;
            this.DataGridViewTR55Ahora.AllowUserToDeleteRows = false;
            this.DataGridViewTR55Ahora.AllowUserToResizeColumns = false;
            this.DataGridViewTR55Ahora.AllowUserToResizeRows = false;
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle33.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle33.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle33.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle33.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle33.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridViewTR55Ahora.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle33;
            this.DataGridViewTR55Ahora.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewTR55Ahora.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewButtonColumn1,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewButtonColumn2,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewButtonColumn3,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewButtonColumn4,
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewButtonColumn5,
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn8,
            this.Column16,
            this.Column17,
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewButtonColumn6});
            this.DataGridViewTR55Ahora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridViewTR55Ahora.Location = new System.Drawing.Point(3, 3);
            this.DataGridViewTR55Ahora.Name = "DataGridViewTR55Ahora";
            this.DataGridViewTR55Ahora.RowHeadersVisible = false;
            this.DataGridViewTR55Ahora.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DataGridViewTR55Ahora.ShowCellErrors = false;
            this.DataGridViewTR55Ahora.ShowEditingIcon = false;
            this.DataGridViewTR55Ahora.ShowRowErrors = false;
            this.DataGridViewTR55Ahora.Size = new System.Drawing.Size(1105, 113);
            this.DataGridViewTR55Ahora.TabIndex = 1;
            this.DataGridViewTR55Ahora.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewTR55AhoraCellClick);
            this.DataGridViewTR55Ahora.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewTR55AhoraCellValueChanged);
            this.DataGridViewTR55Ahora.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridViewTR55AhoraCurrentCellDirtyStateChanged);
            this.DataGridViewTR55Ahora.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewTR55AhoraEditingControlShowing);
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle34.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle34.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle34;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Id";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 75;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.Width = 75;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle35;
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.HeaderText = "Área (m²)";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.Frozen = true;
            this.dataGridViewButtonColumn1.HeaderText = "";
            this.dataGridViewButtonColumn1.MinimumWidth = 25;
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn1.Width = 25;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle36;
            this.dataGridViewTextBoxColumn3.Frozen = true;
            this.dataGridViewTextBoxColumn3.HeaderText = "N (adim)";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.ToolTipText = "Número de Curva";
            this.dataGridViewTextBoxColumn3.Width = 85;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.Frozen = true;
            this.dataGridViewButtonColumn2.HeaderText = "";
            this.dataGridViewButtonColumn2.MinimumWidth = 25;
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            this.dataGridViewButtonColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn2.Width = 25;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle37.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle37.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle37;
            this.dataGridViewTextBoxColumn4.Frozen = true;
            this.dataGridViewTextBoxColumn4.HeaderText = "Tv1 (min)";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.ToolTipText = "Tiempo de Viaje Uno";
            this.dataGridViewTextBoxColumn4.Width = 85;
            // 
            // dataGridViewButtonColumn3
            // 
            this.dataGridViewButtonColumn3.Frozen = true;
            this.dataGridViewButtonColumn3.HeaderText = "";
            this.dataGridViewButtonColumn3.MinimumWidth = 25;
            this.dataGridViewButtonColumn3.Name = "dataGridViewButtonColumn3";
            this.dataGridViewButtonColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn3.Width = 25;
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle38.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle38.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle38;
            this.dataGridViewTextBoxColumn5.Frozen = true;
            this.dataGridViewTextBoxColumn5.HeaderText = "Tv2 (min)";
            this.dataGridViewTextBoxColumn5.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn5.ToolTipText = "Tiempo de Viaje Dos";
            this.dataGridViewTextBoxColumn5.Width = 85;
            // 
            // dataGridViewButtonColumn4
            // 
            this.dataGridViewButtonColumn4.Frozen = true;
            this.dataGridViewButtonColumn4.HeaderText = "";
            this.dataGridViewButtonColumn4.MinimumWidth = 25;
            this.dataGridViewButtonColumn4.Name = "dataGridViewButtonColumn4";
            this.dataGridViewButtonColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn4.Width = 25;
            // 
            // dataGridViewTextBoxColumn6
            // 
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle39.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle39.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle39;
            this.dataGridViewTextBoxColumn6.Frozen = true;
            this.dataGridViewTextBoxColumn6.HeaderText = "Tv3 (min)";
            this.dataGridViewTextBoxColumn6.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn6.ToolTipText = "Tiempo de Viaje Tres";
            this.dataGridViewTextBoxColumn6.Width = 85;
            // 
            // dataGridViewButtonColumn5
            // 
            this.dataGridViewButtonColumn5.Frozen = true;
            this.dataGridViewButtonColumn5.HeaderText = "";
            this.dataGridViewButtonColumn5.MinimumWidth = 25;
            this.dataGridViewButtonColumn5.Name = "dataGridViewButtonColumn5";
            this.dataGridViewButtonColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn5.Width = 25;
            // 
            // dataGridViewTextBoxColumn7
            // 
            dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle40.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle40.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle40;
            this.dataGridViewTextBoxColumn7.Frozen = true;
            this.dataGridViewTextBoxColumn7.HeaderText = "Tc (min)";
            this.dataGridViewTextBoxColumn7.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn7.ToolTipText = "Tiempo de Concentración";
            this.dataGridViewTextBoxColumn7.Width = 85;
            // 
            // dataGridViewTextBoxColumn8
            // 
            dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle41.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle41.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle41;
            this.dataGridViewTextBoxColumn8.Frozen = true;
            this.dataGridViewTextBoxColumn8.HeaderText = "i (mm/hr)";
            this.dataGridViewTextBoxColumn8.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn8.ToolTipText = "Intensidad de Lluvia";
            this.dataGridViewTextBoxColumn8.Width = 85;
            // 
            // Column16
            // 
            dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column16.DefaultCellStyle = dataGridViewCellStyle42;
            this.Column16.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.Column16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Column16.Frozen = true;
            this.Column16.HeaderText = "T. Tormenta";
            this.Column16.Items.AddRange(new object[] {
            "I",
            "IA",
            "II",
            "III"});
            this.Column16.MinimumWidth = 90;
            this.Column16.Name = "Column16";
            this.Column16.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column16.ToolTipText = "Tipo de Tormenta";
            this.Column16.Width = 90;
            // 
            // Column17
            // 
            this.Column17.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column17.DefaultCellStyle = dataGridViewCellStyle43;
            this.Column17.HeaderText = "Fp";
            this.Column17.MinimumWidth = 75;
            this.Column17.Name = "Column17";
            this.Column17.ToolTipText = "Factor de Ajuste para Estanque";
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle44.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle44.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle44.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle44;
            this.dataGridViewTextBoxColumn9.HeaderText = "Q (m³/s)";
            this.dataGridViewTextBoxColumn9.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn9.ToolTipText = "Gasto";
            // 
            // dataGridViewButtonColumn6
            // 
            dataGridViewCellStyle45.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle45.BackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle45.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle45.SelectionBackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle45.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewButtonColumn6.DefaultCellStyle = dataGridViewCellStyle45;
            this.dataGridViewButtonColumn6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dataGridViewButtonColumn6.HeaderText = "";
            this.dataGridViewButtonColumn6.MinimumWidth = 25;
            this.dataGridViewButtonColumn6.Name = "dataGridViewButtonColumn6";
            this.dataGridViewButtonColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn6.Width = 25;
            // 
            // TabPageVenTChowAhora
            // 
            this.TabPageVenTChowAhora.Controls.Add(this.tableLayoutPanel4);
            this.TabPageVenTChowAhora.Location = new System.Drawing.Point(4, 24);
            this.TabPageVenTChowAhora.Name = "TabPageVenTChowAhora";
            this.TabPageVenTChowAhora.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageVenTChowAhora.Size = new System.Drawing.Size(1117, 154);
            this.TabPageVenTChowAhora.TabIndex = 2;
            this.TabPageVenTChowAhora.Text = "Ven T Chow";
            this.TabPageVenTChowAhora.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel8, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.DataGridViewVenTChowAhora, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(1111, 148);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 12;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.23572F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.79937F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.446693F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel8.Controls.Add(this.ButtonAgregarSuperficieVenTChowAhora, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.label11, 2, 0);
            this.tableLayoutPanel8.Controls.Add(this.TextBoxAreaTotalVenTChowAhora, 3, 0);
            this.tableLayoutPanel8.Controls.Add(this.TextBoxCurvaDeEscurrimientoVenTChowAhora, 5, 0);
            this.tableLayoutPanel8.Controls.Add(this.TextBoxTiempoDeConcentracionVenTChowAhora, 7, 0);
            this.tableLayoutPanel8.Controls.Add(this.TextBoxPrecipitacionEnExcesoVenTChowAhora, 9, 0);
            this.tableLayoutPanel8.Controls.Add(this.TextBoxGastoVenTChowAhora, 11, 0);
            this.tableLayoutPanel8.Controls.Add(this.label12, 4, 0);
            this.tableLayoutPanel8.Controls.Add(this.label13, 6, 0);
            this.tableLayoutPanel8.Controls.Add(this.label14, 8, 0);
            this.tableLayoutPanel8.Controls.Add(this.label15, 10, 0);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(0, 119);
            this.tableLayoutPanel8.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 1;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(1111, 29);
            this.tableLayoutPanel8.TabIndex = 6;
            // 
            // ButtonAgregarSuperficieVenTChowAhora
            // 
            this.ButtonAgregarSuperficieVenTChowAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonAgregarSuperficieVenTChowAhora.Location = new System.Drawing.Point(0, 0);
            this.ButtonAgregarSuperficieVenTChowAhora.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonAgregarSuperficieVenTChowAhora.Name = "ButtonAgregarSuperficieVenTChowAhora";
            this.ButtonAgregarSuperficieVenTChowAhora.Size = new System.Drawing.Size(135, 29);
            this.ButtonAgregarSuperficieVenTChowAhora.TabIndex = 5;
            this.ButtonAgregarSuperficieVenTChowAhora.Text = "Agregar Superficie";
            this.ButtonAgregarSuperficieVenTChowAhora.UseVisualStyleBackColor = true;
            this.ButtonAgregarSuperficieVenTChowAhora.Click += new System.EventHandler(this.ButtonAgregarSuperficieAhoraClick);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(157, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(98, 29);
            this.label11.TabIndex = 6;
            this.label11.Text = "Área Total (m²):";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxAreaTotalVenTChowAhora
            // 
            this.TextBoxAreaTotalVenTChowAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxAreaTotalVenTChowAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxAreaTotalVenTChowAhora.Location = new System.Drawing.Point(261, 3);
            this.TextBoxAreaTotalVenTChowAhora.Name = "TextBoxAreaTotalVenTChowAhora";
            this.TextBoxAreaTotalVenTChowAhora.ReadOnly = true;
            this.TextBoxAreaTotalVenTChowAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxAreaTotalVenTChowAhora.TabIndex = 7;
            this.TextBoxAreaTotalVenTChowAhora.Text = "0.00";
            // 
            // TextBoxCurvaDeEscurrimientoVenTChowAhora
            // 
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.Location = new System.Drawing.Point(449, 3);
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.Name = "TextBoxCurvaDeEscurrimientoVenTChowAhora";
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.ReadOnly = true;
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.TabIndex = 8;
            this.TextBoxCurvaDeEscurrimientoVenTChowAhora.Text = "0.00";
            // 
            // TextBoxTiempoDeConcentracionVenTChowAhora
            // 
            this.TextBoxTiempoDeConcentracionVenTChowAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxTiempoDeConcentracionVenTChowAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxTiempoDeConcentracionVenTChowAhora.Location = new System.Drawing.Point(637, 3);
            this.TextBoxTiempoDeConcentracionVenTChowAhora.Name = "TextBoxTiempoDeConcentracionVenTChowAhora";
            this.TextBoxTiempoDeConcentracionVenTChowAhora.ReadOnly = true;
            this.TextBoxTiempoDeConcentracionVenTChowAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxTiempoDeConcentracionVenTChowAhora.TabIndex = 9;
            this.TextBoxTiempoDeConcentracionVenTChowAhora.Text = "0.00";
            // 
            // TextBoxPrecipitacionEnExcesoVenTChowAhora
            // 
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.Location = new System.Drawing.Point(825, 3);
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.Name = "TextBoxPrecipitacionEnExcesoVenTChowAhora";
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.ReadOnly = true;
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.TabIndex = 10;
            this.TextBoxPrecipitacionEnExcesoVenTChowAhora.Text = "0.00";
            // 
            // TextBoxGastoVenTChowAhora
            // 
            this.TextBoxGastoVenTChowAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxGastoVenTChowAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxGastoVenTChowAhora.Location = new System.Drawing.Point(1013, 3);
            this.TextBoxGastoVenTChowAhora.Name = "TextBoxGastoVenTChowAhora";
            this.TextBoxGastoVenTChowAhora.ReadOnly = true;
            this.TextBoxGastoVenTChowAhora.Size = new System.Drawing.Size(95, 21);
            this.TextBoxGastoVenTChowAhora.TabIndex = 11;
            this.TextBoxGastoVenTChowAhora.Text = "0.000";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(355, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 29);
            this.label12.TabIndex = 12;
            this.label12.Text = "N (adim):";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(543, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 29);
            this.label13.TabIndex = 13;
            this.label13.Text = "Tc (min):";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(731, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 29);
            this.label14.TabIndex = 14;
            this.label14.Text = "Pe (mm):";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Location = new System.Drawing.Point(919, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 29);
            this.label15.TabIndex = 15;
            this.label15.Text = "Q (m³/s):";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DataGridViewVenTChowAhora
            // 
            this.DataGridViewVenTChowAhora.AllowUserToAddRows = false;
            this.DataGridViewVenTChowAhora.AllowUserToDeleteRows = false;
            this.DataGridViewVenTChowAhora.AllowUserToResizeColumns = false;
            this.DataGridViewVenTChowAhora.AllowUserToResizeRows = false;
            dataGridViewCellStyle46.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle46.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle46.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            dataGridViewCellStyle46.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle46.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle46.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle46.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridViewVenTChowAhora.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle46;
            this.DataGridViewVenTChowAhora.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewVenTChowAhora.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn10,
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewButtonColumn7,
            this.dataGridViewTextBoxColumn12,
            this.dataGridViewButtonColumn8,
            this.dataGridViewTextBoxColumn13,
            this.dataGridViewButtonColumn9,
            this.dataGridViewTextBoxColumn14,
            this.dataGridViewButtonColumn10,
            this.dataGridViewTextBoxColumn15,
            this.dataGridViewButtonColumn11,
            this.dataGridViewTextBoxColumn16,
            this.Column18,
            this.Column19,
            this.dataGridViewTextBoxColumn18,
            this.dataGridViewButtonColumn12});
            this.DataGridViewVenTChowAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridViewVenTChowAhora.Location = new System.Drawing.Point(3, 3);
            this.DataGridViewVenTChowAhora.Name = "DataGridViewVenTChowAhora";
            this.DataGridViewVenTChowAhora.RowHeadersVisible = false;
            this.DataGridViewVenTChowAhora.ShowCellErrors = false;
            this.DataGridViewVenTChowAhora.ShowCellToolTips = false;
            this.DataGridViewVenTChowAhora.ShowEditingIcon = false;
            this.DataGridViewVenTChowAhora.ShowRowErrors = false;
            this.DataGridViewVenTChowAhora.Size = new System.Drawing.Size(1105, 113);
            this.DataGridViewVenTChowAhora.TabIndex = 1;
            this.DataGridViewVenTChowAhora.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewVenTChowAhoraCellClick);
            this.DataGridViewVenTChowAhora.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewVenTChowAhoraCellValueChanged);
            this.DataGridViewVenTChowAhora.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DataGridViewVenTChowAhoraEditingControlShowing);
            // 
            // dataGridViewTextBoxColumn10
            // 
            dataGridViewCellStyle47.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle47.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle47.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn10.DefaultCellStyle = dataGridViewCellStyle47;
            this.dataGridViewTextBoxColumn10.Frozen = true;
            this.dataGridViewTextBoxColumn10.HeaderText = "Id";
            this.dataGridViewTextBoxColumn10.MinimumWidth = 75;
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn10.Width = 75;
            // 
            // dataGridViewTextBoxColumn11
            // 
            dataGridViewCellStyle48.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn11.DefaultCellStyle = dataGridViewCellStyle48;
            this.dataGridViewTextBoxColumn11.Frozen = true;
            this.dataGridViewTextBoxColumn11.HeaderText = "Área (m²)";
            this.dataGridViewTextBoxColumn11.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewButtonColumn7
            // 
            this.dataGridViewButtonColumn7.Frozen = true;
            this.dataGridViewButtonColumn7.HeaderText = "";
            this.dataGridViewButtonColumn7.MinimumWidth = 25;
            this.dataGridViewButtonColumn7.Name = "dataGridViewButtonColumn7";
            this.dataGridViewButtonColumn7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn7.Width = 25;
            // 
            // dataGridViewTextBoxColumn12
            // 
            dataGridViewCellStyle49.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn12.DefaultCellStyle = dataGridViewCellStyle49;
            this.dataGridViewTextBoxColumn12.Frozen = true;
            this.dataGridViewTextBoxColumn12.HeaderText = "N (adim)";
            this.dataGridViewTextBoxColumn12.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn12.ToolTipText = "Número de Curva";
            this.dataGridViewTextBoxColumn12.Width = 85;
            // 
            // dataGridViewButtonColumn8
            // 
            this.dataGridViewButtonColumn8.Frozen = true;
            this.dataGridViewButtonColumn8.HeaderText = "";
            this.dataGridViewButtonColumn8.MinimumWidth = 25;
            this.dataGridViewButtonColumn8.Name = "dataGridViewButtonColumn8";
            this.dataGridViewButtonColumn8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn8.Width = 25;
            // 
            // dataGridViewTextBoxColumn13
            // 
            dataGridViewCellStyle50.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle50.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle50.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn13.DefaultCellStyle = dataGridViewCellStyle50;
            this.dataGridViewTextBoxColumn13.Frozen = true;
            this.dataGridViewTextBoxColumn13.HeaderText = "Tv1 (min)";
            this.dataGridViewTextBoxColumn13.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            this.dataGridViewTextBoxColumn13.ReadOnly = true;
            this.dataGridViewTextBoxColumn13.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn13.ToolTipText = "Tiempo de Viaje Uno";
            this.dataGridViewTextBoxColumn13.Width = 85;
            // 
            // dataGridViewButtonColumn9
            // 
            this.dataGridViewButtonColumn9.Frozen = true;
            this.dataGridViewButtonColumn9.HeaderText = "";
            this.dataGridViewButtonColumn9.MinimumWidth = 25;
            this.dataGridViewButtonColumn9.Name = "dataGridViewButtonColumn9";
            this.dataGridViewButtonColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn9.Width = 25;
            // 
            // dataGridViewTextBoxColumn14
            // 
            dataGridViewCellStyle51.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle51.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle51.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn14.DefaultCellStyle = dataGridViewCellStyle51;
            this.dataGridViewTextBoxColumn14.Frozen = true;
            this.dataGridViewTextBoxColumn14.HeaderText = "Tv2 (min)";
            this.dataGridViewTextBoxColumn14.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            this.dataGridViewTextBoxColumn14.ReadOnly = true;
            this.dataGridViewTextBoxColumn14.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn14.ToolTipText = "Tiempo de Viaje Dos";
            this.dataGridViewTextBoxColumn14.Width = 85;
            // 
            // dataGridViewButtonColumn10
            // 
            this.dataGridViewButtonColumn10.Frozen = true;
            this.dataGridViewButtonColumn10.HeaderText = "";
            this.dataGridViewButtonColumn10.MinimumWidth = 25;
            this.dataGridViewButtonColumn10.Name = "dataGridViewButtonColumn10";
            this.dataGridViewButtonColumn10.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn10.Width = 25;
            // 
            // dataGridViewTextBoxColumn15
            // 
            dataGridViewCellStyle52.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle52.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle52.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn15.DefaultCellStyle = dataGridViewCellStyle52;
            this.dataGridViewTextBoxColumn15.Frozen = true;
            this.dataGridViewTextBoxColumn15.HeaderText = "Tv3 (min)";
            this.dataGridViewTextBoxColumn15.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn15.Name = "dataGridViewTextBoxColumn15";
            this.dataGridViewTextBoxColumn15.ReadOnly = true;
            this.dataGridViewTextBoxColumn15.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn15.ToolTipText = "Tiempo de Viaje Tres";
            this.dataGridViewTextBoxColumn15.Width = 85;
            // 
            // dataGridViewButtonColumn11
            // 
            this.dataGridViewButtonColumn11.Frozen = true;
            this.dataGridViewButtonColumn11.HeaderText = "";
            this.dataGridViewButtonColumn11.MinimumWidth = 25;
            this.dataGridViewButtonColumn11.Name = "dataGridViewButtonColumn11";
            this.dataGridViewButtonColumn11.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn11.Width = 25;
            // 
            // dataGridViewTextBoxColumn16
            // 
            dataGridViewCellStyle53.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle53.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle53.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn16.DefaultCellStyle = dataGridViewCellStyle53;
            this.dataGridViewTextBoxColumn16.Frozen = true;
            this.dataGridViewTextBoxColumn16.HeaderText = "Tc (min)";
            this.dataGridViewTextBoxColumn16.MinimumWidth = 85;
            this.dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
            this.dataGridViewTextBoxColumn16.ReadOnly = true;
            this.dataGridViewTextBoxColumn16.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn16.ToolTipText = "Tiempo de Concentración";
            this.dataGridViewTextBoxColumn16.Width = 85;
            // 
            // Column18
            // 
            this.Column18.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle54.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle54.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle54.ForeColor = System.Drawing.Color.Black;
            this.Column18.DefaultCellStyle = dataGridViewCellStyle54;
            this.Column18.HeaderText = "Tr (min)";
            this.Column18.MinimumWidth = 100;
            this.Column18.Name = "Column18";
            this.Column18.ReadOnly = true;
            this.Column18.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column18.ToolTipText = "Tiempo de Retraso";
            // 
            // Column19
            // 
            this.Column19.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle55.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle55.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle55.ForeColor = System.Drawing.Color.Black;
            this.Column19.DefaultCellStyle = dataGridViewCellStyle55;
            this.Column19.HeaderText = "Pe (mm)";
            this.Column19.MinimumWidth = 100;
            this.Column19.Name = "Column19";
            this.Column19.ReadOnly = true;
            this.Column19.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column19.ToolTipText = "Precipitación en Exceso";
            // 
            // dataGridViewTextBoxColumn18
            // 
            this.dataGridViewTextBoxColumn18.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle56.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle56.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle56.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn18.DefaultCellStyle = dataGridViewCellStyle56;
            this.dataGridViewTextBoxColumn18.HeaderText = "Q (m³/s)";
            this.dataGridViewTextBoxColumn18.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn18.Name = "dataGridViewTextBoxColumn18";
            this.dataGridViewTextBoxColumn18.ReadOnly = true;
            this.dataGridViewTextBoxColumn18.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn18.ToolTipText = "Gasto";
            // 
            // dataGridViewButtonColumn12
            // 
            dataGridViewCellStyle57.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle57.BackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle57.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle57.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle57.SelectionBackColor = System.Drawing.Color.Red;
            dataGridViewCellStyle57.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewButtonColumn12.DefaultCellStyle = dataGridViewCellStyle57;
            this.dataGridViewButtonColumn12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dataGridViewButtonColumn12.HeaderText = "";
            this.dataGridViewButtonColumn12.MinimumWidth = 25;
            this.dataGridViewButtonColumn12.Name = "dataGridViewButtonColumn12";
            this.dataGridViewButtonColumn12.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn12.Width = 25;
            // 
            // TabPageHUTAhora
            // 
            this.TabPageHUTAhora.Controls.Add(this.tableLayoutPanel5);
            this.TabPageHUTAhora.Location = new System.Drawing.Point(4, 24);
            this.TabPageHUTAhora.Name = "TabPageHUTAhora";
            this.TabPageHUTAhora.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageHUTAhora.Size = new System.Drawing.Size(1117, 154);
            this.TabPageHUTAhora.TabIndex = 3;
            this.TabPageHUTAhora.Text = "HUT";
            this.TabPageHUTAhora.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel9, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.DataGridViewHUTAhora, 0, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(1111, 148);
            this.tableLayoutPanel5.TabIndex = 1;
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 12;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.23572F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1.79937F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.446693F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.502024F));
            this.tableLayoutPanel9.Controls.Add(this.ButtonAgregarSuperficieHUTAhora, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.label16, 2, 0);
            this.tableLayoutPanel9.Controls.Add(this.TextBoxAreaTotalHUTAhora, 3, 0);
            this.tableLayoutPanel9.Controls.Add(this.TextBoxCurvaDeEscurrimientoHUTAhora, 5, 0);
            this.tableLayoutPanel9.Controls.Add(this.TextBoxTiempoDeConcentracionHUTAhora, 7, 0);
            this.tableLayoutPanel9.Controls.Add(this.TextBoxPrecipitacionEnExcesoHUTAhora, 9, 0);
            this.tableLayoutPanel9.Controls.Add(this.TextBoxGastoHUTAhora, 11, 0);
            this.tableLayoutPanel9.Controls.Add(this.label17, 4, 0);
            this.tableLayoutPanel9.Controls.Add(this.label18, 6, 0);
            this.tableLayoutPanel9.Controls.Add(this.label19, 8, 0);
            this.tableLayoutPanel9.Controls.Add(this.label20, 10, 0);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(0, 119);
            this.tableLayoutPanel9.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(1111, 29);
            this.tableLayoutPanel9.TabIndex = 6;
            // 
            // ButtonAgregarSuperficieHUTAhora
            // 
            this.ButtonAgregarSuperficieHUTAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonAgregarSuperficieHUTAhora.Location = new System.Drawing.Point(0, 0);
            this.ButtonAgregarSuperficieHUTAhora.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonAgregarSuperficieHUTAhora.Name = "ButtonAgregarSuperficieHUTAhora";
            this.ButtonAgregarSuperficieHUTAhora.Size = new System.Drawing.Size(135, 29);
            this.ButtonAgregarSuperficieHUTAhora.TabIndex = 5;
            this.ButtonAgregarSuperficieHUTAhora.Text = "Agregar Superficie";
            this.ButtonAgregarSuperficieHUTAhora.UseVisualStyleBackColor = true;
            this.ButtonAgregarSuperficieHUTAhora.Click += new System.EventHandler(this.ButtonAgregarSuperficieAhoraClick);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Location = new System.Drawing.Point(157, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(98, 29);
            this.label16.TabIndex = 6;
            this.label16.Text = "Área Total (m²):";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxAreaTotalHUTAhora
            // 
            this.TextBoxAreaTotalHUTAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxAreaTotalHUTAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxAreaTotalHUTAhora.Location = new System.Drawing.Point(261, 3);
            this.TextBoxAreaTotalHUTAhora.Name = "TextBoxAreaTotalHUTAhora";
            this.TextBoxAreaTotalHUTAhora.ReadOnly = true;
            this.TextBoxAreaTotalHUTAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxAreaTotalHUTAhora.TabIndex = 7;
            this.TextBoxAreaTotalHUTAhora.Text = "0.00";
            // 
            // TextBoxCurvaDeEscurrimientoHUTAhora
            // 
            this.TextBoxCurvaDeEscurrimientoHUTAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxCurvaDeEscurrimientoHUTAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxCurvaDeEscurrimientoHUTAhora.Location = new System.Drawing.Point(449, 3);
            this.TextBoxCurvaDeEscurrimientoHUTAhora.Name = "TextBoxCurvaDeEscurrimientoHUTAhora";
            this.TextBoxCurvaDeEscurrimientoHUTAhora.ReadOnly = true;
            this.TextBoxCurvaDeEscurrimientoHUTAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxCurvaDeEscurrimientoHUTAhora.TabIndex = 8;
            this.TextBoxCurvaDeEscurrimientoHUTAhora.Text = "0.00";
            // 
            // TextBoxTiempoDeConcentracionHUTAhora
            // 
            this.TextBoxTiempoDeConcentracionHUTAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxTiempoDeConcentracionHUTAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxTiempoDeConcentracionHUTAhora.Location = new System.Drawing.Point(637, 3);
            this.TextBoxTiempoDeConcentracionHUTAhora.Name = "TextBoxTiempoDeConcentracionHUTAhora";
            this.TextBoxTiempoDeConcentracionHUTAhora.ReadOnly = true;
            this.TextBoxTiempoDeConcentracionHUTAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxTiempoDeConcentracionHUTAhora.TabIndex = 9;
            this.TextBoxTiempoDeConcentracionHUTAhora.Text = "0.00";
            // 
            // TextBoxPrecipitacionEnExcesoHUTAhora
            // 
            this.TextBoxPrecipitacionEnExcesoHUTAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxPrecipitacionEnExcesoHUTAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxPrecipitacionEnExcesoHUTAhora.Location = new System.Drawing.Point(825, 3);
            this.TextBoxPrecipitacionEnExcesoHUTAhora.Name = "TextBoxPrecipitacionEnExcesoHUTAhora";
            this.TextBoxPrecipitacionEnExcesoHUTAhora.ReadOnly = true;
            this.TextBoxPrecipitacionEnExcesoHUTAhora.Size = new System.Drawing.Size(88, 21);
            this.TextBoxPrecipitacionEnExcesoHUTAhora.TabIndex = 10;
            this.TextBoxPrecipitacionEnExcesoHUTAhora.Text = "0.00";
            // 
            // TextBoxGastoHUTAhora
            // 
            this.TextBoxGastoHUTAhora.BackColor = System.Drawing.Color.White;
            this.TextBoxGastoHUTAhora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBoxGastoHUTAhora.Location = new System.Drawing.Point(1013, 3);
            this.TextBoxGastoHUTAhora.Name = "TextBoxGastoHUTAhora";
            this.TextBoxGastoHUTAhora.ReadOnly = true;
            this.TextBoxGastoHUTAhora.Size = new System.Drawing.Size(95, 21);
            this.TextBoxGastoHUTAhora.TabIndex = 11;
            this.TextBoxGastoHUTAhora.Text = "0.000";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.Location = new System.Drawing.Point(355, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 29);
            this.label17.TabIndex = 12;
            this.label17.Text = "N (adim):";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.Location = new System.Drawing.Point(543, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 29);
            this.label18.TabIndex = 13;
            this.label18.Text = "Tc (min):";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
        }
    }
}
