/*
 * Draws a grid's frame polygon, lines and graduation texts and keeps them in the data service's
 * grid repositories, with create, update and delete paths that mirror one another. The constructor
 * fixes the layers and the graduation style by position from the form. Creating draws each element
 * under a grandparent id and stores it, updating goes through the ActualizarDibujo methods and
 * repository Actualizar, and deleting erases drawings before records. In each path, layers and
 * styles go through Guardado before the form record itself.
 */
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix.AutoCAD;
using LiteDB;
using Mapsui;
using Mapsui.Geometries;
using System.Security.Cryptography;

namespace TorraRix.Dibujos
{
    public class DibujosReticula : GALDANEXCommon.Dibujar
    {
        ServicioDatosT SD { get; set; }

        FormularioReticula Formulario { get; set; }

        string NombreCapa { get; set; }
        Capa CapaReticula { get; set; }
        Capa CapaGraduacion { get; set; }
        Capa CapaMarco { get; set; }

        EstiloTexto EstiloGraduacion { get; set; }


        /// <summary>
        /// Capas must hold the grid, graduation and frame layers at positions 0 to 2, and Estilos
        /// the graduation style at position 1; shorter lists throw.
        /// </summary>
        public DibujosReticula(ServicioDatosT SD, FormularioReticula Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            CapaReticula = this.Formulario.Capas[0];
            CapaGraduacion = this.Formulario.Capas[1];
            CapaMarco = this.Formulario.Capas[2];

            EstiloGraduacion = this.Formulario.Estilos[1];
            NombreCapa = this.Formulario.NombreCapa;
        }

        /// <summary>
        /// Draws no polylines and stores no separate profile record; the frame, lines and texts on
        /// Formulario.Perfil are saved through their own repositories, and the form is stored last
        /// with the returned lists.
        /// </summary>
        public FormularioReticula CrearFormulario(ObjectId IdGranPadre)
        {
            Formulario.Perfil.Marco = DibujarPoligono(Formulario.Perfil.Marco, CapaMarco, NombreCapa, IdGranPadre);
            this.SD.RepositorioPoligonoReticula.Crear(Formulario.Perfil.Marco);

            Formulario.Perfil.Lineas = DibujarLineas(Formulario.Perfil.Lineas, CapaReticula, NombreCapa, IdGranPadre);
            Formulario.Perfil.Lineas.ForEach(x => this.SD.RepositorioLineaReticula.Crear(x));

            Formulario.Perfil.Graduacion = DibujarTextos(Formulario.Perfil.Graduacion, CapaGraduacion, EstiloGraduacion, NombreCapa, IdGranPadre);
            Formulario.Perfil.Graduacion.ForEach(x => this.SD.RepositorioTextoReticula.Crear(x));


            var G = new TorraRix.AutoCAD.Guardado(SD);

            Formulario.Capas = G.CrearCapas(Formulario.Capas);
            Formulario.Estilos = G.CrearEstilos(Formulario.Estilos);

            this.SD.RepositorioFormularioReticula.Crear(Formulario);

            return Formulario;
        }
        /// <summary>
        /// Takes no grandparent id because it goes through the ActualizarDibujo methods rather than
        /// Dibujar, and through repository Actualizar rather than Crear.
        /// </summary>
        public FormularioReticula ActualizarFormulario()
        {
            // The frame reads NombreCapa from the form at call time rather than the value cached
            // in the constructor.
            Formulario.Perfil.Marco = ActualizarDibujoPoligono(Formulario.Perfil.Marco, CapaMarco, Formulario.NombreCapa);
            this.SD.RepositorioPoligonoReticula.Actualizar(Formulario.Perfil.Marco);

            Formulario.Perfil.Lineas = ActualizarDibujoLineas(Formulario.Perfil.Lineas, CapaReticula);
            Formulario.Perfil.Lineas.ForEach(x => this.SD.RepositorioLineaReticula.Actualizar(x));

            Formulario.Perfil.Graduacion = ActualizarDibujoTextos(Formulario.Perfil.Graduacion, CapaGraduacion, EstiloGraduacion);
            Formulario.Perfil.Graduacion.ForEach(x => this.SD.RepositorioTextoReticula.Actualizar(x));

            // Layers and styles are updated after the entities, whose drawing used the Capa
            // objects picked in the constructor.
            var G = new TorraRix.AutoCAD.Guardado(SD);

            Formulario.Capas = G.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = G.ActualizarEstilos(Formulario.Estilos);

            this.SD.RepositorioFormularioReticula.Actualizar(Formulario);

            return Formulario;
        }
        /// <summary>
        /// Erases the drawing and then the record for the frame, grid lines and texts in that
        /// order, then layers and styles, and the form last; Marco and both lists must be non-null.
        /// </summary>
        public void EliminarFormulario()
        {
            EliminarDibujoPoligono(Formulario.Perfil.Marco);
            this.SD.RepositorioPoligonoReticula.Eliminar(Formulario.Perfil.Marco.Id);

            EliminarDibujoLineas(Formulario.Perfil.Lineas);
            Formulario.Perfil.Lineas.ForEach(x => this.SD.RepositorioLineaReticula.Eliminar(x.Id));

            EliminarDibujoTextos(Formulario.Perfil.Graduacion);
            Formulario.Perfil.Graduacion.ForEach(x => this.SD.RepositorioTextoReticula.Eliminar(x.Id));

            var G = new TorraRix.AutoCAD.Guardado(SD);

            G.EliminarCapas(Formulario.Capas);
            G.EliminarEstilos(Formulario.Estilos);

            SD.RepositorioFormularioReticula.Eliminar(Formulario.Id);
        }
      

    }
}
