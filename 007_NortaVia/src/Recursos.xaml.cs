/*
 * Code-behind for a XAML resource dictionary; the constructor loads its markup.
 */
using System.Windows;

namespace NortaVia
{
    public partial class Recursos : ResourceDictionary
    {
        public Recursos()
        {
            InitializeComponent();
        }
    }
}
