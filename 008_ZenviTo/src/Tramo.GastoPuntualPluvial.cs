/*
 * Holds one pluvial peak-flow record for a Tramo in an AutoCAD drawing. The record is stored as
 * string properties in GALDANEXPropiedades, tied to a hidden DBText in model space, and it owns
 * two lists of SuperficieClass areas: one for Ahora and one for Antes. One constructor creates
 * that text and copies every value from a GastoPuntualPluvialEnTramo. The other reopens an
 * existing text by ObjectId and rebuilds the hydrograph and both surface lists from the handles
 * stored in the properties. Each typed property parses its stored string and writes a default back
 * when parsing fails. Borrar removes the text first and then the surfaces.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using BraroMex;

namespace ZenviTo
{
    partial class Tramo
    {
      internal partial class GastoPuntualPluvialClass : GALDANEXObjeto
      {
         /// <summary>
         /// Builds a new record from a GastoPuntualPluvialEnTramo. It first creates and commits a
         /// hidden DBText in model space, then initializes the property store and copies each field
         /// through the property setters. A failed transaction is reported through the web service
         /// and does not stop the constructor, so the copying still runs afterwards.
         /// </summary>
         internal GastoPuntualPluvialClass (Tramo Tramo, GastoPuntualPluvialEnTramo GastoPuntualPluvial)
            : base
               (Documento: Tramo.Documento)
         {
            this.Tramo = Tramo;
            Documento = Tramo.Documento;
            // Undo recording is switched off around the transaction, so creating the hidden
            // carrier text does not become an undo step. The finally block switches it back on
            // even if the transaction throws.
            Documento.Database.DisableUndoRecording (value: true);
            try
            {
               // Only Autodesk.AutoCAD.Runtime.Exception is caught and reported here. Any other
               // exception type leaves the constructor, after the finally block has restored undo
               // recording.
               try
               {
                  using (var Transaction = Documento.Database.TransactionManager.StartTransaction ())
                  {
                     var BlockTable = Transaction.GetObject (objectId: Documento.Database.BlockTableId, openMode: OpenMode.ForRead) as BlockTable;
                     var BlockTableRecord = Transaction.GetObject (objectId: BlockTable [Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], openMode: OpenMode.ForWrite) as BlockTableRecord;
                     // The text is created with Visible set to false. It is never meant to be
                     // seen; it only anchors this object's stored properties in the drawing.
                     DBText = new DBText () { Visible = false };
                     BlockTableRecord.AppendEntity (entity: DBText);
                     Transaction.AddNewlyCreatedDBObject (DBObject: DBText, add: true);
                     // Commit is what keeps the new text in model space. If the transaction were
                     // disposed without committing, the appended entity would be rolled back.
                     Transaction.Commit ();
                  }
               }
               catch (Autodesk.AutoCAD.Runtime.Exception Exception)
               {
                  GALDANEX.WebService.SendException (Assembly: System.Reflection.Assembly.GetExecutingAssembly (), Exception: Exception, Object: this);
               }
            }
            finally
            {
               Documento.Database.DisableUndoRecording (value: false);
            }
            // The property store is initialized only after DBText is assigned, and before any
            // setter runs. Every setter below writes into GALDANEXPropiedades.
            InicializarGALDANEXPropiedades ();
            // NubeDeEstaciones, Estacion and Cuenca are assigned only when the source supplies
            // them, so a null in the source leaves whatever the initialized store already holds.
            if (GastoPuntualPluvial.NubeDeEstaciones != null) NubeDeEstaciones = GastoPuntualPluvial.NubeDeEstaciones;
            if (GastoPuntualPluvial.Estacion != null) Estacion = GastoPuntualPluvial.Estacion;
            if (GastoPuntualPluvial.Cuenca != null) Cuenca = GastoPuntualPluvial.Cuenca;
            HabilitadoParaGastoPuntualPluvial = GastoPuntualPluvial.HabilitadoParaGastoPuntualPluvial;
            HabilitadoParaVolumenDeRegulacion = GastoPuntualPluvial.HabilitadoParaVolumenDeRegulacion;
            Id = GastoPuntualPluvial.Id;
            IndiceDeMetodoDeGastoPico = GastoPuntualPluvial.IndiceDeMetodoDeGastoPico;
            // A new GALDANEXLista is created with an empty handle. Its resulting handle is saved
            // under "Hidrograma" so that the ObjectId constructor can reopen the same list later.
            GALDANEXPropiedades ["Hidrograma"] = (Hidrograma = new GALDANEXLista <Tuple <int, double>> (Documento: Documento, Handle: "")).Handle;
            Concurrente = GastoPuntualPluvial.Concurrente;
            // Each source surface goes through AgregarSuperficieAhora or AgregarSuperficieAntes.
            // That way the handle list stored in the properties is rewritten after every addition.
            GastoPuntualPluvial.SuperficiesAhora.ForEach (S => AgregarSuperficieAhora (S));
            GastoPuntualPluvial.SuperficiesAntes.ForEach (S => AgregarSuperficieAntes (S));
            IndiceDeMetodoDeCalculoDeVolumen = GastoPuntualPluvial.IndiceDeMetodoDeCalculoDeVolumen;
            IndiceDeTipoDeHidrograma = GastoPuntualPluvial.IndiceDeTipoDeHidrograma;
            IndiceDeTipoDeGastoDeSalida = GastoPuntualPluvial.IndiceDeTipoDeGastoDeSalida;
            GastoDeSalida = GastoPuntualPluvial.GastoDeSalida;
            TiempoDeRetencion = GastoPuntualPluvial.TiempoDeRetencion;
            // Each row of HidrogramaDeSalida is read as a pair: element 0 is converted to an int,
            // and element 1 is kept as the double value. For example, a row {5, 0.8} becomes the
            // tuple (5, 0.8). Rows are appended in their source order.
            for (int i = 0; i < GastoPuntualPluvial.HidrogramaDeSalida.Length; i++) Hidrograma.Add (Tuple.Create (Convert.ToInt32 (GastoPuntualPluvial.HidrogramaDeSalida [i] [0]), GastoPuntualPluvial.HidrogramaDeSalida [i] [1]));
            DuracionDeTormentaCurvasIDF = GastoPuntualPluvial.DuracionDeTormentaCurvasIDF;
            GastoAntesTR55 = GastoPuntualPluvial.GastoAntesTR55;
            DuracionDeTormentaJamesCGUO = GastoPuntualPluvial.DuracionDeTormentaJamesCGUO;
            VolumenDeRegulacion = GastoPuntualPluvial.VolumenDeRegulacion;
            // SistemaDeRegulacion is assigned only when present. Otherwise the stored value is
            // left as the initialized store had it.
            if (GastoPuntualPluvial.SistemaDeRegulacion != null) SistemaDeRegulacion = GastoPuntualPluvial.SistemaDeRegulacion;
         }
         /// <summary>
         /// Reopens a record that already exists in the drawing, using the ObjectId of its hidden
         /// DBText. Nothing is copied in here; the values are read from the stored properties
         /// instead.
         /// </summary>
         internal GastoPuntualPluvialClass (Tramo Tramo, ObjectId ObjectId)
            : base
               (Documento: Tramo.Documento)
         {
            this.Tramo = Tramo;
            Documento = Tramo.Documento;
            Documento.Database.DisableUndoRecording (value: true);
            try
            {
               try
               {
                  using (var Transaction = Documento.Database.TransactionManager.StartTransaction ())
                  {
                     // The text is opened ForWrite inside a committed transaction and kept in the
                     // field. If the ObjectId does not refer to a DBText, the as-cast leaves
                     // DBText null.
                     DBText = Transaction.GetObject (objectId: ObjectId, openMode: OpenMode.ForWrite) as DBText;
                     Transaction.Commit ();
                  }
               }
               catch (Autodesk.AutoCAD.Runtime.Exception Exception)
               {
                  GALDANEX.WebService.SendException (Assembly: System.Reflection.Assembly.GetExecutingAssembly (), Exception: Exception, Object: this);
               }
            }
            finally
            {
               Documento.Database.DisableUndoRecording (value: false);
            }
            InicializarGALDANEXPropiedades ();
            // The stored "Hidrograma" handle is passed to GALDANEXLista to reopen the existing
            // list. The handle that comes back is written back under the same key.
            GALDANEXPropiedades ["Hidrograma"] = (Hidrograma = new GALDANEXLista <Tuple <int, double>> (Documento: Documento, Handle: GALDANEXPropiedades ["Hidrograma"])).Handle;
            // The surfaces must be recovered after the store is initialized, because both recovery
            // methods read their handle lists from GALDANEXPropiedades.
            RecuperarSuperficiesAhora ();
            RecuperarSuperficiesAntes ();
         }
         /// <summary>
         /// Forwards the refresh to every surface in both lists. ConservarCambiosDeUsuario is
         /// passed through unchanged to each SuperficieClass.Actualizar.
         /// </summary>
         internal void Actualizar (bool ConservarCambiosDeUsuario = true)
         {
            SuperficiesAhora.ForEach (action: S => S.Actualizar (ConservarCambiosDeUsuario: ConservarCambiosDeUsuario));
            SuperficiesAntes.ForEach (action: S => S.Actualizar (ConservarCambiosDeUsuario: ConservarCambiosDeUsuario));
         }
         /// <summary>
         /// Erases the hidden text and then deletes all surfaces in both lists. It returns this so
         /// the caller still holds the removed object.
         /// </summary>
         internal GastoPuntualPluvialClass Borrar ()
         {
            Documento.Database.DisableUndoRecording (value: true);
            // Erase protection is disabled only for the duration of this erase. The finally block
            // turns it back on together with undo recording, even when the erase throws.
            Documento.EraseProtection.Disable ();
            try
            {
               try
               {
                  using (var Transaction = Documento.Database.TransactionManager.StartTransaction ())
                  {
                     DBText = Transaction.GetObject (objectId: DBText.ObjectId, openMode: OpenMode.ForWrite) as DBText;
                     // eraseLinkedEntities is true, so AutoCAD also erases entities linked to this
                     // text along with it.
                     DBText.Erase (eraseLinkedEntities: true);
                     Transaction.Commit ();
                  }
               }
               catch (Autodesk.AutoCAD.Runtime.Exception Exception)
               {
                  GALDANEX.WebService.SendException (Assembly: System.Reflection.Assembly.GetExecutingAssembly (), Exception: Exception, Object: this);
               }
            }
            finally
            {
               Documento.Database.DisableUndoRecording (value: false);
               Documento.EraseProtection.Enable ();
            }
            // The surfaces are deleted after the text transaction has finished and the protections
            // have been restored. Each SuperficieClass.Borrar then handles its own polyline.
            BorrarSuperficiesAhora ();
            BorrarSuperficiesAntes ();
            return this;
         }
         /// <summary>
         /// Returns true if any surface in either list, Ahora or Antes, reports that it contains
         /// the ObjectId. Ahora is checked first; Antes is checked only when no Ahora surface
         /// matches.
         /// </summary>
         internal bool Contiene (ObjectId ObjectId)     => SuperficiesAhora.Exists (S => S.Contiene (ObjectId: ObjectId)) || SuperficiesAntes.Exists (S => S.Contiene (ObjectId: ObjectId));
         /// <summary>
         /// Creates a surface flagged Ahora = true from the source data and appends it. It then
         /// rewrites the stored handle list so that it matches the list exactly. For example,
         /// surfaces with handles 1A and 2B are stored as "1A_2B".
         /// </summary>
         internal SuperficieClass AgregarSuperficieAhora (GastoPuntualPluvialEnTramo.Superficie Superficie)
         {
            SuperficiesAhora.Add (item: new SuperficieClass (GastoPuntualPluvial: this, Ahora: true, Superficie: Superficie));
            GALDANEXPropiedades ["SuperficiesAhora"] = String.Join (separator: "_", values: SuperficiesAhora.Select (S => S.Handle));
            return SuperficiesAhora.Last ();
         }
         /// <summary>
         /// Deletes each Ahora surface, empties the list, and clears the stored handle string, so a
         /// later recovery finds nothing to reopen.
         /// </summary>
         internal void BorrarSuperficiesAhora ()
         {
            SuperficiesAhora.ForEach (S => S.Borrar ());
            SuperficiesAhora.Clear ();
            GALDANEXPropiedades ["SuperficiesAhora"] = String.Empty;
         }
         /// <summary>
         /// Rebuilds SuperficiesAhora from the underscore-separated handles stored under
         /// "SuperficiesAhora". An entry is skipped if it does not parse as a long, if it has no
         /// ObjectId in the database, or if its object is erased. The stored string is then
         /// rewritten from the survivors, so dropped handles disappear. For example, "12_x_34" with
         /// 34 erased yields one surface, and the store is rewritten to hold that surface's handle
         /// alone.
         /// </summary>
         internal void RecuperarSuperficiesAhora ()
         {
            var HandlesComoString = new string [] { GALDANEXPropiedades ["SuperficiesAhora"] };
            // An empty stored string means there is nothing to split, and the list stays as it is.
            if (HandlesComoString [0].Length > 0)
            {
               HandlesComoString = HandlesComoString [0].Split (new char [] { '_' });
               foreach (var HandleComoString in HandlesComoString)
               {
                  // Each entry is parsed with long.TryParse, so only decimal digit strings produce
                  // a Handle here.
                  if (long.TryParse (s: HandleComoString, result: out var HandleLong))
                  {
                     if (Documento.Database.TryGetObjectId (handle: new Handle (value: HandleLong), objectId: out ObjectId ObjectId))
                     {
                        if (!ObjectId.IsErased)
                        {
                           SuperficiesAhora.Add (item: new SuperficieClass (GastoPuntualPluvial: this, ObjectId: ObjectId));
                        }
                     }
                  }
               }
            }
            GALDANEXPropiedades ["SuperficiesAhora"] = String.Join (separator: "_", values: SuperficiesAhora.Select (A => A.Handle));
         }
         /// <summary>
         /// The same as AgregarSuperficieAhora, but the surface is flagged Ahora = false and the
         /// handle list is kept under "SuperficiesAntes".
         /// </summary>
         internal SuperficieClass AgregarSuperficieAntes (GastoPuntualPluvialEnTramo.Superficie Superficie)
         {
            SuperficiesAntes.Add (item: new SuperficieClass (GastoPuntualPluvial: this, Ahora: false, Superficie: Superficie));
            GALDANEXPropiedades ["SuperficiesAntes"] = String.Join (separator: "_", values: SuperficiesAntes.Select (S => S.Handle));
            return SuperficiesAntes.Last ();
         }
         /// <summary>
         /// Deletes each Antes surface, empties the list, and clears the stored "SuperficiesAntes"
         /// string.
         /// </summary>
         internal void BorrarSuperficiesAntes ()
         {
            SuperficiesAntes.ForEach (S => S.Borrar ());
            SuperficiesAntes.Clear ();
            GALDANEXPropiedades ["SuperficiesAntes"] = String.Empty;
         }
         /// <summary>
         /// Rebuilds SuperficiesAntes from "SuperficiesAntes" using the same skip rules as
         /// RecuperarSuperficiesAhora. It then rewrites the stored string from the surfaces that
         /// survived.
         /// </summary>
         internal void RecuperarSuperficiesAntes ()
         {
            var HandlesComoString = new string [] { GALDANEXPropiedades ["SuperficiesAntes"] };
            if (HandlesComoString [0].Length > 0)
            {
               HandlesComoString = HandlesComoString [0].Split (new char [] { '_' });
               foreach (var HandleComoString in HandlesComoString)
               {
                  if (long.TryParse (s: HandleComoString, result: out var HandleLong))
                  {
                     if (Documento.Database.TryGetObjectId (handle: new Handle (value: HandleLong), objectId: out ObjectId ObjectId))
                     {
                        if (!ObjectId.IsErased)
                        {
                           SuperficiesAntes.Add (item: new SuperficieClass (GastoPuntualPluvial: this, ObjectId: ObjectId));
                        }
                     }
                  }
               }
            }
            GALDANEXPropiedades ["SuperficiesAntes"] = String.Join (separator: "_", values: SuperficiesAntes.Select (A => A.Handle));
         }
         /// <summary>
         /// Returns NaN when no NubeDeEstaciones is set, so callers get a non-number instead of a
         /// value. Otherwise the intensity for the given concentration time comes from Estacion if
         /// one is set, and from Cuenca if not.
         /// </summary>
         internal double IntensidadDeLluvia (double TiempoDeConcentracion)
         {
            if (NubeDeEstaciones != null)
            {
               if (Estacion != null) return Estacion.IntensidadDeLluvia (TiempoDeConcentracion);
               else return Cuenca.IntensidadDeLluvia (TiempoDeConcentracion);
            }
            else return Double.NaN;
         }
         /// <summary>
         /// Uses the same source choice as IntensidadDeLluvia: NaN without NubeDeEstaciones,
         /// otherwise Estacion first and Cuenca second.
         /// </summary>
         internal double PrecipitacionDeLluvia (double TiempoDeConcentracion)
         {
            if (NubeDeEstaciones != null)
            {
               if (Estacion != null) return Estacion.PrecipitacionDeLluvia (TiempoDeConcentracion);
               else return Cuenca.PrecipitacionDeLluvia (TiempoDeConcentracion);
            }
            else return Double.NaN;
         }
         /// <summary>
         /// Stored as text. When the stored value does not parse as an int, the getter writes "0"
         /// back and returns 0, so the next read parses cleanly.
         /// </summary>
         internal int IndiceDeTipoDeHidrograma
         {
            get
            {
               // Convert.ToString(0) is assigned to the property, and the assignment expression
               // yields that same string, which is then converted back to int for the return.
               if (int.TryParse (s: GALDANEXPropiedades ["IndiceDeTipoDeHidrograma"], out var IndiceDeTipoDeHidrograma)) return IndiceDeTipoDeHidrograma;
               else return Convert.ToInt32 (GALDANEXPropiedades ["IndiceDeTipoDeHidrograma"] = Convert.ToString (0));
            }
            set => GALDANEXPropiedades ["IndiceDeTipoDeHidrograma"] = Convert.ToString (value);
         }
         internal int IndiceDeTipoDeGastoDeSalida
         {
            get
            {
               if (int.TryParse (s: GALDANEXPropiedades ["IndiceDeTipoDeGastoDeSalida"], out var IndiceDeTipoDeGastoDeSalida)) return IndiceDeTipoDeGastoDeSalida;
               else return Convert.ToInt32 (GALDANEXPropiedades ["IndiceDeTipoDeGastoDeSalida"] = Convert.ToString (0));
            }
            set => GALDANEXPropiedades ["IndiceDeTipoDeGastoDeSalida"] = Convert.ToString (value);
         }
         /// <summary>
         /// Stored as text. When the stored value does not parse as a double, the getter writes
         /// "0.0" back and returns 0.0.
         /// </summary>
         internal double GastoDeSalida
         {
            get
            {
               if (Double.TryParse (s: GALDANEXPropiedades ["GastoDeSalida"], out var GastoDeSalida)) return GastoDeSalida;
               else return Convert.ToDouble (GALDANEXPropiedades ["GastoDeSalida"] = "0.0");
            }
            // Convert.ToString and Double.TryParse both use the current culture, so a value
            // written under one culture reads back the same only under that culture.
            set => GALDANEXPropiedades ["GastoDeSalida"] = Convert.ToString (value);
         }
         /// <summary>
         /// Stored as text, with "0" written back and returned when the stored value is not a valid
         /// int.
         /// </summary>
         internal int TiempoDeRetencion
         {
            get
            {
               if (int.TryParse (s: GALDANEXPropiedades ["TiempoDeRetencion"], out var TiempoDeRetencion)) return TiempoDeRetencion;
               else return Convert.ToInt32 (GALDANEXPropiedades ["TiempoDeRetencion"] = "0");
            }
            set => GALDANEXPropiedades ["TiempoDeRetencion"] = Convert.ToString (value);
         }
         /// <summary>
         /// Stored as text, with "0" written back and returned when the stored value is not a valid
         /// int.
         /// </summary>
         internal int DuracionDeTormentaCurvasIDF
         {
            get
            {
               if (int.TryParse (s: GALDANEXPropiedades ["DuracionDeTormentaCurvasIDF"], out var DuracionDeTormentaCurvasIDF)) return DuracionDeTormentaCurvasIDF;
               else return Convert.ToInt32 (GALDANEXPropiedades ["DuracionDeTormentaCurvasIDF"] = "0");
            }
            set => GALDANEXPropiedades ["DuracionDeTormentaCurvasIDF"] = Convert.ToString (value);
         }
         /// <summary>
         /// Stored as text, with "0.0" written back and returned when the stored value is not a
         /// valid double.
         /// </summary>
         internal double GastoAntesTR55
         {
            get
            {
               if (Double.TryParse (s: GALDANEXPropiedades ["GastoAntesTR55"], out var GastoAntesTR55)) return GastoAntesTR55;
               else return Convert.ToDouble (GALDANEXPropiedades ["GastoAntesTR55"] = "0.0");
            }
            set => GALDANEXPropiedades ["GastoAntesTR55"] = Convert.ToString (value);
         }
         /// <summary>
         /// Stored as text, with "0" written back and returned when the stored value is not a valid
         /// int.
         /// </summary>
         internal int DuracionDeTormentaJamesCGUO
         {
            get
            {
               if (int.TryParse (s: GALDANEXPropiedades ["DuracionDeTormentaJamesCGUO"], out var DuracionDeTormentaJamesCGUO)) return DuracionDeTormentaJamesCGUO;
               else return Convert.ToInt32 (GALDANEXPropiedades ["DuracionDeTormentaJamesCGUO"] = "0");
            }
            set => GALDANEXPropiedades ["DuracionDeTormentaJamesCGUO"] = Convert.ToString (value);
         }
         /// <summary>
         /// Compares exactly against 0.0, so even a tiny nonzero stored volume counts as having a
         /// regulation volume.
         /// </summary>
         internal bool TieneVolumenDeRegulacion => VolumenDeRegulacion != 0.0;
         /// <summary>
         /// Stored as text, with "0.0" written back and returned when the stored value is not a
         /// valid double.
         /// </summary>
         internal double VolumenDeRegulacion
         {
            get
            {
               if (Double.TryParse (s: GALDANEXPropiedades ["VolumenDeRegulacion"], out var VolumenDeRegulacion)) return VolumenDeRegulacion;
               else return Convert.ToDouble (GALDANEXPropiedades ["VolumenDeRegulacion"] = "0.0");
            }
            set => GALDANEXPropiedades ["VolumenDeRegulacion"] = Convert.ToString (value);
         }
         internal bool TieneSistemaDeRegulacion => SistemaDeRegulacion != null;
         /// <summary>
         /// Keeps only the handle of the regulation system. The object itself is looked up in
         /// Documento.SistemasDeRegulacion each time it is read.
         /// </summary>
         internal SistemaDeRegulacion SistemaDeRegulacion
         {
            // Returns null when the stored handle is not a key in the document's dictionary. That
            // includes the empty string the setter stores for null, which is why
            // TieneSistemaDeRegulacion is false in that case.
            get => Documento.SistemasDeRegulacion.ContainsKey (key: GALDANEXPropiedades ["SistemaDeRegulacion"]) ? Documento.SistemasDeRegulacion [key: GALDANEXPropiedades ["SistemaDeRegulacion"]] : null;
            set => GALDANEXPropiedades ["SistemaDeRegulacion"] = value != null ? value.Handle : String.Empty;
         }
         internal partial class SuperficieClass : GALDANEXObjeto
         {
            /// <summary>
            /// The surface type string is exposed both as a constant and as the GALDANEXTipo
            /// override, so code can compare against it without an instance.
            /// </summary>
            internal override string GALDANEXTipo => HTPDUTipo;
            internal const string HTPDUTipo = "ZenviToSuperficie";
            /// <summary>
            /// The parent handle is the owning record's handle, which ties each surface's stored
            /// properties to its GastoPuntualPluvialClass.
            /// </summary>
            internal override string HandlePadre => GastoPuntualPluvial.Handle;
            /// <summary>
            /// The Polyline is the drawing object that carries this surface's properties.
            /// </summary>
            internal override DBObject DBObject => Polyline;
            internal Polyline Polyline;
            internal readonly GastoPuntualPluvialClass GastoPuntualPluvial;
            internal EtiquetaDeIdentificacionClass EtiquetaDeIdentificacion;
            /// <summary>
            /// Supplies the default value for every surface property key. A new dictionary is built
            /// on each access, so changing the returned map does not change later defaults.
            /// </summary>
            protected override ObservableDictionary <string, string> DiccionarioDeGALDANEXPropiedades
            {
               get
               {
                  var GALDANEXPropiedadesDefecto = new ObservableDictionary <string, string> ();
                  GALDANEXPropiedadesDefecto.Add (key: "Ahora", value: "true");
                  GALDANEXPropiedadesDefecto.Add (key: "Area", value: "0.0");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarCoeficienteDeEscurrimientoPonderado", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "CoeficienteDeEscurrimiento", value: "0.0");
                  GALDANEXPropiedadesDefecto.Add (key: "CoeficientesDeEscurrimiento", value: String.Empty);
                  GALDANEXPropiedadesDefecto.Add (key: "UsarCurvaDeEscurrimientoPonderado", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "CurvaDeEscurrimiento", value: "0.0");
                  GALDANEXPropiedadesDefecto.Add (key: "CurvasDeEscurrimiento", value: String.Empty);
                  GALDANEXPropiedadesDefecto.Add (key: "EtiquetaDeIdentificacion", value: String.Empty);
                  GALDANEXPropiedadesDefecto.Add (key: "Id", value: String.Empty);
                  GALDANEXPropiedadesDefecto.Add (key: "CaucesEnTerreno", value: String.Empty);
                  GALDANEXPropiedadesDefecto.Add (key: "UsarTiempoDeViajeUno", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoKerbyHathaWay", value: "true");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoFederalAviationAgency", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "CaucesNaturales", value: String.Empty);
                  GALDANEXPropiedadesDefecto.Add (key: "UsarTiempoDeViajeDos", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoBransBay", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoClark", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoGiandotti", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoKirpich", value: "true");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoPassini", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoRowe", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoTemez", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoUSCorpsEngineers", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoValencia", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "UsarAlgoritmoVenTChow", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "CaucesEnCanal", value: String.Empty);
                  GALDANEXPropiedadesDefecto.Add (key: "UsarTiempoDeViajeTres", value: "false");
                  GALDANEXPropiedadesDefecto.Add (key: "NumeroDeLaCurva", value: "0.0");
                  GALDANEXPropiedadesDefecto.Add (key: "IndiceDeTipoDeTormenta", value: Convert.ToString (0));
                  GALDANEXPropiedadesDefecto.Add (key: "FactorDeAjusteParaEstanques", value: "1.0");
                  GALDANEXPropiedadesDefecto.Add (key: "CambiosDeUsuario", value: "false");
                  return GALDANEXPropiedadesDefecto;
               }
            }
            /// <summary>
            /// Each of these style accessors picks the Ahora or the Antes variant from the Red of
            /// the owning Tramo, based on this surface's Ahora flag.
            /// </summary>
            internal Estilo EstiloDeSuperficiesEtiquetas => Ahora ? GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesEtiquetasAhora : GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesEtiquetasAntes;
            internal Estilo EstiloDeCaucesEnTerreno => Ahora ? GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesCaucesEnTerrenoAhora : GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesCaucesEnTerrenoAntes;
            internal Estilo EstiloDeCaucesNaturales => Ahora ? GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesCaucesNaturalesAhora : GastoPuntualPluvial.Tramo.Red.EstiloDeSuperficiesCaucesNaturalesAntes;
            internal EstiloDeTexto EstiloDeTextoDeLasSuperficies => Ahora ? GastoPuntualPluvial.Tramo.Red.EstiloDeTextoDeSuperficiesEtiquetasAhora : GastoPuntualPluvial.Tramo.Red.EstiloDeTextoDeSuperficiesEtiquetasAntes;
            /// <summary>
            /// Read-only. The flag is set from the constructor argument and read back from the
            /// store. An unparseable value is rewritten as "true".
            /// </summary>
            internal bool Ahora
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["Ahora"], out var Ahora_bool)) return Ahora_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["Ahora"] = "true");
               }
            }
            /// <summary>
            /// A visible polyline gives its geometric area directly. A hidden one falls back to the
            /// stored "Area" value, and the setter affects only that stored value.
            /// </summary>
            internal double Area
            {
               get
               {
                  if (Polyline.Visible) return Polyline.Area;
                  else
                  {
                     if (Double.TryParse (s: GALDANEXPropiedades ["Area"], out var Area_double)) return Area_double;
                     else return Convert.ToDouble (GALDANEXPropiedades ["Area"] = "0.0");
                  }
               }
               set { GALDANEXPropiedades ["Area"] = Convert.ToString (value); }
            }
            /// <summary>
            /// A surface counts as assigned exactly when its polyline is visible, matching the Area
            /// getter, which uses the measured area only in that case.
            /// </summary>
            internal bool Asignada
            {
               get
               {
                  if (Polyline.Visible) return true;
                  else return false;
               }
            }
            internal string Id
            {
               get { return GALDANEXPropiedades ["Id"]; }
               set { GALDANEXPropiedades ["Id"] = value; }
            }
            /// <summary>
            /// Returns the polyline's bounding box by reading Bounds.Value, so it needs the
            /// polyline to have bounds.
            /// </summary>
            internal Extents3d Contorno
            {
               get { return Polyline.Bounds.Value; }
            }
            internal bool UsarCoeficienteDeEscurrimientoPonderado
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarCoeficienteDeEscurrimientoPonderado"], out var UsarCoeficienteDeEscurrimientoPonderado_bool)) return UsarCoeficienteDeEscurrimientoPonderado_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarCoeficienteDeEscurrimientoPonderado"] = "false");
               }
               set { GALDANEXPropiedades ["UsarCoeficienteDeEscurrimientoPonderado"] = Convert.ToString (value); }
            }
            /// <summary>
            /// When UsarCoeficienteDeEscurrimientoPonderado is true, the value is the sum of the
            /// Ponderacion of each weighted coefficient. For example, entries of 0.3 and 0.2 give
            /// 0.5. Otherwise the stored scalar is returned, with "0.0" written back if it does not
            /// parse.
            /// </summary>
            internal double CoeficienteDeEscurrimiento
            {
               get
               {
                  if (UsarCoeficienteDeEscurrimientoPonderado) return CoeficientesDeEscurrimiento.Sum (Ce => Ce.Ponderacion);
                  else
                  {
                     if (Double.TryParse (s: GALDANEXPropiedades ["CoeficienteDeEscurrimiento"], out var CoeficienteDeEscurrimiento_double)) return CoeficienteDeEscurrimiento_double;
                     else return Convert.ToDouble (GALDANEXPropiedades ["CoeficienteDeEscurrimiento"] = "0.0");
                  }
               }
               // The setter writes only the scalar. While weighting is on, reads ignore it and
               // return the weighted sum instead.
               set { GALDANEXPropiedades ["CoeficienteDeEscurrimiento"] = Convert.ToString (value); }
            }
            internal bool UsarCurvaDeEscurrimientoPonderado
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarCurvaDeEscurrimientoPonderado"], out var UsarCurvaDeEscurrimientoPonderado_bool)) return UsarCurvaDeEscurrimientoPonderado_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarCurvaDeEscurrimientoPonderado"] = "false");
               }
               set { GALDANEXPropiedades ["UsarCurvaDeEscurrimientoPonderado"] = Convert.ToString (value); }
            }
            /// <summary>
            /// The same pattern as CoeficienteDeEscurrimiento: the sum of CurvasDeEscurrimiento
            /// Ponderacion when weighting is on, otherwise the stored scalar with "0.0" as the
            /// written-back default.
            /// </summary>
            internal double CurvaDeEscurrimiento
            {
               get
               {
                  if (UsarCurvaDeEscurrimientoPonderado) return CurvasDeEscurrimiento.Sum (N => N.Ponderacion);
                  else
                  {
                     if (Double.TryParse (s: GALDANEXPropiedades ["CurvaDeEscurrimiento"], out var CurvaDeEscurrimiento_double)) return CurvaDeEscurrimiento_double;
                     else return Convert.ToDouble (GALDANEXPropiedades ["CurvaDeEscurrimiento"] = "0.0");
                  }
               }
               set { GALDANEXPropiedades ["CurvaDeEscurrimiento"] = Convert.ToString (value); }
            }
            /// <summary>
            /// Boolean algorithm flags are stored as "True" or "False" by Convert.ToString.
            /// bool.TryParse reads these case-insensitively, and an unparseable value is replaced
            /// by this getter's fallback.
            /// </summary>
            internal bool UsarAlgoritmoKerbyHathaWay
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarAlgoritmoKerbyHathaWay"], out var UsarAlgoritmoKerbyHathaWay_bool)) return UsarAlgoritmoKerbyHathaWay_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarAlgoritmoKerbyHathaWay"] = "true");
               }
               set { GALDANEXPropiedades ["UsarAlgoritmoKerbyHathaWay"] = Convert.ToString (value); }
            }
            internal bool UsarAlgoritmoFederalAviationAgency
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarAlgoritmoFederalAviationAgency"], out var UsarAlgoritmoFederalAviationAgency_bool)) return UsarAlgoritmoFederalAviationAgency_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarAlgoritmoFederalAviationAgency"] = "false");
               }
               set { GALDANEXPropiedades ["UsarAlgoritmoFederalAviationAgency"] = Convert.ToString (value); }
            }
            /// <summary>
            /// Computed rather than stored: the sum of TiempoDeViaje over every entry in
            /// CaucesEnTerreno, which is 0 when there are none.
            /// </summary>
            internal double TiempoDeViajeUno => CaucesEnTerreno.Sum (C => C.TiempoDeViaje);
            internal bool UsarTiempoDeViajeDos
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarTiempoDeViajeDos"], out var UsarTiempoDeViajeDos_bool)) return UsarTiempoDeViajeDos_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarTiempoDeViajeDos"] = "false");
               }
               set { GALDANEXPropiedades ["UsarTiempoDeViajeDos"] = Convert.ToString (value); }
            }
            /// <summary>
            /// When the stored value does not parse, this getter writes and returns "true".
            /// </summary>
            internal bool UsarAlgoritmoBransBay
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarAlgoritmoBransBay"], out var UsarAlgoritmoBransBay_bool)) return UsarAlgoritmoBransBay_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarAlgoritmoBransBay"] = "true");
               }
               set { GALDANEXPropiedades ["UsarAlgoritmoBransBay"] = Convert.ToString (value); }
            }
            internal bool UsarAlgoritmoClark
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarAlgoritmoClark"], out var UsarAlgoritmoClark_bool)) return UsarAlgoritmoClark_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarAlgoritmoClark"] = "false");
               }
               set { GALDANEXPropiedades ["UsarAlgoritmoClark"] = Convert.ToString (value); }
            }
            internal bool UsarAlgoritmoGiandotti
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarAlgoritmoGiandotti"], out var UsarAlgoritmoGiandotti_bool)) return UsarAlgoritmoGiandotti_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarAlgoritmoGiandotti"] = "false");
               }
               set { GALDANEXPropiedades ["UsarAlgoritmoGiandotti"] = Convert.ToString (value); }
            }
            /// <summary>
            /// When the stored value does not parse, this getter writes and returns "true", which
            /// matches the default dictionary entry.
            /// </summary>
            internal bool UsarAlgoritmoKirpich
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarAlgoritmoKirpich"], out var UsarAlgoritmoKirpich_bool)) return UsarAlgoritmoKirpich_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarAlgoritmoKirpich"] = "true");
               }
               set { GALDANEXPropiedades ["UsarAlgoritmoKirpich"] = Convert.ToString (value); }
            }
            internal bool UsarAlgoritmoPassini
            {
               get
               {
                  if (bool.TryParse (GALDANEXPropiedades ["UsarAlgoritmoPassini"], out var UsarAlgoritmoPassini_bool)) return UsarAlgoritmoPassini_bool;
                  else return Convert.ToBoolean (GALDANEXPropiedades ["UsarAlgoritmoPassini"] = "false");
               }
               set { GALDANEXPropiedades ["UsarAlgoritmoPassini"] = Convert.ToString (value); }
            }
         }
      }
    }
}
