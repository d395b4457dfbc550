namespace ZenviTo
{
    internal partial class FormularioParaGastoPuntualPluvialEnTramo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tracks which step of the drawing selection the dialog is in. Ninguna comes first and so
        /// has the value 0, which is also the default of a field of this type. After it, each step
        /// has three members in the same order: Seleccionando… while the user picks on the drawing,
        /// …Seleccionada/…Seleccionado once a pick exists, and …NoSeleccionada/…NoSeleccionado
        /// while the step's data is shown but not yet filled. There are seven such steps: cuenca o
        /// estación, superficie, the runoff coefficient area, the runoff curve area, and
        /// travel-time channels one, two and three. That gives 22 members with values 0 to 21. No
        /// values are set by hand, so each one follows declaration order. Inserting or moving a
        /// member renumbers everything after it. Keep each new step as a full group of three, so
        /// that every step keeps the same shape.
        /// </summary>
        internal enum Seleccion
        {
            /// <summary>
            /// No hay nada seleccionado ni se está seleccionando nada
            /// </summary>
            Ninguna,
            /// <summary>
            /// El usuario está seleccionando la cuenca o estación hidrológica sobre el dibujo
            /// </summary>
            SeleccionandoCuencaOEstacion,
            /// <summary>
            /// El usuario presiona el botón de «Seleccionar cuenca o estación» o presionó el botón de «Regresar a selección» y se le regresó la interfaz cuenca o estación en modo nuevo pero ya ha seleccionado  antes una cuenca o estación
            /// </summary>
            CuencaOEstacionSeleccionanda,
            /// <summary>
            /// Muestra los datos de cuenca de e__ subcuenca (o estación hidrológica) del tramo y todavía no ha llenado los datos de superficie así que todavía no la ha seleccionado
            /// </summary>
            CuencaOEstacionNoSeleccionada,
            /// <summary>
            /// El usuario está seleccionando la superficie sobre el dibujo
            /// </summary>
            SeleccionandoSuperficie,
            /// <summary>
            /// El usuario seleccionó una superficie, ya sea anteriormente ó justo ahorita sobre el dibujo y también llenó los datos en la interfaz o ya mostraba una antes
            /// </summary>
            SuperficieSeleccionada,
            /// <summary>
            /// Muestra los datos de superficie del tramo y todavía no ha llenado los datos de superficie así que todavía no la ha seleccionado
            /// </summary>
            SuperficieNoSeleccionada,
            /// <summary>
            /// El usuario está seleccionando el área de un polígono sobre el dibujo
            /// </summary>
            SeleccionandoAreaParaCoeficienteDeEscurrimiento,
            /// <summary>
            /// El usuario seleccionó el área de un polígono, ya sea anteriormente ó justo ahorita sobre el dibujo
            /// </summary>
            AreaParaCoeficienteDeEscurrimientoSeleccionada,
            /// <summary>
            /// Muestra los datos de coeficiente de escurrimiento del tramo y todavía no ha llenado los datos de coeficiente de escurrimiento así que todavía no la ha seleccionado
            /// </summary>
            AreaParaCoeficienteDeEscurrimientoNoSeleccionada,
            /// <summary>
            /// El usuario está seleccionando el área de un polígono sobre el dibujo
            /// </summary>
            SeleccionandoAreaParaCurvaDeEscurrimiento,
            /// <summary>
            /// El usuario seleccionó el área de un polígono, ya sea anteriormente ó justo ahorita sobre el dibujo
            /// </summary>
            AreaParaCurvaDeEscurrimientoSeleccionada,
            /// <summary>
            /// Muestra los datos de curva de escurrimiento del tramo y todavía no ha llenado los datos de curva de escurrimiento así que todavía no la ha seleccionado
            /// </summary>
            AreaParaCurvaDeEscurrimientoNoSeleccionada,
            /// <summary>
            /// El usuario está seleccionando el cauce sobre el que va a calcular el gasto sobre el dibujo
            /// </summary>
            SeleccionandoCauceTiempoDeViajeUno,
            /// <summary>
            /// El usuario seleccionó el cauce, ya sea anteriormente ó justo ahorita sobre el dibujo
            /// </summary>
            CauceTiempoDeViajeUnoSeleccionado,
            /// <summary>
            /// Muestra los datos del cauce de tiempo de viaje del tramo y todavía no ha llenado los datos del cauce así que todavía no la ha seleccionado
            /// </summary>
            CauceTiempoDeViajeUnoNoSeleccionado,
            /// <summary>
            /// El usuario está seleccionando el cauce sobre el que va a calcular el gasto sobre el dibujo
            /// </summary>
            SeleccionandoCauceTiempoDeViajeDos,
            /// <summary>
            /// El usuario seleccionó el cauce, ya sea anteriormente ó justo ahorita sobre el dibujo
            /// </summary>
            CauceTiempoDeViajeDosSeleccionado,
            /// <summary>
            /// Muestra los datos del cauce de tiempo de viaje del tramo y todavía no ha llenado los datos del cauce así que todavía no la ha seleccionado
            /// </summary>
            CauceTiempoDeViajeDosNoSeleccionado,
            /// <summary>
            /// El usuario está seleccionando el cauce sobre el que va a calcular el gasto sobre el dibujo
            /// </summary>
            SeleccionandoCauceTiempoDeViajeTres,
            /// <summary>
            /// El usuario seleccionó el cauce, ya sea anteriormente ó justo ahorita sobre el dibujo
            /// </summary>
            CauceTiempoDeViajeTresSeleccionado,
            /// <summary>
            /// Muestra los datos del cauce de tiempo de viaje del tramo y todavía no ha llenado los datos del cauce así que todavía no la ha seleccionado
            /// </summary>
            CauceTiempoDeViajeTresNoSeleccionado
        }
    }
}
