// FormularioParaCalculoCanalesPluvial.Designer.cs

namespace ZenviTo
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using System.Windows.Forms.DataVisualization.Charting;
  using BraroMex;

  internal class FormularioParaCalculoCanalesPluvial : Form
  {
    private double Q;
    private double K1;
    private double K2;
    private double Ancho;
    private double RugosidadN;
    private double PendienteS;
    private double alfa;
    private GroupBox groupBox1;
    private TextBox TBK2;
    private Label label15;
    private TextBox TBPendiente;
    private TextBox TBK1;
    private TextBox TBRugosidad;
    private TextBox TBAnchoSolera;
    private TextBox TBCaudal;
    private Label label5;
    private Label label4;
    private Label label3;
    private Label label2;
    private Label label1;
    private GroupBox GBTN;
    private TextBox TBEnergiaEspecificaNormal;
    private Label label14;
    private TextBox TBVelocidadNormal;
    private Label label13;
    private TextBox TBRadioHidraulicoNormal;
    private Label label12;
    private TextBox TBPerimetroNormal;
    private Label label11;
    private TextBox TBNumeroFroudeNormal;
    private TextBox TBEspejoAguaNormal;
    private TextBox TBAreaHidraulicaNormal;
    private TextBox TBTiranteNormal;
    private Label label9;
    private Label label8;
    private Label label7;
    private Label label6;
    private Button BTCalcular;
    private Chart CGraficaEnergia;
    private TextBox TBAlfa;
    private Label label16;
    private GroupBox groupBox2;
    private TextBox TBEnergiaEspecificaCritico;
    private Label label17;
    private TextBox TBVelocidadCritico;
    private Label label18;
    private TextBox TBRadioHidraulicoCritico;
    private Label label19;
    private TextBox TBPerimetroCritico;
    private Label label20;
    private TextBox TBNumeroFroudeCritico;
    private TextBox TBEspejoAguaCritico;
    private TextBox TBAreaHidraulicaCritico;
    private TextBox TBTiranteCritico;
    private Label label22;
    private Label label23;
    private Label label24;
    private Label label25;
    private PictureBox Dibujo;
    private TextBox TBBordeLibre;
    private Label label26;
    private Label label27;
    private Label label28;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel2;
    private TableLayoutPanel tableLayoutPanel3;
    private GroupBox groupBox3;
    private TableLayoutPanel tableLayoutPanel4;
    private Button ButtonGenerarReporte;
    private TableLayoutPanel tableLayoutPanel5;
    private GroupBox groupBox4;
    private double y = 0;
    private double g = 9.81;
    private System.Collections.Generic.List<double> ListaTiranteC = new System.Collections.Generic.List<double>();
    private System.Collections.Generic.List<double> ListaTiranteCi = new System.Collections.Generic.List<double>();
    private System.ComponentModel.IContainer components = null;

    internal FormularioParaCalculoCanalesPluvial()
    {
      this.InitializeComponent();
      this.IniciarCalculo();
    }

    private void BTCalcular_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    internal void CargarVariables()
    {
      this.Q = this.LeerValor(this.TBCaudal.Text, this.Q);
      this.K1 = this.LeerValor(this.TBK1.Text, this.K1);
      this.K2 = this.LeerValor(this.TBK2.Text, this.K2);
      this.Ancho = this.LeerValor(this.TBAnchoSolera.Text, this.Ancho);
      if (this.Ancho == 0)
      {
        this.Ancho = 0.00001;
      }

      this.RugosidadN = this.LeerValor(this.TBRugosidad.Text, this.RugosidadN);
      this.PendienteS = this.LeerValor(this.TBPendiente.Text, this.PendienteS);
      this.alfa = this.LeerValor(this.TBAlfa.Text, this.alfa);
    }

    private double LeerValor(string texto, double actual)
    {
      double valor;
      return double.TryParse(texto, out valor) ? valor : actual;
    }

    internal double AreaHidrahulica()
    {
      var Area = (this.Ancho * this.y) + (((this.K1 + this.K2) / 2) * Math.Pow(this.y, 2));
      return Area;
    }

    internal double Radio()
    {
      var Radio = this.AreaHidrahulica() / this.Perimetro();
      return Radio;
    }

    internal double Perimetro()
    {
      var Perimetro = this.Ancho + (this.y * Math.Sqrt(1 + Math.Pow(this.K1, 2))) + (this.y * Math.Sqrt(1 + Math.Pow(this.K2, 2)));
      return Perimetro;
    }

    internal double Velocidad()
    {
      var Velocidad = (1 / this.RugosidadN) * Math.Pow(this.Radio(), 2.0 / 3.0) * Math.Sqrt(this.PendienteS);
      return Velocidad;
    }

    internal double VelocidadCritica()
    {
      var VelocidadC = this.Q / this.AreaHidrahulica();
      return VelocidadC;
    }

    internal double Gasto()
    {
      var Gasto = (1 / this.RugosidadN) * (this.AreaHidrahulica() * Math.Pow(this.Radio(), 2.0 / 3.0)) * Math.Sqrt(this.PendienteS);
      this.TBCaudal.Text = System.Convert.ToString(Gasto);
      return Gasto;
    }

    internal double Energia()
    {
      var Energia = this.y + (this.alfa * (Math.Pow(this.Q, 2) / (2 * this.g * Math.Pow(this.AreaHidrahulica(), 2))));
      return Energia;
    }

    internal double FroudeNormal()
    {
      var FroudeN = this.Velocidad() / (Math.Sqrt(this.g * (this.AreaHidrahulica() / this.EspejoDeAgua())));
      return FroudeN;
    }

    internal double EspejoDeAgua()
    {
      var EspejoAgua = this.Ancho + (this.K1 * this.y) + (this.K2 * this.y);
      return EspejoAgua;
    }

    internal double F(double y)
    {
      double monton = (this.RugosidadN * this.Q) / Math.Sqrt(this.PendienteS) * 1;
      double cuadrado = Math.Pow((this.Ancho * y) + (((this.K1 + this.K2) / 2) * Math.Pow(y, 2)), (5.0 / 3.0));
      double baseS = Math.Pow(this.Ancho + (y * Math.Sqrt(1 + Math.Pow(this.K1, 2))) + (y * Math.Sqrt(1 + Math.Pow(this.K2, 2))), (2.0 / 3.0));
      double inicio = cuadrado / baseS;
      return (inicio * 1) - monton;
    }

    internal double BISECCION()
    {
      double a, b, c = 0, fa = 0, fb = 0, fc = 0;
      int i = 1;
      a = 0;
      b = 100;
      double error = 0.0001;
      do
      {
        c = (a + b) / 2;
        fa = this.F(a);
        fb = this.F(b);
        fc = this.F(c);
        if (fc * fa < 0)
        {
          b = c;
          fa = this.F(a);
          fb = this.F(b);
          c = (a + b) / 2;
          fc = this.F(c);
        }
        else
        {
          a = c;
          fa = this.F(a);
          fb = this.F(b);
          c = (a + b) / 2;
          fc = this.F(c);
        }

        i++;
      }
      while (Math.Abs(fc) >= error && c > a && c < b);

      return c;
    }

    internal double FCritico(double y)
    {
      double d0, cuadrado2, izquierda, derecha;
      d0 = Math.Tan(this.PendienteS);
      cuadrado2 = (Math.Pow((this.Ancho * y) + (((this.K1 + this.K2) / 2) * Math.Pow(y, 2)), 3)) / (this.Ancho + (this.K1 * y) + (this.K2 * y));
      derecha = this.alfa * (Math.Pow(this.Q, 2)) / (this.g * (Math.Cos(d0)));
      izquierda = cuadrado2 - derecha;
      return izquierda;
    }

    internal double BISECCIONC()
    {
      double a, b, c = 0, fa = 0, fb = 0, fc = 0;
      int i = 1;
      a = 0;
      b = 100;
      double error = 0.0001;
      do
      {
        c = (a + b) / 2;
        fa = this.FCritico(a);
        fb = this.FCritico(b);
        fc = this.FCritico(c);
        if (fc * fa < 0)
        {
          b = c;
          fa = this.FCritico(a);
          fb = this.FCritico(b);
          c = (a + b) / 2;
          fc = this.FCritico(c);
        }
        else
        {
          a = c;
          fa = this.FCritico(a);
          fb = this.FCritico(b);
          c = (a + b) / 2;
          fc = this.FCritico(c);
        }

        i++;
      }
      while (Math.Abs(fc) >= error && c > a && c < b);

      return c;
    }

    internal void IniciarCalculo()
    {
      this.CargarVariables();

      this.y = this.BISECCION();
      this.TBTiranteNormal.Text = Math.Round(this.y, 3).ToString();
      this.TBNumeroFroudeNormal.Text = Math.Round(this.FroudeNormal(), 3).ToString();
      this.TBVelocidadNormal.Text = Math.Round(this.Velocidad(), 3).ToString();
      this.TBPerimetroNormal.Text = Math.Round(this.Perimetro(), 3).ToString();
      this.TBAreaHidraulicaNormal.Text = Math.Round(this.AreaHidrahulica(), 3).ToString();
      this.TBRadioHidraulicoNormal.Text = Math.Round(this.Radio(), 3).ToString();
      this.TBEspejoAguaNormal.Text = Math.Round(this.EspejoDeAgua(), 3).ToString();
      this.TBEnergiaEspecificaNormal.Text = Math.Round(this.Energia(), 3).ToString();

      this.y = this.BISECCIONC();
      this.TBTiranteCritico.Text = Math.Round(this.y, 3).ToString();
      this.TBNumeroFroudeCritico.Text = Convert.ToString(1);
      this.TBVelocidadCritico.Text = Math.Round(this.VelocidadCritica(), 3).ToString();
      this.TBPerimetroCritico.Text = Math.Round(this.Perimetro(), 3).ToString();
      this.TBAreaHidraulicaCritico.Text = Math.Round(this.AreaHidrahulica(), 3).ToString();
      this.TBRadioHidraulicoCritico.Text = Math.Round(this.Radio(), 3).ToString();
      this.TBEspejoAguaCritico.Text = Math.Round(this.EspejoDeAgua(), 3).ToString();
      this.TBEnergiaEspecificaCritico.Text = Math.Round(this.Energia(), 3).ToString();
      this.GraficaEnergia();

      this.Dibujo.Refresh();
    }

    internal void GraficaEnergia()
    {
      this.ListaTiranteC = this.EcuacionGraficaA();
      this.CGraficaEnergia.Series.Clear();
      this.CGraficaEnergia.Series.Add("Energia");
      this.CGraficaEnergia.Series["Energia"].BorderWidth = 1;
      this.CGraficaEnergia.Series["Energia"].Color = Color.Blue;
      this.CGraficaEnergia.Series["Energia"].ChartType = SeriesChartType.Line;
      this.CGraficaEnergia.Series["Energia"].LegendText = "Energía Cinética";

      this.CGraficaEnergia.Series.Add("EnergiaR");
      this.CGraficaEnergia.Series["EnergiaR"].BorderWidth = 1;
      this.CGraficaEnergia.Series["EnergiaR"].Color = Color.Red;
      this.CGraficaEnergia.Series["EnergiaR"].ChartType = SeriesChartType.Line;
      this.CGraficaEnergia.Series["EnergiaR"].LegendText = "Energía Potencial";

      this.CGraficaEnergia.Series.Add("EnergiaN");
      this.CGraficaEnergia.Series["EnergiaN"].BorderWidth = 1;
      this.CGraficaEnergia.Series["EnergiaN"].Color = Color.Orange;
      this.CGraficaEnergia.Series["EnergiaN"].ChartType = SeriesChartType.Line;
      this.CGraficaEnergia.Series["EnergiaN"].LegendText = "Energía Especifica";

      this.CGraficaEnergia.Legends.Clear();
      this.CGraficaEnergia.Legends.Add("Etiquetas");
      this.CGraficaEnergia.Legends["Etiquetas"].Docking = Docking.Bottom;
      this.CGraficaEnergia.Legends["Etiquetas"].Alignment = StringAlignment.Center;

      this.CGraficaEnergia.Titles.Clear();
      this.CGraficaEnergia.Titles.Add("Energía Específica");
      int CantidadTirantesC = 0;
      double MetrosEnX = 5 * this.y;
      this.CGraficaEnergia.ChartAreas[0].AxisX.Minimum = 0;
      this.CGraficaEnergia.ChartAreas[0].AxisY.Title = "E (m)";
      this.CGraficaEnergia.ChartAreas[0].AxisY.TitleFont = new Font(this.Font.FontFamily.Name, 10F, FontStyle.Regular);

      CantidadTirantesC = this.ListaTiranteC.Count();
      for (int i = 0; i < CantidadTirantesC - 1; i++)
      {
        this.CGraficaEnergia.ChartAreas[0].AxisX.Maximum = Math.Truncate(MetrosEnX);
        this.CGraficaEnergia.ChartAreas[0].AxisY.Maximum = MetrosEnX;
        this.CGraficaEnergia.Series["Energia"].Points.AddXY(this.ListaTiranteC[i], this.ListaTiranteCi[i]);
      }

      this.ListaTiranteC.Clear();
      this.ListaTiranteCi.Clear();

      this.ListaTiranteC = this.EcuacionGraficaN();

      CantidadTirantesC = this.ListaTiranteC.Count();
      for (int i = 0; i < CantidadTirantesC - 1; i++)
      {
        this.CGraficaEnergia.ChartAreas[0].AxisX.Maximum = Math.Truncate(MetrosEnX);
        this.CGraficaEnergia.ChartAreas[0].AxisY.Maximum = MetrosEnX;
        this.CGraficaEnergia.Series["EnergiaN"].Points.AddXY(this.ListaTiranteC[i], this.ListaTiranteCi[i]);
      }

      this.ListaTiranteC.Clear();
      this.ListaTiranteCi.Clear();

      this.ListaTiranteC = this.EcuacionR();

      CantidadTirantesC = this.ListaTiranteC.Count();
      for (int i = 0; i < CantidadTirantesC - 1; i++)
      {
        this.CGraficaEnergia.ChartAreas[0].AxisX.Maximum = Math.Truncate(MetrosEnX);
        this.CGraficaEnergia.ChartAreas[0].AxisY.Maximum = MetrosEnX;
        this.CGraficaEnergia.Series["EnergiaR"].Points.AddXY(this.ListaTiranteC[i], this.ListaTiranteCi[i]);
      }
    }

    internal System.Collections.Generic.List<double> EcuacionGraficaA()
    {
      System.Collections.Generic.List<double> ListaEnergiaCritica = new System.Collections.Generic.List<double>();
      double IterativoCritico;
      double d0;
      d0 = Math.Tan(this.PendienteS);

      double iterativocritico = 0.01;
      double MetrosEnX = 5 * this.y;
      while (iterativocritico < MetrosEnX)
      {
        IterativoCritico = this.alfa * (Math.Pow(this.Q, 2)) / (2 * this.g * (Math.Pow((this.Ancho * iterativocritico) + (((this.K1 + this.K2) / 2) * Math.Pow(iterativocritico, 2)), 2)));
        ListaEnergiaCritica.Add(IterativoCritico);
        this.ListaTiranteCi.Add(iterativocritico);
        iterativocritico = iterativocritico + 0.01;
      }

      return ListaEnergiaCritica;
    }

    internal System.Collections.Generic.List<double> EcuacionGraficaN()
    {
      System.Collections.Generic.List<double> ListaEnergiaNormal = new System.Collections.Generic.List<double>();
      double IterativoNormal;
      double d0;
      d0 = Math.Tan(this.PendienteS);

      double iterativonormal = 0.01;
      double MetrosEnX = 5 * this.y;
      while (iterativonormal < MetrosEnX)
      {
        IterativoNormal = (iterativonormal * Math.Cos(d0)) + (this.alfa * (Math.Pow(this.Q, 2)) / (2 * this.g * (Math.Pow((this.Ancho * iterativonormal) + (((this.K1 + this.K2) / 2) * Math.Pow(iterativonormal, 2)), 2))));
        ListaEnergiaNormal.Add(IterativoNormal);
        this.ListaTiranteCi.Add(iterativonormal);
        iterativonormal = iterativonormal + 0.01;
      }

      return ListaEnergiaNormal;
    }

    internal System.Collections.Generic.List<double> EcuacionR()
    {
      System.Collections.Generic.List<double> ListaEnergiaR = new System.Collections.Generic.List<double>();
      double IterativoR;
      double d0;
      d0 = Math.Tan(this.PendienteS);
      double MetrosEnX = 5 * this.y;
      for (double iterativor = 0.01; iterativor < MetrosEnX; iterativor += 0.01)
      {
        IterativoR = iterativor * Math.Cos(d0);
        ListaEnergiaR.Add(IterativoR);
        this.ListaTiranteCi.Add(iterativor);
      }

      return ListaEnergiaR;
    }

    private void FiltrarNumeros(object sender, KeyPressEventArgs e)
    {
      if ((!char.IsDigit(e.KeyChar)) & (e.KeyChar != Convert.ToChar(8)) & (e.KeyChar != Convert.ToChar(46)))
      {
        e.Handled = true;
      }
    }

    private void groupBox2_Enter(object sender, EventArgs e)
    {
    }

    private void RBTiranteNormal_CheckedChanged(object sender, EventArgs e)
    {
      this.IniciarCalculo();
    }

    private void TBAlfa_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.TBAlfa.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBGasto_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.TBAnchoSolera.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBSolera_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.TBK1.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBK1_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.TBK2.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBK2_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.TBRugosidad.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBRugosidad_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.TBPendiente.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBPendiente_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.TBAlfa.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBSuperficieSeca_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
      {
        this.BTCalcular.Focus();
      }

      this.FiltrarNumeros(sender, e);
    }

    private void TBGasto_Leave(object sender, EventArgs e)
    {
      if (this.LeerValor(this.TBCaudal.Text, 0) <= 0)
      {
        MyMessageBox.Show("Gasto", "El gasto no puede ser menor a cero o igual a cero.", MyMessageBoxIcon.Error);
        this.TBCaudal.Focus();
      }
      else
      {
        this.LimpiarGrafica();
        this.IniciarCalculo();
      }
    }

    internal void LimpiarGrafica()
    {
      this.ListaTiranteC.Clear();
      this.ListaTiranteCi.Clear();
      this.CGraficaEnergia.Series.Clear();
    }

    private void TBSolera_Leave(object sender, EventArgs e)
    {
      if (this.TBAnchoSolera.Text == "0" & this.TBK1.Text == "0" & this.TBK2.Text == "0")
      {
        MyMessageBox.Show("Solera", "Los valores de ancho y los laterales de z1 y z2 no pueden ser simultaneamte cero.", MyMessageBoxIcon.Error);
        this.TBAnchoSolera.Focus();
      }
      else
      {
        this.LimpiarGrafica();
        this.IniciarCalculo();
      }
    }

    private void TBK2_Leave(object sender, EventArgs e)
    {
      if (this.TBAnchoSolera.Text == "0" & this.TBK1.Text == "0" & this.TBK2.Text == "0")
      {
        MyMessageBox.Show("z2", "Los valores de ancho y los laterales de z1 y z2 no pueden ser simultaneamte cero.", MyMessageBoxIcon.Error);
        this.TBK2.Focus();
      }
      else
      {
        this.LimpiarGrafica();
        this.IniciarCalculo();
      }
    }

    private void TBK1_Leave(object sender, EventArgs e)
    {
      if (this.TBAnchoSolera.Text == "0" & this.TBK1.Text == "0" & this.TBK2.Text == "0")
      {
        MyMessageBox.Show("z1", "Los valores de ancho y los laterales de z1 y z2 no pueden ser simultaneamte cero.", MyMessageBoxIcon.Error);
        this.TBK1.Focus();
      }
      else
      {
        this.LimpiarGrafica();
        this.IniciarCalculo();
      }
    }

    private void TBRugosidad_Leave(object sender, EventArgs e)
    {
      this.LimpiarGrafica();
      this.IniciarCalculo();
    }

    private void TBPendiente_Leave(object sender, EventArgs e)
    {
      this.LimpiarGrafica();
      this.IniciarCalculo();
    }

    private void TBAlfa_Leave(object sender, EventArgs e)
    {
      this.LimpiarGrafica();
      this.IniciarCalculo();
    }

    private void Dibujo_Paint(object sender, PaintEventArgs e)
    {
      this.y = Convert.ToDouble(this.TBTiranteNormal.Text);
      double yc = Convert.ToDouble(this.TBTiranteCritico.Text);
      double T = Convert.ToDouble(this.TBEspejoAguaNormal.Text);
      double MaxH = this.Dibujo.Width * 0.65;
      double MaxV = this.Dibujo.Height * 0.65;
      Point[] point;
      Pen p = new Pen(Color.Black, 2);
      Pen pline = new Pen(Color.Black, 2);
      var penb = new Pen(Color.Blue, 2);
      var blueb = Brushes.DeepSkyBlue;
      var black = Brushes.Black;

      double Escala;
      if (this.y + (this.LeerValor(this.TBBordeLibre.Text, 0) / 100) >= (this.Ancho + (this.y * this.K1) + (this.y * this.K2)))
      {
        Escala = MaxV / (this.y + (this.LeerValor(this.TBBordeLibre.Text, 0) / 100));
      }
      else
      {
        Escala = MaxH / (this.Ancho + (this.y * this.K1) + (this.y * this.K2));
      }

      int bl = (int)(this.LeerValor(this.TBBordeLibre.Text, 0) / 100 * Escala);
      int y = (int)(this.y * Escala);
      int yc1 = (int)(yc * Escala);
      int b = (int)(this.Ancho * Escala);

      int left = (int)((this.Dibujo.Width - (T * Escala)) / 2);
      int MitadLineH = y / 2;
      int top = (this.Dibujo.Height - y) / 2;
      Font CotaY = new Font(FontFamily.GenericMonospace, 12, FontStyle.Bold, GraphicsUnit.Pixel);
      Point pp11 = new Point(left, top);
      Point pp12 = new Point(pp11.X + (int)(y * this.K1), top + y);
      Point pp13 = new Point(pp12.X + b, pp12.Y);
      Point pp14 = new Point(pp13.X + (int)(y * this.K2), pp11.Y);

      Point pp21 = new Point(pp11.X - (int)(bl * this.K1), pp11.Y - bl);
      Point pp24 = new Point(pp14.X + (int)(bl * this.K2), pp14.Y - bl);
      point = new[] { pp11, pp12, pp13, pp14 };

      p.Color = Color.Black;

      e.Graphics.FillRectangle(Brushes.White, 0, 0, this.Dibujo.Width, this.Dibujo.Height);
      e.Graphics.FillPolygon(blueb, point);

      float[] dashLine = { 2F, 2F, 2F, 2F };
      pline.Color = Color.Blue;
      pline.DashPattern = dashLine;
      e.Graphics.DrawLine(pline, pp11, pp14);

      pline.Color = Color.Red;
      e.Graphics.DrawLine(pline, new Point(this.Dibujo.Width, pp12.Y - yc1), new Point(0, pp12.Y - yc1));
      e.Graphics.DrawString("T = " + this.TBEspejoAguaNormal.Text, CotaY, black, pp11.X + 20, pp11.Y);

      p.Color = Color.Black;
      point = new[]
          {
            pp21, pp12, pp13, pp24, new Point(this.Dibujo.Width, pp24.Y),
            new Point(this.Dibujo.Width, this.Dibujo.Height), new Point(0, this.Dibujo.Height), new Point(0, pp21.Y)
          };
      e.Graphics.FillPolygon(Brushes.Moccasin, point);
      e.Graphics.DrawLine(p, pp21, pp12);
      e.Graphics.DrawLine(p, pp12, pp13);
      e.Graphics.DrawLine(p, pp13, pp24);
      e.Graphics.DrawLine(p, this.Dibujo.Width, pp24.Y, pp24.X, pp24.Y);
      e.Graphics.DrawLine(p, 0, pp21.Y, pp21.X, pp21.Y);

      // cota y
      Point startpoint = new Point((b / 2) + pp12.X, pp12.Y);
      Point endpoint = new Point(startpoint.X, pp11.Y);
      Point ps1, ps2;
      ps1 = new Point(startpoint.X - 4, startpoint.Y - 4);
      ps2 = new Point(startpoint.X + 4, startpoint.Y - 4);

      point = new[] { ps1, ps2, startpoint };

      e.Graphics.FillPolygon(black, point);

      ps1 = new Point(endpoint.X - 4, endpoint.Y + 4);
      ps2 = new Point(endpoint.X + 4, endpoint.Y + 4);
      point = new[] { ps1, ps2, endpoint };
      e.Graphics.FillPolygon(black, point);
      e.Graphics.DrawLine(p, startpoint, endpoint);
      startpoint.X = startpoint.X + 3;
      startpoint.Y = endpoint.Y - 5 + (y / 2);
      e.Graphics.DrawString("y = " + this.y.ToString(), CotaY, black, startpoint);

      // cota Ab
      startpoint.X = pp12.X;
      endpoint.X = pp13.X;
      startpoint.Y = pp12.Y + 10;
      endpoint.Y = pp13.Y + 10;

      if (!(this.TBAnchoSolera.Text == "0"))
      {
        e.Graphics.DrawString("b = " + this.TBAnchoSolera.Text, CotaY, black, startpoint.X - 5 + (b / 2), startpoint.Y + 11);
        ps1 = new Point(endpoint.X - 4, endpoint.Y + 4);
        ps2 = new Point(endpoint.X - 4, endpoint.Y - 4);

        point = new[] { ps1, ps2, endpoint };
        e.Graphics.FillPolygon(black, point);

        ps1 = new Point(startpoint.X + 4, startpoint.Y + 4);
        ps2 = new Point(startpoint.X + 4, startpoint.Y - 4);

        point = new[] { ps1, ps2, startpoint };
        e.Graphics.FillPolygon(black, point);
      }

      e.Graphics.DrawLine(p, startpoint, endpoint);

      // z1
      startpoint = new Point(pp11.X, pp11.Y + MitadLineH);
      endpoint = new Point(startpoint.X + (int)(MitadLineH * this.K1), startpoint.Y);
      point = new[] { pp11, startpoint, endpoint };

      e.Graphics.FillPolygon(Brushes.Silver, point);
      e.Graphics.DrawPolygon(p, point);
      if (!(this.K1 == 0))
      {
        e.Graphics.DrawString("1", CotaY, black, new PointF(pp11.X - 12, pp11.Y + (MitadLineH / 2) - 6));
        e.Graphics.DrawString("z1 = " + Convert.ToString(this.K1), CotaY, black, endpoint.X - 36 - (int)((MitadLineH / 2) * this.K1), endpoint.Y + 5);
      }

      // z2
      startpoint = new Point(pp14.X, pp14.Y + MitadLineH);
      endpoint = new Point(startpoint.X - (int)(MitadLineH * this.K2), startpoint.Y);
      point = new[] { pp14, startpoint, endpoint };

      e.Graphics.FillPolygon(Brushes.Silver, point);
      e.Graphics.DrawPolygon(p, point);
      if (!(this.K2 == 0))
      {
        e.Graphics.DrawString("1", CotaY, black, pp14.X + 3, pp14.Y + (MitadLineH / 2) - 6);
        e.Graphics.DrawString("z2 = " + Convert.ToString(this.K2), CotaY, black, endpoint.X + (int)((MitadLineH / 2) * this.K2), endpoint.Y + 5);
      }
    }

    private void ButtonGenerarReporte_Click(object sender, EventArgs e)
    {
      var d = new SaveFileDialog();
      string pathDestino;
      d.Filter = "*.pdf;|*.pdf;|Todos los archivos(*.*)|*.*";
      d.RestoreDirectory = true;
      d.Title = "Guardar";
      bool hasError;
      do
      {
        hasError = false;

        if (d.ShowDialog() != DialogResult.OK)
        {
          return;
        }

        pathDestino = d.FileName;
        if (System.IO.File.Exists(pathDestino))
        {
          hasError = new System.IO.FileInfo(pathDestino).IsLocked();
          if (hasError)
            MyMessageBox.Show("Archivo", "No es posible sobreescribir el archivo ya que otra aplicación lo esta usando.", MyMessageBoxIcon.Error);
        }
      }
      while (hasError);

      System.IO.FileStream fileStream = new System.IO.FileStream(System.IO.Path.GetTempPath() + @"CalculoDeCanal.pdf", System.IO.FileMode.Create, System.IO.FileAccess.Write);
      System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenviTo.Resources.Reportes.CalculoDeCanal.pdf").CopyTo(fileStream);
      fileStream.Close();

      iTextSharp.text.pdf.PdfReader pdfPlantilla = new iTextSharp.text.pdf.PdfReader(System.IO.Path.GetTempPath() + "CalculoDeCanal.pdf");
      iTextSharp.text.Document doc = new iTextSharp.text.Document(pdfPlantilla.GetPageSizeWithRotation(1));

      fileStream = new System.IO.FileStream(pathDestino, System.IO.FileMode.Create, System.IO.FileAccess.Write);
      iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, fileStream);
      doc.Open();

      iTextSharp.text.pdf.PdfContentByte pdfContentByte = writer.DirectContent;

      iTextSharp.text.pdf.PdfPTable pdfPTableDatos = new iTextSharp.text.pdf.PdfPTable(4);
      pdfPTableDatos.TotalWidth = 300f;
      iTextSharp.text.Font fuenteCabecera = new iTextSharp.text.Font(iTextSharp.text.pdf.BaseFont.CreateFont("Times-Roman", iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.EMBEDDED), 14f, iTextSharp.text.Font.NORMAL, new iTextSharp.text.BaseColor(255, 255, 255));
      iTextSharp.text.Font fuenteContenido = new iTextSharp.text.Font(iTextSharp.text.pdf.BaseFont.CreateFont("Times-Roman", iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.EMBEDDED), 12f, iTextSharp.text.Font.NORMAL, new iTextSharp.text.BaseColor(69, 64, 68));

      iTextSharp.text.pdf.PdfPCell cellTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Datos", fuenteCabecera));
      cellTitulo.Colspan = 4;
      cellTitulo.HorizontalAlignment = 1;
      cellTitulo.BackgroundColor = new iTextSharp.text.BaseColor(46, 116, 181);
      pdfPTableDatos.AddCell(cellTitulo);

      string[][] dataDatos =
                  {
                    new[] { $"Caudal: {Convert.ToDouble(this.TBCaudal.Text).ToString("F")} m³/s", $"Rugosidad: {Convert.ToDouble(this.TBRugosidad.Text).ToString("N3")} adim" },
                    new[] { $"Ancho de Solera: {Convert.ToDouble(this.TBAnchoSolera.Text).ToString("F")} m", $"Pendiente: {Convert.ToDouble(this.TBPendiente.Text).ToString("N3")} m/m" },
                    new[] { $"z1: {Convert.ToDouble(this.TBK1.Text).ToString("F")} adim", $"Alfa: {Convert.ToDouble(this.TBAlfa.Text).ToString("F")} adim" },
                    new[] { $"z2: {Convert.ToDouble(this.TBK2.Text).ToString("F")} adim", $"Borde Libre: {Convert.ToDouble(this.TBBordeLibre.Text).ToString("F")} cm" },
                  };

      for (int i = 0; i < dataDatos.Length; i++)
      {
        var pdfPCell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dataDatos[i][0], fuenteContenido));
        pdfPCell.Colspan = 2;
        pdfPCell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
        pdfPCell.Padding = 5;
        pdfPCell.BackgroundColor = i % 2 == 0 ? new iTextSharp.text.BaseColor(255, 255, 255) : new iTextSharp.text.BaseColor(230, 230, 230);
        pdfPTableDatos.AddCell(pdfPCell);
        pdfPCell.Phrase = new iTextSharp.text.Phrase(dataDatos[i][1], fuenteContenido);
        pdfPTableDatos.AddCell(pdfPCell);
      }

      pdfPTableDatos.WriteSelectedRows(0, -1, 45, 475, pdfContentByte);

      using (var bitm = new Bitmap(this.Dibujo.ClientSize.Width, this.Dibujo.ClientSize.Height))
      {
        using (var ms1 = new System.IO.MemoryStream())
        {
          this.Dibujo.DrawToBitmap(bitm, this.Dibujo.ClientRectangle);
          bitm.Save(ms1, System.Drawing.Imaging.ImageFormat.Bmp);

          var imagen = iTextSharp.text.Image.GetInstance(ms1.ToArray());
          imagen.ScaleAbsolute(300, 250);
          imagen.SetAbsolutePosition(45, 100);
          pdfContentByte.AddImage(imagen);
        }
      }

      iTextSharp.text.pdf.BaseFont bf1 = iTextSharp.text.pdf.BaseFont.CreateFont("Times-Roman", iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.EMBEDDED);
      pdfContentByte.SetColorFill(new iTextSharp.text.BaseColor(0, 0, 255));
      pdfContentByte.SetFontAndSize(bf1, 12);
      pdfContentByte.BeginText();
      pdfContentByte.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, "--- Tirante Normal", 45, 300, 0);
      pdfContentByte.EndText();

      iTextSharp.text.pdf.BaseFont bf2 = iTextSharp.text.pdf.BaseFont.CreateFont("Times-Roman", iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.EMBEDDED);
      pdfContentByte.SetColorFill(new iTextSharp.text.BaseColor(255, 0, 0));
      pdfContentByte.SetFontAndSize(bf2, 12);
      pdfContentByte.BeginText();
      pdfContentByte.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, "--- Tirante Crítico", 260, 300, 0);
      pdfContentByte.EndText();

      iTextSharp.text.pdf.PdfPTable pdfPTableNum11 = new iTextSharp.text.pdf.PdfPTable(1);
      pdfPTableNum11.TotalWidth = 195f;
      iTextSharp.text.pdf.PdfPCell cellees1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Resultados Tirante Normal", fuenteCabecera));

      cellees1.HorizontalAlignment = 1;

      cellees1.BackgroundColor = new iTextSharp.text.BaseColor(46, 116, 181);
      pdfPTableNum11.AddCell(cellees1);
      string[] dataNum11 =
                {
                    $"Tirante Normal: {Convert.ToDouble(this.TBTiranteNormal.Text).ToString("N3")} m",
                    $"Área Hidráulica: {Convert.ToDouble(this.TBAreaHidraulicaNormal.Text).ToString("N3")} m²",
                    $"Espejo de Agua: {Convert.ToDouble(this.TBEspejoAguaNormal.Text).ToString("N3")} m",
                    $"Número de Froude: {Convert.ToDouble(this.TBNumeroFroudeNormal.Text).ToString("N3")} adim",
                    $"Périmetro: {Convert.ToDouble(this.TBPerimetroNormal.Text).ToString("N3")} m",
                    $"Radio Hidráulico: {Convert.ToDouble(this.TBRadioHidraulicoNormal.Text).ToString("N3")} m",
                    $"Velocidad: {Convert.ToDouble(this.TBVelocidadNormal.Text).ToString("N3")} m/s",
                    $"Energía Especifica: {Convert.ToDouble(this.TBEnergiaEspecificaNormal.Text).ToString("N3")} m",
                };

      for (int i = 0; i < dataNum11.Length; i++)
      {
        var pdfPCell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dataNum11[i], fuenteContenido));

        pdfPCell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
        pdfPCell.Padding = 5;
        pdfPCell.BackgroundColor = i % 2 == 0 ? new iTextSharp.text.BaseColor(255, 255, 255) : new iTextSharp.text.BaseColor(230, 230, 230);
        pdfPTableNum11.AddCell(pdfPCell);
      }

      pdfPTableNum11.WriteSelectedRows(0, -1, 350, 475, pdfContentByte);

      iTextSharp.text.pdf.PdfPTable pdfPTableNum12 = new iTextSharp.text.pdf.PdfPTable(1);
      pdfPTableNum12.TotalWidth = 195f;
      iTextSharp.text.pdf.PdfPCell cellees2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Resultados Tirante Crítico", fuenteCabecera));

      cellees2.HorizontalAlignment = 1;

      cellees2.BackgroundColor = new iTextSharp.text.BaseColor(46, 116, 181);
      pdfPTableNum12.AddCell(cellees2);
      string[] dataNum12 =
                 {
                    $"Tirante Crítico: {Convert.ToDouble(this.TBTiranteCritico.Text).ToString("N3")} m",
                    $"Área Hidráulica: {Convert.ToDouble(this.TBAreaHidraulicaCritico.Text).ToString("N3")} m²",
                    $"Espejo de Agua: {Convert.ToDouble(this.TBEspejoAguaCritico.Text).ToString("N3")} m",
                    $"Número de Froude: {Convert.ToDouble(this.TBNumeroFroudeCritico.Text).ToString("N3")} adim",
                    $"Périmetro: {Convert.ToDouble(this.TBPerimetroCritico.Text).ToString("N3")} m",
                    $"Radio Hidráulico: {Convert.ToDouble(this.TBRadioHidraulicoCritico.Text).ToString("N3")} m",
                    $"Velocidad: {Convert.ToDouble(this.TBVelocidadCritico.Text).ToString("N3")} m/s",
                    $"Energía Especifica: {Convert.ToDouble(this.TBEnergiaEspecificaCritico.Text).ToString("N3")} m",
                };

      for (int i = 0; i < dataNum12.Length; i++)
      {
        var pdfPCell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dataNum12[i], fuenteContenido));

        pdfPCell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
        pdfPCell.Padding = 5;
        pdfPCell.BackgroundColor = i % 2 == 0 ? new iTextSharp.text.BaseColor(255, 255, 255) : new iTextSharp.text.BaseColor(230, 230, 230);
        pdfPTableNum12.AddCell(pdfPCell);
      }

      pdfPTableNum12.WriteSelectedRows(0, -1, 550, 475, pdfContentByte);

      using (System.IO.MemoryStream jpegStream = new System.IO.MemoryStream())
      {
        this.CGraficaEnergia.SaveImage(jpegStream, ChartImageFormat.Bmp);
        var img = iTextSharp.text.Image.GetInstance(jpegStream.ToArray());
        img.ScaleAbsolute(400, 175);
        img.SetAbsolutePosition(350, 90);
        pdfContentByte.AddImage(img);
      }

      // Carga plantilla
      iTextSharp.text.pdf.PdfImportedPage pdfPlantillaPag = writer.GetImportedPage(pdfPlantilla, 1);
      pdfContentByte.AddTemplate(pdfPlantillaPag, 0, 0);
      doc.Close();
      fileStream.Close();
      writer.Close();
      pdfPlantilla.Close();

      if (System.IO.File.Exists(pathDestino))
      {
        System.Diagnostics.Process.Start(pathDestino);
      }

      System.IO.File.Delete(System.IO.Path.GetTempPath() + "CalculoDeCanal.pdf");
    }

    private void TextBoxLostFocusEnter(object sender, EventArgs e)
    {
      this.Dibujo.Focus();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #pragma warning disable IDE1006
    #pragma warning disable SA1097
    #pragma warning disable SA1121
    #pragma warning disable SA1401
    private void InitializeComponent()
    {
      ChartArea chartArea1 = new ChartArea();
      Series series1 = new Series();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormularioParaCalculoCanalesPluvial));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.label1 = new System.Windows.Forms.Label();
      this.TBCaudal = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.TBAnchoSolera = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.TBK1 = new System.Windows.Forms.TextBox();
      this.label15 = new System.Windows.Forms.Label();
      this.TBK2 = new System.Windows.Forms.TextBox();
      this.TBRugosidad = new System.Windows.Forms.TextBox();
      this.TBPendiente = new System.Windows.Forms.TextBox();
      this.TBAlfa = new System.Windows.Forms.TextBox();
      this.TBBordeLibre = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.label26 = new System.Windows.Forms.Label();
      this.GBTN = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.TBEnergiaEspecificaNormal = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.TBVelocidadNormal = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.TBRadioHidraulicoNormal = new System.Windows.Forms.TextBox();
      this.label11 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.TBPerimetroNormal = new System.Windows.Forms.TextBox();
      this.TBTiranteNormal = new System.Windows.Forms.TextBox();
      this.TBAreaHidraulicaNormal = new System.Windows.Forms.TextBox();
      this.TBEspejoAguaNormal = new System.Windows.Forms.TextBox();
      this.TBNumeroFroudeNormal = new System.Windows.Forms.TextBox();
      this.BTCalcular = new System.Windows.Forms.Button();
      this.CGraficaEnergia = new System.Windows.Forms.DataVisualization.Charting.Chart();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.TBEnergiaEspecificaCritico = new System.Windows.Forms.TextBox();
      this.label25 = new System.Windows.Forms.Label();
      this.label24 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.TBVelocidadCritico = new System.Windows.Forms.TextBox();
      this.label23 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.TBRadioHidraulicoCritico = new System.Windows.Forms.TextBox();
      this.label20 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.TBPerimetroCritico = new System.Windows.Forms.TextBox();
      this.TBTiranteCritico = new System.Windows.Forms.TextBox();
      this.TBAreaHidraulicaCritico = new System.Windows.Forms.TextBox();
      this.TBEspejoAguaCritico = new System.Windows.Forms.TextBox();
      this.TBNumeroFroudeCritico = new System.Windows.Forms.TextBox();
      this.Dibujo = new System.Windows.Forms.PictureBox();
      this.label27 = new System.Windows.Forms.Label();
      this.label28 = new System.Windows.Forms.Label();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.ButtonGenerarReporte = new System.Windows.Forms.Button();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
      this.groupBox1.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.GBTN.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CGraficaEnergia)).BeginInit();
      this.groupBox2.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Dibujo)).BeginInit();
      this.groupBox3.SuspendLayout();
      this.tableLayoutPanel4.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.tableLayoutPanel5.SuspendLayout();
      this.SuspendLayout();

      //
      // groupBox1
      //
      this.groupBox1.Controls.Add(this.tableLayoutPanel1);
      this.groupBox1.Location = new System.Drawing.Point(7, 7);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(359, 137);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Datos ";

      //
      // tableLayoutPanel1
      //
      this.tableLayoutPanel1.ColumnCount = 5;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.TBCaudal, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.TBAnchoSolera, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.TBK1, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.label15, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.TBK2, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.TBRugosidad, 3, 0);
      this.tableLayoutPanel1.Controls.Add(this.TBPendiente, 3, 1);
      this.tableLayoutPanel1.Controls.Add(this.TBAlfa, 3, 2);
      this.tableLayoutPanel1.Controls.Add(this.TBBordeLibre, 3, 3);
      this.tableLayoutPanel1.Controls.Add(this.label4, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.label5, 2, 1);
      this.tableLayoutPanel1.Controls.Add(this.label16, 2, 2);
      this.tableLayoutPanel1.Controls.Add(this.label26, 2, 3);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 17);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 5;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(353, 117);
      this.tableLayoutPanel1.TabIndex = 16;

      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label1.Location = new System.Drawing.Point(3, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(124, 29);
      this.label1.TabIndex = 0;
      this.label1.Text = "Caudal (m³/s):";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBCaudal
      //
      this.TBCaudal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBCaudal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBCaudal.Location = new System.Drawing.Point(133, 3);
      this.TBCaudal.Name = "TBCaudal";
      this.TBCaudal.Size = new System.Drawing.Size(44, 23);
      this.TBCaudal.TabIndex = 5;
      this.TBCaudal.Text = "5";
      this.TBCaudal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBCaudal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBGasto_KeyPress);
      this.TBCaudal.Leave += new System.EventHandler(this.TBGasto_Leave);

      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label2.Location = new System.Drawing.Point(3, 29);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(124, 29);
      this.label2.TabIndex = 1;
      this.label2.Text = "Ancho de Solera (m):";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBAnchoSolera
      //
      this.TBAnchoSolera.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBAnchoSolera.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBAnchoSolera.Location = new System.Drawing.Point(133, 32);
      this.TBAnchoSolera.Name = "TBAnchoSolera";
      this.TBAnchoSolera.Size = new System.Drawing.Size(44, 23);
      this.TBAnchoSolera.TabIndex = 6;
      this.TBAnchoSolera.Text = "1";
      this.TBAnchoSolera.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBAnchoSolera.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBSolera_KeyPress);
      this.TBAnchoSolera.Leave += new System.EventHandler(this.TBSolera_Leave);

      //
      // label3
      //
      this.label3.AutoSize = true;
      this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label3.Location = new System.Drawing.Point(3, 58);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(124, 29);
      this.label3.TabIndex = 2;
      this.label3.Text = "z1 (adim):";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBK1
      //
      this.TBK1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBK1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBK1.Location = new System.Drawing.Point(133, 61);
      this.TBK1.Name = "TBK1";
      this.TBK1.Size = new System.Drawing.Size(44, 23);
      this.TBK1.TabIndex = 8;
      this.TBK1.Text = "1";
      this.TBK1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBK1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBK1_KeyPress);
      this.TBK1.Leave += new System.EventHandler(this.TBK1_Leave);

      //
      // label15
      //
      this.label15.AutoSize = true;
      this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label15.Location = new System.Drawing.Point(3, 87);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(124, 29);
      this.label15.TabIndex = 10;
      this.label15.Text = "z2 (adim):";
      this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBK2
      //
      this.TBK2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBK2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBK2.Location = new System.Drawing.Point(133, 90);
      this.TBK2.Name = "TBK2";
      this.TBK2.Size = new System.Drawing.Size(44, 23);
      this.TBK2.TabIndex = 11;
      this.TBK2.Text = "1";
      this.TBK2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBK2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBK2_KeyPress);
      this.TBK2.Leave += new System.EventHandler(this.TBK2_Leave);

      //
      // TBRugosidad
      //
      this.TBRugosidad.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBRugosidad.Location = new System.Drawing.Point(298, 3);
      this.TBRugosidad.Name = "TBRugosidad";
      this.TBRugosidad.Size = new System.Drawing.Size(44, 23);
      this.TBRugosidad.TabIndex = 7;
      this.TBRugosidad.Text = "0.015";
      this.TBRugosidad.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBRugosidad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBRugosidad_KeyPress);
      this.TBRugosidad.Leave += new System.EventHandler(this.TBRugosidad_Leave);

      //
      // TBPendiente
      //
      this.TBPendiente.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBPendiente.Location = new System.Drawing.Point(298, 32);
      this.TBPendiente.Name = "TBPendiente";
      this.TBPendiente.Size = new System.Drawing.Size(44, 23);
      this.TBPendiente.TabIndex = 9;
      this.TBPendiente.Text = "0.005";
      this.TBPendiente.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBPendiente.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBPendiente_KeyPress);
      this.TBPendiente.Leave += new System.EventHandler(this.TBPendiente_Leave);

      //
      // TBAlfa
      //
      this.TBAlfa.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBAlfa.Location = new System.Drawing.Point(298, 61);
      this.TBAlfa.Name = "TBAlfa";
      this.TBAlfa.Size = new System.Drawing.Size(44, 23);
      this.TBAlfa.TabIndex = 13;
      this.TBAlfa.Text = "1";
      this.TBAlfa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBAlfa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBAlfa_KeyPress);
      this.TBAlfa.Leave += new System.EventHandler(this.TBAlfa_Leave);

      //
      // TBBordeLibre
      //
      this.TBBordeLibre.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBBordeLibre.Location = new System.Drawing.Point(298, 90);
      this.TBBordeLibre.Name = "TBBordeLibre";
      this.TBBordeLibre.Size = new System.Drawing.Size(44, 23);
      this.TBBordeLibre.TabIndex = 15;
      this.TBBordeLibre.Text = "30";
      this.TBBordeLibre.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBBordeLibre.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBSuperficieSeca_KeyPress);

      //
      // label4
      //
      this.label4.AutoSize = true;
      this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label4.Location = new System.Drawing.Point(183, 0);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(109, 29);
      this.label4.TabIndex = 3;
      this.label4.Text = "Rugosidad (adim):";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label5
      //
      this.label5.AutoSize = true;
      this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label5.Location = new System.Drawing.Point(183, 29);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(109, 29);
      this.label5.TabIndex = 4;
      this.label5.Text = "Pendiente (m/m):";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label16
      //
      this.label16.AutoSize = true;
      this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label16.Location = new System.Drawing.Point(183, 58);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(109, 29);
      this.label16.TabIndex = 12;
      this.label16.Text = "Alfa (adim): ";
      this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label26
      //
      this.label26.AutoSize = true;
      this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label26.Location = new System.Drawing.Point(183, 87);
      this.label26.Name = "label26";
      this.label26.Size = new System.Drawing.Size(109, 29);
      this.label26.TabIndex = 14;
      this.label26.Text = "Bordo Libre (cm): ";
      this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // GBTN
      //
      this.GBTN.Controls.Add(this.tableLayoutPanel2);
      this.GBTN.Location = new System.Drawing.Point(372, 7);
      this.GBTN.Name = "GBTN";
      this.GBTN.Size = new System.Drawing.Size(250, 250);
      this.GBTN.TabIndex = 1;
      this.GBTN.TabStop = false;
      this.GBTN.Text = "Resultados Tirante Normal";
      this.GBTN.Enter += new System.EventHandler(this.groupBox2_Enter);

      //
      // tableLayoutPanel2
      //
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.39344F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.60656F));
      this.tableLayoutPanel2.Controls.Add(this.TBEnergiaEspecificaNormal, 1, 7);
      this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.label7, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.label14, 0, 7);
      this.tableLayoutPanel2.Controls.Add(this.TBVelocidadNormal, 1, 6);
      this.tableLayoutPanel2.Controls.Add(this.label8, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.label9, 0, 3);
      this.tableLayoutPanel2.Controls.Add(this.TBRadioHidraulicoNormal, 1, 5);
      this.tableLayoutPanel2.Controls.Add(this.label11, 0, 4);
      this.tableLayoutPanel2.Controls.Add(this.label13, 0, 6);
      this.tableLayoutPanel2.Controls.Add(this.label12, 0, 5);
      this.tableLayoutPanel2.Controls.Add(this.TBPerimetroNormal, 1, 4);
      this.tableLayoutPanel2.Controls.Add(this.TBTiranteNormal, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.TBAreaHidraulicaNormal, 1, 1);
      this.tableLayoutPanel2.Controls.Add(this.TBEspejoAguaNormal, 1, 2);
      this.tableLayoutPanel2.Controls.Add(this.TBNumeroFroudeNormal, 1, 3);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 9;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(244, 230);
      this.tableLayoutPanel2.TabIndex = 0;

      //
      // TBEnergiaEspecificaNormal
      //
      this.TBEnergiaEspecificaNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBEnergiaEspecificaNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBEnergiaEspecificaNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBEnergiaEspecificaNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBEnergiaEspecificaNormal.Location = new System.Drawing.Point(164, 206);
      this.TBEnergiaEspecificaNormal.Name = "TBEnergiaEspecificaNormal";
      this.TBEnergiaEspecificaNormal.ReadOnly = true;
      this.TBEnergiaEspecificaNormal.Size = new System.Drawing.Size(77, 23);
      this.TBEnergiaEspecificaNormal.TabIndex = 17;
      this.TBEnergiaEspecificaNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBEnergiaEspecificaNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBEnergiaEspecificaNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // label6
      //
      this.label6.AutoSize = true;
      this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label6.Location = new System.Drawing.Point(3, 0);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(155, 29);
      this.label6.TabIndex = 0;
      this.label6.Text = "Tirante Normal (m):";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label7
      //
      this.label7.AutoSize = true;
      this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label7.Location = new System.Drawing.Point(3, 29);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(155, 29);
      this.label7.TabIndex = 1;
      this.label7.Text = "Área Hidráulica (m²):";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label14
      //
      this.label14.AutoSize = true;
      this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label14.Location = new System.Drawing.Point(3, 203);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(155, 29);
      this.label14.TabIndex = 16;
      this.label14.Text = "Energía Especifica (m):";
      this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBVelocidadNormal
      //
      this.TBVelocidadNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBVelocidadNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBVelocidadNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBVelocidadNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBVelocidadNormal.Location = new System.Drawing.Point(164, 177);
      this.TBVelocidadNormal.Name = "TBVelocidadNormal";
      this.TBVelocidadNormal.ReadOnly = true;
      this.TBVelocidadNormal.Size = new System.Drawing.Size(77, 23);
      this.TBVelocidadNormal.TabIndex = 15;
      this.TBVelocidadNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBVelocidadNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBVelocidadNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // label8
      //
      this.label8.AutoSize = true;
      this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label8.Location = new System.Drawing.Point(3, 58);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(155, 29);
      this.label8.TabIndex = 2;
      this.label8.Text = "Espejo de Agua (m):";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label9
      //
      this.label9.AutoSize = true;
      this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label9.Location = new System.Drawing.Point(3, 87);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(155, 29);
      this.label9.TabIndex = 3;
      this.label9.Text = "Número de Froude (adim):";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBRadioHidraulicoNormal
      //
      this.TBRadioHidraulicoNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBRadioHidraulicoNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBRadioHidraulicoNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBRadioHidraulicoNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBRadioHidraulicoNormal.Location = new System.Drawing.Point(164, 148);
      this.TBRadioHidraulicoNormal.Name = "TBRadioHidraulicoNormal";
      this.TBRadioHidraulicoNormal.ReadOnly = true;
      this.TBRadioHidraulicoNormal.Size = new System.Drawing.Size(77, 23);
      this.TBRadioHidraulicoNormal.TabIndex = 13;
      this.TBRadioHidraulicoNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBRadioHidraulicoNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBRadioHidraulicoNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // label11
      //
      this.label11.AutoSize = true;
      this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label11.Location = new System.Drawing.Point(3, 116);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(155, 29);
      this.label11.TabIndex = 10;
      this.label11.Text = "Périmetro (m):";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label13
      //
      this.label13.AutoSize = true;
      this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label13.Location = new System.Drawing.Point(3, 174);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(155, 29);
      this.label13.TabIndex = 14;
      this.label13.Text = "Velocidad (m/s):";
      this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label12
      //
      this.label12.AutoSize = true;
      this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label12.Location = new System.Drawing.Point(3, 145);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(155, 29);
      this.label12.TabIndex = 12;
      this.label12.Text = "Radio Hidráulico (m):";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBPerimetroNormal
      //
      this.TBPerimetroNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBPerimetroNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBPerimetroNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBPerimetroNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBPerimetroNormal.Location = new System.Drawing.Point(164, 119);
      this.TBPerimetroNormal.Name = "TBPerimetroNormal";
      this.TBPerimetroNormal.ReadOnly = true;
      this.TBPerimetroNormal.Size = new System.Drawing.Size(77, 23);
      this.TBPerimetroNormal.TabIndex = 11;
      this.TBPerimetroNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBPerimetroNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBPerimetroNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // TBTiranteNormal
      //
      this.TBTiranteNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBTiranteNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBTiranteNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBTiranteNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBTiranteNormal.Location = new System.Drawing.Point(164, 3);
      this.TBTiranteNormal.Name = "TBTiranteNormal";
      this.TBTiranteNormal.ReadOnly = true;
      this.TBTiranteNormal.Size = new System.Drawing.Size(77, 23);
      this.TBTiranteNormal.TabIndex = 5;
      this.TBTiranteNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBTiranteNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBTiranteNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // TBAreaHidraulicaNormal
      //
      this.TBAreaHidraulicaNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBAreaHidraulicaNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBAreaHidraulicaNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBAreaHidraulicaNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBAreaHidraulicaNormal.Location = new System.Drawing.Point(164, 32);
      this.TBAreaHidraulicaNormal.Name = "TBAreaHidraulicaNormal";
      this.TBAreaHidraulicaNormal.ReadOnly = true;
      this.TBAreaHidraulicaNormal.Size = new System.Drawing.Size(77, 23);
      this.TBAreaHidraulicaNormal.TabIndex = 6;
      this.TBAreaHidraulicaNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBAreaHidraulicaNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBAreaHidraulicaNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // TBEspejoAguaNormal
      //
      this.TBEspejoAguaNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBEspejoAguaNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBEspejoAguaNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBEspejoAguaNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBEspejoAguaNormal.Location = new System.Drawing.Point(164, 61);
      this.TBEspejoAguaNormal.Name = "TBEspejoAguaNormal";
      this.TBEspejoAguaNormal.ReadOnly = true;
      this.TBEspejoAguaNormal.Size = new System.Drawing.Size(77, 23);
      this.TBEspejoAguaNormal.TabIndex = 7;
      this.TBEspejoAguaNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBEspejoAguaNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBEspejoAguaNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // TBNumeroFroudeNormal
      //
      this.TBNumeroFroudeNormal.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBNumeroFroudeNormal.Cursor = System.Windows.Forms.Cursors.No;
      this.TBNumeroFroudeNormal.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBNumeroFroudeNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBNumeroFroudeNormal.Location = new System.Drawing.Point(164, 90);
      this.TBNumeroFroudeNormal.Name = "TBNumeroFroudeNormal";
      this.TBNumeroFroudeNormal.ReadOnly = true;
      this.TBNumeroFroudeNormal.Size = new System.Drawing.Size(77, 23);
      this.TBNumeroFroudeNormal.TabIndex = 8;
      this.TBNumeroFroudeNormal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBNumeroFroudeNormal.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);
      this.TBNumeroFroudeNormal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FiltrarNumeros);

      //
      // BTCalcular
      //
      this.BTCalcular.Location = new System.Drawing.Point(778, 491);
      this.BTCalcular.Name = "BTCalcular";
      this.BTCalcular.Size = new System.Drawing.Size(100, 34);
      this.BTCalcular.TabIndex = 2;
      this.BTCalcular.Text = "Cerrar";
      this.BTCalcular.UseVisualStyleBackColor = true;
      this.BTCalcular.Click += new System.EventHandler(this.BTCalcular_Click);

      //
      // CGraficaEnergia
      //
      chartArea1.Name = "ChartArea1";
      this.CGraficaEnergia.ChartAreas.Add(chartArea1);
      this.CGraficaEnergia.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CGraficaEnergia.Location = new System.Drawing.Point(3, 3);
      this.CGraficaEnergia.Name = "CGraficaEnergia";
      this.tableLayoutPanel4.SetRowSpan(this.CGraficaEnergia, 2);
      series1.ChartArea = "ChartArea1";
      series1.Name = "Series1";
      this.CGraficaEnergia.Series.Add(series1);
      this.CGraficaEnergia.Size = new System.Drawing.Size(494, 200);
      this.CGraficaEnergia.TabIndex = 6;
      this.CGraficaEnergia.Text = "chart1";

      //
      // groupBox2
      //
      this.groupBox2.Controls.Add(this.tableLayoutPanel3);
      this.groupBox2.Location = new System.Drawing.Point(625, 7);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(250, 250);
      this.groupBox2.TabIndex = 7;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Resultados Tirante Crítico";

      //
      // tableLayoutPanel3
      //
      this.tableLayoutPanel3.ColumnCount = 2;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.65657F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.34343F));
      this.tableLayoutPanel3.Controls.Add(this.TBEnergiaEspecificaCritico, 1, 7);
      this.tableLayoutPanel3.Controls.Add(this.label25, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.label24, 0, 1);
      this.tableLayoutPanel3.Controls.Add(this.label17, 0, 7);
      this.tableLayoutPanel3.Controls.Add(this.TBVelocidadCritico, 1, 6);
      this.tableLayoutPanel3.Controls.Add(this.label23, 0, 2);
      this.tableLayoutPanel3.Controls.Add(this.label22, 0, 3);
      this.tableLayoutPanel3.Controls.Add(this.TBRadioHidraulicoCritico, 1, 5);
      this.tableLayoutPanel3.Controls.Add(this.label20, 0, 4);
      this.tableLayoutPanel3.Controls.Add(this.label18, 0, 6);
      this.tableLayoutPanel3.Controls.Add(this.label19, 0, 5);
      this.tableLayoutPanel3.Controls.Add(this.TBPerimetroCritico, 1, 4);
      this.tableLayoutPanel3.Controls.Add(this.TBTiranteCritico, 1, 0);
      this.tableLayoutPanel3.Controls.Add(this.TBAreaHidraulicaCritico, 1, 1);
      this.tableLayoutPanel3.Controls.Add(this.TBEspejoAguaCritico, 1, 2);
      this.tableLayoutPanel3.Controls.Add(this.TBNumeroFroudeCritico, 1, 3);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 9;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.Size = new System.Drawing.Size(244, 230);
      this.tableLayoutPanel3.TabIndex = 0;

      //
      // TBEnergiaEspecificaCritico
      //
      this.TBEnergiaEspecificaCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBEnergiaEspecificaCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBEnergiaEspecificaCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBEnergiaEspecificaCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBEnergiaEspecificaCritico.Location = new System.Drawing.Point(163, 206);
      this.TBEnergiaEspecificaCritico.Name = "TBEnergiaEspecificaCritico";
      this.TBEnergiaEspecificaCritico.ReadOnly = true;
      this.TBEnergiaEspecificaCritico.Size = new System.Drawing.Size(78, 23);
      this.TBEnergiaEspecificaCritico.TabIndex = 17;
      this.TBEnergiaEspecificaCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBEnergiaEspecificaCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // label25
      //
      this.label25.AutoSize = true;
      this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label25.Location = new System.Drawing.Point(3, 0);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(154, 29);
      this.label25.TabIndex = 0;
      this.label25.Text = "Tirante Crítico (m):";
      this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label24
      //
      this.label24.AutoSize = true;
      this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label24.Location = new System.Drawing.Point(3, 29);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(154, 29);
      this.label24.TabIndex = 1;
      this.label24.Text = "Área Hidráulica (m²):";
      this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label17
      //
      this.label17.AutoSize = true;
      this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label17.Location = new System.Drawing.Point(3, 203);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(154, 29);
      this.label17.TabIndex = 16;
      this.label17.Text = "Energía Especifica (m):";
      this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBVelocidadCritico
      //
      this.TBVelocidadCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBVelocidadCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBVelocidadCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBVelocidadCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBVelocidadCritico.Location = new System.Drawing.Point(163, 177);
      this.TBVelocidadCritico.Name = "TBVelocidadCritico";
      this.TBVelocidadCritico.ReadOnly = true;
      this.TBVelocidadCritico.Size = new System.Drawing.Size(78, 23);
      this.TBVelocidadCritico.TabIndex = 15;
      this.TBVelocidadCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBVelocidadCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // label23
      //
      this.label23.AutoSize = true;
      this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label23.Location = new System.Drawing.Point(3, 58);
      this.label23.Name = "label23";
      this.label23.Size = new System.Drawing.Size(154, 29);
      this.label23.TabIndex = 2;
      this.label23.Text = "Espejo de Agua (m):";
      this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label22
      //
      this.label22.AutoSize = true;
      this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label22.Location = new System.Drawing.Point(3, 87);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(154, 29);
      this.label22.TabIndex = 3;
      this.label22.Text = "Número de Froude (adim):";
      this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBRadioHidraulicoCritico
      //
      this.TBRadioHidraulicoCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBRadioHidraulicoCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBRadioHidraulicoCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBRadioHidraulicoCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBRadioHidraulicoCritico.Location = new System.Drawing.Point(163, 148);
      this.TBRadioHidraulicoCritico.Name = "TBRadioHidraulicoCritico";
      this.TBRadioHidraulicoCritico.ReadOnly = true;
      this.TBRadioHidraulicoCritico.Size = new System.Drawing.Size(78, 23);
      this.TBRadioHidraulicoCritico.TabIndex = 13;
      this.TBRadioHidraulicoCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBRadioHidraulicoCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // label20
      //
      this.label20.AutoSize = true;
      this.label20.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label20.Location = new System.Drawing.Point(3, 116);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(154, 29);
      this.label20.TabIndex = 10;
      this.label20.Text = "Périmetro (m):";
      this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label18
      //
      this.label18.AutoSize = true;
      this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label18.Location = new System.Drawing.Point(3, 174);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(154, 29);
      this.label18.TabIndex = 14;
      this.label18.Text = "Velocidad (m/s):";
      this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // label19
      //
      this.label19.AutoSize = true;
      this.label19.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label19.Location = new System.Drawing.Point(3, 145);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(154, 29);
      this.label19.TabIndex = 12;
      this.label19.Text = "Radio Hidráulico (m):";
      this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

      //
      // TBPerimetroCritico
      //
      this.TBPerimetroCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBPerimetroCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBPerimetroCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBPerimetroCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBPerimetroCritico.Location = new System.Drawing.Point(163, 119);
      this.TBPerimetroCritico.Name = "TBPerimetroCritico";
      this.TBPerimetroCritico.ReadOnly = true;
      this.TBPerimetroCritico.Size = new System.Drawing.Size(78, 23);
      this.TBPerimetroCritico.TabIndex = 11;
      this.TBPerimetroCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBPerimetroCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // TBTiranteCritico
      //
      this.TBTiranteCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBTiranteCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBTiranteCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBTiranteCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBTiranteCritico.Location = new System.Drawing.Point(163, 3);
      this.TBTiranteCritico.Name = "TBTiranteCritico";
      this.TBTiranteCritico.ReadOnly = true;
      this.TBTiranteCritico.Size = new System.Drawing.Size(78, 23);
      this.TBTiranteCritico.TabIndex = 5;
      this.TBTiranteCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBTiranteCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // TBAreaHidraulicaCritico
      //
      this.TBAreaHidraulicaCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBAreaHidraulicaCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBAreaHidraulicaCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBAreaHidraulicaCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBAreaHidraulicaCritico.Location = new System.Drawing.Point(163, 32);
      this.TBAreaHidraulicaCritico.Name = "TBAreaHidraulicaCritico";
      this.TBAreaHidraulicaCritico.ReadOnly = true;
      this.TBAreaHidraulicaCritico.Size = new System.Drawing.Size(78, 23);
      this.TBAreaHidraulicaCritico.TabIndex = 6;
      this.TBAreaHidraulicaCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBAreaHidraulicaCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // TBEspejoAguaCritico
      //
      this.TBEspejoAguaCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBEspejoAguaCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBEspejoAguaCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBEspejoAguaCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBEspejoAguaCritico.Location = new System.Drawing.Point(163, 61);
      this.TBEspejoAguaCritico.Name = "TBEspejoAguaCritico";
      this.TBEspejoAguaCritico.ReadOnly = true;
      this.TBEspejoAguaCritico.Size = new System.Drawing.Size(78, 23);
      this.TBEspejoAguaCritico.TabIndex = 7;
      this.TBEspejoAguaCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBEspejoAguaCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // TBNumeroFroudeCritico
      //
      this.TBNumeroFroudeCritico.BackColor = System.Drawing.Color.WhiteSmoke;
      this.TBNumeroFroudeCritico.Cursor = System.Windows.Forms.Cursors.No;
      this.TBNumeroFroudeCritico.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBNumeroFroudeCritico.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
      this.TBNumeroFroudeCritico.Location = new System.Drawing.Point(163, 90);
      this.TBNumeroFroudeCritico.Name = "TBNumeroFroudeCritico";
      this.TBNumeroFroudeCritico.ReadOnly = true;
      this.TBNumeroFroudeCritico.Size = new System.Drawing.Size(78, 23);
      this.TBNumeroFroudeCritico.TabIndex = 8;
      this.TBNumeroFroudeCritico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TBNumeroFroudeCritico.Enter += new System.EventHandler(this.TextBoxLostFocusEnter);

      //
      // Dibujo
      //
      this.tableLayoutPanel5.SetColumnSpan(this.Dibujo, 2);
      this.Dibujo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Dibujo.Location = new System.Drawing.Point(3, 32);
      this.Dibujo.Name = "Dibujo";
      this.Dibujo.Size = new System.Drawing.Size(344, 283);
      this.Dibujo.TabIndex = 8;
      this.Dibujo.TabStop = false;
      this.Dibujo.Paint += new System.Windows.Forms.PaintEventHandler(this.Dibujo_Paint);

      //
      // label27
      //
      this.label27.AutoSize = true;
      this.label27.BackColor = System.Drawing.Color.White;
      this.label27.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
      this.label27.ForeColor = System.Drawing.Color.Blue;
      this.label27.Location = new System.Drawing.Point(3, 0);
      this.label27.Name = "label27";
      this.label27.Size = new System.Drawing.Size(169, 29);
      this.label27.TabIndex = 9;
      this.label27.Text = "- - -  Tirante Normal";
      this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      //
      // label28
      //
      this.label28.AutoSize = true;
      this.label28.BackColor = System.Drawing.Color.White;
      this.label28.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
      this.label28.ForeColor = System.Drawing.Color.Red;
      this.label28.Location = new System.Drawing.Point(178, 0);
      this.label28.Name = "label28";
      this.label28.Size = new System.Drawing.Size(169, 29);
      this.label28.TabIndex = 10;
      this.label28.Text = "- - -  Tirante Crítico";
      this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      //
      // groupBox3
      //
      this.groupBox3.Controls.Add(this.tableLayoutPanel4);
      this.groupBox3.Location = new System.Drawing.Point(372, 259);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(506, 226);
      this.groupBox3.TabIndex = 11;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Resultados";

      //
      // tableLayoutPanel4
      //
      this.tableLayoutPanel4.ColumnCount = 1;
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel4.Controls.Add(this.CGraficaEnergia, 0, 0);
      this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 17);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      this.tableLayoutPanel4.RowCount = 2;
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel4.Size = new System.Drawing.Size(500, 206);
      this.tableLayoutPanel4.TabIndex = 0;

      //
      // ButtonGenerarReporte
      //
      this.ButtonGenerarReporte.Location = new System.Drawing.Point(10, 491);
      this.ButtonGenerarReporte.Name = "ButtonGenerarReporte";
      this.ButtonGenerarReporte.Size = new System.Drawing.Size(125, 34);
      this.ButtonGenerarReporte.TabIndex = 12;
      this.ButtonGenerarReporte.Text = "Generar Reporte";
      this.ButtonGenerarReporte.UseVisualStyleBackColor = true;
      this.ButtonGenerarReporte.Click += new System.EventHandler(this.ButtonGenerarReporte_Click);

      //
      // groupBox4
      //
      this.groupBox4.Controls.Add(this.tableLayoutPanel5);
      this.groupBox4.Location = new System.Drawing.Point(7, 147);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(356, 338);
      this.groupBox4.TabIndex = 13;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Canal";

      //
      // tableLayoutPanel5
      //
      this.tableLayoutPanel5.BackColor = System.Drawing.Color.White;
      this.tableLayoutPanel5.ColumnCount = 2;
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel5.Controls.Add(this.Dibujo, 0, 1);
      this.tableLayoutPanel5.Controls.Add(this.label28, 1, 0);
      this.tableLayoutPanel5.Controls.Add(this.label27, 0, 0);
      this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 17);
      this.tableLayoutPanel5.Name = "tableLayoutPanel5";
      this.tableLayoutPanel5.RowCount = 2;
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel5.Size = new System.Drawing.Size(350, 318);
      this.tableLayoutPanel5.TabIndex = 0;

      //
      // FormularioParaCalculoCanalesPluvial
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(889, 537);
      this.Controls.Add(this.groupBox4);
      this.Controls.Add(this.ButtonGenerarReporte);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.BTCalcular);
      this.Controls.Add(this.GBTN);
      this.Controls.Add(this.groupBox1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(905, 575);
      this.MinimumSize = new System.Drawing.Size(905, 575);
      this.Name = "FormularioParaCalculoCanalesPluvial";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = " Cálculo de Canales ";
      this.groupBox1.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.GBTN.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CGraficaEnergia)).EndInit();
      this.groupBox2.ResumeLayout(false);
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Dibujo)).EndInit();
      this.groupBox3.ResumeLayout(false);
      this.tableLayoutPanel4.ResumeLayout(false);
      this.groupBox4.ResumeLayout(false);
      this.tableLayoutPanel5.ResumeLayout(false);
      this.tableLayoutPanel5.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
