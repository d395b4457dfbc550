/*
 * Shows a form built entirely by its designer layout, with no added logic.
 */
using System.Windows.Forms;

namespace VelviLia.Formularios
{
    public partial class FormularioParaLaInsercionDeDetalles : Form
    {
        public FormularioParaLaInsercionDeDetalles()
        {
            InitializeComponent();
        }
    }
}
