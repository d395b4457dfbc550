/*
 * Resolves, from a drawing handle, the profile line stored in LiteDB and the objects above it.
 * Lookups climb parent ids one level per method: a line's IdPadre gives its Perfil, whose IdPadre
 * gives a FormularioPerfil, then a PerfilLongitudinal, then a FormularioEje. Each method calls the
 * one a level below it and returns null as soon as a step yields null. The Eje is reached directly
 * through the line's IdGranPadre.
 */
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
  public class RepositorioLineaPerfil : RepositorioBase<Linea>, IRepositorioLineaPerfilEje
  {
    public RepositorioLineaPerfil(ILiteDatabase db) : base(db) { }

    /// <summary>
    /// Obtiene una lista de líneas a partir de sus handles
    /// </summary>
    public List<Linea> ObtenerLineas(List<string> Handles)
      => Collection.Find(x => Handles.Contains(x.Handle)).ToList();

    /// <summary>
    /// Walks the whole chain from line to Perfil to FormularioPerfil to PerfilLongitudinal before
    /// reading the eje form, so a single call runs five queries.
    /// </summary>
    public FormularioEje ObtenerFormularioEje(string Handle)
    {
      var formularioRepo = new RepositorioFormularioEje(DB);

      var perfil = ObtenerPerfilLongitudinal(Handle);
      if (perfil != null)
        return formularioRepo.EncontrarPorId(perfil.IdPadre);

      return null;
    }

    public FormularioPerfil ObtenerFormularioPerfil(string Handle)
    {
      var formularioRepo = new RepositorioFormularioPerfil(DB);

      var perfil = ObtenerPerfil(Handle);
      if (perfil != null)
        return formularioRepo.EncontrarPorId(perfil.IdPadre);

      return null;
    }

    public Eje ObtenerGranPadre(string Handle)
    {
      var granPadreRepo = new RepositorioEje(DB);
      var geometria = ObtenerPorHandle(Handle);

      if (geometria != null)
        return granPadreRepo.EncontrarPorId(geometria.IdGranPadre);

      return null;
    }

    public Perfil ObtenerPerfil(string Handle)
    {
      var perfilRepo = new RepositorioPerfil(DB);
      var geometria = ObtenerPorHandle(Handle);

      if (geometria != null)
        return perfilRepo.EncontrarPorId(geometria.IdPadre);

      return null;
    }

    /// <summary>
    /// Sits two levels above the line, because the perfil form's IdPadre is read as a
    /// PerfilLongitudinal id.
    /// </summary>
    public PerfilLongitudinal ObtenerPerfilLongitudinal(string Handle)
    {
      var perfilRepo = new RepositorioPerfilLongitudinal(DB);

      var formulario = ObtenerFormularioPerfil(Handle);
      if (formulario != null)
        return perfilRepo.EncontrarPorId(formulario.IdPadre);

      return null;
    }

    /// <summary>
    /// FindOne returns the first line with that handle, or null when none matches.
    /// </summary>
    public Linea ObtenerPorHandle(string Handle)
      => Collection.FindOne(x => x.Handle.Equals(Handle));
    public List<Linea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
      => Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();
  }
}
