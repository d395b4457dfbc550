using System.Linq;
using GALDANEXCommon;
using MileLio.AutoCAD;
using RalmeRio;

namespace TorraRix.AutoCAD
{
    /// <summary>
    /// Keeps a form's layers and text styles in the module database; the text styles are made or
    /// updated in the drawing first, so each record holds the handle of its drawn style.
    /// </summary>
    public class Guardado
    {
        private readonly ServicioDatosT SD;

        public Guardado(ServicioDatosT SD)
        {
            this.SD = SD;
        }

        public Capa[] CrearCapas(Capa[] Capas) => Capas.Select(x => SD.RepositorioCapa.Crear(x)).ToArray();

        public Capa[] ActualizarCapas(Capa[] Capas)
        {
            foreach (Capa Capa in Capas) SD.RepositorioCapa.Actualizar(Capa);
            return Capas;
        }

        public void EliminarCapas(Capa[] Capas)
        {
            foreach (Capa Capa in Capas) SD.RepositorioCapa.Eliminar(Capa.Id);
        }

        public EstiloTexto[] CrearEstilos(EstiloTexto[] Estilos) => Estilos.Select(x =>
        {
            Dibujar.CrearOActualizarEstiloTexto(x);
            return SD.RepositorioEstiloTexto.Crear(x);
        }).ToArray();

        public EstiloTexto[] ActualizarEstilos(EstiloTexto[] Estilos)
        {
            foreach (EstiloTexto Estilo in Estilos)
            {
                Dibujar.CrearOActualizarEstiloTexto(Estilo);
                SD.RepositorioEstiloTexto.Actualizar(Estilo);
            }
            return Estilos;
        }

        public void EliminarEstilos(EstiloTexto[] Estilos)
        {
            foreach (EstiloTexto Estilo in Estilos) SD.RepositorioEstiloTexto.Eliminar(Estilo.Id);
        }
    }
}
