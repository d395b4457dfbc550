using GALDANEXCommon;
using RalmeRio;

namespace TorraRix
{
    /// <summary>The topography module's database of the open drawing, shared by every function class.</summary>
    public static class AccesoDB
    {
        private static ServicioDatosT instancia;

        public static ServicioDatosT Instancia => instancia ?? (instancia = new ServicioDatosT(Variables.ModuloTopografia));
    }
}
