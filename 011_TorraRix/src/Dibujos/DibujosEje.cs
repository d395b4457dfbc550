namespace TorraRix.Dibujos
{
    using System.Collections.Generic;
    using RalmeRio;
    using MileLio.AutoCAD;
    using MileLio.Topografia.Extra;
    using MileLio.Topografia.Formularios;
    using MileLio.Topografia.Geometrias;
    using LiteDB;

    public class DibujosEje : GALDANEXCommon.Dibujar
    {
        /// <summary>
        /// Data service holding the repositories for axis polylines, stationing lines, labels,
        /// stationings and axis forms.
        /// </summary>
        private ServicioDatosT SD;

        /// <summary>
        /// Set only by the two-argument constructor; besides the form-level methods,
        /// ActualizarEjeTopografico and both stationing update methods write to it, so they need
        /// that constructor.
        /// </summary>
        private FormularioEje Formulario;

        private string NombreCapa;

        private Capa CapaEje;

        private Capa CapaCadenamientos;

        private Capa CapaEtiquetas;

        private EstiloTexto EstiloEtiquetas;

        /// <summary>
        /// Index 0 of Capas is the axis layer, 1 the stationing-line layer and 2 the label layer,
        /// and Estilos index 2 is the label style, so both need at least three entries. The fields
        /// keep these entries even after Capas or Estilos are reassigned.
        /// </summary>
        public DibujosEje(ServicioDatosT SD, FormularioEje Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            NombreCapa = Formulario.NombreCapa;
            CapaEje = Formulario.Capas[0];
            CapaCadenamientos = Formulario.Capas[1];
            CapaEtiquetas = Formulario.Capas[2];
            EstiloEtiquetas = Formulario.Estilos[2];
        }

        /// <summary>
        /// Leaves the form, layer name, layers and style null; methods that touch Formulario then
        /// throw, and drawing calls receive null layers.
        /// </summary>
        public DibujosEje(ServicioDatosT SD)
        {
            this.SD = SD;
        }

        public FormularioEje CrearFormulario(ObjectId IdGranPadre)
        {
            // Stationings are drawn and stored before the axis, and both before the layers and
            // styles are created; the form record is created last with all returned values.
            Formulario.Cadenamientos = CrearCadenamientosTopograficos(Formulario.Cadenamientos, IdGranPadre);
            Formulario.EjePrincipal = CrearEjeTopografico(Formulario.EjePrincipal, IdGranPadre);
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Formulario.Capas = Guardar.CrearCapas(Formulario.Capas);
            Formulario.Estilos = Guardar.CrearEstilos(Formulario.Estilos);
            SD.RepositorioFormularioEje.Crear(Formulario);
            return Formulario;
        }

        /// <summary>
        /// The stationing and axis updates called first each write the form record with the values
        /// they set; it is written again once the layers and styles are assigned.
        /// </summary>
        public FormularioEje ActualizarFormulario(ObjectId IdGranPadre)
        {
            Formulario.Cadenamientos = ActualizarCadenamientosTopograficos(Formulario.Cadenamientos, IdGranPadre);
            Formulario.EjePrincipal = ActualizarEjeTopografico(Formulario.EjePrincipal, IdGranPadre);
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Formulario.Capas = Guardar.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = Guardar.ActualizarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioEje.Actualizar(Formulario);
            return Formulario;
        }

        /// <summary>
        /// Differs from EliminarFormularioTodo only for the axis: here its drawing is erased but
        /// its polyline record is kept. Stationings lose their records in both.
        /// </summary>
        public void EliminarFormulario()
        {
            EliminarCadenamientosTopograficoTodo(Formulario.Cadenamientos);
            EliminarEjeTopografico(Formulario.EjePrincipal);
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Guardar.EliminarCapas(Formulario.Capas);
            Guardar.EliminarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioEje.Eliminar(Formulario.Id);
        }

        public void EliminarFormularioTodo()
        {
            EliminarCadenamientosTopograficoTodo(Formulario.Cadenamientos);
            EliminarEjeTopograficoTodo(Formulario.EjePrincipal);
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Guardar.EliminarCapas(Formulario.Capas);
            Guardar.EliminarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioEje.Eliminar(Formulario.Id);
        }

        public Polilinea CrearEjeTopografico(Polilinea Polilinea, ObjectId IdGranPadre)
        {
            // Draws on the axis layer and creates a new record; the form is not touched here,
            // because CrearFormulario assigns the result.
            Polilinea PolilineaN = DibujarPolilinea(Polilinea, CapaEje, NombreCapa, IdGranPadre);
            SD.RepositorioPolilineaEje.Crear(PolilineaN);
            return PolilineaN;
        }

        public Polilinea ActualizarEjeTopografico(Polilinea Polilinea, ObjectId IdGranPadre)
        {
            // Redraws with the same call used for creation, updates the polyline record, then
            // places it on the form and writes the form record.
            Polilinea PolilineaN = DibujarPolilinea(Polilinea, CapaEje, NombreCapa, IdGranPadre);
            SD.RepositorioPolilineaEje.Actualizar(PolilineaN);
            Formulario.EjePrincipal = PolilineaN;
            SD.RepositorioFormularioEje.Actualizar(Formulario);
            return PolilineaN;
        }

        public Polilinea EliminarEjeTopografico(Polilinea Polilinea)
        {
            // Erases the drawing only; the polyline record stays.
            EliminarDibujoPolilinea(Polilinea);
            return Polilinea;
        }

        public Polilinea EliminarEjeTopograficoTodo(Polilinea Polilinea)
        {
            EliminarDibujoPolilinea(Polilinea);
            SD.RepositorioPolilineaEje.Eliminar(Polilinea.Id);
            return Polilinea;
        }

        public Cadenamiento CrearCadenamientoTopografico(Cadenamiento Cadenamiento, ObjectId IdGranPadre)
        {
            // The drawn line is stored as its own record, separately from the stationing.
            Linea Linea = DibujarLinea(Cadenamiento.Linea, CapaCadenamientos, NombreCapa, IdGranPadre);
            SD.RepositorioLineaCadenamiento.Crear(Linea);

            // The label is drawn at the stationing's angle with the flag false and replaces the
            // stationing's label; the label record is created before the stationing record.
            Texto Etiqueta = DibujarEtiquetaCadenamiento(Cadenamiento.Etiqueta, Cadenamiento.Angulo, false, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
            Cadenamiento.Etiqueta = Etiqueta;
            SD.RepositorioTextoCadenamientos.Crear(Etiqueta);
            SD.RepositorioCadenamiento.Crear(Cadenamiento);
            return Cadenamiento;
        }

        /// <summary>
        /// Like the single version, this assigns the drawn line and label to each stationing and
        /// stores them before the stationing record is written.
        /// </summary>
        public List<Cadenamiento> CrearCadenamientosTopograficos(List<Cadenamiento> Cadenamientos, ObjectId IdGranPadre)
        {
            foreach (var Cadenamiento in Cadenamientos)
            {
                Linea Linea = DibujarLinea(Cadenamiento.Linea, CapaCadenamientos, NombreCapa, IdGranPadre);
                Cadenamiento.Linea = Linea;
                SD.RepositorioLineaCadenamiento.Crear(Cadenamiento.Linea);

                Texto Etiqueta = DibujarEtiquetaCadenamiento(Cadenamiento.Etiqueta, Cadenamiento.Angulo, false, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
                Cadenamiento.Etiqueta = Etiqueta;
                SD.RepositorioTextoCadenamientos.Crear(Cadenamiento.Etiqueta);
                SD.RepositorioCadenamiento.Crear(Cadenamiento);
            }
            return Cadenamientos;
        }

        public Cadenamiento CrearEtiquetaCadenamiento(Cadenamiento Cadenamiento, ObjectId IdGranPadre)
        {
            // Only the label is drawn and created; the stationing already exists, so its record is
            // updated with the new label.
            Texto Etiqueta = DibujarEtiquetaCadenamiento(Cadenamiento.Etiqueta, Cadenamiento.Angulo, false, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
            Cadenamiento.Etiqueta = Etiqueta;
            SD.RepositorioTextoCadenamientos.Crear(Etiqueta);
            SD.RepositorioCadenamiento.Actualizar(Cadenamiento);
            return Cadenamiento;
        }

        public Cadenamiento ActualizarCadenamientoTopografico(Cadenamiento Cadenamiento, ObjectId IdGranPadre)
        {
            // Despite the name, the line, label and stationing are all created as new records, as
            // in CrearCadenamientoTopografico.
            Linea Linea = DibujarLinea(Cadenamiento.Linea, CapaCadenamientos, NombreCapa, IdGranPadre);
            SD.RepositorioLineaCadenamiento.Crear(Linea);

            Texto Etiqueta = DibujarEtiquetaCadenamiento(Cadenamiento.Etiqueta, Cadenamiento.Angulo, false, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
            Cadenamiento.Etiqueta = Etiqueta;
            SD.RepositorioTextoCadenamientos.Crear(Etiqueta);
            // The stationing returned by the repository is appended to the form's list, and the
            // form record is written again.
            Cadenamiento Cadenamiento_ = SD.RepositorioCadenamiento.Crear(Cadenamiento);
            Formulario.Cadenamientos.Add(Cadenamiento_);
            SD.RepositorioFormularioEje.Actualizar(Formulario);
            return Cadenamiento;
        }

        public List<Cadenamiento> ActualizarCadenamientosTopograficos(List<Cadenamiento> Cadenamientos, ObjectId IdGranPadre)
        {
            foreach (var Cadenamiento in Cadenamientos)
            {
                // Each stationing's line and label are redrawn and their records updated; the
                // label is reassigned on the stationing before its record is updated.
                Linea Linea = DibujarLinea(Cadenamiento.Linea, CapaCadenamientos, NombreCapa, IdGranPadre);
                SD.RepositorioLineaCadenamiento.Actualizar(Linea);

                Texto Etiqueta = DibujarEtiquetaCadenamiento(Cadenamiento.Etiqueta, Cadenamiento.Angulo, false, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
                Cadenamiento.Etiqueta = Etiqueta;
                SD.RepositorioTextoCadenamientos.Actualizar(Etiqueta);
                SD.RepositorioCadenamiento.Actualizar(Cadenamiento);
            }
            // The list is put back on the form and the form record is written even when the list
            // is empty. When ActualizarFormulario calls this, it is the same list the form already
            // holds.
            Formulario.Cadenamientos = Cadenamientos;
            SD.RepositorioFormularioEje.Actualizar(Formulario);
            return Cadenamientos;
        }

        public Cadenamiento EliminarCadenamientoTopografico(Cadenamiento Cadenamiento)
        {
            // The label drawing and record go first, then the line drawing and record, then the
            // stationing record. Etiqueta and Linea must be non-null because their Id is read. The
            // form's Cadenamientos list is left unchanged.
            EliminarDibujoEtiquetaCadenamiento(Cadenamiento.Etiqueta);
            SD.RepositorioTextoCadenamientos.Eliminar(Cadenamiento.Etiqueta.Id);
            EliminarDibujoLinea(Cadenamiento.Linea);
            SD.RepositorioLineaCadenamiento.Eliminar(Cadenamiento.Linea.Id);
            SD.RepositorioCadenamiento.Eliminar(Cadenamiento.Id);
            return Cadenamiento;
        }

        public Cadenamiento EliminarEtiquetaCadenamientoTopografico(Cadenamiento Cadenamiento)
        {
            // Removes only the label drawing and record; the stationing keeps its Etiqueta
            // reference, and its record is not rewritten.
            EliminarDibujoEtiquetaCadenamiento(Cadenamiento.Etiqueta);
            SD.RepositorioTextoCadenamientos.Eliminar(Cadenamiento.Etiqueta.Id);
            return Cadenamiento;
        }

        public List<Cadenamiento> EliminarCadenamientosTopografico(List<Cadenamiento> Cadenamientos)
        {
            // Erases drawings only; every record and the form's list stay as they are.
            foreach (var Cadenamiento in Cadenamientos)
            {
                EliminarDibujoEtiquetaCadenamiento(Cadenamiento.Etiqueta);
                EliminarDibujoLinea(Cadenamiento.Linea);
            }
            return Cadenamientos;
        }

        public List<Cadenamiento> EliminarCadenamientosTopograficoTodo(List<Cadenamiento> Cadenamientos)
        {
            // For each stationing, removes the label, then the line, then the stationing record,
            // erasing each drawing before deleting its record. Both form deletion methods use
            // this.
            foreach (var Cadenamiento in Cadenamientos)
            {
                EliminarDibujoEtiquetaCadenamiento(Cadenamiento.Etiqueta);
                SD.RepositorioTextoCadenamientos.Eliminar(Cadenamiento.Etiqueta.Id);
                EliminarDibujoLinea(Cadenamiento.Linea);
                SD.RepositorioLineaCadenamiento.Eliminar(Cadenamiento.Linea.Id);
                SD.RepositorioCadenamiento.Eliminar(Cadenamiento.Id);
            }
            return Cadenamientos;
        }
    }
}
