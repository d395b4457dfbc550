/*
 * Dialogs for a pressurised network's settings and elements, plus a few small pickers. Most of
 * them only hand one object to a shared property grid dialog, which edits that object in place, so
 * the caller reads the changes through its own reference. The curve list saves through ESistema
 * and ServicioDatosSP right after the curve editor returns OK. The palette and about dialogs stand
 * alone.
 */
using MileLio.AutoCAD;
using MileLio.SPE.Complementos;
using MileLio.SPE.ElementosFisicos;
using RalmeRio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZennoZa.Elementos;

namespace VelviLia.Formularios
{
    /// <summary>
    /// Dialog that edits the public properties of one element in a property grid; the element is
    /// changed in place and the caller keeps the changes only on OK.
    /// </summary>
    public class FormularioDePropiedades : Form
    {
        /// <summary>
        /// Protected so derived dialogs can refresh it; whatever SelectedObject holds is written to
        /// directly by the grid.
        /// </summary>
        protected readonly PropertyGrid Propiedades = new PropertyGrid { Dock = DockStyle.Fill };

        public FormularioDePropiedades(string Titulo, object Elemento)
        {
            Text = Titulo;
            Size = new Size(420, 560);
            StartPosition = FormStartPosition.CenterScreen;
            Propiedades.SelectedObject = Elemento;
            // Both buttons carry a DialogResult, so a click closes the modal dialog with that
            // result without a handler.
            var Aceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var Cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var Botones = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            Botones.Controls.AddRange(new Control[] { Aceptar, Cancelar });
            // The fill grid is added before the bottom panel; docking lays out later-added
            // controls first, so the panel keeps its strip and the grid takes the rest.
            Controls.Add(Propiedades);
            Controls.Add(Botones);
            // Enter presses Aceptar and Escape presses Cancelar.
            AcceptButton = Aceptar;
            CancelButton = Cancelar;
        }
    }

    public class FormularioParaLaConfiguracionDelSistema : FormularioDePropiedades
    {
        public Sistema Sistema { get; }

        /// <summary>Without a network a new blank one is made, to be filled from the lines afterwards.</summary>
        public FormularioParaLaConfiguracionDelSistema(Sistema Sistema) : this(Sistema ?? ESistema.CrearSistema(), 0) { }
        /// <summary>
        /// The public constructor resolves a null network once and passes that same instance here.
        /// This way the base grid and the Sistema property refer to one object; the int only tells
        /// the two signatures apart.
        /// </summary>
        private FormularioParaLaConfiguracionDelSistema(Sistema Sistema, int _) : base("Configuración del sistema", Sistema) { this.Sistema = Sistema; }

        /// <summary>A new network gets its ten layers on and red, and its three text styles.</summary>
        public void AsignarRed(bool Nueva)
        {
            // An existing network keeps its layers and styles untouched.
            if (!Nueva) return;
            // All ten layers are switched on and given red from the media Colors set, one by one.
            foreach (var Capa in new[] { Sistema.CapaDeConexion_Anotaciones, Sistema.CapaDeTuberia_Anotacion, Sistema.CapaDeConexion_Numeracion, Sistema.CapaDeTuberia_Bomba, Sistema.CapaDeConexion_Simbolo, Sistema.CapaDeConexion_Embalse, Sistema.CapaDeConexion_Deposito, Sistema.CapaDeTuberia_Linea, Sistema.CapaDeTuberia_Valvula, Sistema.CapaDeTuberia_SentidoDeFlujo }) { Capa.Act = true; Capa.Color = System.Windows.Media.Colors.Red; }
            // The three style names share a prefix of the module value, the network Id and
            // _EstiloTexto. For Id X, the connection annotation style is the module value followed
            // by _X_EstiloTexto_Conexion_Anotacion, and all three styles get the same font text.
            string Nombre = GALDANEXCommon.Variables.ModuloSistemasPresurizados + "_" + Sistema.Id + "_EstiloTexto";
            Sistema.EstiloTextoDeConexion_Anotacion = new EstiloTexto { Nombre = Nombre + "_Conexion_Anotacion", Fuente = "Arial Narrow, 3pt" };
            Sistema.EstiloTextoDeConexion_Numeracion = new EstiloTexto { Nombre = Nombre + "_Conexion_Numeracion", Fuente = "Arial Narrow, 3pt" };
            Sistema.EstiloTextoDeTuberia_Anotacion = new EstiloTexto { Nombre = Nombre + "_Tuberia_Anotacion", Fuente = "Arial Narrow, 3pt" };
        }
    }

    public class FormularioParaLaConfiguracionDeOpciones : FormularioDePropiedades
    {
        public Opciones Opciones { get; }
        /// <summary>
        /// The grid edits the network's Opciones object itself, and the property exposes that same
        /// instance.
        /// </summary>
        public FormularioParaLaConfiguracionDeOpciones(Sistema Sistema) : base("Opciones de cálculo", Sistema.Opciones) { Opciones = Sistema.Opciones; }
    }

    public class FormularioParaLaConfiguracionDeConexion : FormularioDePropiedades
    {
        public FormularioParaLaConfiguracionDeConexion(Conexion Conexion, Sistema Sistema, ServicioDatosSP SD) : base("Conexión " + Conexion.Nombre, Conexion) { }
    }

    public class FormularioParaLaConfiguracionDeTuberia : FormularioDePropiedades
    {
        readonly Tuberia Tuberia;
        public FormularioParaLaConfiguracionDeTuberia(Sistema Sistema, Tuberia Tuberia) : base("Tubería " + Tuberia.Nombre, Tuberia) { this.Tuberia = Tuberia; }
        /// <summary>
        /// Returns the same pipe the grid edited, since the grid already wrote into it.
        /// </summary>
        public object CargarValoresATuberia() => Tuberia;
    }

    public class FormularioParaLaConfiguracionDeEmbalse : FormularioDePropiedades
    {
        public FormularioParaLaConfiguracionDeEmbalse(Embalse Embalse, Sistema Sistema) : base("Embalse " + Embalse.Nombre, Embalse) { }
    }

    public class FormularioParaLaConfiguracionDeDeposito : FormularioDePropiedades
    {
        public FormularioParaLaConfiguracionDeDeposito(Deposito Deposito, Sistema Sistema) : base("Depósito " + Deposito.Nombre, Deposito) { }
    }

    public class FormularioParaLaConfiguracionDeValvula : FormularioDePropiedades
    {
        readonly Valvula Valvula;
        public FormularioParaLaConfiguracionDeValvula(Valvula Valvula, Sistema Sistema, ServicioDatosSP SD) : base("Válvula " + Valvula.Nombre, Valvula) { this.Valvula = Valvula; }
        /// <summary>
        /// Returns the same valve the grid edited.
        /// </summary>
        public Valvula CargarValoresAValvula() => Valvula;
    }

    public class FormularioParaLaConfiguracionDeBomba : FormularioDePropiedades
    {
        public FormularioParaLaConfiguracionDeBomba(Bomba Bomba, Sistema Sistema, ServicioDatosSP SD) : base("Bomba " + Bomba.Nombre, Bomba) { }
        /// <summary>The grid already wrote the values into the pump.</summary>
        public void CargarInformacionABomba() => Propiedades.Refresh();
    }

    public class FormularioParaLaConfiguracionDeDatosDeProyecto : FormularioDePropiedades
    {
        readonly Sistema Sistema;
        public FormularioParaLaConfiguracionDeDatosDeProyecto(Sistema Sistema) : base("Datos de proyecto", Sistema) { this.Sistema = Sistema; }
        /// <summary>Diameter keys of the network's pipes, each once.</summary>
        public List<string> GetMateriales() => Sistema.Tuberias.Select(x => x.ClaveDiametro).Distinct().ToList();
    }

    public class FormularioParaLaConfiguracionDePatronDeDemanda : FormularioDePropiedades
    {
        public FormularioParaLaConfiguracionDePatronDeDemanda(Sistema Sistema, Patron Patron, ServicioDatosSP SD) : base("Patrón " + Patron.Nombre, Patron) { }
    }

    /// <summary>Lists the network's curves; a new or picked one opens in the curve editor and is saved with the network.</summary>
    public class FormularioParaLaSeleccionDeCurvas : Form
    {
        readonly ListBox Lista = new ListBox { Dock = DockStyle.Fill };

        public FormularioParaLaSeleccionDeCurvas(ServicioDatosSP SD, Sistema Sistema)
        {
            Text = "Curvas";
            var Nueva = new Button { Text = "Nueva", Dock = DockStyle.Bottom };
            var Editar = new Button { Text = "Editar", Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { Lista, Editar, Nueva });
            // Rebuilds the list from the network's curve names; it runs at start and after each
            // saved change.
            Action Cargar = () => { Lista.Items.Clear(); Lista.Items.AddRange(Sistema.Curvas.Select(x => (object)x.Nombre).ToArray()); };
            Nueva.Click += (s, e) =>
            {
                // A new curve is named C plus one more than the current count, so with three
                // curves it is C4. It is added to the network, and the network saved, only if the
                // editor returns OK.
                var Curva = new Curva { Id = LiteDB.ObjectId.NewObjectId(), IdPadre = Sistema.Id, FechaCreacion = DateTime.Now, Nombre = "C" + (Sistema.Curvas.Count + 1), Descripcion = "", Tipo = "", Puntos = new List<Tuple<double, double>>() };
                if (new FormularioParaLaConfiguracionDeCurvas(ref Curva, Sistema, SD).ShowDialog() == DialogResult.OK) { Sistema.Curvas.Add(Curva); ESistema.ActualizarSistema(SD, Sistema); Cargar(); }
            };
            Editar.Click += (s, e) =>
            {
                // The selected name looks up the curve; only a found curve opens the editor, and
                // after OK the whole network is saved and the list reloaded.
                var Curva = ESistema.BuscarCurva(Sistema, Lista.SelectedItem as string);
                if (Curva != null && new FormularioParaLaConfiguracionDeCurvas(ref Curva, Sistema, SD).ShowDialog() == DialogResult.OK) { ESistema.ActualizarSistema(SD, Sistema); Cargar(); }
            };
            Cargar();
        }
    }

    /// <summary>Offers the standard colours in groups of five, blue to red first.</summary>
    public class FormularioParaLaSeleccionDePaletaDeColor : Form
    {
        public Color[] Colores { get; private set; }
        /// <summary>
        /// Each row is one palette of five colours; the list shows its colour names joined by
        /// commas, for example Blue, Cyan, Lime, Yellow, Red.
        /// </summary>
        static readonly Color[][] Paletas =
        {
            new[] { Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red },
            new[] { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue },
            new[] { Color.White, Color.LightGray, Color.Gray, Color.DimGray, Color.Black },
        };

        public FormularioParaLaSeleccionDePaletaDeColor()
        {
            Text = "Paleta de color";
            var Lista = new ListBox { Dock = DockStyle.Fill };
            Lista.Items.AddRange(Paletas.Select(p => (object)string.Join(", ", p.Select(c => c.Name))).ToArray());
            var Aceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { Lista, Aceptar });
            // The first palette starts selected.
            Lista.SelectedIndex = 0;
            // Colores is set however the dialog closes; with no selection (-1) it falls back to
            // the first palette.
            FormClosing += (s, e) => Colores = Paletas[Math.Max(Lista.SelectedIndex, 0)];
        }
    }

    public class FormularioParaVerAcercaDe : Form
    {
        public FormularioParaVerAcercaDe()
        {
            Text = "Acerca de";
            // The version shown is that of the assembly that holds Comandos.
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "GALDANEX Sistemas Presurizados\nVERSION: " + typeof(Comandos).Assembly.GetName().Version });
        }
    }
}
