/*
 * Keeps a string-keyed dictionary of T inside a drawing, attached to a DBText entity in model
 * space. The constructor reopens that text by handle or creates a new one.
 * InicializarGALDANEXPropiedades then loads the pairs from an Xrecord stored under GALDANEXTipo in
 * the text's extension dictionary. Change events of the in-memory ObservableDictionary call
 * Guardar, which rewrites the whole Xrecord, so each reported edit reaches the drawing. Clear
 * swaps in a new instance and saves directly, and Borrar erases the text entity.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace BraroMex
{
    internal class GALDANEXDiccionario<T> : GALDANEXObjeto
    {
        /// <summary>
        /// Also used as the key of the Xrecord inside the text's extension dictionary, so changing
        /// it hides data saved under the old value.
        /// </summary>
        internal override string GALDANEXTipo { get { return "GALDANEXDiccionario"; } }
        internal override string HandlePadre { get { return Documento.Handle; } }

        /// <summary>
        /// The entity that carries the data; several methods reopen it in their own transaction,
        /// and DBObject exposes it to the base class.
        /// </summary>
        private DBText DBText;
        internal override DBObject DBObject { get { return DBText; } }

        /// <summary>
        /// Setting a value goes through the observable dictionary, whose change events rewrite the
        /// Xrecord.
        /// </summary>
        internal T this[string Key]
        {
            get { return Diccionario[Key]; }
            set { Diccionario[Key] = value; }
        }

        internal ICollection<string> Keys { get { return Diccionario.Keys; } }
        internal ICollection<T> Values { get { return Diccionario.Values; } }
        internal int Count { get { return Diccionario.Count(); } }
        internal KeyValuePair<string, T> First { get { return Diccionario.First(); } }
        internal KeyValuePair<string, T> Last { get { return Diccionario.Last(); } }

        /// <summary>
        /// In-memory copy of the saved pairs; its events are wired only after loading, and Clear
        /// wires them again when it replaces the instance.
        /// </summary>
        private ObservableDictionary<string, T> Diccionario = new ObservableDictionary<string, T>();

        internal GALDANEXDiccionario(Documento Documento, string Handle = "") : base(Documento)
        {
            try
            {
                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    // The handle text is parsed as a long. If it fails to parse, is unknown to the
                    // database or points to an erased object, a new DBText is appended to model
                    // space instead.
                    if (long.TryParse(Handle, out long Value) && Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(Value), out ObjectId ObjectId) && !ObjectId.IsErased)
                    {
                        DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                    }
                    else
                    {
                        DBText = new DBText();
                        BlockTableRecord.AppendEntity(DBText);
                        Transaction.AddNewlyCreatedDBObject(DBText, true);
                    }
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Exception)
            { GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null); }
            finally
            { Documento.Database.DisableUndoRecording(false); }

            // Loading runs before the handlers are attached, so filling Diccionario from the
            // Xrecord does not call Guardar once per loaded pair.
            InicializarGALDANEXPropiedades();
            Diccionario.CollectionChanged += NotifyCollectionChangedEvent;
            Diccionario.PropertyChanged += PropertyChangedEvent;
        }

        protected void InicializarGALDANEXPropiedades()
        {
            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                // If the text's extension dictionary resolves, it is opened for read and any saved
                // pairs are loaded. Otherwise the text is reopened for write, a dictionary is
                // created for it and nothing is loaded.
                if (Documento.Database.TryGetObjectId(DBText.ExtensionDictionary.Handle, out ObjectId ObjectId))
                {
                    DBDictionary = Transaction.GetObject(ObjectId, OpenMode.ForRead) as DBDictionary;

                    // With no Xrecord under GALDANEXTipo nothing is loaded and Diccionario starts
                    // empty.
                    if (DBDictionary.Contains(GALDANEXTipo))
                    {
                        Xrecord Xrecord = Transaction.GetObject(DBDictionary.GetAt(GALDANEXTipo), OpenMode.ForRead) as Xrecord;
                        if (Xrecord.Data != null)
                        {
                            TypedValue[] TypedValues = Xrecord.Data.AsArray();
                            foreach (TypedValue TypedValue in TypedValues)
                            {
                                // Pairs are stored as key_value. An int or double value holds no
                                // underscore, so those split at the last one and their keys may hold
                                // underscores; string values split at the first one, as before.
                                string Pair = TypedValue.Value.ToString();
                                // For T int the text A_B_7 gives key A_B and value 7; for T string
                                // the same text gives key A and value B_7.
                                int Separador = typeof(T) == typeof(string) ? Pair.IndexOf('_') : Pair.LastIndexOf('_');
                                Diccionario.Add(Pair.Substring(0, Separador), (T)ConvertValue(Pair.Substring(Separador + 1)));
                            }
                        }
                    }
                }
                else
                {
                    DBText = Transaction.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                    DBText.CreateExtensionDictionary();
                    DBDictionary = Transaction.GetObject(DBText.ExtensionDictionary, OpenMode.ForWrite) as DBDictionary;
                }
                Transaction.Commit();
            }
        }

        /// <summary>
        /// Only int and double are parsed, through Convert with the current culture; any other T
        /// receives the text unchanged.
        /// </summary>
        private object ConvertValue(string Value)
        {
            if (typeof(T) == typeof(int)) return Convert.ToInt32(Value);
            else if (typeof(T) == typeof(double)) return Convert.ToDouble(Value);
            else return Value;
        }

        internal void Add(string Key, T Value) => Diccionario.Add(Key, Value);
        internal void Clear()
        {
            // Replaces the instance instead of clearing it, so no change event fires and the
            // drawing is saved explicitly.
            Diccionario = new ObservableDictionary<string, T>();
            // The handlers must be attached to the new instance, or later edits would stop
            // reaching the drawing.
            Diccionario.CollectionChanged += NotifyCollectionChangedEvent;
            Diccionario.PropertyChanged += PropertyChangedEvent;
            Guardar();
        }
        internal bool ContainsKey(string Key) => Diccionario.ContainsKey(Key);
        internal bool Empty() => Diccionario.Count() == 0;
        /// <summary>
        /// Enumerates a snapshot list, so the dictionary may be edited, and saved, inside a foreach
        /// without breaking the enumerator.
        /// </summary>
        public IEnumerator<KeyValuePair<string, T>> GetEnumerator() => Diccionario.ToList().GetEnumerator();
        /// <summary>
        /// Erases the text entity while undo recording and erase protection are turned off; the
        /// finally restores both even when erasing throws. The in-memory pairs are left as they
        /// are.
        /// </summary>
        internal void Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            Documento.EraseProtection.Disable();

            try
            {
                using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    DBText = Transaction.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                    // An already erased text returns before Commit; the transaction is still
                    // disposed and the finally still runs.
                    if (DBText.IsErased) { return; }
                    DBText.Erase(true);
                    Transaction.Commit();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Exception)
            { GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this, null); }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }
        }
        internal bool Remove(string Key) => Diccionario.Remove(Key);
        /// <summary>
        /// Writes every pair as one ExtendedDataAsciiString of the form key_value, and SetAt
        /// replaces any Xrecord already stored under GALDANEXTipo. For example, pairs a=1 and b=2
        /// become the values a_1 and b_2.
        /// </summary>
        private void Guardar()
        {
            using (Transaction Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                DBDictionary = Transaction.GetObject(DBDictionary.ObjectId, OpenMode.ForWrite) as DBDictionary;
                List<TypedValue> TypedValues = new List<TypedValue>();
                foreach (KeyValuePair<string, T> Pair in Diccionario) { TypedValues.Add(new TypedValue(Convert.ToInt32(DxfCode.ExtendedDataAsciiString), Pair.Key + "_" + Pair.Value)); }

                Xrecord Xrecord = new Xrecord { Data = new ResultBuffer(TypedValues.ToArray()) };
                DBDictionary.SetAt(GALDANEXTipo, Xrecord);
                Transaction.AddNewlyCreatedDBObject(Xrecord, true);
                Transaction.Commit();
            }
        }
        /// <summary>
        /// Both events lead to a full rewrite of the Xrecord rather than an update of the changed
        /// pair.
        /// </summary>
        private void NotifyCollectionChangedEvent(object Object, NotifyCollectionChangedEventArgs NotifyCollectionChangedEventArgs) => Guardar();
        private void PropertyChangedEvent(object Object, PropertyChangedEventArgs PropertyChangedEventArgs) => Guardar();
    }
}
