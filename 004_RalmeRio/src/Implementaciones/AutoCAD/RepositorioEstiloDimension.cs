/*
 * LiteDB repository for EstiloDimension records that exposes only the inherited base operations
 * over the supplied database.
 */
using RalmeRio.Interfaces.AutoCAD;
using MileLio.AutoCAD;
using LiteDB;

namespace RalmeRio.Implementaciones.AutoCAD
{
    public class RepositorioEstiloDimension : RepositorioBase<EstiloDimension>, IRepositorioEstiloDimension
    {
        public RepositorioEstiloDimension(ILiteDatabase db) : base(db)
        {
        }
    }
}
