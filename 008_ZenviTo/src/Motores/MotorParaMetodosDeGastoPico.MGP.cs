namespace ZenviTo
{
    internal partial class MotorParaMetodosDeGastoPico
    {
        /// <summary>
        /// Peak flow methods, in the order of the Metodo* constants and NombreDeMetodos.
        /// </summary>
        internal enum MGP
        {
            RacionalAmericano = MetodoRacionalAmericano,
            TR55 = MetodoTR55,
            VenTChow = MetodoVenTChow,
            HUT = MetodoHUT,
        }
    }

    /// <summary>
    /// TR-55 storm types, in the order of MotorParaMetodosDeGastoPico.TR55.NombresTiposDeTormenta.
    /// </summary>
    internal enum TipoDeTormenta
    {
        I,
        IA,
        II,
        III,
    }

    internal partial class GastoPuntualPluvialEnTramo
    {
        internal partial class Superficie
        {
            internal TipoDeTormenta TipoDeTormenta
            {
                get => (TipoDeTormenta)IndiceDeTipoDeTormenta;
                set => IndiceDeTipoDeTormenta = (int)value;
            }
        }
    }
}
