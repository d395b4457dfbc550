/*
 * Extends ServicioDatos with one lazily created repository per entity kind: texts, layers and text
 * styles, cadenamientos, profiles and sections, the formularios, lines, polygons, polylines,
 * points, triangles and the top-level topography records. Every property follows one pattern: a
 * private field starts null, the first read builds the concrete repository with the inherited DB
 * and stores it, and later reads return that stored instance. All repositories therefore share the
 * one DB handed down from the base class, and a caller can read a property many times without
 * creating new objects. No property has a setter, so a cached instance cannot be replaced from
 * outside the class.
 */
namespace RalmeRio
{
    using RalmeRio.Implementaciones.AutoCAD;
    using RalmeRio.Implementaciones.Topografia;
    using RalmeRio.Implementaciones.Topografia.Extra;
    using RalmeRio.Implementaciones.Topografia.Formularios;
    using RalmeRio.Implementaciones.Topografia.Geometrias;
    using RalmeRio.Implementaciones.Topografia.Geometrias.Poligonos;
    using RalmeRio.Implementaciones.Topografia.Geometrias.Polilineas;
    using RalmeRio.Implementaciones.Topografia.Textos;
    using RalmeRio.Interfaces.AutoCAD;
    using RalmeRio.Interfaces.Topografia;
    using RalmeRio.Interfaces.Topografia.Extra;
    using RalmeRio.Interfaces.Topografia.Formularios;
    using RalmeRio.Interfaces.Topografia.Geometrias;
    using RalmeRio.Interfaces.Topografia.Geometrias.Lineas;
    using RalmeRio.Interfaces.Topografia.Geometrias.Poligonos;
    using RalmeRio.Interfaces.Topografia.Geometrias.Polilineas;
    using RalmeRio.Interfaces.Topografia.Textos;

    public class ServicioDatosT: ServicioDatos
    {
        #region Constructores
        /// <summary>
        /// Passes Modulo unchanged to the base constructor and creates no repository; each one
        /// below comes into being only when its property is first read.
        /// </summary>
        public ServicioDatosT(string Modulo) : base(Modulo) { }
        #endregion

        #region Propiedades de las interfaces de Texto
        
        /// <summary>
        /// Cache for the texto-cadenamiento repository; it stays null until
        /// RepositorioTextoCadenamientos is read for the first time.
        /// </summary>
        private IRepositorioTextoCadenamiento _repositorioTextoCadenamientos;
        /// <summary>
        /// Returns a RepositorioTextoCadenamiento built on DB. Its lookup methods create their own
        /// RepositorioCadenamiento, RepositorioFormularioEje and RepositorioEje on each call,
        /// separate from the cached instances exposed below, though all of them are built on the
        /// same DB.
        /// </summary>
        public IRepositorioTextoCadenamiento RepositorioTextoCadenamientos
        {
            get
            {
                // The null check alone decides whether to construct. The field is never reset in
                // this class, so once set, every later read takes the else branch and returns the
                // same object.
                if (_repositorioTextoCadenamientos == null)
                {
                    _repositorioTextoCadenamientos = new RepositorioTextoCadenamiento(DB);
                    return _repositorioTextoCadenamientos;
                }
                else
                {
                    return _repositorioTextoCadenamientos;
                }
            }
        }
        private IRepositorioTextoCurvasNivel _repositorioTextoCurvasNivel;
        /// <summary>
        /// Lazily built RepositorioTextoCurvasNivel on DB, exposed through its interface so callers
        /// see only IRepositorioTextoCurvasNivel members.
        /// </summary>
        public IRepositorioTextoCurvasNivel RepositorioTextoCurvasNivel
        {
            get
            {
                if (_repositorioTextoCurvasNivel == null)
                {
                    _repositorioTextoCurvasNivel = new RepositorioTextoCurvasNivel(DB);
                    return _repositorioTextoCurvasNivel;
                }
                else
                {
                    return _repositorioTextoCurvasNivel;
                }
            }
        }
        private IRepositorioTextoPunto _repositorioTextoGeografico;
        /// <summary>
        /// Exposed as RepositorioTextoGeografico although the interface and the class are
        /// IRepositorioTextoPunto and RepositorioTextoPunto; callers reach it only by this property
        /// name.
        /// </summary>
        public IRepositorioTextoPunto RepositorioTextoGeografico
        {
            get
            {
                if (_repositorioTextoGeografico == null)
                {
                    _repositorioTextoGeografico = new RepositorioTextoPunto(DB);
                    return _repositorioTextoGeografico;
                }
                else
                {
                    return _repositorioTextoGeografico;
                }
            }
        }
        private IRepositorioTextoPerfilEje _repositorioTextoPerfil;
        /// <summary>
        /// Typed as IRepositorioTextoPerfilEje but filled with a RepositorioTextoPerfil, so that
        /// class must implement IRepositorioTextoPerfilEje for this assignment to compile.
        /// </summary>
        public IRepositorioTextoPerfilEje RepositorioTextoPerfil
        {
            get
            {
                if (_repositorioTextoPerfil == null)
                {
                    _repositorioTextoPerfil = new RepositorioTextoPerfil(DB);
                    return _repositorioTextoPerfil;
                }
                else
                {
                    return _repositorioTextoPerfil;
                }
            }
        }
        private IRepositorioTextoPerfilReticula _repositorioTextoReticula;
        /// <summary>
        /// Property named RepositorioTextoReticula, holding a RepositorioTextoPerfilReticula behind
        /// IRepositorioTextoPerfilReticula.
        /// </summary>
        public IRepositorioTextoPerfilReticula RepositorioTextoReticula
        {
            get
            {
                if (_repositorioTextoReticula == null)
                {
                    _repositorioTextoReticula = new RepositorioTextoPerfilReticula(DB);
                    return _repositorioTextoReticula;
                }
                else
                {
                    return _repositorioTextoReticula;
                }
            }
        }
        private IRepositorioTextoSeccion _repositorioTextoSecciones;
        /// <summary>
        /// Plural property name over the singular IRepositorioTextoSeccion and
        /// RepositorioTextoSeccion; built once on first read.
        /// </summary>
        public IRepositorioTextoSeccion RepositorioTextoSecciones
        {
            get
            {
                if (_repositorioTextoSecciones == null)
                {
                    _repositorioTextoSecciones = new RepositorioTextoSeccion(DB);
                    return _repositorioTextoSecciones;
                }
                else
                {
                    return _repositorioTextoSecciones;
                }
            }
        }
        #endregion

        #region Propiedades de las interfaces de AutoCAD
        private IRepositorioCapa _repositorioCapa;
        /// <summary>
        /// Layer repository from the AutoCAD group, created on the first read with the shared DB
        /// and reused afterwards.
        /// </summary>
        public IRepositorioCapa RepositorioCapa
        {
            get
            {
                if(_repositorioCapa == null)
                {
                    _repositorioCapa = new RepositorioCapa(DB);
                    return _repositorioCapa;
                }
                else
                {
                    return _repositorioCapa;
                }
            }
        }

        private IRepositorioEstiloTexto _repositorioEstiloTexto;
        /// <summary>
        /// Text style repository, cached the same way; the first read decides which DB it is built
        /// on.
        /// </summary>
        public IRepositorioEstiloTexto RepositorioEstiloTexto
        {
            get
            {
                if (_repositorioEstiloTexto == null)
                {
                    _repositorioEstiloTexto = new RepositorioEstiloTexto(DB);
                    return _repositorioEstiloTexto;
                }
                else
                {
                    return _repositorioEstiloTexto;
                }
            }
        }
        #endregion

        #region Propiedades de las interfaces de Topografia-Extra
        private IRepositorioCadenamiento _repositorioCadenamiento;
        /// <summary>
        /// Cached RepositorioCadenamiento on DB. It is a different instance from the one
        /// RepositorioTextoCadenamiento.ObtenerCadenamiento makes per call, but both are built on
        /// the same DB.
        /// </summary>
        public IRepositorioCadenamiento RepositorioCadenamiento
        {
            get
            {
                if (_repositorioCadenamiento == null)
                {
                    _repositorioCadenamiento = new RepositorioCadenamiento(DB);
                    return _repositorioCadenamiento;
                }
                else
                {
                    return _repositorioCadenamiento;
                }
            }
        }
        private IRepositorioPerfil _repositorioPerfil;
        /// <summary>
        /// Profile repository, created on first access and returned unchanged afterwards.
        /// </summary>
        public IRepositorioPerfil RepositorioPerfil
        {
            get
            {
                if(_repositorioPerfil== null)
                {
                    _repositorioPerfil = new RepositorioPerfil(DB);
                    return _repositorioPerfil;
                }
                else
                {
                    return _repositorioPerfil;
                }
            }
        }
        private IRepositorioSeccion _repositorioSeccion;
        /// <summary>
        /// Section repository; like the others it is built with whatever DB holds at the moment of
        /// the first read.
        /// </summary>
        public IRepositorioSeccion RepositorioSeccion
        {
            get
            {
                if (_repositorioSeccion == null)
                {
                    _repositorioSeccion = new RepositorioSeccion(DB);
                    return _repositorioSeccion;
                }
                else
                {
                    return _repositorioSeccion;
                }
            }
        }
        #endregion

        #region Propiedades de las interfaces de Formularios de Topografia
        private IRepositorioFormularioCuadro _repositorioFormularioCuadro;
        /// <summary>
        /// Repository for FormularioCuadro records, created on demand and kept for the life of this
        /// service.
        /// </summary>
        public IRepositorioFormularioCuadro RepositorioFormularioCuadro
        {
            get
            {
                if(_repositorioFormularioCuadro == null)
                {
                    _repositorioFormularioCuadro = new RepositorioFormularioCuadro(DB);
                    return _repositorioFormularioCuadro;
                }
                else
                {
                    return _repositorioFormularioCuadro;
                }
            }
        }

		private IRepositorioFormularioCurvas _repositorioFormularioCurvas;
		/// <summary>
		/// Repository for the curvas formulario; the first read constructs it, later reads reuse
		/// it.
		/// </summary>
		public IRepositorioFormularioCurvas RepositorioFormularioCurvas
        {
            get
			{
				if(_repositorioFormularioCurvas == null)
				{
					_repositorioFormularioCurvas = new RepositorioFormularioCurvas(DB);
					return _repositorioFormularioCurvas;
				}
				else
				{
					return _repositorioFormularioCurvas;
				}
			}
        }

        private IRepositorioFormularioEje _repositorioFormularioEje;
        /// <summary>
        /// Cached RepositorioFormularioEje. RepositorioTextoCadenamiento.ObtenerFormularioEje
        /// builds its own instance per call instead of using this one.
        /// </summary>
        public IRepositorioFormularioEje RepositorioFormularioEje
        {
            get
            {
                if (_repositorioFormularioEje == null)
                {
                    _repositorioFormularioEje = new RepositorioFormularioEje(DB);
                    return _repositorioFormularioEje;
                }
                else
                {
                    return _repositorioFormularioEje;
                }
            }
        }
        private IRepositorioFormularioGeografico _repositorioFormularioGeografico;
        /// <summary>
        /// Repository for the geographic formulario, built once on DB.
        /// </summary>
        public IRepositorioFormularioGeografico RepositorioFormularioGeografico
        {
            get
            {
                if (_repositorioFormularioGeografico == null)
                {
                    _repositorioFormularioGeografico = new RepositorioFormularioGeografico(DB);
                    return _repositorioFormularioGeografico;
                }
                else
                {
                    return _repositorioFormularioGeografico;
                }
            }
        }
        private IRepositorioFormularioPerfil _repositorioFormularioPerfil;
        /// <summary>
        /// Repository for the profile formulario, built once on DB.
        /// </summary>
        public IRepositorioFormularioPerfil RepositorioFormularioPerfil
        {
            get
            {
                if (_repositorioFormularioPerfil == null)
                {
                    _repositorioFormularioPerfil = new RepositorioFormularioPerfil(DB);
                    return _repositorioFormularioPerfil;
                }
                else
                {
                    return _repositorioFormularioPerfil;
                }
            }
        }
        private IRepositorioFormularioReticula _repositorioFormularioReticula;
        /// <summary>
        /// Repository for the reticula formulario, built once on DB.
        /// </summary>
        public IRepositorioFormularioReticula RepositorioFormularioReticula
        {
            get
            {
                if (_repositorioFormularioReticula == null)
                {
                    _repositorioFormularioReticula = new RepositorioFormularioReticula(DB);
                    return _repositorioFormularioReticula;
                }
                else
                {
                    return _repositorioFormularioReticula;
                }
            }
        }
        private IRepositorioFormularioSecciones _repositorioFormularioSecciones;
        /// <summary>
        /// Repository for the secciones formulario, built once on DB.
        /// </summary>
        public IRepositorioFormularioSecciones RepositorioFormularioSecciones
        {
            get
            {
                if (_repositorioFormularioSecciones == null)
                {
                    _repositorioFormularioSecciones = new RepositorioFormularioSecciones(DB);
                    return _repositorioFormularioSecciones;
                }
                else
                {
                    return _repositorioFormularioSecciones;
                }
            }
        }
		private IRepositorioFormularioTriangulacion _repositorioFormularioTriangulacion;
		/// <summary>
		/// Repository for the triangulacion formulario; same create-on-first-read pattern as the
		/// rest of this group.
		/// </summary>
		public IRepositorioFormularioTriangulacion RepositorioFormularioTriangulacion
		{
			get
			{
				if (_repositorioFormularioTriangulacion == null)
				{
					_repositorioFormularioTriangulacion = new RepositorioFormularioTriangulacion(DB);
					return _repositorioFormularioTriangulacion;
				}
				else
				{
					return _repositorioFormularioTriangulacion;
				}
			}
		}
		#endregion

		#region Propiedades de las interfaces de Geometrias
		private IRepositorioCurva _repositorioCurva;
		/// <summary>
		/// Curve geometry repository, created on first read with the shared DB.
		/// </summary>
		public IRepositorioCurva RepositorioCurva
        {
            get
            {
                if (_repositorioCurva == null)
                {
                    _repositorioCurva = new RepositorioCurva(DB);
                    return _repositorioCurva;
                }
                else
                {
                    return _repositorioCurva;
                }
            }
        }
        private IRepositorioLineaCadenamiento _repositorioLineaCadenamiento;
        /// <summary>
        /// Repository for cadenamiento lines, lazily built and then reused on every read.
        /// </summary>
        public IRepositorioLineaCadenamiento RepositorioLineaCadenamiento
        {
            get
            {
                if (_repositorioLineaCadenamiento == null)
                {
                    _repositorioLineaCadenamiento = new RepositorioLineaCadenamiento(DB);
                    return _repositorioLineaCadenamiento;
                }
                else
                {
                    return _repositorioLineaCadenamiento;
                }
            }
        }
        private IRepositorioLineaPerfilEje _repositorioLineaPerfil;
        /// <summary>
        /// Typed as IRepositorioLineaPerfilEje but holding a RepositorioLineaPerfil, so that class
        /// must implement the Eje-profile line interface.
        /// </summary>
        public IRepositorioLineaPerfilEje RepositorioLineaPerfil
        {
            get
            {
                if (_repositorioLineaPerfil == null)
                {
                    _repositorioLineaPerfil = new RepositorioLineaPerfil(DB);
                    return _repositorioLineaPerfil;
                }
                else
                {
                    return _repositorioLineaPerfil;
                }
            }
        }
        private IRepositorioLineaPerfilReticula _repositorioLineaReticula;
        /// <summary>
        /// Property RepositorioLineaReticula holds a RepositorioLineaPerfilReticula behind
        /// IRepositorioLineaPerfilReticula.
        /// </summary>
        public IRepositorioLineaPerfilReticula RepositorioLineaReticula
        {
            get
            {
                if (_repositorioLineaReticula == null)
                {
                    _repositorioLineaReticula = new RepositorioLineaPerfilReticula(DB);
                    return _repositorioLineaReticula;
                }
                else
                {
                    return _repositorioLineaReticula;
                }
            }
        }
        private IRepositorioLineaSeccion _repositorioLineaSecciones;
        /// <summary>
        /// Section line repository under a plural property name; built once on DB.
        /// </summary>
        public IRepositorioLineaSeccion RepositorioLineaSecciones
        {
            get
            {
                if (_repositorioLineaSecciones == null)
                {
                    _repositorioLineaSecciones = new RepositorioLineaSeccion(DB);
                    return _repositorioLineaSecciones;
                }
                else
                {
                    return _repositorioLineaSecciones;
                }
            }
        }
        private IRepositorioPoligonoTriangulacion _repositorioPoligonoContorno;
        /// <summary>
        /// Exposed as RepositorioPoligonoContorno, but the field type and the instance are the
        /// triangulacion polygon repository; callers must use this property name to reach it.
        /// </summary>
        public IRepositorioPoligonoTriangulacion RepositorioPoligonoContorno
        {
            get
            {
                if (_repositorioPoligonoContorno == null)
                {
                    _repositorioPoligonoContorno = new RepositorioPoligonoTriangulacion(DB);
                    return _repositorioPoligonoContorno;
                }
                else
                {
                    return _repositorioPoligonoContorno;
                }
            }
        }
        private IRepositorioPoligonoSuperficie _repositorioPoligonoGeografico;
        /// <summary>
        /// Exposed as RepositorioPoligonoGeografico while holding a RepositorioPoligonoSuperficie
        /// behind IRepositorioPoligonoSuperficie.
        /// </summary>
        public IRepositorioPoligonoSuperficie RepositorioPoligonoGeografico
        {
            get
            {
                if (_repositorioPoligonoGeografico == null)
                {
                    _repositorioPoligonoGeografico = new RepositorioPoligonoSuperficie(DB);
                    return _repositorioPoligonoGeografico;
                }
                else
                {
                    return _repositorioPoligonoGeografico;
                }
            }
        }
        private IRepositorioPoligonoPerfilEje _repositorioPoligonoPerfil;
        /// <summary>
        /// Repository for Eje-profile polygons, reached as RepositorioPoligonoPerfil; built on
        /// first read.
        /// </summary>
        public IRepositorioPoligonoPerfilEje RepositorioPoligonoPerfil
        {
            get
            {
                if (_repositorioPoligonoPerfil == null)
                {
                    _repositorioPoligonoPerfil = new RepositorioPoligonoPerfilEje(DB);
                    return _repositorioPoligonoPerfil;
                }
                else
                {
                    return _repositorioPoligonoPerfil;
                }
            }
        }
        private IRepositorioPoligonoPerfilReticula _repositorioPoligonoReticula;
        /// <summary>
        /// Repository for reticula-profile polygons, reached as RepositorioPoligonoReticula; built
        /// on first read.
        /// </summary>
        public IRepositorioPoligonoPerfilReticula RepositorioPoligonoReticula
        {
            get
            {
                if (_repositorioPoligonoReticula == null)
                {
                    _repositorioPoligonoReticula = new RepositorioPoligonoPerfilReticula(DB);
                    return _repositorioPoligonoReticula;
                }
                else
                {
                    return _repositorioPoligonoReticula;
                }
            }
        }
        private IRepositorioPoligonoSeccion _repositorioPoligonoSecciones;
        /// <summary>
        /// Section polygon repository under a plural property name; created once and reused.
        /// </summary>
        public IRepositorioPoligonoSeccion RepositorioPoligonoSecciones
        {
            get
            {
                if (_repositorioPoligonoSecciones == null)
                {
                    _repositorioPoligonoSecciones = new RepositorioPoligonoSeccion(DB);
                    return _repositorioPoligonoSecciones;
                }
                else
                {
                    return _repositorioPoligonoSecciones;
                }
            }
        }
        private IRepositorioPolilineaEje _repositorioPolilineaEje;
        /// <summary>
        /// Repository for Eje polylines, created on the first read with the shared DB.
        /// </summary>
        public IRepositorioPolilineaEje RepositorioPolilineaEje
        {
            get
            {
                if (_repositorioPolilineaEje == null)
                {
                    _repositorioPolilineaEje = new RepositorioPolilineaEje(DB);
                    return _repositorioPolilineaEje;
                }
                else
                {
                    return _repositorioPolilineaEje;
                }
            }
        }
        private IRepositorioPolilineaSuperficie _repositorioPolilineaGeografica;
        /// <summary>
        /// Exposed as RepositorioPolilineaGeografica while holding a RepositorioPolilineaSuperficie
        /// behind IRepositorioPolilineaSuperficie.
        /// </summary>
        public IRepositorioPolilineaSuperficie RepositorioPolilineaGeografica
        {
            get
            {
                if (_repositorioPolilineaGeografica == null)
                {
                    _repositorioPolilineaGeografica = new RepositorioPolilineaSuperficie(DB);
                    return _repositorioPolilineaGeografica;
                }
                else
                {
                    return _repositorioPolilineaGeografica;
                }
            }
        }
        private IRepositorioPolilineaPerfilEje _repositorioPolilineaPerfil;
        /// <summary>
        /// Repository for Eje-profile polylines, reached as RepositorioPolilineaPerfil; built on
        /// first read.
        /// </summary>
        public IRepositorioPolilineaPerfilEje RepositorioPolilineaPerfil
        {
            get
            {
                if (_repositorioPolilineaPerfil == null)
                {
                    _repositorioPolilineaPerfil = new RepositorioPolilineaPerfilEje(DB);
                    return _repositorioPolilineaPerfil;
                }
                else
                {
                    return _repositorioPolilineaPerfil;
                }
            }
        }
        private IRepositorioPolilineaPerfilReticula _repositorioPolilineaReticula;
        /// <summary>
        /// Repository for reticula-profile polylines, reached as RepositorioPolilineaReticula;
        /// built on first read.
        /// </summary>
        public IRepositorioPolilineaPerfilReticula RepositorioPolilineaReticula
        {
            get
            {
                if (_repositorioPolilineaReticula == null)
                {
                    _repositorioPolilineaReticula = new RepositorioPolilineaPerfilReticula(DB);
                    return _repositorioPolilineaReticula;
                }
                else
                {
                    return _repositorioPolilineaReticula;
                }
            }
        }
        private IRepositorioPolilineaSeccion _repositorioPolilineaSecciones;
        /// <summary>
        /// Section polyline repository under a plural property name; created once and reused.
        /// </summary>
        public IRepositorioPolilineaSeccion RepositorioPolilineaSecciones
        {
            get
            {
                if (_repositorioPolilineaSecciones == null)
                {
                    _repositorioPolilineaSecciones = new RepositorioPolilineaSeccion(DB);
                    return _repositorioPolilineaSecciones;
                }
                else
                {
                    return _repositorioPolilineaSecciones;
                }
            }
        }
        private IRepositorioPunto _repositorioPunto;
        /// <summary>
        /// Point repository; the first read creates it on DB and later reads return the same
        /// object.
        /// </summary>
        public IRepositorioPunto RepositorioPunto
        {
            get
            {
                if (_repositorioPunto == null)
                {
                    _repositorioPunto = new RepositorioPunto(DB);
                    return _repositorioPunto;
                }
                else
                {
                    return _repositorioPunto;
                }
            }
        }
		private IRepositorioTriangulo _repositorioTriangulo;
		/// <summary>
		/// Triangle repository, cached with the same null-check pattern as the other geometry
		/// repositories.
		/// </summary>
		public IRepositorioTriangulo RepositorioTriangulo
		{
			get
			{
				if (_repositorioTriangulo == null)
				{
					_repositorioTriangulo = new RepositorioTriangulo(DB);
					return _repositorioTriangulo;
				}
				else
				{
					return _repositorioTriangulo;
				}
			}
		}
		#endregion

		#region Propiedades de las interfaces de Topografia
		private IRepositorioCuadroConstruccion _repositorioCuadroConstruccion;
		/// <summary>
		/// Repository for CuadroConstruccion records, created the first time this property is read.
		/// </summary>
		public IRepositorioCuadroConstruccion RepositorioCuadroConstruccion
		{
			get
			{
				if (_repositorioCuadroConstruccion == null)
				{
					_repositorioCuadroConstruccion = new RepositorioCuadroConstruccion(DB);
					return _repositorioCuadroConstruccion;
				}
				else
				{
					return _repositorioCuadroConstruccion;
				}
			}
		}

		private IRepositorioCurvasNivel _repositorioCurvasNivel;
		/// <summary>
		/// Repository for CurvasNivel records, built once on the shared DB.
		/// </summary>
		public IRepositorioCurvasNivel RepositorioCurvasNivel
		{
			get
			{
				if (_repositorioCurvasNivel == null)
				{
					_repositorioCurvasNivel = new RepositorioCurvasNivel(DB);
					return _repositorioCurvasNivel;
				}
				else
				{
					return _repositorioCurvasNivel;
				}
			}
		}
		private IRepositorioEje _repositorioEje;
		/// <summary>
		/// Cached RepositorioEje. RepositorioTextoCadenamiento.ObtenerGranPadre builds a separate
		/// one per call on the same DB.
		/// </summary>
		public IRepositorioEje RepositorioEje
		{
			get
			{
				if (_repositorioEje == null)
				{
					_repositorioEje = new RepositorioEje(DB);
					return _repositorioEje;
				}
				else
				{
					return _repositorioEje;
				}
			}
		}
		private IRepositorioPerfilLongitudinal _repositorioPerfilLongitudinal;
		/// <summary>
		/// Longitudinal profile repository, built on first access and reused afterwards.
		/// </summary>
		public IRepositorioPerfilLongitudinal RepositorioPerfilLongitudinal
		{
			get
			{
				if (_repositorioPerfilLongitudinal == null)
				{
					_repositorioPerfilLongitudinal = new RepositorioPerfilLongitudinal(DB);
					return _repositorioPerfilLongitudinal;
				}
				else
				{
					return _repositorioPerfilLongitudinal;
				}
			}
		}
		private IRepositorioReticula _repositorioReticula;
		/// <summary>
		/// Reticula repository, built on first access and reused afterwards.
		/// </summary>
		public IRepositorioReticula RepositorioReticula
		{
			get
			{
				if (_repositorioReticula == null)
				{
					_repositorioReticula = new RepositorioReticula(DB);
					return _repositorioReticula;
				}
				else
				{
					return _repositorioReticula;
				}
			}
		}
		private IRepositorioSeccionamientos _repositorioSeccionamientos;
		/// <summary>
		/// Repository for Seccionamientos, created once on DB.
		/// </summary>
		public IRepositorioSeccionamientos RepositorioSeccionamientos
		{
			get
			{
				if (_repositorioSeccionamientos == null)
				{
					_repositorioSeccionamientos = new RepositorioSeccionamientos(DB);
					return _repositorioSeccionamientos;
				}
				else
				{
					return _repositorioSeccionamientos;
				}
			}
		}
		private IRepositorioSuperficie _repositorioSuperficie;
		/// <summary>
		/// Superficie repository; the first read decides which DB it is bound to.
		/// </summary>
		public IRepositorioSuperficie RepositorioSuperficie
		{
			get
			{
				if (_repositorioSuperficie == null)
				{
					_repositorioSuperficie = new RepositorioSuperficie(DB);
					return _repositorioSuperficie;
				}
				else
				{
					return _repositorioSuperficie;
				}
			}
		}
		private IRepositorioTriangulacion _repositorioTriangulacion;
		/// <summary>
		/// Triangulacion repository, cached in its field after the first read.
		/// </summary>
		public IRepositorioTriangulacion RepositorioTriangulacion
		{
			get
			{
				if (_repositorioTriangulacion == null)
				{
					_repositorioTriangulacion = new RepositorioTriangulacion(DB);
					return _repositorioTriangulacion;
				}
				else
				{
					return _repositorioTriangulacion;
				}
			}
		}
		private IRepositorioCirculoT _repositorioCirculoT;
		/// <summary>
		/// Lazily created RepositorioCirculoT behind IRepositorioCirculoT; like every property here
		/// it never builds a second instance.
		/// </summary>
		public IRepositorioCirculoT RepositorioCirculoT
		{
			get
			{
				if (_repositorioCirculoT == null)
				{
					_repositorioCirculoT = new RepositorioCirculoT(DB);
					return _repositorioCirculoT;
				}
				else
				{
					return _repositorioCirculoT;
				}
			}
		}
		#endregion

	}
}
