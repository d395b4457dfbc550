/*
 * Keeps a form's cross sections in step between the drawing and the data store. Each section's
 * parts are drawn, updated or erased through the inherited Dibujar helpers, and the same parts are
 * then created, updated or removed through the matching SD repositories. The constructor caches
 * the form's layers, graduation style and layer name, and every per-section method reuses them.
 * The form-level methods first run the per-section method over Formulario.Secciones, then handle
 * layers and styles through Guardado, and write the form record last.
 */
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.Topografia.Extra;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix.AutoCAD;
using LiteDB;

namespace TorraRix.Dibujos
{
    public class DibujosSecciones : Dibujar
    {
        /// <summary>
        /// Data service whose repositories receive every drawn part; it is shared by all methods
        /// and handed to each new Guardado.
        /// </summary>
        private ServicioDatosT SD;
        private FormularioSecciones Formulario;

        /// <summary>
        /// Layer name copied from the form at construction and passed to every Dibujar call made
        /// while creating sections.
        /// </summary>
        private string NombreCapa;
        private Capa CapaEje;
        private Capa CapaPerfil;
        private Capa CapaReticula;
        private Capa CapaGraduacion;
        private Capa CapaMarco;
        private Capa CapaCamarasTuberia;
        private Capa CapaAcostillado;
        private Capa CapaDren;
        private EstiloTexto EstiloGraduacion;


        /// <summary>
        /// Layer roles are fixed by position in Formulario.Capas: indexes 0 to 7 fill CapaEje
        /// through CapaDren in declaration order, and the graduation style is Estilos[3]. The form
        /// must therefore carry at least eight layers and four styles, or an out-of-range index
        /// throws here.
        /// </summary>
        public DibujosSecciones(ServicioDatosT SD, FormularioSecciones Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            CapaEje = Formulario.Capas[0];
            CapaPerfil = Formulario.Capas[1];
            CapaReticula = Formulario.Capas[2];
            CapaGraduacion = Formulario.Capas[3];
            CapaMarco = Formulario.Capas[4];
            CapaCamarasTuberia = Formulario.Capas[5];
            CapaAcostillado = Formulario.Capas[6];
            CapaDren = Formulario.Capas[7];
            EstiloGraduacion = Formulario.Estilos[3];
            NombreCapa = Formulario.NombreCapa;

        }
        /// <summary>
        /// The lists returned by Guardado replace Formulario.Capas and Estilos before the form is
        /// saved, so the stored record holds those returned values. The Capa fields cached by the
        /// constructor are not refreshed from them.
        /// </summary>
        public FormularioSecciones CrearFormulario(ObjectId IdGranPadre)
        {
            this.Formulario.Secciones.ForEach(x => DibujarSeccion(x, IdGranPadre));
            Guardado Guardado = new Guardado(SD);
            Formulario.Capas = Guardado.CrearCapas(Formulario.Capas);
            Formulario.Estilos = Guardado.CrearEstilos(Formulario.Estilos);
            SD.RepositorioFormularioSecciones.Crear(Formulario);

            return Formulario;
        }

        /// <summary>
        /// Same sequence as CrearFormulario but with update calls; no parent id is passed because
        /// the section parts already exist.
        /// </summary>
        public FormularioSecciones ActualizarFormulario()
        {
            Formulario.Secciones.ForEach(x => ActualizarDibujoSeccion(x));
            Guardado Guardado = new Guardado(SD);
            Formulario.Capas = Guardado.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = Guardado.ActualizarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioSecciones.Actualizar(Formulario);
            return Formulario;
        }

        /// <summary>
        /// Erases every section's drawing and records, then removes layers and styles, and finally
        /// deletes the form record by Formulario.Id.
        /// </summary>
        public void EliminarFormulario()
        {
            this.Formulario.Secciones.ForEach(x => EliminarDibujoSeccion(x));
            Guardado Guardado = new Guardado(SD);
            Guardado.EliminarCapas(Formulario.Capas);
            Guardado.EliminarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioSecciones.Eliminar(Formulario.Id);
        }

        /// <summary>
        /// Each group of parts is drawn on its layer, the returned value replaces the section's
        /// field, and each element is then created in its repository. Recubierta, Lineas,
        /// HilerasAisladoras and Eje all go to RepositorioLineaSecciones, while Instalaciones and
        /// Dren go to RepositorioCirculoT. The section record is created last, once every field
        /// holds the value returned by drawing.
        /// </summary>
        public Seccion DibujarSeccion(Seccion Seccion, ObjectId IdGranPadre)
        {
            Seccion.Recubierta = DibujarLineas(Seccion.Recubierta, CapaAcostillado, NombreCapa, IdGranPadre);
            Seccion.Recubierta.ForEach(x => SD.RepositorioLineaSecciones.Crear(x));

            Seccion.Perfiles = DibujarPolilineas(Seccion.Perfiles, CapaPerfil, NombreCapa, IdGranPadre);
            Seccion.Perfiles.ForEach(x => SD.RepositorioPolilineaSecciones.Crear(x));

            Seccion.Marco = DibujarPoligono(Seccion.Marco, CapaMarco, NombreCapa, IdGranPadre);
            SD.RepositorioPoligonoSecciones.Crear(Seccion.Marco);

            Seccion.Lineas = DibujarLineas(Seccion.Lineas, CapaReticula, NombreCapa, IdGranPadre);
            Seccion.Lineas.ForEach(x => SD.RepositorioLineaSecciones.Crear(x));

            Seccion.Instalaciones = DibujarCirculos(Seccion.Instalaciones, CapaCamarasTuberia, NombreCapa, IdGranPadre);
            Seccion.Instalaciones.ForEach(x => SD.RepositorioCirculoT.Crear(x));

            Seccion.HilerasAisladoras = DibujarLineas(Seccion.HilerasAisladoras, CapaCamarasTuberia, NombreCapa, IdGranPadre);
            Seccion.HilerasAisladoras.ForEach(x => SD.RepositorioLineaSecciones.Crear(x));

            Seccion.Graduacion = DibujarTextos(Seccion.Graduacion, CapaGraduacion, EstiloGraduacion, NombreCapa, IdGranPadre);
            Seccion.Graduacion.ForEach(x => SD.RepositorioTextoSecciones.Crear(x));

            Seccion.Eje = DibujarLinea(Seccion.Eje, CapaGraduacion, NombreCapa, IdGranPadre);
            SD.RepositorioLineaSecciones.Crear(Seccion.Eje);

            Seccion.Dren = DibujarCirculo(Seccion.Dren, CapaDren, NombreCapa, IdGranPadre);
            SD.RepositorioCirculoT.Crear(Seccion.Dren);

            SD.RepositorioSeccion.Crear(Seccion);

            return Seccion;
        }

        /// <summary>
        /// Mirrors DibujarSeccion group for group, using update calls and the same layers. Only the
        /// frame update receives a layer name, and it reads Formulario.NombreCapa rather than the
        /// cached field.
        /// </summary>
        public Seccion ActualizarDibujoSeccion(Seccion Seccion)
        {
            Seccion.Recubierta = ActualizarDibujoLineas(Seccion.Recubierta, CapaAcostillado);
            Seccion.Recubierta.ForEach(x => SD.RepositorioLineaSecciones.Actualizar(x));

            Seccion.Perfiles = ActualizarDibujoPolilineas(Seccion.Perfiles, CapaPerfil);
            Seccion.Perfiles.ForEach(x => SD.RepositorioPolilineaSecciones.Actualizar(x));

            Seccion.Marco = ActualizarDibujoPoligono(Seccion.Marco, CapaMarco, Formulario.NombreCapa);
            SD.RepositorioPoligonoSecciones.Actualizar(Seccion.Marco);

            Seccion.Lineas = ActualizarDibujoLineas(Seccion.Lineas, CapaReticula);
            Seccion.Lineas.ForEach(x => SD.RepositorioLineaSecciones.Actualizar(x));

            Seccion.Instalaciones = ActualizarDibujoCirculos(Seccion.Instalaciones, CapaCamarasTuberia);
            Seccion.Instalaciones.ForEach(x => SD.RepositorioCirculoT.Actualizar(x));

            Seccion.HilerasAisladoras = ActualizarDibujoLineas(Seccion.HilerasAisladoras, CapaCamarasTuberia);
            Seccion.HilerasAisladoras.ForEach(x => SD.RepositorioLineaSecciones.Actualizar(x));

            Seccion.Graduacion = ActualizarDibujoTextos(Seccion.Graduacion, CapaGraduacion, EstiloGraduacion);
            Seccion.Graduacion.ForEach(x => SD.RepositorioTextoSecciones.Actualizar(x));

            Seccion.Eje = ActualizarDibujoLinea(Seccion.Eje, CapaGraduacion);
            SD.RepositorioLineaSecciones.Actualizar(Seccion.Eje);

            Seccion.Dren = ActualizarDibujoCirculo(Seccion.Dren, CapaDren);
            SD.RepositorioCirculoT.Actualizar(Seccion.Dren);

            SD.RepositorioSeccion.Actualizar(Seccion);

            return Seccion;
        }

        /// <summary>
        /// Erases each group's drawing, then deletes records by the Id of the object the erase call
        /// returns, so those returned objects must still carry their Id. The section record is
        /// deleted last.
        /// </summary>
        public Seccion EliminarDibujoSeccion(Seccion Seccion)
        {
            Seccion.Recubierta = EliminarDibujoLineas(Seccion.Recubierta);
            Seccion.Recubierta.ForEach(x => SD.RepositorioLineaSecciones.Eliminar(x.Id));

            Seccion.Perfiles = EliminarDibujoPolilineas(Seccion.Perfiles);
            Seccion.Perfiles.ForEach(x => SD.RepositorioPolilineaSecciones.Eliminar(x.Id));

            Seccion.Marco = EliminarDibujoPoligono(Seccion.Marco);
            SD.RepositorioPoligonoSecciones.Eliminar(Seccion.Marco.Id);

            Seccion.Lineas = EliminarDibujoLineas(Seccion.Lineas);
            Seccion.Lineas.ForEach(x => SD.RepositorioLineaSecciones.Eliminar(x.Id));

            Seccion.Instalaciones = EliminarDibujoCirculos(Seccion.Instalaciones);
            Seccion.Instalaciones.ForEach(x => SD.RepositorioCirculoT.Eliminar(x.Id));

            Seccion.HilerasAisladoras = EliminarDibujoLineas(Seccion.HilerasAisladoras);
            Seccion.HilerasAisladoras.ForEach(x => SD.RepositorioLineaSecciones.Eliminar(x.Id));

            Seccion.Graduacion = EliminarDibujoTextos(Seccion.Graduacion);
            Seccion.Graduacion.ForEach(x => SD.RepositorioTextoSecciones.Eliminar(x.Id));

            Seccion.Eje = EliminarDibujoLinea(Seccion.Eje);
            SD.RepositorioLineaSecciones.Eliminar(Seccion.Eje.Id);

            Seccion.Dren = EliminarDibujoCirculo(Seccion.Dren);
            SD.RepositorioCirculoT.Eliminar(Seccion.Dren.Id);

            SD.RepositorioSeccion.Eliminar(Seccion.Id);

            return Seccion;
        }
    }
}
