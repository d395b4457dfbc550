/*
 * Base for text-like entities, adding an IdGranPadre link and a Handle.
 */
using LiteDB;

namespace MileLio.BaseDatos
{
    public class TextoBase : EntidadBase
    {
        public ObjectId IdGranPadre { get; set; }
        public string Handle { get; set; }
    }
}
