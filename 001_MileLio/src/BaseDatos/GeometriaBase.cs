/*
 * Base for drawn geometry, adding a grandparent link, the geometry as text, a Handle and the
 * Proyectar flag.
 */
using LiteDB;

namespace MileLio.BaseDatos
{
    public class GeometriaBase : EntidadBase
    {
        public ObjectId IdGranPadre { get; set; }
        public string Geometria { get; set; }
        public string Handle { get; set; }
        public bool Proyectar { get; set; }
    }
}
