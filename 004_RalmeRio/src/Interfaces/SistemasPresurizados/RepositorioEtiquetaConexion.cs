using RalmeRio.Implementaciones.AutoCAD;
using RalmeRio.Implementaciones.SistemasPresurizados;
using MileLio.SPE.ElementosFisicos;
using LiteDB;
using System.Collections.Generic;
using System.Linq;

namespace RalmeRio.Interfaces.SistemasPresurizados
{
  /// <summary>
  /// Labels are not found by their own handle; a handle belongs to one of their circle, line or
  /// text parts, whose IdPadre points to the label.
  /// </summary>
  public class RepositorioEtiquetaConexion : RepositorioBase<EtiquetaConexion>, IRepositorioEtiquetaConexion
  {
    public RepositorioEtiquetaConexion(ILiteDatabase db) : base(db) { }

    /// <summary>
    /// Obtiene la conexión asociada a una EtiquetaConexion a partir de su handle
    /// </summary>
    public Conexion ObtenerConexion(string handle)
    {
      var conexionRepo = new RepositorioConexion(DB);
      var etiquetaConexion = ObtenerPorHandle(handle);

      if (etiquetaConexion != null)
      {
        return conexionRepo.EncontrarPorId(etiquetaConexion.IdPadre);
      }
      return null;
    }

    /// <summary>
    /// Obtiene el Deposito asociado a una EtiquetaConexion a partir de su handle
    /// </summary>
    public Deposito ObtenerDeposito(string handle)
    {
      var depositoRepo = new RepositorioDeposito(DB);
      var etiquetaConexion = ObtenerPorHandle(handle);

      if(etiquetaConexion != null)
      {
        return depositoRepo.EncontrarPorId(etiquetaConexion.IdPadre);
      }
      return null;
    }

    /// <summary>
    /// Obtiene el Embalse asociado a una EtiquetaConexion a partir de su handle
    /// </summary>
    public Embalse ObtenerEmbalse(string handle)
    {
      var embaleseRepo = new RepositorioEmbalse(DB);
      var etiquetaConexion = ObtenerPorHandle(handle);

      if (etiquetaConexion != null)
      {
        return embaleseRepo.EncontrarPorId(etiquetaConexion.IdPadre);
      }
      return null;
    }

    /// <summary>
    /// Obtiene el granpadre (Sistema) de EtiquetaConexion a partir de su handle
    /// </summary>
    public Sistema ObtenerGranPadre(string Handle)
    {
      var granPadreRepo = new RepositorioSistema(DB);
      var geometria = ObtenerConexion(Handle);

      if (geometria != null)
        return granPadreRepo.EncontrarPorId(geometria.IdPadre);

      return null;
    }

    /// <summary>
    /// Obtiene las EtiquetaConexion de los handles indicados cuya conexión pertenece al sistema indicado
    /// </summary>
    public List<EtiquetaConexion> ObtenerLista(List<string> Handles, ObjectId IdGranPadre)
    {
      // Each handle costs a label lookup plus a connection lookup; a missing connection makes the
      // nullable comparison false, dropping that label.
      var conexionRepo = new RepositorioConexion(DB);

      return Handles.Select(ObtenerPorHandle)
                    .Where(x => x != null && conexionRepo.EncontrarPorId(x.IdPadre)?.IdPadre.Equals(IdGranPadre) == true)
                    .ToList();
    }

    /// <summary>
    /// Obtiene una EtiquetaConexion a partir de su handle
    /// </summary>
    public EtiquetaConexion ObtenerPorHandle(string Handle)
    {
      // Tried in order circle, line, text; the first repository that knows the handle decides the
      // label and the rest are not queried.
      var circuloRepo = new Implementaciones.SistemasPresurizados.RepositorioCirculo(DB);
      var lineaRepo = new Implementaciones.SistemasPresurizados.RepositorioLinea(DB);
      var textoTRepo = new Implementaciones.AutoCAD.RepositorioTextoT(DB);

      var circulo = circuloRepo.ObtenerPorHandle(Handle);

      if (circulo == null)
      {
        var linea = lineaRepo.ObtenerPorHandle(Handle);
        if (linea == null)
        {
          var texto = textoTRepo.ObtenerPorHandle(Handle);
          if (texto == null)
            return null;
          else return EncontrarPorId(texto.IdPadre);
        }
        else return EncontrarPorId(linea.IdPadre);
      }
      else return EncontrarPorId(circulo.IdPadre);
    }
  }
}
