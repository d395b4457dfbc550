using MileLio.BaseDatos;
using LiteDB;
using System;

namespace MileLio.Topografia.Extra
{
    public class Perfil : PerfilBase
    {
        public string Nombre {  get; set; }

        /// <summary>
        /// These are plain ObjectId values, not BsonRef, so Include never resolves them and callers
        /// must look them up.
        /// </summary>
        public ObjectId IdTriangulacion { get; set; }

        public ObjectId IdEje { get; set; }

        public Tuple<double, double,double> Origen { get; set; }
    }
}
