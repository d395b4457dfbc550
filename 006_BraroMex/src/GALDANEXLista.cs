using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DXF = Autodesk.AutoCAD.DatabaseServices.DxfCode;
using Runtime = Autodesk.AutoCAD.Runtime;

namespace BraroMex
{
    /// <summary>
    /// <para>Colección genérica persistida en el dibujo e identificada por Handle</para>
    /// <para>🟧 EXTENSION DE DICCIONARIOS: La lista se guarda en el diccionario de extensión de un DBText, en un Xrecord nombrado con GALDANEXTipo que contiene un valor de texto por elemento</para>
    /// </summary>
    class GALDANEXLista<T> : GALDANEXObjeto
    {
        // Ciclo de vida del objeto
        private DBText DBText;
        /// <summary>
        /// Name of the Xrecord inside the DBText's extension dictionary; renaming it orphans every
        /// list already saved in existing drawings.
        /// </summary>
        internal override string GALDANEXTipo => "GALDANEXLista";
        internal override string HandlePadre => Documento.Handle;
        internal override DBObject DBObject => DBText;
        /// <param name="Handle">Handle del DBText que guarda la lista; si está vacío o no existe se crea un nuevo DBText en el espacio modelo del documento</param>
        internal GALDANEXLista(Documento Documento, string Handle = "") : base(Documento)
        {
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    BlockTable BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord BlockTableRecord = Transaction.GetObject(BlockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    ObjectId ObjectId;
                    // The handle is stored as decimal text, so "255" resolves to handle 0xFF. Any
                    // text that is not a number, or an erased object, falls through and a new
                    // DBText is created instead.
                    if (long.TryParse(Handle, out long Value) && Documento.Database.TryGetObjectId(new Autodesk.AutoCAD.DatabaseServices.Handle(Value), out ObjectId) == true && ObjectId.IsErased == false)
                        DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                    else
                    {
                        // The new DBText is appended to model space so that it is saved with the
                        // drawing and carries the list.
                        DBText = new DBText();
                        BlockTableRecord.AppendEntity(DBText);
                        Transaction.AddNewlyCreatedDBObject(DBText, true);
                    }

                    Transaction.Commit();
                }
            }
            catch (Runtime.Exception Exception)
            {
                // If the transaction fails, DBText may still be null, and loading below will then
                // throw outside this catch.
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }

            // Loading must come before subscribing. Otherwise each Add made while reading the
            // Xrecord would rewrite the whole record once per element.
            InicializarGALDANEXPropiedades();
            Lista.CollectionChanged += CollectionChanged;
        }
        /// <summary>
        /// This hides the base InicializarGALDANEXPropiedades on purpose: a list writes no XData header
        /// or key/value pairs, only one text value per element.
        /// </summary>
        protected void InicializarGALDANEXPropiedades()
        {
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    ObjectId ObjectId;
                    // When the DBText has no extension dictionary, its handle is null,
                    // TryGetObjectId fails, and the else branch creates the dictionary.
                    if (Documento.Database.TryGetObjectId(DBText.ExtensionDictionary.Handle, out ObjectId) == true && ObjectId.IsErased == false)
                    {
                        DBDictionary = Transaction.GetObject(ObjectId, OpenMode.ForRead) as DBDictionary;
                        if (DBDictionary.Contains(GALDANEXTipo))
                        {
                            Xrecord Xrecord = Transaction.GetObject(DBDictionary.GetAt(GALDANEXTipo), OpenMode.ForRead) as Xrecord;
                            // A record with no data leaves the list empty, which is not an error.
                            if (Xrecord.Data != null)
                            {
                                TypedValue[] KeyValuePairs = Xrecord.Data.AsArray();
                                foreach (TypedValue KeyValuePair in KeyValuePairs)
                                    Lista.Add((T)ConvertValue(KeyValuePair.Value.ToString()));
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
            catch (Runtime.Exception Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
            finally
            {
                // This turns undo recording back on even though this method never turned it off.
                Documento.Database.DisableUndoRecording(false);
            }
        }

        // Conversión de tipos
        private object ConvertValue(string Value)
        {
            // Every element is saved as text. Each type handled here needs a matching branch in
            // ConvertToString, or the round trip fails for that type.
            if (typeof(T) == typeof(int))
                return Convert.ToInt32(Value);
            else if (typeof(T) == typeof(bool))
                return Convert.ToBoolean(Value);
            else if (typeof(T) == typeof(double))
                return Convert.ToDouble(Value);
            else if (typeof(T) == typeof(Tuple<double, double>))
            {
                // Tuples are stored as "a,b", for example "1.5,2.25". The double parts use the
                // invariant culture so that a decimal comma cannot collide with the separator.
                var Tuple = Value.Split(',');
                return new Tuple<double, double>(Convert.ToDouble(Tuple[0], CultureInfo.InvariantCulture), Convert.ToDouble(Tuple[1], CultureInfo.InvariantCulture));
            }
            else if (typeof(T) == typeof(Tuple<int, double>))
            {
                var Tuple = Value.Split(',');
                // The int part is parsed with the current culture, matching ConvertToString, which
                // writes it with plain ToString.
                return new Tuple<int, double>(Convert.ToInt32(Tuple[0]), Convert.ToDouble(Tuple[1], CultureInfo.InvariantCulture));
            }
            else if (typeof(T) == typeof(Tuple<DateTime, double>))
            {
                var Tuple = Value.Split(',');
                // The date is written as "yyyy/MM/dd" but is read with the current culture's
                // rules.
                return new Tuple<DateTime, double>(Convert.ToDateTime(Tuple[0]), Convert.ToDouble(Tuple[1], CultureInfo.InvariantCulture));
            }
            else
                return Value;
        }
        private string ConvertToString(T Value)
        {
            // This must stay symmetric with ConvertValue. Any other T falls back to ToString and
            // comes back as a plain string.
            if (typeof(T) == typeof(Tuple<double, double>))
            {
                var TupleDedo = Value as Tuple<double, double>;
                return TupleDedo.Item1.ToString(CultureInfo.InvariantCulture) + ',' + TupleDedo.Item2.ToString(CultureInfo.InvariantCulture);
            }
            else if (typeof(T) == typeof(Tuple<int, double>))
            {
                var TupleID = Value as Tuple<int, double>;
                return TupleID.Item1.ToString() + ',' + TupleID.Item2.ToString(CultureInfo.InvariantCulture);
            }
            else if (typeof(T) == typeof(Tuple<DateTime, double>))
            {
                var TupleFD = Value as Tuple<DateTime, double>;
                // Only the day is kept, so for example 2.5 hours into a day is read back as
                // midnight.
                return TupleFD.Item1.ToString("yyyy/MM/dd") + ',' + TupleFD.Item2.ToString(CultureInfo.InvariantCulture);
            }
            else
                return Value.ToString();
        }

        // Lista
        private ObservableCollection<T> Lista = new ObservableCollection<T>();
        internal T this[int Index]
        {
            get => Lista[Index];
            // Replacing an element raises CollectionChanged, so the whole record is rewritten.
            set => Lista[Index] = value;
        }
        internal int Count => Lista.Count;
        /// <summary>
        /// Agrega un objeto de tipo T
        /// </summary>
        internal void Add(T Value) => Lista.Add(Value);
        /// <summary>
        /// Agrega una colección de objetos de tipo T, los objetos duplicados serán agregados
        /// </summary>
        internal void AddRange(IEnumerable<T> Values)
        {
            // A local copy is built so that only one rewrite happens for the whole range, not one
            // per element.
            List<T> Lista = this.Lista.ToList();
            Lista.AddRange(Values);
            this.Lista = new ObservableCollection<T>(Lista);
            // The collection is replaced, so the handler has to be attached again. Without it,
            // later changes would not reach the drawing.
            this.Lista.CollectionChanged += CollectionChanged;
            // The new collection raises no event of its own, so the save is triggered by hand.
            CollectionChanged();
        }
        /// <summary>
        /// Borra todo el contenido de la colección
        /// </summary>
        internal void Clear()
        {
            // The collection is replaced instead of calling Clear on it, for the same reason as in
            // AddRange: one explicit save of an empty record.
            Lista = new ObservableCollection<T>();
            Lista.CollectionChanged += CollectionChanged;
            CollectionChanged();
        }
        /// <summary>
        /// Borra el objeto
        /// </summary>
        internal void Borrar()
        {
            // Erase protection is lifted for this erase and turned back on in finally, whether the
            // erase succeeds or not.
            Documento.Database.DisableUndoRecording(true);
            Documento.EraseProtection.Disable();
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    DBText = Transaction.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                    // If the text is already erased, the method returns early without committing.
                    // The finally block still restores undo recording and protection.
                    if (DBText.IsErased) return;
                    DBText.Erase();
                    Transaction.Commit();
                }
            }
            catch (Runtime.Exception Exception)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), Exception, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }
        }
        /// <summary>
        /// Indica si la colección está vacía
        /// </summary>
        internal bool Empty() => Lista.Count() == 0;
        /// <summary>
        /// Quita el Valor de la colección
        /// </summary>
        internal bool Remove(T Value) => Lista.Remove(Value);
        /// <summary>
        /// Retorna la colección en un List (el cambio del List no cambia la colección)
        /// </summary>
        internal List<T> ToList() => Lista.ToList();
        /// <summary>
        /// Quita los elementos repetidos de la colección
        /// </summary>
        internal void Distinct()
        {
            // Keeps the first occurrence of each value, using Equals, and keeps their order. Then
            // the handler is attached again and the list is saved.
            Lista = new ObservableCollection<T>(Lista.Distinct());
            Lista.CollectionChanged += CollectionChanged;
            CollectionChanged();
        }
        /// <summary>
        /// Retorna el primer objeto de la colección
        /// </summary>
        internal T First() => Lista.First();
        /// <summary>
        /// Retorna el último objeto de la colección
        /// </summary>
        internal T Last() => Lista.Last();
        /// <summary>
        /// Retorna el valor mínimo de una función con el criterio de orden
        /// </summary>
        internal TResult Min<TResult>(Func<T, TResult> Function) => Lista.Min(Function);
        /// <summary>
        /// Retorna el valor máximo de una función con el criterio de orden
        /// </summary>
        internal TResult Max<TResult>(Func<T, TResult> Function) => Lista.Max(Function);
        public System.Collections.Generic.IEnumerator<T> GetEnumerator() => Lista.GetEnumerator();
        /// <summary>
        /// Ordena la colección en orden ascendente
        /// </summary>
        internal void OrderBy<TKey>(Func<T, TKey> Function)
        {
            // The sort is stable. The new collection needs the handler attached again and an
            // explicit save.
            Lista = new ObservableCollection<T>(Lista.OrderBy(Function));
            Lista.CollectionChanged += CollectionChanged;
            CollectionChanged();
        }

        // Object
        public override string ToString() => Handle;
        private void CollectionChanged(object Object = null, System.Collections.Specialized.NotifyCollectionChangedEventArgs NotifyCollectionChangedEventArgs = null)
        {
            using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
            {
                // The dictionary field comes from the loading step. If loading failed, this
                // throws.
                DBDictionary = Transaction.GetObject(DBDictionary.ObjectId, OpenMode.ForWrite) as DBDictionary;

                // Every change rewrites all elements, so a change costs time in proportion to the
                // length of the list.
                TypedValue[] TypedValues = new TypedValue[Lista.Count()];
                for (int i = 0; i < Lista.Count(); i++)
                    TypedValues[i] = new TypedValue((int)DXF.ExtendedDataAsciiString, ConvertToString(Lista[i]));

                // SetAt replaces the entry with this name, so an old record is dropped from the
                // dictionary.
                Xrecord Xrecord = new Xrecord { Data = new ResultBuffer(TypedValues) };
                DBDictionary.SetAt(GALDANEXTipo, Xrecord);
                Transaction.AddNewlyCreatedDBObject(Xrecord, true);

                Transaction.Commit();
            }
        }
    }
}
