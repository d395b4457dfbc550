/*
 * Stores the state of objects in an AutoCAD drawing in two places. It writes a three-value XData
 * header (application name, type name and parent handle) on the database object that a subclass
 * exposes. It also keeps a sorted key/value property set in an Xrecord named after the type,
 * inside that object's extension dictionary, with each entry stored as "key: value" text. A
 * subclass supplies the type, parent handle, object and default properties, then calls
 * InicializarGALDANEXPropiedades. That call merges stored values over the defaults, rewrites the
 * record and subscribes GuardarGALDANEXPropiedades, so each later property change rewrites its
 * entry.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Runtime;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DB = Autodesk.AutoCAD.DatabaseServices;
using COM = System.Convert;
using DXF = Autodesk.AutoCAD.DatabaseServices.DxfCode;
using Runtime = Autodesk.AutoCAD.Runtime;

namespace BraroMex
{
    /// <summary>
    /// Subclasses must have DBObject ready before they call InicializarGALDANEXPropiedades, because
    /// every transaction here opens the object through its ObjectId.
    /// </summary>
    internal abstract class GALDANEXObjeto
    {
        /// <summary>
        /// Filled by the Documento constructor or lazily by the Documento getter, and cached after
        /// that.
        /// </summary>
        private Documento _Documento;
        private Autodesk.AutoCAD.ApplicationServices.Document _Document;
        /// <summary>
        /// Set by InicializarGALDANEXPropiedades only when there are properties to store.
        /// GuardarGALDANEXPropiedades reopens it by its ObjectId, so saving relies on
        /// initialization having run first.
        /// </summary>
        protected DB.DBDictionary DBDictionary;
        /// <summary>
        /// Holds the keys and defaults from DiccionarioDeGALDANEXPropiedades, ordered by key and
        /// then overwritten by any stored values.
        /// </summary>
        protected ObservableDictionary<string, string> GALDANEXPropiedades;

        #region Ciclo de vida del objeto
        /// <summary>
        /// Nombre del registro del objeto en el XData y en su diccionario de extensión
        /// </summary>
        internal abstract string GALDANEXTipo { get; }
        /// <summary>
        /// Written as the third header value with the XData handle code.
        /// </summary>
        internal abstract string HandlePadre { get; }
        internal abstract DB.DBObject DBObject { get; }
        #endregion
        #region Propiedades
        // Aplicación para saber a qué aplicación pertence este tipo de registro de extensión RegAppName.
        internal string Aplicacion { get; }
        /// <summary>
        /// Documento del objeto; si no fue asignado se busca el que corresponde al " MdiActiveDocument "
        /// </summary>
        internal Documento Documento
        {
            get
            {
                // A null result is not kept as a cache, so a later read searches again.
                if (_Documento != null) return _Documento;
                // Matches the active AutoCAD document against the application's known Documento
                // instances.
                return _Documento = BraroMex.Aplicacion.Documentos.Find(D => D.Equals(Application.DocumentManager.MdiActiveDocument));
            }
        }
        internal Autodesk.AutoCAD.ApplicationServices.Document Document
        {
            get
            {
                if (_Document != null) return _Document;
                // Needs Documento to resolve, which may fall back to the active document.
                return _Document = Documento._Document;
            }
        }
        /// <summary>
        /// The handle is given as decimal text, which GALDANEXLista parses back with long.TryParse.
        /// </summary>
        internal string Handle => COM.ToString(DBObject.Handle.Value);
        internal DB.ObjectId ObjectId => DBObject.ObjectId;

        /// <summary>
        /// The default is empty, so only the XData header is written and no Xrecord is created.
        /// Subclasses override this with their keys and default values; each read builds a new
        /// instance.
        /// </summary>
        virtual protected ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get => new ObservableDictionary<string, string>();
        }

        // XData
        internal const int GALDANEX_APPLICACION = 0;
        /// <summary>
        /// Positions inside the header array built in InicializarGALDANEXPropiedades and
        /// GuardarGALDANEXPropiedades: application 0, type 1, parent handle 2.
        /// </summary>
        internal const int GALDANEX_TIPO = 1;
        internal const int HANDLE_PADRE = 2;
        #endregion

        /// <summary>
        /// Leaves Documento unset, so it is later looked up from the active document.
        /// </summary>
        protected GALDANEXObjeto(string Aplicacion, Autodesk.AutoCAD.ApplicationServices.Document Document)
        {
            this.Aplicacion = Aplicacion;
            _Document = Document;
        }
        protected GALDANEXObjeto(Documento Documento) // Entity
        {
            Aplicacion = Documento.Aplicacion;
            // Caches both the wrapper and its AutoCAD document in one step.
            _Document = (_Documento = Documento)._Document;
        }
        /// <summary>
        /// Runs as a single transaction that opens the object for write, ensures the header, then
        /// loads or creates the property record.
        /// </summary>
        protected void InicializarGALDANEXPropiedades()
        {
            // XData estándar
            using (var Transaction = (Document ?? Documento.Document).Database.TransactionManager.StartTransaction())
            {
                // Obtengo el objeto
                DB.DBObject Object = Transaction.GetObject(DBObject.ObjectId, DB.OpenMode.ForWrite);

                // Obtengo el XData de la aplicación
                DB.ResultBuffer XData = Object.GetXDataForApplication(Aplicacion);

                /// GALDANEX Header
                ///     Propiedades comunes de cada clase.
                if (XData == null)
                {
                    // Built only when the object has no XData for this application; an existing
                    // header is left as it is.
                    DB.TypedValue[] TypedValues = new DB.TypedValue[]
                    {
                        new DB.TypedValue((int)DXF.ExtendedDataRegAppName, Aplicacion),
                        new DB.TypedValue((int)DXF.ExtendedDataAsciiString, GALDANEXTipo),
                        new DB.TypedValue((int)DXF.ExtendedDataHandle, HandlePadre)
                    };

                    Object.XData = new DB.ResultBuffer(TypedValues);
                }

                /// Cargo las propiedades del objeto
                GALDANEXPropiedades = DiccionarioDeGALDANEXPropiedades;
                ///     Verifico que se tienen que cargar propiedades
                if (GALDANEXPropiedades.Count() > 0)
                {
                    ///     Ordeno las propiedades desde la clase hija
                    GALDANEXPropiedades = new ObservableDictionary<string, string>(GALDANEXPropiedades.OrderBy(E => E.Key).ToDictionary(E => E.Key, E => E.Value));

                    /// Cargo el contenido del diccionario personalizado
                    ///     Si el diccionario existe cargo el contenido en GALDANEXPropiedades
                    if (((Document ?? Documento.Document).Database.TryGetObjectId(Object.ExtensionDictionary.Handle, out var ObjectId)))
                    {
                        // This branch is reached when the object already has an extension
                        // dictionary. Without one, the dictionary handle does not resolve and the
                        // else branch creates it.
                        DBDictionary = Transaction.GetObject(ObjectId, DB.OpenMode.ForWrite) as DB.DBDictionary;
                        /// Si existe el registro GALDANEXTipo cargo sus valores
                        if (DBDictionary.Contains(GALDANEXTipo))
                        {
                            // Opened for write because it is erased and replaced below.
                            var Record = Transaction.GetObject(DBDictionary.GetAt(GALDANEXTipo), DB.OpenMode.ForWrite) as DB.Xrecord;
                            var TypedValues = Record.Data.AsArray();
                            foreach (var TypedValue in TypedValues)
                            {
                                // Splitting into at most two parts keeps a value that contains ":
                                // " whole, so "Nombre: A: B" gives key "Nombre" and value "A: B".
                                var KeyValue = COM.ToString(TypedValue.Value).Split(new string[] { ": " }, 2, StringSplitOptions.None);
                                // Stored entries whose key is not among the defaults are ignored,
                                // and the rewrite below drops them.
                                if (GALDANEXPropiedades.ContainsKey(KeyValue[0]))
                                    GALDANEXPropiedades[KeyValue[0]] = KeyValue[1]; // KeyValue[0] -> "propiedad"; KeyValue[1] -> "valor"
                            }
                            // Actualizo el registro
                            TypedValues = new DB.TypedValue[GALDANEXPropiedades.Count()];
                            // Rewrites the record with exactly the current keys in sorted order.
                            // For example, defaults {B: 1, A: 0} merged with stored "A: 5" and "C:
                            // 9" become "A: 5", "B: 1".
                            for (int i = 0; i < GALDANEXPropiedades.Count(); i++)
                                TypedValues[i] = new DB.TypedValue((int)DXF.ExtendedDataAsciiString, GALDANEXPropiedades.ElementAt(i).Key + ": " + GALDANEXPropiedades.ElementAt(i).Value);

                            // The old Xrecord is erased and a new one is set under the same name,
                            // instead of editing Data in place.
                            Record.Erase();
                            Record = new DB.Xrecord { Data = new DB.ResultBuffer(TypedValues) };
                            DBDictionary.SetAt(GALDANEXTipo, Record);
                            Transaction.AddNewlyCreatedDBObject(Record, true);
                        }
                        else
                        {
                            // The dictionary exists but has no record for this type, so the merged
                            // defaults are written.
                            DB.TypedValue[] TypedValues = new DB.TypedValue[GALDANEXPropiedades.Count()];
                            for (int i = 0; i < GALDANEXPropiedades.Count(); i++)
                                TypedValues[i] = new DB.TypedValue((int)DXF.ExtendedDataAsciiString, GALDANEXPropiedades.ElementAt(i).Key + ": " + GALDANEXPropiedades.ElementAt(i).Value);

                            DB.Xrecord Record = new DB.Xrecord { Data = new DB.ResultBuffer(TypedValues) };
                            DBDictionary.SetAt(GALDANEXTipo, Record);
                            Transaction.AddNewlyCreatedDBObject(Record, true);
                        }
                    }
                    else
                    {
                        /// Crear una extensión del objeto y guardar propiedades desde la clase OBJETO
                        ///     Creo la extensión del objeto
                        Object.CreateExtensionDictionary();
                        // Opens the dictionary that was just created so the record can be added to
                        // it.
                        DBDictionary = Transaction.GetObject(Object.ExtensionDictionary, DB.OpenMode.ForWrite) as DB.DBDictionary;

                        ///     Creo el registro de la clase GALDANEX Tipo
                        DB.TypedValue[] TypedValues = new DB.TypedValue[GALDANEXPropiedades.Count()];
                        for (int i = 0; i < GALDANEXPropiedades.Count(); i++)
                            TypedValues[i] = new DB.TypedValue((int)DXF.ExtendedDataAsciiString, GALDANEXPropiedades.ElementAt(i).Key + ": " + GALDANEXPropiedades.ElementAt(i).Value);

                        DB.Xrecord Xrecord = new DB.Xrecord { Data = new DB.ResultBuffer(TypedValues) };
                        DBDictionary.SetAt(GALDANEXTipo, Xrecord);
                        Transaction.AddNewlyCreatedDBObject(Xrecord, true);
                    }
                }

                // The subscription below comes after this commit and after all assignments to
                // GALDANEXPropiedades, so loading stored values fires no saves.
                Transaction.Commit();
            }

            /// Suscribo GuardarGALDANEXPropiedades a los cambios de GALDANEXPropiedades
            GALDANEXPropiedades.PropertyChanged += GuardarGALDANEXPropiedades;
        }
        /// <summary>
        /// Overwrites the object's XData with the three-value header for the given values.
        /// </summary>
        internal static void GuardarGALDANEXPropiedades(DB.DBObject DBObject, string Aplicacion, string GALDANEXTipo, string HandlePadre)
        {
            // Returns without writing when the caller has not opened the object for write.
            if (DBObject.IsWriteEnabled == false) return;

            DB.TypedValue[] TypedValues = new DB.TypedValue[3];
            TypedValues[0] = new DB.TypedValue((int)DXF.ExtendedDataRegAppName, Aplicacion);
            TypedValues[1] = new DB.TypedValue((int)DXF.ExtendedDataAsciiString, GALDANEXTipo);
            TypedValues[2] = new DB.TypedValue((int)DXF.ExtendedDataHandle, HandlePadre);
            DBObject.XData = new DB.ResultBuffer(TypedValues);
        }
        /// <summary>
        /// Handles PropertyChanged. The name in the event arguments must be a key of
        /// GALDANEXPropiedades, or the indexer throws.
        /// </summary>
        protected void GuardarGALDANEXPropiedades(object Object, PropertyChangedEventArgs PropertyChangedEventArgs)
        {
            try
            {
                // Locks the document before starting the transaction, so the write can happen
                // outside a command.
                using ((Document ?? Documento.Document).LockDocument())
                {
                    using (var Transaction = (Document ?? Documento.Document).Database.TransactionManager.StartTransaction())
                    {
                        DBDictionary = Transaction.GetObject(DBDictionary.ObjectId, DB.OpenMode.ForWrite) as DB.DBDictionary;
                        if (DBDictionary.Contains(GALDANEXTipo))
                        {
                            var Record = Transaction.GetObject(DBDictionary.GetAt(GALDANEXTipo), DB.OpenMode.ForWrite) as DB.Xrecord;
                            var TypedValues = Record.Data.AsArray();
                            for (int i = 0; i < TypedValues.Length; i++)
                            {
                                // Ordinal prefix match on the key. Because the record is sorted by
                                // key, "Ancho: …" comes before an entry such as "AnchoTotal: …",
                                // so the first match is the key's own entry. If nothing matches,
                                // the record is rewritten unchanged.
                                if (COM.ToString(TypedValues[i].Value).StartsWith(PropertyChangedEventArgs.PropertyName, StringComparison.Ordinal))
                                {
                                    TypedValues[i] = new DB.TypedValue((int)DXF.ExtendedDataAsciiString, PropertyChangedEventArgs.PropertyName + ": " + GALDANEXPropiedades[PropertyChangedEventArgs.PropertyName]);
                                    break;
                                }
                            }
                            // Replaces the Xrecord under the same name, as initialization does.
                            Record.Erase();
                            Record = new DB.Xrecord { Data = new DB.ResultBuffer(TypedValues) };
                            DBDictionary.SetAt(GALDANEXTipo, Record);
                            Transaction.AddNewlyCreatedDBObject(Record, true);
                        }
                        else
                        {
                            // The record is missing, for example after an external removal, so the
                            // whole dictionary is written again.
                            DB.TypedValue[] TypedValues = new DB.TypedValue[GALDANEXPropiedades.Count()];
                            for (int i = 0; i < GALDANEXPropiedades.Count(); i++)
                                TypedValues[i] = new DB.TypedValue((int)DXF.ExtendedDataAsciiString, GALDANEXPropiedades.ElementAt(i).Key + ": " + GALDANEXPropiedades.ElementAt(i).Value);

                            DB.Xrecord Xrecord = new DB.Xrecord { Data = new DB.ResultBuffer(TypedValues) };
                            DBDictionary.SetAt(GALDANEXTipo, Xrecord);
                            Transaction.AddNewlyCreatedDBObject(Xrecord, true);
                        }

                        Transaction.Commit();
                    }
                }
            }
            catch (Runtime.Exception Exception)
            {
                // Only AutoCAD runtime exceptions are reported here; any other exception
                // propagates to the event raiser.
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
        }
    }
    /// <summary>
    /// A managed DBText subclass that the Wrapper attribute binds to the native class name it
    /// gives; it adds no members.
    /// </summary>
    [Autodesk.AutoCAD.Runtime.Wrapper("AcDbObjectTest")]
    public class GALDANEXObjetoTester : DB.DBText
    {
    }
}
