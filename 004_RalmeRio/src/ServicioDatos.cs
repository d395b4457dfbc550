using LiteDB;
using System;
using System.IO;

namespace RalmeRio
{
    /// <summary>
    /// Wraps one module's database held in a memory stream; nothing reaches storage until GuardarDB
    /// runs.
    /// </summary>
    public class ServicioDatos : IDisposable
    {
        private MemoryStream _connStream;
        private ILiteDatabase _db;
        private BsonMapper _estructura;
        private string _modulo;

        /// <summary>
        /// Referencia a la base de datos principal
        /// </summary>
        public ILiteDatabase DB
        {
            get
            {
                if (_db == null)
                {
                    // Opened on first access, so the stream and mapper chosen in the constructor
                    // must already be set.
                    _db = new LiteDatabase(_connStream, _estructura);

                    return _db;
                }
                else
                {
                    return _db;
                }
            }
        }

        private bool _disposed = false;

        public ServicioDatos(string Modulo)
        {
            // A null result means the module has nothing stored yet and starts from an empty
            // database.
            var stream = Almacenamiento.Recuperar(Modulo);

            _modulo = Modulo;

            if (stream == null)
            {
                _connStream = new MemoryStream();

                // The module's mapper is applied to both a new database and a recovered stream.
                _estructura = Estructuras.Estructura(Modulo);
            }
            else 
            {
                _connStream = stream;

                _estructura = Estructuras.Estructura(Modulo);
            }

        }

        /// <summary>
        /// This overload leaves the stream and module unset, so GuardarDB would pass a null stream
        /// and module to Almacenamiento.
        /// </summary>
        public ServicioDatos(ILiteDatabase db)
        {
            if (db != null)
            {
                _db = db;
            }
        }

        /// <summary>
        /// Rebuild compacts and Checkpoint writes the log into the stream before it is copied to
        /// storage.
        /// </summary>
        public void GuardarDB()
        {
            // Escribir en el stream
            DB.Rebuild();
            DB.Checkpoint();

            // Guardar el stream en el dispositivo
            Almacenamiento.Guardar(_connStream, _modulo);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the database is disposed, and only on an explicit Dispose; the finalizer path must
        /// not touch other managed objects.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _db?.Dispose();
                }

                _disposed = true;
            }
        }

        ~ServicioDatos()
        {
            Dispose(false);
        }
    }
}
