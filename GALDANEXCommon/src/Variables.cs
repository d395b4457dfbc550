namespace GALDANEXCommon
{
    /// <summary>
    /// Names of the program and of its modules: each module keeps its database in the drawing
    /// under the program's entry of the named objects dictionary.
    /// </summary>
    public static class Variables
    {
        public const string ProgramaPrincipal = "GALDANEX";

        public const string ModuloSistemasPresurizados = "SistemasPresurizados";

        public const string ModuloTopografia = "Topografia";
    }
}
