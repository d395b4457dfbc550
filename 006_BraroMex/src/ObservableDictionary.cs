/*
 * Wraps a private Dictionary and raises events only for changes made through its own members. Add
 * and Remove report a single key-value pair, and the indexer reports a replaced value by the key's
 * text. Keys, Values and the enumerator read the inner dictionary directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace BraroMex
{
    /// <summary>
    /// Diccionario que avisa de sus cambios: CollectionChanged al agregar o quitar una entrada y
    /// PropertyChanged, con el nombre de la clave, al asignar su valor por el indexador.
    /// </summary>
    internal class ObservableDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly Dictionary<TKey, TValue> Dictionary;

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        internal ObservableDictionary() => Dictionary = new Dictionary<TKey, TValue>();
        /// <summary>
        /// The entries are copied into a new dictionary, so later changes to the argument are not
        /// seen here.
        /// </summary>
        internal ObservableDictionary(IDictionary<TKey, TValue> Dictionary) => this.Dictionary = new Dictionary<TKey, TValue>(Dictionary);

        internal TValue this[TKey Key]
        {
            get => Dictionary[Key];
            set
            {
                // A new key goes through Add and raises only CollectionChanged. An existing key
                // raises only PropertyChanged, named by Key.ToString(), so key 5 reports the name
                // 5.
                if (!Dictionary.ContainsKey(Key)) { Add(Key, value); return; }
                Dictionary[Key] = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Key.ToString()));
            }
        }
        internal ICollection<TKey> Keys => Dictionary.Keys;
        internal ICollection<TValue> Values => Dictionary.Values;

        internal void Add(TKey key, TValue value)
        {
            // Adding a key that is already present throws before any event is raised.
            Dictionary.Add(key, value);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
        }
        internal bool Remove(TKey Key)
        {
            // A missing key returns false with no event; the value is fetched first so the Remove
            // event can carry it.
            if (!Dictionary.TryGetValue(Key, out TValue Value)) return false;
            Dictionary.Remove(Key);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(Key, Value)));
            return true;
        }
        internal bool ContainsKey(TKey Key) => Dictionary.ContainsKey(Key);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => Dictionary.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Dictionary.GetEnumerator();
    }
}
