/*
 * Draws a profile's polylines, frame polygon, grid lines and graduation texts, and keeps their
 * records in the data service's profile repositories. It creates, re-saves or deletes these
 * elements as one set. The constructor takes the layers and the graduation style by position from
 * the form, and those same objects feed every drawing call. Each draw step writes its result back
 * into the profile before the profile and the form themselves are stored, so the stored form
 * carries what the drawing returned.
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
using System.Collections.Generic;
using System.Security.Cryptography;

namespace TorraRix.Dibujos
{
    /// <summary>
    /// Drawing helper bound to one profile form; the drawing and erasing calls are inherited from
    /// GALDANEXCommon.Dibujar.
    /// </summary>
    public class DibujosPerfil : GALDANEXCommon.Dibujar
    {
        ServicioDatosT SD { get; set; }

        FormularioPerfil Formulario { get; set; }

        string NombreCapa { get; set; }
        Capa CapaPerfil { get; set; }

        Capa CapaReticula { get; set; }
        Capa CapaGraduacion { get; set; }
        Capa CapaMarco { get; set; }

        EstiloTexto EstiloGraduacion { get; set; }


        /// <summary>
        /// Expects Formulario.Capas to hold at least four layers in the order profile, grid,
        /// graduation, frame, and Estilos at least three with the graduation style third; shorter
        /// lists throw when indexed.
        /// </summary>
        public DibujosPerfil(ServicioDatosT SD, FormularioPerfil Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            CapaPerfil = this.Formulario.Capas[0];

            CapaReticula = this.Formulario.Capas[1];
            CapaGraduacion = this.Formulario.Capas[2];
            CapaMarco = this.Formulario.Capas[3];

            EstiloGraduacion = this.Formulario.Estilos[2];
            NombreCapa = this.Formulario.NombreCapa;
        }

        /// <summary>
        /// Sets only the data service, so Formulario, the layers and the style stay unset. Of the
        /// methods here, only EliminarElementos, which takes its elements as arguments, works after
        /// this constructor.
        /// </summary>
        public DibujosPerfil(ServicioDatosT SD)
        {
            this.SD = SD;
        }

        public FormularioPerfil CrearFormulario(ObjectId IdGranPadre)
        {
            // The returned list replaces the profile's own before it is saved, so the repositories
            // and the form stored at the end hold what the drawing call produced rather than the
            // input.
            Formulario.Perfil.Perfiles = DibujarPolilineas(Formulario.Perfil.Perfiles, CapaPerfil, NombreCapa, IdGranPadre);
            Formulario.Perfil.Perfiles.ForEach(x => SD.RepositorioPolilineaPerfil.Crear(x));

            Formulario.Perfil.Marco = DibujarPoligono(Formulario.Perfil.Marco, CapaMarco, NombreCapa, IdGranPadre);
            SD.RepositorioPoligonoPerfil.Crear(Formulario.Perfil.Marco);

            Formulario.Perfil.Lineas = DibujarLineas(Formulario.Perfil.Lineas, CapaReticula, NombreCapa, IdGranPadre);
            Formulario.Perfil.Lineas.ForEach(x => this.SD.RepositorioLineaPerfil.Crear(x));

            Formulario.Perfil.Graduacion = DibujarTextos(Formulario.Perfil.Graduacion, CapaGraduacion, EstiloGraduacion, NombreCapa, IdGranPadre);
            Formulario.Perfil.Graduacion.ForEach(x => this.SD.RepositorioTextoPerfil.Crear(x));

            // Layers and styles are saved through Guardado only after the entities are drawn; the
            // drawing used the Capa objects captured in the constructor, not the ones returned
            // here.
            var G = new TorraRix.AutoCAD.Guardado(SD);

            Formulario.Capas = G.CrearCapas(Formulario.Capas);
            Formulario.Estilos = G.CrearEstilos(Formulario.Estilos);

            // The profile and then the form are stored last so they include every list replaced
            // above.
            this.SD.RepositorioPerfil.Crear(Formulario.Perfil);
            this.SD.RepositorioFormularioPerfil.Crear(Formulario);

            return Formulario;
        }

        public FormularioPerfil ActualizarFormulario(ObjectId IdGranPadre)
        {
            // Makes the same drawing and repository Crear calls as CrearFormulario with the
            // grandparent id; only layers, styles and the form record go through the Actualizar
            // methods.
            Formulario.Perfil.Perfiles = DibujarPolilineas(Formulario.Perfil.Perfiles, CapaPerfil, NombreCapa, IdGranPadre);
            Formulario.Perfil.Perfiles.ForEach(x => SD.RepositorioPolilineaPerfil.Crear(x));

            Formulario.Perfil.Marco = DibujarPoligono(Formulario.Perfil.Marco, CapaMarco, NombreCapa, IdGranPadre);
            SD.RepositorioPoligonoPerfil.Crear(Formulario.Perfil.Marco);

            Formulario.Perfil.Lineas = DibujarLineas(Formulario.Perfil.Lineas, CapaReticula, NombreCapa, IdGranPadre);
            Formulario.Perfil.Lineas.ForEach(x => this.SD.RepositorioLineaPerfil.Crear(x));

            Formulario.Perfil.Graduacion = DibujarTextos(Formulario.Perfil.Graduacion, CapaGraduacion, EstiloGraduacion, NombreCapa, IdGranPadre);
            Formulario.Perfil.Graduacion.ForEach(x => this.SD.RepositorioTextoPerfil.Crear(x));

            var G = new TorraRix.AutoCAD.Guardado(SD);

            Formulario.Capas = G.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = G.ActualizarEstilos(Formulario.Estilos);

            this.SD.RepositorioPerfil.Crear(Formulario.Perfil);
            this.SD.RepositorioFormularioPerfil.Actualizar(Formulario);

            return Formulario;
        }

        /// <summary>
        /// For polylines, frame, grid lines and texts in that order, erases each drawing and then
        /// removes its record by Id. It then removes layers, styles, the profile and the form;
        /// Marco and every list must be non-null because each is dereferenced.
        /// </summary>
        public void EliminarFormulario()
        {
            EliminarDibujoPolilineas(Formulario.Perfil.Perfiles);
            Formulario.Perfil.Perfiles.ForEach(x => SD.RepositorioPolilineaPerfil.Eliminar(x.Id));

            EliminarDibujoPoligono(Formulario.Perfil.Marco);
            SD.RepositorioPoligonoPerfil.Eliminar(Formulario.Perfil.Marco.Id);

            EliminarDibujoLineas(Formulario.Perfil.Lineas);
            Formulario.Perfil.Lineas.ForEach(x => this.SD.RepositorioLineaPerfil.Eliminar(x.Id));

            EliminarDibujoTextos(Formulario.Perfil.Graduacion);
            Formulario.Perfil.Graduacion.ForEach(x => this.SD.RepositorioTextoPerfil.Eliminar(x.Id));


            var G = new TorraRix.AutoCAD.Guardado(SD);

            G.EliminarCapas(Formulario.Capas);
            G.EliminarEstilos(Formulario.Estilos);

            this.SD.RepositorioPerfil.Eliminar(Formulario.Perfil.Id);
            this.SD.RepositorioFormularioPerfil.Eliminar(Formulario.Id);
        }

        /// <summary>
        /// Removes a caller-given set of profile elements from both the drawing and the profile
        /// repositories, leaving layers, styles, the profile and the form record in place; all four
        /// arguments must be non-null.
        /// </summary>
        public void EliminarElementos(List<Linea> Lineas, List<Texto> Textos,List<Polilinea> Polilineas, Poligono Poligono)
        {
            EliminarDibujoPolilineas(Polilineas);
            Polilineas.ForEach(x => SD.RepositorioPolilineaPerfil.Eliminar(x.Id));

            EliminarDibujoPoligono(Poligono);
            SD.RepositorioPoligonoPerfil.Eliminar(Poligono.Id);

            EliminarDibujoLineas(Lineas);
            Lineas.ForEach(x => this.SD.RepositorioLineaPerfil.Eliminar(x.Id));

            EliminarDibujoTextos(Textos);
            Textos.ForEach(x => this.SD.RepositorioTextoPerfil.Eliminar(x.Id));
        }
    }
}
