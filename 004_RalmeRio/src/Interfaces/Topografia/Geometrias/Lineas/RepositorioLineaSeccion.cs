using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Extra;
using RalmeRio.Implementaciones.Topografia.Formularios;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Lineas
{
  /// <summary>
  /// Line repository for cross sections; the chain is line, section, sections form,
  /// Seccionamientos, axis form.
  /// </summary>
  public class RepositorioLineaSeccion : RepositorioBase<Linea>, IRepositorioLineaSeccion
  {
    public RepositorioLineaSeccion(ILiteDatabase db) : base(db) { }

    #region Formulario Eje

    /// <summary>
    /// Obtiene el formulario eje asociado a una línea a partir de su handle
    /// </summary>
    public FormularioEje ObtenerFormularioEje(string Handle)
    {
      var formularioRepo = new RepositorioFormularioEje(DB);

      var seccionamientos = ObtenerSeccionamientos(Handle);
      if (seccionamientos != null)
        return formularioRepo.EncontrarPorId(seccionamientos.IdPadre);

      return null;
    }
    #endregion

    #region Lista

    /// <summary>
    /// Obtiene las líneas con los handles indicados que pertenecen al granpadre indicado
    /// </summary>
    public List<Linea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
    => Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
    #endregion
    #region Formulario Seccion

    /// <summary>
    /// Obtiene el formulario seccion asociado a una línea a partir de su handle
    /// </summary>
    public FormularioSecciones ObtenerFormularioSecciones(string Handle)
    {
      var formularioRepo = new RepositorioFormularioSecciones(DB);

      var seccion = ObtenerSeccion(Handle);
      if (seccion != null)
        return formularioRepo.EncontrarPorId(seccion.IdPadre);

      return null;
    }
    #endregion

    #region GranPadre (Eje)

    /// <summary>
    /// Obtiene el granpadre (eje topográfico) de la línea a partir de su handle
    /// </summary>
    public Eje ObtenerGranPadre(string Handle)
    {
      // Uses the IdGranPadre stored on the line instead of climbing the chain, so it gives the
      // axis even when an intermediate record is gone.
      var granPadreRepo = new RepositorioEje(DB);
      var geometria = ObtenerPorHandle(Handle);

      if (geometria != null)
        return granPadreRepo.EncontrarPorId(geometria.IdGranPadre);

      return null;
    }
    /// <summary>
    /// Every method in this class builds on this lookup; a handle without a stored line makes them
    /// all return null.
    /// </summary>
    public Linea ObtenerPorHandle(string Handle)
      => Collection.FindOne(x => x.Handle.Equals(Handle));

    #endregion
    #region Seccion

    /// <summary>
    /// Obtiene la sección asociada a una línea a partir de su handle
    /// </summary>
    public Seccion ObtenerSeccion(string Handle)
    {
      var seccionRepo = new RepositorioSeccion(DB);
      var geometria = ObtenerPorHandle(Handle);

      if (geometria != null)
        return seccionRepo.EncontrarPorId(geometria.IdPadre);

      return null;
    }
    #endregion
    #region Seccionamientos

    /// <summary>
    /// Obtiene el formulario Seccionamientos asociado a una línea a partir de su handle
    /// </summary>
    public Seccionamientos ObtenerSeccionamientos(string Handle)
    {
      var formularioRepo = new RepositorioSeccionamientos(DB);

      var formulario = ObtenerFormularioSecciones(Handle);
      if (formulario != null)
        return formularioRepo.EncontrarPorId(formulario.IdPadre);

      return null;
    }

    #endregion
  }
}
