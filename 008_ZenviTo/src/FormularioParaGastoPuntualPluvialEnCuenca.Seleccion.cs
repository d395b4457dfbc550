/*
 * Defines, nested in the form, the states a selection can be in: nothing yet, or, for each target,
 * selecting, selected or not selected.
 */
using System.Windows.Forms;



using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using ApplicationServices = Autodesk.AutoCAD.ApplicationServices.Application;


namespace ZenviTo
{
    partial class FormularioParaGastoPuntualPluvialEnCuenca : Form
    {
        /// <summary>
        /// Members take implicit integer values from 0 upward in declaration order, so reordering
        /// them changes their numbers.
        /// </summary>
        internal enum Seleccion
        {
            /// <summary>
            /// As value 0, Ninguna is the default of any unassigned Seleccion field.
            /// </summary>
            Ninguna,
            /// <summary>
            /// Each target follows one triple: a Seleccionando state, then its Seleccionada and
            /// NoSeleccionada outcomes.
            /// </summary>
            SeleccionandoCuencaOEstacion,
            CuencaOEstacionSeleccionanda,
            CuencaOEstacionNoSeleccionada,
            SeleccionandoSuperficie,
            SuperficieSeleccionada,
            SuperficieNoSeleccionada,
            SeleccionandoAreaParaCoeficienteDeEscurrimiento,
            AreaParaCoeficienteDeEscurrimientoSeleccionada,
            AreaParaCoeficienteDeEscurrimientoNoSeleccionada,
            SeleccionandoAreaParaCurvaDeEscurrimiento,
            AreaParaCurvaDeEscurrimientoSeleccionada,
            AreaParaCurvaDeEscurrimientoNoSeleccionada,
            /// <summary>
            /// The three channel travel-time targets repeat that triple with Uno, Dos and Tres.
            /// </summary>
            SeleccionandoCauceTiempoDeViajeUno,
            CauceTiempoDeViajeUnoSeleccionado,
            CauceTiempoDeViajeUnoNoSeleccionado,
            SeleccionandoCauceTiempoDeViajeDos,
            CauceTiempoDeViajeDosSeleccionado,
            CauceTiempoDeViajeDosNoSeleccionado,
            SeleccionandoCauceTiempoDeViajeTres,
            CauceTiempoDeViajeTresSeleccionado,
            CauceTiempoDeViajeTresNoSeleccionado,
        }
    }
}
