using RalmeRio.Implementaciones.Topografia.Formularios;
using RalmeRio.Implementaciones.Topografia.Geometrias;
using RalmeRio.Interfaces.Topografia;
using MileLio.Topografia;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Linq;

namespace RalmeRio.Implementaciones.Topografia
{
  /// <summary>
  /// Contour set repository whose lookup loads the form and its nested lists together.
  /// </summary>
  public class RepositorioCurvasNivel : RepositorioBase<CurvasNivel>, IRepositorioCurvasNivel
  {
    public RepositorioCurvasNivel(ILiteDatabase db) : base(db) { }

    /// <summary>
    /// Every reference in the form is included explicitly because LiteDB does not load referenced
    /// documents otherwise; leaving one out leaves that member unpopulated.
    /// </summary>
    public override CurvasNivel EncontrarPorId(ObjectId id)
    {
      return Collection.Include(p => p.FormularioCurvas). // Include formulario
                        Include(p => p.FormularioCurvas.Capas). // Include capas
                        Include(p => p.FormularioCurvas.Estilos). // Include estilos 
                        Include(p => p.FormularioCurvas.CurvasDelgadas). // Include curvas delgadas
                        Include(p => p.FormularioCurvas.CurvasDelgadas.Select(x => x.Etiquetas)).
                        Include(p => p.FormularioCurvas.CurvasGruesas). // Include curvas gruesas
                        Include(p => p.FormularioCurvas.CurvasGruesas.Select(x => x.Etiquetas)).
                        FindById(id);
    }
    #region esHandle
    /// <summary>
    /// Devuelve las CurvasNivel a partir de un handle
    /// </summary>
    public CurvasNivel ObtenerCurvasNivel(string Handle)
    {
      var result = new RepositorioCurva(DB).ObtenerCurvasNivel(Handle);
      if (result != null)
        return result;
      return null;
    }

    /// <summary>
    /// Devuelve el IdGranPadre de la superfice de las CurvasNivel
    /// </summary>
    public ObjectId ObtenerIdGranPadre(CurvasNivel Curvas)
    {
      var repoSuperficie = new RepositorioSuperficie(DB);
      return repoSuperficie.Collection.Include(x => x.FormularioGeografico).Include(x => x.FormularioGeografico.Triangulaciones).Include(x => x.FormularioGeografico.Triangulaciones.Select(y => y.FormularioTriangulacion))
        .FindOne(x => x.FormularioGeografico.Triangulaciones.Select(y => y.FormularioTriangulacion.CurvasDeNivel.Id).Contains(Curvas.Id)).Id;
    }

    /// <summary>
    /// Devuelve la superficie a partir de un handle
    /// </summary>
    public Superficie ObtenerSuperficie(string Handle)
    {
      var result = new RepositorioCurva(DB).ObtenerGranPadre(Handle);
      if (result != null)
        return result;
      return null;
    }

    /// <summary>
    /// Devuelve la triangulación a partir de un handle
    /// </summary>
    public Triangulacion ObtenerTriangulacion(string Handle)
    {
      var result = new RepositorioCurva(DB).ObtenerTriangulacion(Handle);
      if (result != null)
        return result;
      return null;
    }
    #endregion
  }
}
