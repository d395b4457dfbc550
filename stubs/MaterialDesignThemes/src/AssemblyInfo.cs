// Stand-in for MaterialDesignThemes.Wpf (not served by any registry here): VentanaPrincipal.CargarDlls loads this file from the plug-in's folder; no member is used.
[assembly: System.Reflection.AssemblyTitle("MaterialDesignThemes.Wpf")]
