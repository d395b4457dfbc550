/*
 * Draws contour curves and their labels through the inherited drawing methods of the base class,
 * and keeps each drawn object in step with its repository in SD. A form object groups the thick
 * and thin curve lists with their layers and label style, and the full constructor copies those
 * layers and that style into fields. The form-level create, update and delete methods pass each
 * curve list to the per-list methods first, then handle layers and styles through Guardado, and
 * write or delete the form record last. Each curve and label operation pairs a drawing step with
 * the matching repository call, drawing before persisting.
 */
namespace TorraRix.Dibujos
{
    using System.Collections.Generic;
    using RalmeRio;
    using MileLio.AutoCAD;
    using MileLio.Topografia.Formularios;
    using MileLio.Topografia.Geometrias;
    using LiteDB;

    public class DibujosCurvas : GALDANEXCommon.Dibujar
    {
        /// <summary>
        /// Data service whose repositories hold curves, curve labels and curve forms.
        /// </summary>
        private ServicioDatosT SD;

        /// <summary>
        /// Set only by the two-argument constructor; the form-level methods and
        /// ActualizarCapasEstilos dereference it, so they need that constructor.
        /// </summary>
        private FormularioCurvas Formulario;

        private string NombreCapa;

        private Capa CapaCurvasGruesas;

        private Capa CapaCurvasDelgadas;

        private Capa CapaEtiquetas;

        private EstiloTexto EstiloEtiquetas;

        /// <summary>
        /// Reads layers by position: index 0 is the thick-curve layer, 1 the thin-curve layer and 2
        /// the label layer, and Estilos index 2 is the label text style, so both need at least
        /// three entries. The fields keep these entries even after Formulario.Capas or
        /// Formulario.Estilos are reassigned later.
        /// </summary>
        public DibujosCurvas(ServicioDatosT SD, FormularioCurvas Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            NombreCapa = Formulario.NombreCapa;
            CapaCurvasGruesas = Formulario.Capas[0];
            CapaCurvasDelgadas = Formulario.Capas[1];
            CapaEtiquetas = Formulario.Capas[2];
            EstiloEtiquetas = Formulario.Estilos[2];
        }

        /// <summary>
        /// With this constructor the form, layer name, layers and label style stay null, so methods
        /// that dereference Formulario throw and drawing calls receive null layers.
        /// </summary>
        public DibujosCurvas(ServicioDatosT SD)
        {
            this.SD = SD;
        }

        public FormularioCurvas CrearFormulario(ObjectId IdGranPadre)
        {
            // Curves are drawn and stored before Guardado creates the layers and styles; both
            // lists are drawn with the layer fields read at construction.
            Formulario.CurvasGruesas = CrearCurvasTopograficas(Formulario.CurvasGruesas, CapaCurvasGruesas, IdGranPadre);
            Formulario.CurvasDelgadas = CrearCurvasTopograficas(Formulario.CurvasDelgadas, CapaCurvasDelgadas, IdGranPadre);
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Formulario.Capas = Guardar.CrearCapas(Formulario.Capas);
            Formulario.Estilos = Guardar.CrearEstilos(Formulario.Estilos);
            // The form record is created last, after its curve lists, layers and styles have been
            // replaced by the returned values.
            SD.RepositorioFormularioCurvas.Crear(Formulario);
            return Formulario;
        }

        /// <summary>
        /// Thick and thin curves are each redrawn on their own layer, chosen by
        /// ActualizarCurvasTopograficas from the list passed in.
        /// </summary>
        public FormularioCurvas ActualizarFormulario()
        {
            Formulario.CurvasGruesas = ActualizarCurvasTopograficas(Formulario.CurvasGruesas);
            Formulario.CurvasDelgadas = ActualizarCurvasTopograficas(Formulario.CurvasDelgadas);
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Formulario.Capas = Guardar.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = Guardar.ActualizarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioCurvas.Actualizar(Formulario);
            return Formulario;
        }

        public void EliminarFormulario()
        {
            // Thin curves go before thick ones, then layers and styles, and the form record is
            // deleted last by its Id.
            EliminarCurvasTopograficas(Formulario.CurvasDelgadas);
            EliminarCurvasTopograficas(Formulario.CurvasGruesas);
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Guardar.EliminarCapas(Formulario.Capas);
            Guardar.EliminarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioCurvas.Eliminar(Formulario.Id);
        }

        /// <summary>
        /// The NombreCapa parameter hides the field, so the labels get the caller's name while the
        /// layer and style come from the fields. New label records are created, but the curve
        /// record already exists and is updated.
        /// </summary>
        public List<Texto> CrearEtiquetasCurvas(Curva Curva, string NombreCapa)
        {
            Curva.Etiquetas = DibujarEtiquetasCurvas(Curva.Etiquetas, Curva.Proyectar, CapaEtiquetas, EstiloEtiquetas, NombreCapa, Curva.IdGranPadre);
            Curva.Etiquetas.ForEach(x => SD.RepositorioTextoCurvasNivel.Crear(x));
            SD.RepositorioCurva.Actualizar(Curva);
            return Curva.Etiquetas;
        }

        public List<Curva> CrearCurvasTopograficas(List<Curva> Curvas, Capa Capa, ObjectId IdGranPadre)
        {
            List<Curva> CurvasN = DibujarCurvas(Curvas, Capa, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
            // The labels of every curve are stored before any curve record is created.
            CurvasN.ForEach(x => x.Etiquetas.ForEach(y => SD.RepositorioTextoCurvasNivel.Crear(y)));
            CurvasN.ForEach(x => SD.RepositorioCurva.Crear(x));
            return CurvasN;
        }

        public Curva CrearCurvaTopografica(Curva Curva, Capa Capa, ObjectId IdGranPadre)
        {
            Curva Curva_ = DibujarCurva(Curva, Capa, CapaEtiquetas, EstiloEtiquetas, NombreCapa, IdGranPadre);
            Curva_.Etiquetas.ForEach(x => SD.RepositorioTextoCurvasNivel.Crear(x));
            SD.RepositorioCurva.Crear(Curva_);
            return Curva_;
        }

        /// <summary>
        /// Unlike creation, the layer is not passed in: the form's thin-curve list uses the
        /// thin-curve layer, and any other list uses the thick-curve layer.
        /// </summary>
        public List<Curva> ActualizarCurvasTopograficas(List<Curva> Curvas)
        {
            List<Curva> CurvasN = ActualizarDibujoCurvas(Curvas, ReferenceEquals(Curvas, Formulario?.CurvasDelgadas) ? CapaCurvasDelgadas : CapaCurvasGruesas, EstiloEtiquetas, NombreCapa);
            // Labels and curves use Actualizar here, matching records written earlier by the
            // create methods.
            CurvasN.ForEach(x => x.Etiquetas.ForEach(y => SD.RepositorioTextoCurvasNivel.Actualizar(y)));
            CurvasN.ForEach(x => SD.RepositorioCurva.Actualizar(x));
            return CurvasN;
        }

        public Curva ActualizarCurvaTopografica(Curva Curva)
        {
            // Always redraws on the thick-curve layer, whichever list the curve belongs to.
            Curva Curva_ = ActualizarDibujoCurva(Curva, CapaCurvasGruesas, EstiloEtiquetas, NombreCapa);
            Curva_.Etiquetas.ForEach(x => SD.RepositorioTextoCurvasNivel.Actualizar(x));
            SD.RepositorioCurva.Actualizar(Curva_);
            return Curva_;
        }

        public List<Curva> EliminarCurvasTopograficas(List<Curva> Curvas)
        {
            // Label drawings are erased and their records deleted before the curve drawings and
            // curve records; the same list is returned.
            Curvas.ForEach(x => EliminarDibujoEtiquetasCurvas(x.Etiquetas));
            Curvas.ForEach(x => x.Etiquetas.ForEach(y => SD.RepositorioTextoCurvasNivel.Eliminar(y.Id)));
            EliminarDibujoCurvas(Curvas);
            Curvas.ForEach(x => SD.RepositorioCurva.Eliminar(x.Id));
            return Curvas;
        }

        public Curva EliminarCurvaTopografica(Curva Curva)
        {
            EliminarDibujoEtiquetasCurvas(Curva.Etiquetas);
            Curva.Etiquetas.ForEach(x => SD.RepositorioTextoCurvasNivel.Eliminar(x.Id));
            EliminarDibujoCurva(Curva);
            SD.RepositorioCurva.Eliminar(Curva.Id);
            return Curva;
        }

        public void ActualizarCapasEstilos()
        {
            // Only the in-memory form receives the returned layers and styles; nothing is written
            // to RepositorioFormularioCurvas, and the layer and style fields keep their earlier
            // entries.
            var Guardar = new TorraRix.AutoCAD.Guardado(SD);
            Formulario.Capas = Guardar.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = Guardar.ActualizarEstilos(Formulario.Estilos);
        }
    }
}
