/*
 * Finds Cadenamiento records from drawing handles. A handle may belong to the record's line or to
 * its label text, so the lookup asks the line repository first and the text repository second.
 * Lookup by id loads both the Etiqueta and Linea documents.
 */
namespace RalmeRio.Implementaciones.Topografia.Extra
{
    using RalmeRio;
    using RalmeRio.Interfaces.Topografia.Extra;
    using RalmeRio.Interfaces.Topografia.Geometrias.Lineas;
    using RalmeRio.Interfaces.Topografia.Textos;
    using MileLio.AutoCAD;
    using MileLio.Topografia.Extra;
    using MileLio.Topografia.Geometrias;
    using LiteDB;
    using System.Collections.Generic;

    public class RepositorioCadenamiento : RepositorioBase<Cadenamiento>, IRepositorioCadenamiento
    {
        public RepositorioCadenamiento(ILiteDatabase db) : base(db)
        {
        }

        public override Cadenamiento EncontrarPorId(ObjectId id)
        {
            return Collection
                .Include<Texto>(x => x.Etiqueta)
                .Include<Linea>(x => x.Linea)
                .FindById(id);
        }

        /// <summary>
        /// Keeps the order of the handles and drops handles that match nothing. Duplicates are not
        /// merged: a line handle and a text handle of the same record add it twice.
        /// </summary>
        public List<Cadenamiento> ObtenerCadenamientos(List<string> Handles)
        {
            List<Cadenamiento> Cadenamientos = new List<Cadenamiento>();
            foreach (string handle in Handles)
            {
                Cadenamiento c = ObtenerPorHandle(handle);
                if (c != null)
                    Cadenamientos.Add(c);
            }
            return Cadenamientos;
        }

        /// <summary>
        /// A handle known to neither repository gives null.
        /// </summary>
        public Cadenamiento ObtenerPorHandle(string Handle)
        {
            RepositorioLineaCadenamiento rLinea = new RepositorioLineaCadenamiento(DB);
            RepositorioTextoCadenamiento rTexto = new RepositorioTextoCadenamiento(DB);
            Cadenamiento c;
            c = rLinea.ObtenerCadenamiento(Handle);
            if (c != null)
                return c;
            c = rTexto.ObtenerCadenamiento(Handle);
            if (c != null)
                return c;
            return null;
        }
    }
}
