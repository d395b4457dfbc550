/*
 * LiteDB repository for EstiloTexto records that adds nothing to the inherited base operations.
 */
using RalmeRio.Interfaces.AutoCAD;
using MileLio.AutoCAD;
using LiteDB;

namespace RalmeRio.Implementaciones.AutoCAD
{
    public class RepositorioEstiloTexto : RepositorioBase<EstiloTexto>, IRepositorioEstiloTexto
    {
        public RepositorioEstiloTexto(ILiteDatabase db) : base(db)
        {
        }
    }
}
