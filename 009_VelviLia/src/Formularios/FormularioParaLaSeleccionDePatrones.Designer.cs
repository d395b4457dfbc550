namespace VelviLia.Formularios
{
    partial class FormularioParaLaSeleccionDePatrones
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaLaSeleccionDePatrones));
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            ButtonEliminar = new System.Windows.Forms.Button();
            ButtonEditar = new System.Windows.Forms.Button();
            ButtonCrear = new System.Windows.Forms.Button();
            DataGridViewElemento = new System.Windows.Forms.DataGridView();
            Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DataGridViewElemento).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(DataGridViewElemento, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(259, 442);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.Controls.Add(ButtonEliminar);
            panel1.Controls.Add(ButtonEditar);
            panel1.Controls.Add(ButtonCrear);
            panel1.Location = new System.Drawing.Point(3, 409);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(253, 30);
            panel1.TabIndex = 0;
            // 
            // ButtonEliminar
            // 
            ButtonEliminar.Location = new System.Drawing.Point(175, 3);
            ButtonEliminar.Name = "ButtonEliminar";
            ButtonEliminar.Size = new System.Drawing.Size(75, 23);
            ButtonEliminar.TabIndex = 2;
            ButtonEliminar.Text = "Eliminar";
            ButtonEliminar.UseVisualStyleBackColor = true;
            ButtonEliminar.Click += ButtonEliminar_Click;
            // 
            // ButtonEditar
            // 
            ButtonEditar.Location = new System.Drawing.Point(89, 3);
            ButtonEditar.Name = "ButtonEditar";
            ButtonEditar.Size = new System.Drawing.Size(75, 23);
            ButtonEditar.TabIndex = 1;
            ButtonEditar.Text = "Editar";
            ButtonEditar.UseVisualStyleBackColor = true;
            ButtonEditar.Click += ButtonEditar_Click;
            // 
            // ButtonCrear
            // 
            ButtonCrear.Location = new System.Drawing.Point(3, 3);
            ButtonCrear.Name = "ButtonCrear";
            ButtonCrear.Size = new System.Drawing.Size(75, 23);
            ButtonCrear.TabIndex = 0;
            ButtonCrear.Text = "Crear";
            ButtonCrear.UseVisualStyleBackColor = true;
            ButtonCrear.Click += ButtonCrear_Click;
            // 
            // DataGridViewElemento
            // 
            DataGridViewElemento.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            DataGridViewElemento.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewElemento.ColumnHeadersVisible = false;
            DataGridViewElemento.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Column1 });
            DataGridViewElemento.Dock = System.Windows.Forms.DockStyle.Fill;
            DataGridViewElemento.Location = new System.Drawing.Point(3, 3);
            DataGridViewElemento.MultiSelect = false;
            DataGridViewElemento.Name = "DataGridViewElemento";
            DataGridViewElemento.ReadOnly = true;
            DataGridViewElemento.RowHeadersVisible = false;
            DataGridViewElemento.Size = new System.Drawing.Size(253, 400);
            DataGridViewElemento.TabIndex = 1;
            // 
            // Column1
            // 
            Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            Column1.HeaderText = "Column1";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            // 
            // FormularioParaLaSeleccionDePatrones
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(259, 442);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormularioParaLaSeleccionDePatrones";
            Text = "Patrones";
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)DataGridViewElemento).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button ButtonEliminar;
        private System.Windows.Forms.Button ButtonEditar;
        private System.Windows.Forms.Button ButtonCrear;
        private System.Windows.Forms.DataGridView DataGridViewElemento;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    }
}
