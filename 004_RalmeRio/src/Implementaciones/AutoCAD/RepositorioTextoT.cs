/*
 * Stores Texto records in LiteDB and maps a text's drawing handle to the element that owns it.
 * Each lookup first resolves the text by handle, then asks a sibling repository built on the same
 * DB for the owner. Cadenamiento, Curva and Punto are found through the text's IdPadre. Eje and
 * Superficie are found through its IdGranPadre. A handle with no text gives null without querying
 * the sibling repository.
 */
using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Geometrias;
using RalmeRio.Interfaces.Topografia.Geometrias;
using MileLio.AutoCAD;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Geometrias;
using LiteDB;


namespace RalmeRio.Implementaciones.AutoCAD
{
    public class RepositorioTextoT : RepositorioBase<Texto>, RalmeRio.Interfaces.AutoCAD.IRepositorioTextoT
    {
        public RepositorioTextoT(ILiteDatabase db) : base(db)
        {
        }

        public Cadenamiento ObtenerCadenamiento(string Handle)
        {
            var repCad = new RepositorioCadenamiento(DB);
            var txt = ObtenerPorHandle(Handle);
            if (txt != null)
                return repCad.EncontrarPorId(txt.IdPadre);
            return null;
        }

        public Curva ObtenerCurva(string Handle)
        {
            var repCur = new RepositorioCurva(DB);
            var txt = ObtenerPorHandle(Handle);
            if (txt != null)
                return repCur.EncontrarPorId(txt.IdPadre);
            return null;
        }

        public Eje ObtenerEje(string Handle)
        {
            var repEje = new RepositorioEje(DB);
            var txt = ObtenerPorHandle(Handle);
            // The Eje is looked up by IdGranPadre, the same field ObtenerGranPadre uses for the
            // Superficie.
            if (txt != null)
                return repEje.EncontrarPorId(txt.IdGranPadre);
            return null;
        }

        public Superficie ObtenerGranPadre(string Handle)
        {
            var repSup = new RepositorioSuperficie(DB);
            var txt = ObtenerPorHandle(Handle);
            if (txt != null)
                return repSup.EncontrarPorId(txt.IdGranPadre);
            return null;
        }

        /// <summary>
        /// FindOne returns null when no text has the handle, and every owner lookup above relies on
        /// that null to stop early.
        /// </summary>
        public Texto ObtenerPorHandle(string Handle) => Collection.FindOne(x => x.Handle.Equals(Handle));

        public Punto ObtenerPunto(string Handle)
        {
            var repPun = new RepositorioPunto(DB);
            var txt = ObtenerPorHandle(Handle);
            if (txt != null)
                return repPun.EncontrarPorId(txt.IdPadre);
            return null;
        }
    }
}
