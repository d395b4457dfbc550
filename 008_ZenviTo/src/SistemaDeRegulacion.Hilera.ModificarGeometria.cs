/*
 * Lets the user edit a regulation system's connections and rows in AutoCAD, and reloads a row's
 * chambers and lower trunk polylines from handles stored in its properties. Each command starts
 * from a keyword prompt or an entity selection, and most commands repeat. The connection commands
 * loop while their worker returns true. The row commands loop until the user dismisses a prompt.
 * Connection edits walk the Anterior/Siguiente chain of rows, set each row's trunk shaft
 * (PozoTroncalSuperior/Inferior) and branch flag (DerivacionSuperior/Inferior), and then call
 * ActualizarTroncales. Row edits create, delete, disable or re-enable rows and then call
 * ActualizarCamaras.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using BraroMex;
using System.Windows.Forms;
using System.Drawing;

namespace ZenviTo
{
    internal partial class SistemaDeRegulacion
    {
        internal partial class Hilera : GALDANEXObjeto
        {
            /// <summary>
            /// Rebuilds the Camaras list from the "Camaras" property, which holds handles joined by
            /// '_'. Each handle is parsed as a base-10 long and looked up in the drawing database.
            /// Handles that fail to parse, are unknown or point to erased objects are skipped. Each
            /// chamber found is moved to the system's layer and given the chamber style. An empty
            /// property opens no transaction and adds nothing.
            /// </summary>
            internal void RecuperarCamaras()
            {
                // The raw property is wrapped in a one-element array so the same variable can
                // later hold the split result.
                string[] CamarasAuxiliar = { GALDANEXPropiedades["Camaras"] };
                if (CamarasAuxiliar[0].Length > 0)
                {
                    // For example, "1A2_1A3" becomes two entries, and an entry that is not a
                    // decimal number is later dropped by long.TryParse.
                    CamarasAuxiliar = CamarasAuxiliar[0].Split(new char[] { '_' });
                    using (Transaction TransactionParaRecuperar = Documento.Database.TransactionManager.StartTransaction())
                    {
                        foreach (var Handle in CamarasAuxiliar)
                        {
                            if (long.TryParse(Handle, out long HandleValue) && Documento.Database.TryGetObjectId(new Handle(HandleValue), out ObjectId ObjectId) && !ObjectId.IsErased)
                            {
                                // The object is opened ForWrite because its Layer and style are
                                // changed. The reference is also kept in Camaras after the
                                // transaction ends.
                                var Camara = TransactionParaRecuperar.GetObject(ObjectId, OpenMode.ForWrite) as BlockReference;
                                Camara.Layer = SistemaDeRegulacion.Capa.Nombre;
                                SistemaDeRegulacion.EstiloDeCamaras.Aplicar(Camara);
                                Camaras.Add(Camara);
                            }
                        }
                        // The commit is what makes the layer and style changes persist. Disposing
                        // the transaction without committing would roll them back.
                        TransactionParaRecuperar.Commit();
                    }
                }
            }
            /// <summary>
            /// Works like RecuperarCamaras, but reads the "TroncalInferior" property. It only moves
            /// each polyline to the system layer, without applying a style, and appends it to
            /// TroncalInferior.
            /// </summary>
            internal void RecuperarTrocalInferior()
            {
                string[] TroncalInferiorAuxiliar = { GALDANEXPropiedades["TroncalInferior"] };
                if (TroncalInferiorAuxiliar[0].Length > 0)
                {
                    TroncalInferiorAuxiliar = TroncalInferiorAuxiliar[0].Split(new char[] { '_' });
                    using (Transaction TransactionParaRecuperar = Documento.Database.TransactionManager.StartTransaction())
                    {
                        foreach (var Handle in TroncalInferiorAuxiliar)
                        {
                            if (long.TryParse(Handle, out long HandleValue) && Documento.Database.TryGetObjectId(new Handle(HandleValue), out ObjectId ObjectId) && !ObjectId.IsErased)
                            {
                                var Polyline = TransactionParaRecuperar.GetObject(ObjectId, OpenMode.ForWrite) as Polyline;
                                Polyline.Layer = SistemaDeRegulacion.Capa.Nombre;
                                TroncalInferior.Add(Polyline);
                            }
                        }
                        TransactionParaRecuperar.Commit();
                    }
                }
            }
            internal enum TipoDeTroncal
            {
                EnTee,
                ALaIzquierda,
                ALaDerecha,
                Vertical,
                Horizontal,
                Ninguna
            }
            /// <summary>
            /// Centres the cursor and asks whether to insert or delete a connection. The chosen
            /// worker is then called again and again until it returns false, which happens when a
            /// selection is cancelled or a shaft is rejected for entrada/salida reasons.
            /// </summary>
            internal static void ModificarGeometriaConexion(Documento Documento)
            {
                Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                var ResultadoQueDeseaRealizar = Documento.IndicaPalabra("¿Que deseas realizar?", new[] { "Insertar", "Eliminar" }, "Insertar");
                if (ResultadoQueDeseaRealizar.Status == PromptStatus.OK)
                {
                    switch (ResultadoQueDeseaRealizar.StringResult)
                    {
                        case "Insertar":
                            // The loop body is empty on purpose: all the work and the user
                            // interaction happen inside the call, and its return value decides
                            // whether to continue.
                            while (ModificarGeometriaInsertarConexion(Documento))
                            {
                            }
                            break;
                        case "Eliminar":
                            while (ModificarGeometriaEliminarConexion(Documento))
                            {
                            }
                            break;
                    }
                }
            }
            /// <summary>
            /// Handles one connection insertion. It returns true to keep the command loop going,
            /// including after warnings, and false to stop it. Which lid of the row was picked
            /// chooses the side: the upper lid goes to the upper branch, and any other lid goes to
            /// the lower branch.
            /// </summary>
            internal static bool ModificarGeometriaInsertarConexion(Documento Documento, FormularioParaSistemaDeRegulacionEntradaSalida FormularioParaSistemaDeRegulacionEntradaSalida = null)
            {
                var Auxiliar = Documento.SeleccionaSistemaDeRegulacionTapa();
                if (Auxiliar.Item1 == null) { return false; }
                var Hilera = Auxiliar.Item1;
                var SistemaDeRegulacion = Hilera.SistemaDeRegulacion;
                // A form passed in overrides the system's own entrada/salida options. These values
                // are used for the checks below and are forwarded to ActualizarTroncales.
                var OmitirCaracteristicasDeEntrada = FormularioParaSistemaDeRegulacionEntradaSalida != null ? FormularioParaSistemaDeRegulacionEntradaSalida.OmitirCaracteristicasDeEntrada : SistemaDeRegulacion.OmitirCaracteristicasDeEntrada;
                var ConsiderarUnicamenteDren = FormularioParaSistemaDeRegulacionEntradaSalida != null ? FormularioParaSistemaDeRegulacionEntradaSalida.ConsiderarUnicamenteDren : SistemaDeRegulacion.ConsiderarUnicamenteDren;
                var TapaSeleccionada = Auxiliar.Item2;
                // Only an exact match with TapaSuperior counts as upper. Every other lid the
                // selection returns is handled as lower.
                if (Hilera.TapaSuperior == TapaSeleccionada)
                {
                    if (Hilera.TienePozoSuperior)
                    {
                        MyMessageBox.Show("Sistema de Regulación", "La Tapa tiene Pozo.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                    else if (Hilera.TienePozoTroncalSuperior)
                    {
                        // The row already belongs to a trunk, so it is only marked as a branch
                        // point and its trunk is refreshed, without asking for a shaft.
                        Hilera.DerivacionSuperior = true;
                        Hilera.ActualizarTroncalSuperior();
                        return true;
                    }
                    // Cancelling the shaft selection ends the command loop.
                    var Auxiliar2 = Documento.SeleccionaSistemaDeRegulacionPozo();
                    if (Auxiliar2.Item1 == null) { return false; }
                    var Pozo = Auxiliar2.Item1;
                    if (Pozo.EsEntrada && OmitirCaracteristicasDeEntrada)
                    {
                        MyMessageBox.Show("Pozo de Entrada", $"No es posible insertar conexiones al pozo de entrada.{MyMessageBox.NewLineX2}Se están omitiendo características de entrada.", MyMessageBoxIcon.Warning);
                        return false;
                    }
                    else if (Pozo.EsSalida && ConsiderarUnicamenteDren)
                    {
                        MyMessageBox.Show("Pozo de Salida", $"No es posible insertar conexiones al pozo de salida.{MyMessageBox.NewLineX2}Se está considerando únicamente el Dren.", MyMessageBoxIcon.Warning);
                        return false;
                    }
                    else if (Pozo.Hilera.TienePozoSuperior && Pozo.Hilera.PozoSuperior == Pozo && Hilera.EsLinealSuperiorCon(Pozo.Hilera))
                    {
                        // The shaft must be the upper shaft of its own row, and that row must be
                        // in line with the selected one. The two walks then look for that shaft on
                        // the Anterior side and on the Siguiente side.
                        var Anterior = Hilera.Anterior;
                        // Passes over in-line rows that have no trunk or are already on this shaft
                        // and have no shaft of their own. It stops at the first row that breaks
                        // any of these conditions, or at the chain's end.
                        while (Anterior != null && Hilera.EsLinealSuperiorCon(Anterior) && (!Anterior.TienePozoTroncalSuperior || Anterior.PozoTroncalSuperior == Pozo) && !Anterior.TienePozoSuperior)
                        {
                            Anterior = Anterior.Anterior;
                        }
                        // True only when the walk stopped on a row whose own upper shaft is the
                        // chosen one. Stopping at the chain's end (null) gives false.
                        var PozoAnterior = Anterior != null && Anterior.TienePozoSuperior && Anterior.PozoSuperior == Pozo;
                        var Siguiente = Hilera.Siguiente;
                        while (Siguiente != null && Hilera.EsLinealSuperiorCon(Siguiente) && (!Siguiente.TienePozoTroncalSuperior || Siguiente.PozoTroncalSuperior == Pozo) && !Siguiente.TienePozoSuperior)
                        {
                            Siguiente = Siguiente.Siguiente;
                        }
                        var PozoSiguiente = Siguiente != null && Siguiente.TienePozoSuperior && Siguiente.PozoSuperior == Pozo;
                        if (PozoAnterior)
                        {
                            // The selected row becomes the branch point (DerivacionSuperior true).
                            // The rows toward the shaft are joined as pass-through rows with
                            // DerivacionSuperior false, up to the first row that already has a
                            // trunk.
                            Hilera.DerivacionSuperior = true;
                            Hilera.PozoTroncalSuperior = Pozo;
                            Anterior = Hilera.Anterior;
                            // This walk stops at rows that already have a trunk, not at rows that
                            // have a shaft, so rows joined earlier are left as they are.
                            while (Anterior != null && !Anterior.TienePozoTroncalSuperior)
                            {
                                Anterior.DerivacionSuperior = false;
                                Anterior.PozoTroncalSuperior = Pozo;
                                Anterior = Anterior.Anterior;
                            }
                        }
                        else if (PozoSiguiente)
                        {
                            Hilera.DerivacionSuperior = true;
                            Hilera.PozoTroncalSuperior = Pozo;
                            Siguiente = Hilera.Siguiente;
                            while (Siguiente != null && !Siguiente.TienePozoTroncalSuperior)
                            {
                                Siguiente.DerivacionSuperior = false;
                                Siguiente.PozoTroncalSuperior = Pozo;
                                Siguiente = Siguiente.Siguiente;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the shaft is not its row's upper shaft or the rows are not
                        // in line. The method returns true, so the user can try another lid.
                        MyMessageBox.Show("Sistema de Regulación", "La Tapa no esta alineada al Pozo.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                }
                else
                {
                    // The lower branch mirrors the upper one step for step, using the Inferior
                    // members.
                    if (Hilera.TienePozoInferior)
                    {
                        MyMessageBox.Show("Tapa", "La Tapa tiene Pozo.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                    else if (Hilera.TienePozoTroncalInferior)
                    {
                        Hilera.DerivacionInferior = true;
                        Hilera.ActualizarTroncalInferior();
                        return true;
                    }
                    var Auxiliar2 = Documento.SeleccionaSistemaDeRegulacionPozo();
                    if (Auxiliar2.Item1 == null) { return false; }
                    var Pozo = Auxiliar2.Item1;
                    if (Pozo.EsEntrada && OmitirCaracteristicasDeEntrada)
                    {
                        MyMessageBox.Show("Pozo de Entrada", $"No es posible insertar conexiones al pozo de entrada.{MyMessageBox.NewLineX2}Se están omitiendo características de entrada.", MyMessageBoxIcon.Warning);
                        return false;
                    }
                    else if (Pozo.EsSalida && ConsiderarUnicamenteDren)
                    {
                        MyMessageBox.Show("Pozo de Salida", $"No es posible insertar conexiones al pozo de salida.{MyMessageBox.NewLineX2}Se está considerando únicamente el Dren.", MyMessageBoxIcon.Warning);
                        return false;
                    }
                    else if (Pozo.Hilera.TienePozoInferior && Pozo.Hilera.PozoInferior == Pozo && Hilera.EsLinealInferiorCon(Pozo.Hilera))
                    {
                        var Anterior = Hilera.Anterior;
                        // Tests PozoInferior == null directly, where the upper branch uses
                        // !TienePozoSuperior.
                        while (Anterior != null && Hilera.EsLinealInferiorCon(Anterior) && (!Anterior.TienePozoTroncalInferior || Anterior.PozoTroncalInferior == Pozo) && Anterior.PozoInferior == null)
                        {
                            Anterior = Anterior.Anterior;
                        }
                        var PozoAnterior = Anterior != null && Anterior.PozoInferior != null && Anterior.PozoInferior == Pozo;
                        var Siguiente = Hilera.Siguiente;
                        while (Siguiente != null && Hilera.EsLinealInferiorCon(Siguiente) && (!Siguiente.TienePozoTroncalInferior || Siguiente.PozoTroncalInferior == Pozo) && Siguiente.PozoInferior == null)
                        {
                            Siguiente = Siguiente.Siguiente;
                        }
                        var PozoSiguiente = Siguiente != null && Siguiente.PozoInferior != null && Siguiente.PozoInferior == Pozo;
                        if (PozoAnterior)
                        {
                            Hilera.DerivacionInferior = true;
                            Hilera.PozoTroncalInferior = Pozo;
                            Anterior = Hilera.Anterior;
                            while (Anterior != null && !Anterior.TienePozoTroncalInferior)
                            {
                                Anterior.DerivacionInferior = false;
                                Anterior.PozoTroncalInferior = Pozo;
                                Anterior = Anterior.Anterior;
                            }
                        }
                        else if (PozoSiguiente)
                        {
                            Hilera.DerivacionInferior = true;
                            Hilera.PozoTroncalInferior = Pozo;
                            Siguiente = Hilera.Siguiente;
                            while (Siguiente != null && !Siguiente.TienePozoTroncalInferior)
                            {
                                Siguiente.DerivacionInferior = false;
                                Siguiente.PozoTroncalInferior = Pozo;
                                Siguiente = Siguiente.Siguiente;
                            }
                        }
                    }
                    else
                    {
                        MyMessageBox.Show("Sistema de Regulación", "La Tapa no esta alineada al Pozo.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                }
                // Reached after a successful join, and also when neither walk found the shaft. In
                // that case no flags changed, but the trunks are still rebuilt.
                SistemaDeRegulacion.ActualizarTroncales(OmitirCaracteristicasDeEntrada, ConsiderarUnicamenteDren);
                return true;
            }
            /// <summary>
            /// Removes one connection from the picked lid's side. The method returns false only
            /// when the lid selection is cancelled. A row that has its own shaft, or that has no
            /// trunk, only gets a warning.
            /// </summary>
            static bool ModificarGeometriaEliminarConexion(Documento Documento)
            {
                var Auxiliar = Documento.SeleccionaSistemaDeRegulacionTapa();
                if (Auxiliar.Item1 == null) { return false; }
                var Hilera = Auxiliar.Item1;
                var SistemaDeRegulacion = Hilera.SistemaDeRegulacion;
                var TapaSeleccionada = Auxiliar.Item2;
                if (Hilera.TapaSuperior == TapaSeleccionada)
                {
                    if (Hilera.TienePozoSuperior)
                    {
                        MyMessageBox.Show("Sistema de Regulación", "No es posible Quitar la conexión que tiene un Pozo.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                    else if (!Hilera.TienePozoTroncalSuperior)
                    {
                        MyMessageBox.Show("Sistema de Regulación", "La Tapa no tiene Colector.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                    var Anterior = Hilera.Anterior;
                    var Siguiente = Hilera.Siguiente;
                    // Case: a branch row with in-line neighbours on the same shaft on both sides.
                    // It stays in the trunk as a pass-through. Only its branch flag is cleared,
                    // and its trunk and the design are updated; ActualizarTroncales is not called.
                    if (Hilera.DerivacionSuperior)
                    {
                        var ExisteAnterior = Anterior != null && Hilera.EsLinealSuperiorCon(Anterior) && Anterior.TienePozoTroncalSuperior && Anterior.PozoTroncalSuperior == Hilera.PozoTroncalSuperior;
                        var ExisteSiguiente = Siguiente != null && Hilera.EsLinealSuperiorCon(Siguiente) && Siguiente.TienePozoTroncalSuperior && Siguiente.PozoTroncalSuperior == Hilera.PozoTroncalSuperior;
                        if (ExisteAnterior && ExisteSiguiente)
                        {
                            Hilera.DerivacionSuperior = false;
                            Hilera.ActualizarTroncalSuperior();
                            SistemaDeRegulacion.ActualizarDiseño();
                            return true;
                        }
                    }
                    // Otherwise, the shaft is cleared from pass-through neighbours that share it,
                    // moving outward. Each walk stops at a neighbour that is itself a branch row,
                    // so that row keeps its trunk.
                    while (Anterior != null && Anterior.TienePozoTroncalSuperior && Anterior.PozoTroncalSuperior == Hilera.PozoTroncalSuperior && !Anterior.DerivacionSuperior)
                    {
                        Anterior.PozoTroncalSuperior = null;
                        Anterior = Anterior.Anterior;
                    }
                    while (Siguiente != null && Siguiente.TienePozoTroncalSuperior && Siguiente.PozoTroncalSuperior == Hilera.PozoTroncalSuperior && !Siguiente.DerivacionSuperior)
                    {
                        Siguiente.PozoTroncalSuperior = null;
                        Siguiente = Siguiente.Siguiente;
                    }
                    // The row's own shaft is cleared only after both walks, because the walks
                    // compare each neighbour against Hilera.PozoTroncalSuperior. Clearing it first
                    // would stop them at once.
                    Hilera.DerivacionSuperior = false;
                    Hilera.PozoTroncalSuperior = null;
                }
                else
                {
                    if (Hilera.TienePozoInferior)
                    {
                        MyMessageBox.Show("Sistema de Regulación", "No es posible Quitar la conexión que tiene un Pozo.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                    else if (!Hilera.TienePozoTroncalInferior)
                    {
                        MyMessageBox.Show("Sistema de Regulación", "La Tapa no tiene Colector.", MyMessageBoxIcon.Warning);
                        return true;
                    }
                    var Anterior = Hilera.Anterior;
                    var Siguiente = Hilera.Siguiente;
                    // Same rules as the upper side, applied to the Inferior members.
                    if (Hilera.DerivacionInferior)
                    {
                        var ExisteAnterior = Anterior != null && Hilera.EsLinealInferiorCon(Anterior) && Anterior.TienePozoTroncalInferior && Anterior.PozoTroncalInferior == Hilera.PozoTroncalInferior;
                        var ExisteSiguiente = Siguiente != null && Hilera.EsLinealInferiorCon(Siguiente) && Siguiente.TienePozoTroncalInferior && Siguiente.PozoTroncalInferior == Hilera.PozoTroncalInferior;
                        if (ExisteAnterior && ExisteSiguiente)
                        {
                            Hilera.DerivacionInferior = false;
                            Hilera.ActualizarTroncalInferior();
                            SistemaDeRegulacion.ActualizarDiseño();
                            return true;
                        }
                    }
                    while (Anterior != null && Anterior.TienePozoTroncalInferior && Anterior.PozoTroncalInferior == Hilera.PozoTroncalInferior && !Anterior.DerivacionInferior)
                    {
                        Anterior.PozoTroncalInferior = null;
                        Anterior = Anterior.Anterior;
                    }
                    while (Siguiente != null && Siguiente.TienePozoTroncalInferior && Siguiente.PozoTroncalInferior == Hilera.PozoTroncalInferior && !Siguiente.DerivacionInferior)
                    {
                        Siguiente.PozoTroncalInferior = null;
                        Siguiente = Siguiente.Siguiente;
                    }

                    Hilera.DerivacionInferior = false;
                    Hilera.PozoTroncalInferior = null;
                }
                // Called here without arguments, unlike in the insert path.
                SistemaDeRegulacion.ActualizarTroncales();
                return true;
            }
            /// <summary>
            /// Keyword prompt for where to add a row; it offers the keywords its cases read.
            /// </summary>
            internal static void ModificarGeometriaAgregarHilera(Documento Documento)
            {
                Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                var ResultadoQueDeseaRealizar = Documento.IndicaPalabra("¿En que posición deseas agregar la Hilera?", new[] { "Inicio", "Restaurar", "Final" }, "Final");
                if (ResultadoQueDeseaRealizar.Status == PromptStatus.OK)
                {
                    switch (ResultadoQueDeseaRealizar.StringResult)
                    {
                        case "Inicio":
                            ModificarGeometriaAgregarHileraAlInicio(Documento);
                            break;
                        case "Restaurar":
                            ModificarGeometriaAgregarHileraRestaurar(Documento);
                            break;
                        case "Final":
                            ModificarGeometriaAgregarHileraAlFinal(Documento);
                            break;
                    }
                }
            }
            /// <summary>
            /// Each pass reads the current first row, so a row created in one pass becomes the
            /// reference for the next. The default chamber count is taken from that row. Cancelling
            /// the number prompt ends the loop.
            /// </summary>
            internal static void ModificarGeometriaAgregarHileraAlInicio(Documento Documento)
            {
                var Auxiliar = Documento.SeleccionaSistemaDeRegulacion();
                if (Auxiliar.Item1 == null) { return; }
                var SistemaDeRegulacion = Auxiliar.Item1;
                while (true)
                {
                    var HileraInicial = SistemaDeRegulacion.HileraInicial;
                    var NoDeCamaras = HileraInicial.NoDeCamaras;
                    var NoDeCamarasAux = SistemaDeRegulacion.Documento.IndicaNumero(Mensaje: "Indica el Número de Cámaras", Valor: NoDeCamaras);
                    if (NoDeCamarasAux.Status == PromptStatus.OK)
                    {
                        NoDeCamaras = NoDeCamarasAux.Value;
                    }
                    else
                    {
                        break;
                    }
                    // The new row spans one interior width to the left of the current first row.
                    // For example, with PuntoSuperiorIzquierda.X = 100 and AnchoInterior = 20, x1
                    // = 80 and x2 = 100.
                    double x1 = HileraInicial.PuntoSuperiorIzquierda.X - SistemaDeRegulacion.AnchoInterior;
                    double x2 = x1 + SistemaDeRegulacion.AnchoInterior;
                    double y = HileraInicial.TapaSuperior.Position.Y;
                    // Uses the first lid's Y so the new row lines up vertically. The final true is
                    // what separates this call from the one in the append-at-end path, which
                    // passes false.
                    SistemaDeRegulacion.CrearHilera(x1, x2, y, NoDeCamaras, true);
                    // Passes the new left edge x1 to ActualizarCamaras. The append-at-end path
                    // passes nothing.
                    SistemaDeRegulacion.ActualizarCamaras(x1);
                }
            }
            /// <summary>
            /// Loops over row selections until one is cancelled. Each disabled row picked is
            /// re-enabled and the system's chambers are refreshed; picking a row that is already
            /// enabled does nothing. The "al Inicio"/"al Final" keywords go to the prompt, but only
            /// the selected row is used.
            /// </summary>
            internal static void ModificarGeometriaAgregarHileraRestaurar(Documento Documento)
            {
                while (true)
                {
                    var Auxiliar = Documento.SeleccionaSistemaDeRegulacionHilera("Seleccione una Hilera del Sistema de Regulación:", "Debe seleccionar una Hilera del Sistema de regulación:", new[] { "al Inicio", "al Final" }, "al Final");
                    if (Auxiliar.Item1 == null) { return; }
                    var Hilera = Auxiliar.Item1;
                    if (!Hilera.Habilitada)
                    {
                        Hilera.Habilitar();
                        Hilera.SistemaDeRegulacion.ActualizarCamaras();
                    }
                }
            }
            /// <summary>
            /// Each pass appends after the current last row, which changes after every creation.
            /// For example, with PuntoInferiorDerecha.X = 200 and AnchoInterior = 20, the new row
            /// spans 200 to 220.
            /// </summary>
            internal static void ModificarGeometriaAgregarHileraAlFinal(Documento Documento)
            {
                var Auxiliar = Documento.SeleccionaSistemaDeRegulacion();
                if (Auxiliar.Item1 == null) { return; }
                var SistemaDeRegulacion = Auxiliar.Item1;
                while (true)
                {
                    var HileraFinal = SistemaDeRegulacion.HileraFinal;
                    var NoDeCamaras = HileraFinal.NoDeCamaras;
                    var NoDeCamarasAux = SistemaDeRegulacion.Documento.IndicaNumero(Mensaje: "Indica el Número de Cámaras", Valor: NoDeCamaras);
                    if (NoDeCamarasAux.Status == PromptStatus.OK)
                    {
                        NoDeCamaras = NoDeCamarasAux.Value;
                    }
                    else
                    {
                        break;
                    }
                    double x1 = HileraFinal.PuntoInferiorDerecha.X;
                    double x2 = x1 + SistemaDeRegulacion.AnchoInterior;
                    double y = HileraFinal.TapaSuperior.Position.Y;
                    SistemaDeRegulacion.CrearHilera(x1, x2, y, NoDeCamaras, false);
                    SistemaDeRegulacion.ActualizarCamaras();
                }
            }
            /// <summary>
            /// Repeats until a row selection is cancelled. A row with an upper or lower shaft is
            /// refused. A first or last row is deleted. A middle row is only disabled
            /// (Inhabilitar), which keeps the chain intact and lets Restaurar bring it back.
            /// </summary>
            internal static void ModificarGeometriaEliminarHilera(Documento Documento)
            {
                while (true)
                {
                    var Auxiliar = Documento.SeleccionaSistemaDeRegulacionHilera();
                    if (Auxiliar.Item1 == null) { return; }
                    var Hilera = Auxiliar.Item1;
                    if (Hilera.TienePozoSuperior || Hilera.TienePozoInferior)
                    {
                        MyMessageBox.Show("Hilera", "No es posible Eliminar la Hilera porque tiene un Pozo.", MyMessageBoxIcon.Warning);
                    }
                    else
                    {
                        var SistemaDeRegulacion = Hilera.SistemaDeRegulacion;
                        double? x = null;
                        if (Hilera.EsInicial)
                        {
                            // The position is read from the row before BorrarHilera removes it.
                            // For example, with PuntoInferiorDerecha.X = 120, PerimetroDeGrava = 5
                            // and Separacion = 4, x = 120 − 5 + 2 = 117.
                            x = Hilera.PuntoInferiorDerecha.X - SistemaDeRegulacion.PerimetroDeGrava + SistemaDeRegulacion.Separacion / 2d;
                            SistemaDeRegulacion.BorrarHilera(Hilera);
                        }
                        else if (Hilera.EsFinal)
                        {
                            SistemaDeRegulacion.BorrarHilera(Hilera);
                        }
                        else
                        {
                            Hilera.Inhabilitar();
                        }
                        // x stays null unless the first row was deleted, so only that case passes
                        // a position to ActualizarCamaras.
                        SistemaDeRegulacion.ActualizarCamaras(x);
                    }
                }
            }
            /// <summary>
            /// The lid selection is only used to find the row's system. The chamber layout is then
            /// rebuilt with ActualizarCamaras, using no position argument.
            /// </summary>
            internal static void ModificarGeometriaAgregarCamara(Documento Documento)
            {
                var Auxiliar = Documento.SeleccionaSistemaDeRegulacionTapa();
                if (Auxiliar.Item1 == null) { return; }
                var Hilera = Auxiliar.Item1;
                var SistemaDeRegulacion = Hilera.SistemaDeRegulacion;
                SistemaDeRegulacion.ActualizarCamaras();
            }
            internal static void ModificarGeometriaEliminarCamara(Documento Documento)
            {
            }
        }
    }

}
