/*
 * Attaches a UnidadDrenada to an existing text entity of a point sanitary flow and erases that
 * entity on request. The constructor opens the entity by its ObjectId inside a transaction with
 * undo recording off, then initializes the GALDANEX properties. Borrar reopens the entity by its
 * ObjectId and erases it with undo recording and erase protection switched off, restoring both in
 * a finally block.
 */
namespace ZenviTo
{
    using Autodesk.AutoCAD.DatabaseServices;

    internal partial class Tramo : BraroMex.GALDANEXObjeto
    {
        internal partial class GastoPuntualSanitarioClass : BraroMex.GALDANEXObjeto
        {
            internal partial class UnidadDrenada : BraroMex.GALDANEXObjeto
            {
                internal UnidadDrenada(GastoPuntualSanitarioClass GastoPuntualSanitario, ObjectId ObjectId)
                    : base(GastoPuntualSanitario.Documento)
                {
                    this.GastoPuntualSanitario = GastoPuntualSanitario;
                    this.Documento.Database.DisableUndoRecording(true);
                    try
                    {
                        using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            // If the ObjectId is not a DBText, the cast yields null; AutoCAD
                            // runtime errors are reported through SendException and do not stop
                            // the constructor.
                            this.DBText = Tr.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                            Tr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                    }
                    // Runs even if opening failed, because the catch does not rethrow.
                    this.InicializarGALDANEXPropiedades();
                }

                internal UnidadDrenada Borrar()
                {
                    this.Documento.Database.DisableUndoRecording(true);
                    this.Documento.EraseProtection.Disable();
                    try
                    {
                        using (var Tr = this.Documento.Database.TransactionManager.StartTransaction())
                        {
                            // Reopened for write by its ObjectId, because the stored reference
                            // belongs to an already committed transaction.
                            this.DBText = Tr.GetObject(this.DBText.ObjectId, OpenMode.ForWrite) as DBText;
                            this.DBText.Erase(true);
                            Tr.Commit();
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        GALDANEX.WebService.SendException(System.Reflection.Assembly.GetExecutingAssembly(), ex, this);
                    }
                    finally
                    {
                        this.Documento.Database.DisableUndoRecording(false);
                        this.Documento.EraseProtection.Enable();
                    }
                    // Returns the same instance after erasing its entity; the wrapper is not
                    // disposed, unlike in SentidoDeFlujoClass.Borrar.
                    return this;
                }
            }
        }
    }
}
