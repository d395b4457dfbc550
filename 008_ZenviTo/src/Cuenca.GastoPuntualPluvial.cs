/*
 * Holds the surfaces of a pluvial point-flow calculation, anchored in the drawing by a hidden
 * DBText in model space whose handle the parent Cuenca stores under "GastoPuntualPluvial". The
 * constructor reopens that anchor or creates a new one. It then initialises the stored properties,
 * binds the hydrograph list and rebuilds the Ahora and Antes surface lists from "_"-joined handle
 * strings. Adding, recovering or erasing surfaces rewrites the matching handle string so it
 * mirrors the list in memory. Borrar erases the anchor first and then every surface in both lists.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using AutoCAD = Autodesk.AutoCAD.DatabaseServices;

using BraroMex;

namespace ZenviTo
{
    internal partial class Cuenca : GALDANEXObjeto
    {
        internal partial class GastoPuntualPluvialClass : GALDANEXObjeto
        {
            /// <summary>
            /// Integer stored as text. Unparsable content is reset to "0" and 0 is returned.
            /// </summary>
            internal int DuracionDeTormentaJamesCGUO
            {
                get
                {
                    int Valor;
                    if (int.TryParse(GALDANEXPropiedades["DuracionDeTormentaJamesCGUO"], out Valor))
                        return Valor;
                    else
                        return System.Convert.ToInt32(GALDANEXPropiedades["DuracionDeTormentaJamesCGUO"] = "0");
                }
                set
                {
                    GALDANEXPropiedades["DuracionDeTormentaJamesCGUO"] = System.Convert.ToString(value);
                }
            }

            /// <summary>
            /// Exact comparison with zero, so any nonzero volume counts, including a negative one.
            /// </summary>
            internal bool TieneVolumenDeRegulacion { get { return this.VolumenDeRegulacion != 0; } }
            internal double VolumenDeRegulacion
            {
                get
                {
                    double Valor;
                    if (double.TryParse(GALDANEXPropiedades["VolumenDeRegulacion"], out Valor))
                        return Valor;
                    else
                        return System.Convert.ToDouble(GALDANEXPropiedades["VolumenDeRegulacion"] = "0.00");
                }
                set
                {
                    GALDANEXPropiedades["VolumenDeRegulacion"] = System.Convert.ToString(value);
                }
            }

            internal bool TieneSistemaDeRegulacion { get { return SistemaDeRegulacion != null; } }
            /// <summary>
            /// Looks up the stored handle in Documento.SistemasDeRegulacion on every read. An
            /// unknown key yields null instead of throwing, which TieneSistemaDeRegulacion relies
            /// on. The setter stores the handle, or an empty string for null.
            /// </summary>
            internal SistemaDeRegulacion SistemaDeRegulacion
            {
                get
                {
                    return Documento.SistemasDeRegulacion.ContainsKey(GALDANEXPropiedades["SistemaDeRegulacion"]) ? Documento.SistemasDeRegulacion[GALDANEXPropiedades["SistemaDeRegulacion"]] : null;
                }
                set
                {
                    GALDANEXPropiedades["SistemaDeRegulacion"] = (value != null) ? value.Handle : string.Empty;
                }
            }

            internal GastoPuntualPluvialClass(Cuenca Cuenca)
                : base(Cuenca.Documento)
            {
                this.Cuenca = Cuenca;
                this.Documento = Cuenca.Documento;

                // Undo recording is off while the anchor is created or reopened, so this
                // bookkeeping is not recorded as a user undo step. It is switched back on after
                // the transaction commits.
                this.Documento.Database.DisableUndoRecording(true);
                using (AutoCAD.Transaction Transaction = this.Documento.Database.TransactionManager.StartTransaction())
                {
                    AutoCAD.BlockTable BlockTable = Transaction.GetObject(this.Documento.Database.BlockTableId, AutoCAD.OpenMode.ForRead) as AutoCAD.BlockTable;
                    AutoCAD.BlockTableRecord Space = Transaction.GetObject(BlockTable[AutoCAD.BlockTableRecord.ModelSpace], AutoCAD.OpenMode.ForWrite) as AutoCAD.BlockTableRecord;

                    // An empty stored handle means no anchor exists yet. A hidden DBText is added
                    // to model space and its handle is written back to the Cuenca as a decimal
                    // string.
                    if (Cuenca.GALDANEXPropiedades["GastoPuntualPluvial"] == string.Empty)
                    {
                        this.DBText = new AutoCAD.DBText();
                        this.DBText.Visible = false;
                        Space.AppendEntity(this.DBText);
                        Transaction.AddNewlyCreatedDBObject(this.DBText, true);

                        Cuenca.GALDANEXPropiedades["GastoPuntualPluvial"] = System.Convert.ToString(this.DBText.Handle.Value);
                    }
                    else
                    {
                        long Handle;
                        // The anchor handle is stored as a decimal long. It is reopened for write
                        // only if it resolves in this database and is not erased. Otherwise a
                        // replacement hidden DBText is created and its new handle overwrites the
                        // stale one.
                        if (long.TryParse(Cuenca.GALDANEXPropiedades["GastoPuntualPluvial"], out Handle))
                        {
                            AutoCAD.ObjectId ObjectId;
                            if (Cuenca.Documento.Database.TryGetObjectId(new AutoCAD.Handle(Handle), out ObjectId) && !ObjectId.IsErased)
                            {
                                this.DBText = Transaction.GetObject(ObjectId, AutoCAD.OpenMode.ForWrite) as AutoCAD.DBText;
                            }
                            else
                            {
                                this.DBText = new AutoCAD.DBText();
                                this.DBText.Visible = false;
                                Space.AppendEntity(this.DBText);
                                Transaction.AddNewlyCreatedDBObject(this.DBText, true);

                                Cuenca.GALDANEXPropiedades["GastoPuntualPluvial"] = System.Convert.ToString(this.DBText.Handle.Value);
                            }
                        }
                    }

                    Transaction.Commit();
                }
                this.Documento.Database.DisableUndoRecording(false);

                // Runs after the anchor has been resolved and before the code below reads
                // GALDANEXPropiedades.
                base.InicializarGALDANEXPropiedades();

                // Opens the hydrograph list of (int, double) pairs from its stored handle. The
                // list's handle is written back so a newly created list is remembered.
                GALDANEXPropiedades["Hidrograma"] = (Hidrograma = new GALDANEXLista<Tuple<int, double>>(this.Documento, GALDANEXPropiedades["Hidrograma"])).Handle;

                // The surfaces are rebuilt from their stored handle lists after the properties
                // have been initialised, because both lists are read from GALDANEXPropiedades.
                RecuperarSuperficiesAhora();
                RecuperarSuperficiesAntes();
            }

            /// <summary>
            /// Passes the flag unchanged to every surface, first the Ahora list, then the Antes
            /// list.
            /// </summary>
            internal void Actualizar(bool ConservarCambiosDeUsuario = true)
            {
                this.SuperficiesAhora.ForEach(S => S.Actualizar(ConservarCambiosDeUsuario));
                this.SuperficiesAntes.ForEach(S => S.Actualizar(ConservarCambiosDeUsuario));
            }

            /// <summary>
            /// Undo recording and erase protection are disabled around the anchor erase and
            /// restored in finally even if the erase fails. AutoCAD runtime exceptions are reported
            /// through GALDANEX.WebService and not rethrown, so both surface lists are erased
            /// either way. Returns the same instance.
            /// </summary>
            internal GastoPuntualPluvialClass Borrar()
            {
                this.Documento.Database.DisableUndoRecording(true);
                this.Documento.EraseProtection.Disable();
                try
                {
                    using (AutoCAD.Transaction Transaction = this.Documento.Database.TransactionManager.StartTransaction())
                    {
                        this.DBText = Transaction.GetObject(this.DBText.ObjectId, AutoCAD.OpenMode.ForWrite) as AutoCAD.DBText;
                        this.DBText.Erase(true);

                        Transaction.Commit();
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception A)
                {
                    GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), A, this);
                }
                finally
                {
                    this.Documento.Database.DisableUndoRecording(false);
                    this.Documento.EraseProtection.Enable();
                }

                BorrarSuperficiesAhora();
                BorrarSuperficiesAntes();

                return this;
            }

            /// <summary>
            /// True if any surface in either list reports that it contains the object id.
            /// </summary>
            internal bool Contiene(AutoCAD.ObjectId ObjectId)
            {
                return SuperficiesAhora.Exists(S => S.Contiene(ObjectId)) || SuperficiesAntes.Exists(S => S.Contiene(ObjectId));
            }

            /// <summary>
            /// Creates the surface with true for the Ahora list, then rebuilds the stored handle
            /// string from the whole list. For example, handles "12" and "15" become "12_15".
            /// Returns the surface just appended.
            /// </summary>
            internal SuperficieClass AgregarSuperficieAhora(GastoPuntualPluvialEnCuenca.Superficie Superficie)
            {
                this.SuperficiesAhora.Add(new SuperficieClass(this, true, Superficie));

                this.GALDANEXPropiedades["SuperficiesAhora"] = string.Join("_", this.SuperficiesAhora.Select(S => S.Handle));

                return this.SuperficiesAhora.Last();
            }
            /// <summary>
            /// Erases each surface before clearing the list, then empties the stored string so a
            /// later recovery finds nothing.
            /// </summary>
            internal void BorrarSuperficiesAhora()
            {
                SuperficiesAhora.ForEach(S => S.Borrar());
                SuperficiesAhora.Clear();

                this.GALDANEXPropiedades["SuperficiesAhora"] = string.Empty;
            }
            /// <summary>
            /// Splitting an empty string yields one empty piece, which fails long.TryParse and is
            /// skipped. Non-numeric pieces, unknown handles and erased objects are dropped, and the
            /// stored string is rebuilt from what was recovered. For example, "12_x_15" with 15
            /// erased becomes "12". Results are appended without clearing the list first.
            /// </summary>
            internal void RecuperarSuperficiesAhora()
            {
                string[] Handler = this.GALDANEXPropiedades["SuperficiesAhora"].Split('_');

                foreach (string HandleS in Handler)
                {
                    long Handle;
                    if (long.TryParse(HandleS, out Handle)) // Si pudo recuperer un handle de superficie, la recupera
                    {
                        AutoCAD.ObjectId ObjectId;
                        if (this.Documento.Database.TryGetObjectId(new AutoCAD.Handle(Handle), out ObjectId) && !ObjectId.IsErased)
                            SuperficiesAhora.Add(new SuperficieClass(this, ObjectId));
                    }
                }

                this.GALDANEXPropiedades["SuperficiesAhora"] = string.Join("_", this.SuperficiesAhora.Select(A => A.Handle));
            }

            /// <summary>
            /// Same steps as AgregarSuperficieAhora, but passes false and updates the Antes list
            /// and its "SuperficiesAntes" string.
            /// </summary>
            internal SuperficieClass AgregarSuperficieAntes(GastoPuntualPluvialEnCuenca.Superficie Superficie)
            {
                this.SuperficiesAntes.Add(new SuperficieClass(this, false, Superficie));

                this.GALDANEXPropiedades["SuperficiesAntes"] = string.Join("_", this.SuperficiesAntes.Select(S => S.Handle));

                return this.SuperficiesAntes.Last();
            }
            /// <summary>
            /// Erases and clears the Antes surfaces, then empties "SuperficiesAntes".
            /// </summary>
            internal void BorrarSuperficiesAntes()
            {
                SuperficiesAntes.ForEach(S => S.Borrar());
                SuperficiesAntes.Clear();

                this.GALDANEXPropiedades["SuperficiesAntes"] = string.Empty;
            }
            /// <summary>
            /// Same recovery as RecuperarSuperficiesAhora, applied to "SuperficiesAntes". Unusable
            /// or erased handles are dropped and the stored string is rewritten to match.
            /// </summary>
            internal void RecuperarSuperficiesAntes()
            {
                string[] Handler = this.GALDANEXPropiedades["SuperficiesAntes"].Split('_');

                foreach (string HandleS in Handler)
                {
                    long Handle;
                    if (long.TryParse(HandleS, out Handle)) // Si pudo recuperer un handle de superficie, la recupera
                    {
                        AutoCAD.ObjectId ObjectId;
                        if (this.Documento.Database.TryGetObjectId(new AutoCAD.Handle(Handle), out ObjectId) && !ObjectId.IsErased)
                            SuperficiesAntes.Add(new SuperficieClass(this, ObjectId));
                    }
                }

                this.GALDANEXPropiedades["SuperficiesAntes"] = string.Join("_", this.SuperficiesAntes.Select(A => A.Handle));
            }
        }
    }
}
