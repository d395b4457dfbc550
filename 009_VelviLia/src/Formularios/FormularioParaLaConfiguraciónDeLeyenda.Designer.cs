namespace VelviLia.Formularios
{
    partial class FormularioParaLaConfiguraciónDeLeyenda
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.GroupBox = new System.Windows.Forms.GroupBox();
            this.ButtonInvertirColores = new System.Windows.Forms.Button();
            this.ButtonPaletaDeColor = new System.Windows.Forms.Button();
            this.ButtonCantidadesIguales = new System.Windows.Forms.Button();
            this.ButtonIntervalosIguales = new System.Windows.Forms.Button();
            this.LabelUnidad = new System.Windows.Forms.Label();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonColor1 = new System.Windows.Forms.Button();
            this.ButtonColor2 = new System.Windows.Forms.Button();
            this.ButtonColor3 = new System.Windows.Forms.Button();
            this.ButtonColor4 = new System.Windows.Forms.Button();
            this.ButtonColor5 = new System.Windows.Forms.Button();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.NumericUpDownN1 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownN2 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownN3 = new System.Windows.Forms.NumericUpDown();
            this.NumericUpDownN4 = new System.Windows.Forms.NumericUpDown();
            this.ButtonAceptar = new System.Windows.Forms.Button();
            this.ButtonCancelar = new System.Windows.Forms.Button();
            this.GroupBox.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN4)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.ButtonInvertirColores);
            this.GroupBox.Controls.Add(this.ButtonPaletaDeColor);
            this.GroupBox.Controls.Add(this.ButtonCantidadesIguales);
            this.GroupBox.Controls.Add(this.ButtonIntervalosIguales);
            this.GroupBox.Controls.Add(this.LabelUnidad);
            this.GroupBox.Controls.Add(this.tableLayoutPanel5);
            this.GroupBox.Controls.Add(this.tableLayoutPanel4);
            this.GroupBox.Location = new System.Drawing.Point(12, 12);
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.Size = new System.Drawing.Size(286, 165);
            this.GroupBox.TabIndex = 8;
            this.GroupBox.TabStop = false;
            this.GroupBox.Text = "Lineas";
            // 
            // ButtonInvertirColores
            // 
            this.ButtonInvertirColores.Location = new System.Drawing.Point(153, 115);
            this.ButtonInvertirColores.Name = "ButtonInvertirColores";
            this.ButtonInvertirColores.Size = new System.Drawing.Size(118, 23);
            this.ButtonInvertirColores.TabIndex = 11;
            this.ButtonInvertirColores.Text = "Invertir Colores";
            this.ButtonInvertirColores.UseVisualStyleBackColor = true;
            this.ButtonInvertirColores.Click += new System.EventHandler(this.ButtonInvertirColores_Click);
            // 
            // ButtonPaletaDeColor
            // 
            this.ButtonPaletaDeColor.Location = new System.Drawing.Point(153, 88);
            this.ButtonPaletaDeColor.Name = "ButtonPaletaDeColor";
            this.ButtonPaletaDeColor.Size = new System.Drawing.Size(118, 23);
            this.ButtonPaletaDeColor.TabIndex = 10;
            this.ButtonPaletaDeColor.Text = "Paleta de Color";
            this.ButtonPaletaDeColor.UseVisualStyleBackColor = true;
            this.ButtonPaletaDeColor.Click += new System.EventHandler(this.ButtonPaletaDeColor_Click);
            // 
            // ButtonCantidadesIguales
            // 
            this.ButtonCantidadesIguales.Enabled = false;
            this.ButtonCantidadesIguales.Location = new System.Drawing.Point(153, 61);
            this.ButtonCantidadesIguales.Name = "ButtonCantidadesIguales";
            this.ButtonCantidadesIguales.Size = new System.Drawing.Size(118, 23);
            this.ButtonCantidadesIguales.TabIndex = 9;
            this.ButtonCantidadesIguales.Text = "Cantidades Iguales";
            this.ButtonCantidadesIguales.UseVisualStyleBackColor = true;
            this.ButtonCantidadesIguales.Click += new System.EventHandler(this.ButtonCantidadesIguales_Click);
            // 
            // ButtonIntervalosIguales
            // 
            this.ButtonIntervalosIguales.Location = new System.Drawing.Point(153, 34);
            this.ButtonIntervalosIguales.Name = "ButtonIntervalosIguales";
            this.ButtonIntervalosIguales.Size = new System.Drawing.Size(118, 23);
            this.ButtonIntervalosIguales.TabIndex = 8;
            this.ButtonIntervalosIguales.Text = "Intervalos Iguales";
            this.ButtonIntervalosIguales.UseVisualStyleBackColor = true;
            this.ButtonIntervalosIguales.Click += new System.EventHandler(this.ButtonIntervalosIguales_Click);
            // 
            // LabelUnidad
            // 
            this.LabelUnidad.AutoSize = true;
            this.LabelUnidad.Location = new System.Drawing.Point(48, 141);
            this.LabelUnidad.Name = "LabelUnidad";
            this.LabelUnidad.Size = new System.Drawing.Size(35, 13);
            this.LabelUnidad.TabIndex = 7;
            this.LabelUnidad.Text = "label8";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.ButtonColor1, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.ButtonColor2, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.ButtonColor3, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.ButtonColor4, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.ButtonColor5, 0, 4);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(6, 23);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 5;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(36, 127);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // ButtonColor1
            // 
            this.ButtonColor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColor1.Location = new System.Drawing.Point(3, 3);
            this.ButtonColor1.Name = "ButtonColor1";
            this.ButtonColor1.Size = new System.Drawing.Size(30, 19);
            this.ButtonColor1.TabIndex = 0;
            this.ButtonColor1.Text = " ";
            this.ButtonColor1.UseVisualStyleBackColor = true;
            this.ButtonColor1.Click += new System.EventHandler(this.ButtonColor1_Click);
            // 
            // ButtonColor2
            // 
            this.ButtonColor2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColor2.Location = new System.Drawing.Point(3, 28);
            this.ButtonColor2.Name = "ButtonColor2";
            this.ButtonColor2.Size = new System.Drawing.Size(30, 19);
            this.ButtonColor2.TabIndex = 1;
            this.ButtonColor2.Text = " ";
            this.ButtonColor2.UseVisualStyleBackColor = true;
            this.ButtonColor2.Click += new System.EventHandler(this.ButtonColor1_Click);
            // 
            // ButtonColor3
            // 
            this.ButtonColor3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColor3.Location = new System.Drawing.Point(3, 53);
            this.ButtonColor3.Name = "ButtonColor3";
            this.ButtonColor3.Size = new System.Drawing.Size(30, 19);
            this.ButtonColor3.TabIndex = 2;
            this.ButtonColor3.Text = " ";
            this.ButtonColor3.UseVisualStyleBackColor = true;
            this.ButtonColor3.Click += new System.EventHandler(this.ButtonColor1_Click);
            // 
            // ButtonColor4
            // 
            this.ButtonColor4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColor4.Location = new System.Drawing.Point(3, 78);
            this.ButtonColor4.Name = "ButtonColor4";
            this.ButtonColor4.Size = new System.Drawing.Size(30, 19);
            this.ButtonColor4.TabIndex = 3;
            this.ButtonColor4.Text = " ";
            this.ButtonColor4.UseVisualStyleBackColor = true;
            this.ButtonColor4.Click += new System.EventHandler(this.ButtonColor1_Click);
            // 
            // ButtonColor5
            // 
            this.ButtonColor5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonColor5.Location = new System.Drawing.Point(3, 103);
            this.ButtonColor5.Name = "ButtonColor5";
            this.ButtonColor5.Size = new System.Drawing.Size(30, 21);
            this.ButtonColor5.TabIndex = 4;
            this.ButtonColor5.Text = " ";
            this.ButtonColor5.UseVisualStyleBackColor = true;
            this.ButtonColor5.Click += new System.EventHandler(this.ButtonColor1_Click);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.NumericUpDownN1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.NumericUpDownN2, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.NumericUpDownN3, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.NumericUpDownN4, 0, 3);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(45, 33);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(86, 105);
            this.tableLayoutPanel4.TabIndex = 6;
            // 
            // NumericUpDownN1
            // 
            this.NumericUpDownN1.DecimalPlaces = 3;
            this.NumericUpDownN1.Location = new System.Drawing.Point(3, 3);
            this.NumericUpDownN1.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.NumericUpDownN1.Minimum = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.NumericUpDownN1.Name = "NumericUpDownN1";
            this.NumericUpDownN1.Size = new System.Drawing.Size(80, 20);
            this.NumericUpDownN1.TabIndex = 0;
            this.NumericUpDownN1.ValueChanged += new System.EventHandler(this.NumericUpDownN1_ValueChanged);
            // 
            // NumericUpDownN2
            // 
            this.NumericUpDownN2.DecimalPlaces = 3;
            this.NumericUpDownN2.Location = new System.Drawing.Point(3, 29);
            this.NumericUpDownN2.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.NumericUpDownN2.Minimum = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.NumericUpDownN2.Name = "NumericUpDownN2";
            this.NumericUpDownN2.Size = new System.Drawing.Size(80, 20);
            this.NumericUpDownN2.TabIndex = 1;
            this.NumericUpDownN2.ValueChanged += new System.EventHandler(this.NumericUpDownN2_ValueChanged);
            // 
            // NumericUpDownN3
            // 
            this.NumericUpDownN3.DecimalPlaces = 3;
            this.NumericUpDownN3.Location = new System.Drawing.Point(3, 55);
            this.NumericUpDownN3.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.NumericUpDownN3.Minimum = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.NumericUpDownN3.Name = "NumericUpDownN3";
            this.NumericUpDownN3.Size = new System.Drawing.Size(80, 20);
            this.NumericUpDownN3.TabIndex = 2;
            this.NumericUpDownN3.ValueChanged += new System.EventHandler(this.NumericUpDownN3_ValueChanged);
            // 
            // NumericUpDownN4
            // 
            this.NumericUpDownN4.DecimalPlaces = 3;
            this.NumericUpDownN4.Location = new System.Drawing.Point(3, 81);
            this.NumericUpDownN4.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.NumericUpDownN4.Minimum = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.NumericUpDownN4.Name = "NumericUpDownN4";
            this.NumericUpDownN4.Size = new System.Drawing.Size(80, 20);
            this.NumericUpDownN4.TabIndex = 3;
            this.NumericUpDownN4.ValueChanged += new System.EventHandler(this.NumericUpDownN4_ValueChanged);
            // 
            // ButtonAceptar
            // 
            this.ButtonAceptar.Location = new System.Drawing.Point(151, 183);
            this.ButtonAceptar.Name = "ButtonAceptar";
            this.ButtonAceptar.Size = new System.Drawing.Size(75, 23);
            this.ButtonAceptar.TabIndex = 9;
            this.ButtonAceptar.Text = "Aceptar";
            this.ButtonAceptar.UseVisualStyleBackColor = true;
            this.ButtonAceptar.Click += new System.EventHandler(this.ButtonAceptar_Click);
            // 
            // ButtonCancelar
            // 
            this.ButtonCancelar.Location = new System.Drawing.Point(232, 183);
            this.ButtonCancelar.Name = "ButtonCancelar";
            this.ButtonCancelar.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancelar.TabIndex = 10;
            this.ButtonCancelar.Text = "Cancelar";
            this.ButtonCancelar.UseVisualStyleBackColor = true;
            this.ButtonCancelar.Click += new System.EventHandler(this.ButtonCancelar_Click);
            // 
            // FormularioParaLaConfiguraciónDeLeyenda
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 214);
            this.Controls.Add(this.ButtonCancelar);
            this.Controls.Add(this.ButtonAceptar);
            this.Controls.Add(this.GroupBox);
            this.Name = "FormularioParaLaConfiguraciónDeLeyenda";
            this.Text = "Editor De Leyenda";
            this.GroupBox.ResumeLayout(false);
            this.GroupBox.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownN4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox GroupBox;
        private System.Windows.Forms.Label LabelUnidad;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button ButtonInvertirColores;
        private System.Windows.Forms.Button ButtonPaletaDeColor;
        private System.Windows.Forms.Button ButtonCantidadesIguales;
        private System.Windows.Forms.Button ButtonIntervalosIguales;
        private System.Windows.Forms.Button ButtonColor1;
        private System.Windows.Forms.Button ButtonColor2;
        private System.Windows.Forms.Button ButtonColor3;
        private System.Windows.Forms.Button ButtonColor4;
        private System.Windows.Forms.Button ButtonColor5;
        private System.Windows.Forms.NumericUpDown NumericUpDownN1;
        private System.Windows.Forms.NumericUpDown NumericUpDownN2;
        private System.Windows.Forms.NumericUpDown NumericUpDownN3;
        private System.Windows.Forms.NumericUpDown NumericUpDownN4;
        private System.Windows.Forms.Button ButtonAceptar;
        private System.Windows.Forms.Button ButtonCancelar;
    }
}
