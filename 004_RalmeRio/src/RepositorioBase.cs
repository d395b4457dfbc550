using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio
{
    /// <summary>
    /// Contract for one LiteDB collection of T, addressed by ObjectId, so every entity type stored
    /// here must carry an ObjectId key.
    /// </summary>
    public interface IRepositorioBase<T>
    {
        /// <summary>
        /// Instancia de la base de datos
        /// </summary>
        ILiteDatabase DB { get; }

        /// <summary>
        /// Materializes the whole collection into a new list; an empty collection gives an empty
        /// list, not null.
        /// </summary>
        List<T> Todos();

        /// <summary>
        /// Encuentra un objecto en la coleccion por su ObjectId
        /// </summary>
        /// <param name="id">El identificador unico del objeto</param>
        /// <returns>El objeto identificado si es exitosa null si no se encuentra el objeto con el ObjectId especificado</returns>
        T EncontrarPorId(ObjectId id);

        /// <summary>
        /// Crea un objeto dentro de la coleccion
        /// </summary>
        /// <param name="Objecto">El objeto de tipo T</param>
        /// <returns>El objeto tal como quedo guardado en la coleccion</returns>
        T Crear(T Objecto);

        /// <summary>
        /// Actualiza un objecto o lo inserta si no exite
        /// </summary>
        /// <param name="Entidad">El objecto que se desea actualizar</param>
        /// <returns>Devuelve verdadero si se inserto, falso si se actualizo</returns>
        bool Actualizar(T Entidad);

        /// <summary>
        /// Elimina un objecto de la colleccion por su ObjectId
        /// </summary>
        /// <param name="id">El identificador unico del objeto</param>
        /// <returns>Devuelve verdadero si la eliminacion fue exitosa falso si no</returns>
        bool Eliminar(ObjectId id);
    }

    /// <summary>
    /// Each subclass gets the collection LiteDB names after T, so two repositories over the same T
    /// and database share one collection.
    /// </summary>
    public abstract class RepositorioBase<T> : IRepositorioBase<T>
    {
        /// <summary>
        /// Instancia de la base de datos
        /// </summary>
        public ILiteDatabase DB { get; }

        /// <summary>
        /// referencia a la coleccion
        /// </summary>
        public ILiteCollection<T> Collection { get; }

        /// <summary>
        /// The collection is taken once here; LiteDB creates it on first write if it does not exist
        /// yet.
        /// </summary>
        protected RepositorioBase(ILiteDatabase db)
        {
            //inicializar la instancia de la base de datos
            DB = db;

            // inicializar la coleccion
            Collection = db.GetCollection<T>();
        }

        /// <summary>
        /// Crea un objeto dentro de la coleccion
        /// </summary>
        /// <param name="Objecto">El objeto de tipo T</param>
        /// <returns>El objeto tal como quedo guardado en la coleccion</returns>
        public virtual T Crear(T Objecto)
        {
            // insertar en la coleccion
            var id = Collection.Insert(Objecto);

            // Reads the document back by the id Insert assigned, so the caller sees the stored
            // form rather than its own instance; this assumes the id is an ObjectId, and
            // AsObjectId yields null for any other id type.
            return Collection.FindById(id.AsObjectId);

        }

        /// <summary>
        /// Devuelve todos los objetos de la coleccion
        /// </summary>
        /// <returns>La lista con todos los objetos de la coleccion</returns>
        public virtual List<T> Todos()
        {
            // ToList forces the query to run now, so the list stays valid after later writes to
            // the collection.
            return Collection.FindAll().ToList();
        }

        /// <summary>
        /// Encuentra un objecto en la coleccion por su ObjectId
        /// </summary>
        /// <param name="id">El identificador unico del objeto</param>
        /// <returns>El objeto identificado si es exitosa null si no se encuentra el objeto con el ObjectId especificado</returns>
        public virtual T EncontrarPorId(ObjectId id)
        {
            // Returns default for T, null for reference types, when no document has this id.
            return Collection.FindById(id);
        }

        /// <summary>
        /// Actualiza un objecto o lo inserta si no exite
        /// </summary>
        /// <param name="Entidad">El objecto que se desea actualizar</param>
        /// <returns>Devuelve verdadero si se inserto, falso si se actualizo</returns>
        public virtual bool Actualizar(T Entidad)
        {
            // Upsert inserts when the id is absent, so a call with a fresh entity adds it instead
            // of failing.
            return Collection.Upsert(Entidad);
        }

        /// <summary>
        /// Elimina un objecto de la colleccion por su ObjectId
        /// </summary>
        /// <param name="id">El identificador unico del objeto</param>
        /// <returns>Devuelve verdadero si la eliminacion fue exitosa falso si no</returns>
        public virtual bool Eliminar(ObjectId id)
        {
            // Deleting an absent id returns false and throws nothing.
            return Collection.Delete(id);
        }
    }
}
