/*
 * Resolves, from a drawing handle, a grid profile line stored in LiteDB and the objects it hangs
 * from. A line's IdPadre points to its Perfil, and that perfil's IdPadre is read as a
 * FormularioReticula id, while IdGranPadre leads straight to the Reticula. Each method returns
 * null as soon as a step below it yields null.
 */
using RalmeRio.Implementaciones.Topografia;
using RalmeRio.Implementaciones.Topografia.Extra;
using MileLio.Topografia;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Interfaces.Topografia.Geometrias.Lineas
{
  public class RepositorioLineaPerfilReticula : RepositorioBase<Linea>, IRepositorioLineaPerfilReticula
  {
    public RepositorioLineaPerfilReticula(ILiteDatabase db) : base(db) { }

    /// <summary>
    /// Obtiene el formulario reticula asociado a una línea a partir de su handle
    /// </summary>
    public FormularioReticula ObtenerFormularioReticula(string Handle)
    {
      var formularioRepo = new Implementaciones.Topografia.Formularios.RepositorioFormularioReticula(DB);
      // Goes through the perfil first, so the form sits two levels above the line and takes three
      // queries to reach.
      var linea = ObtenerPerfil(Handle);

      if (linea != null)
        return formularioRepo.EncontrarPorId(linea.IdPadre);

      return null;
    }

    /// <summary>
    /// Obtiene el granpadre (retícula topográfica) de la línea a partir de su handle
    /// </summary>
    public Reticula ObtenerGranPadre(string Handle)
    {
      var granPadreRepo = new RepositorioReticula(DB);
      var geometria = ObtenerPorHandle(Handle);

      if (geometria != null)
        return granPadreRepo.EncontrarPorId(geometria.IdGranPadre);

      return null;
    }

    /// <summary>
    /// Keeps only lines whose handle is listed and whose IdGranPadre equals the given id; handles
    /// missing from the collection are simply skipped.
    /// </summary>
    public List<Linea> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
    => Collection.Find(x => Handles.Contains(x.Handle) && x.IdGranPadre.Equals(IdGranPadre)).ToList();

    public Perfil ObtenerPerfil(string Handle)
    {
      var perfilRepo = new RepositorioPerfil(DB);
      var geometria = ObtenerPorHandle(Handle);

      if (geometria != null)
        return perfilRepo.EncontrarPorId(geometria.IdPadre);

      return null;
    }

    public Linea ObtenerPorHandle(string Handle)
      => Collection.FindOne(x => x.Handle.Equals(Handle));
  }
}
