/*
 * Gives the pressurized-systems module a single data service whose repositories are built on
 * demand and all share the one LiteDB database held by the base ServicioDatos. The constructor
 * only passes the module name to the base, which recovers that module's saved stream (or starts an
 * empty MemoryStream) and takes the module's BsonMapper. Each repository property checks its
 * private field, builds the repository from DB the first time, stores it, and returns that stored
 * instance on later reads. DB opens the database lazily, so the first repository property read is
 * what opens it. GuardarDB in the base later writes the whole stream back to storage.
 */
using RalmeRio.Implementaciones.SistemasPresurizados;
using RalmeRio.Interfaces.AutoCAD;
using RalmeRio.Interfaces.SistemasPresurizados;

namespace RalmeRio
{
    /// <summary>
    /// Derives from ServicioDatos so that DB, GuardarDB and Dispose come from the base. Every
    /// repository returned here works on that same database and stream.
    /// </summary>
    public class ServicioDatosSP : ServicioDatos
    {
        // variables de los repositorios

        private IRepositorioSistema _repositorioSistema { get; set; }
        private IRepositorioBomba _repositorioBomba { get; set; }
        private IRepositorioConexion _repositorioConexion { get; set; }
        private IRepositorioDemanda _repositorioDemanda { get; set; }
        private IRepositorioDeposito _repositorioDeposito { get; set; }
        private IRepositorioDimension _repositorioDimension { get; set; }
        private IRepositorioEmbalse _repositorioEmbalse { get; set; }
        private IRepositorioEtiquetaConexion _repositorioEtiquetaConexion { get; set; }
        private IRepositorioOpciones _repositorioOpciones { get; set; }
        private IRepositorioTuberia _repositorioTuberia { get; set; }
        private IRepositorioValvula _repositorioValvula { get; set; }
        private IRepositorioCapa _repositorioCapa { get; set; }
        private IRepositorioEstiloTexto _repositorioEstiloTexto { get; set; }
        private IRepositorioBloque _repositorioBloque { get; set; }
        private IRepositorioTextoSistema _repositorioTextoSistema { get; set; }
        private IRepositorioPolilinea _repositorioPolilinea { get; set; }
        private IRepositorioLinea _repositorioLinea { get; set; }
        private IRepositorioCirculo _repositorioCirculo { get; set; }
        private IRepositorioEstiloDimension _repositorioEstiloDimension { get; set; }
        private IRepositorioPatron _repositorioPatron { get; set; }
        private IRepositorioCurva _repositorioCurva { get; set; }
        private IRepositorioLeyenda _repositorioLeyenda { get; set; }

        /// <summary>
        /// This is the only constructor, so an instance always goes through the base's module path
        /// (recover or create a stream) rather than the base constructor that receives an existing
        /// ILiteDatabase.
        /// </summary>
        public ServicioDatosSP(string Modulo) : base(Modulo)
        {
        }

        // propiedades de los repositorios

        public IRepositorioLeyenda RepositorioLeyenda
        {
            // All the repository getters below follow this same pattern, so a change to how one is
            // built should be mirrored in the others.
            get
            {
                // Example trace on a fresh service: _repositorioLeyenda is null, so the repository
                // is created. Reading DB then finds the base's _db null and opens a LiteDatabase
                // over the module stream with its mapper. A later RepositorioBomba read reuses
                // that same _db.
                if (_repositorioLeyenda == null)
                {
                    // DB is read here, not in the constructor, so building the service does not
                    // open the database until a repository is actually requested.
                    _repositorioLeyenda = new RepositorioLeyenda(DB);

                    return _repositorioLeyenda;
                }
                else
                {
                    // Later reads return the stored instance, so callers share one repository
                    // object per service and see the same collection state.
                    return _repositorioLeyenda;
                }
            }
        }

        /// <summary>
        /// Built like the others, from the shared DB, so its writes land in the same stream that
        /// GuardarDB later saves.
        /// </summary>
        public IRepositorioSistema RepositorioSistema
        {
            get
            {
                if (_repositorioSistema == null)
                {
                    _repositorioSistema = new RepositorioSistema(DB);

                    return _repositorioSistema;
                }
                else
                {
                    return _repositorioSistema;
                }
            }
        }

        public IRepositorioTextoSistema RepositorioTextoSistema
        {
            get
            {
                if (_repositorioTextoSistema == null)
                {
                    _repositorioTextoSistema = new RepositorioTextoSistema(DB);

                    return _repositorioTextoSistema;
                }
                else
                {
                    return _repositorioTextoSistema;
                }
            }
        }

        /// <summary>
        /// The AutoCAD repositories are created with names qualified by Implementaciones.AutoCAD,
        /// while their interfaces come from Interfaces.AutoCAD through the using directive above.
        /// </summary>
        public IRepositorioCapa RepositorioCapa
        {
            get
            {
                if (_repositorioCapa == null)
                {
                    // If RepositorioCapa is moved to another namespace, this fully qualified name
                    // must change with it.
                    _repositorioCapa = new Implementaciones.AutoCAD.RepositorioCapa(DB);

                    return _repositorioCapa;
                }
                else
                {
                    return _repositorioCapa;
                }
            }
        }

        public IRepositorioEstiloDimension RepositorioEstiloDimension
        {
            get
            {
                if (_repositorioEstiloDimension == null)
                {
                    _repositorioEstiloDimension = new Implementaciones.AutoCAD.RepositorioEstiloDimension(DB);

                    return _repositorioEstiloDimension;
                }
                else
                {
                    return _repositorioEstiloDimension;
                }
            }
        }

        public IRepositorioEstiloTexto RepositorioEstiloTexto
        {
            get
            {
                if (_repositorioEstiloTexto == null)
                {
                    _repositorioEstiloTexto = new Implementaciones.AutoCAD.RepositorioEstiloTexto(DB);

                    return _repositorioEstiloTexto;
                }
                else
                {
                    return _repositorioEstiloTexto;
                }
            }
        }

        public IRepositorioBloque RepositorioBloque
        {
            get
            {
                if (_repositorioBloque == null)
                {
                    _repositorioBloque = new Implementaciones.AutoCAD.RepositorioBloque(DB);

                    return _repositorioBloque;
                }
                else
                {
                    return _repositorioBloque;
                }
            }
        }

        /// <summary>
        /// Repositories without a namespace prefix are resolved through the using directives at the
        /// top or the RalmeRio namespace itself.
        /// </summary>
        public IRepositorioBomba RepositorioBomba
        {
            get
            {
                if (_repositorioBomba == null)
                {
                    _repositorioBomba = new RepositorioBomba(DB);

                    return _repositorioBomba;
                }
                else
                {
                    return _repositorioBomba;
                }
            }
        }

        public IRepositorioDemanda RepositorioDemanda
        {
            get
            {
                if (_repositorioDemanda == null)
                {
                    _repositorioDemanda = new RepositorioDemanda(DB);

                    return _repositorioDemanda;
                }
                else
                {
                    return _repositorioDemanda;
                }
            }
        }

        /// <summary>
        /// Dimension follows the AutoCAD branch and is qualified with Implementaciones.AutoCAD like
        /// Capa and Bloque.
        /// </summary>
        public IRepositorioDimension RepositorioDimension
        {
            get
            {
                if (_repositorioDimension == null)
                {
                    _repositorioDimension = new Implementaciones.AutoCAD.RepositorioDimension(DB);

                    return _repositorioDimension;
                }
                else
                {
                    return _repositorioDimension;
                }
            }
        }

        public IRepositorioEmbalse RepositorioEmbalse
        {
            get
            {
                if (_repositorioEmbalse == null)
                {
                    _repositorioEmbalse = new RepositorioEmbalse(DB);

                    return _repositorioEmbalse;
                }
                else
                {
                    return _repositorioEmbalse;
                }
            }
        }

        public IRepositorioEtiquetaConexion RepositorioEtiquetaConexion
        {
            get
            {
                if (_repositorioEtiquetaConexion == null)
                {
                    // Unlike the other repositories, this implementation is taken from
                    // Interfaces.SistemasPresurizados, so the qualified name here must follow
                    // wherever RepositorioEtiquetaConexion is declared.
                    _repositorioEtiquetaConexion = new Interfaces.SistemasPresurizados.RepositorioEtiquetaConexion(DB);

                    return _repositorioEtiquetaConexion;
                }
                else
                {
                    return _repositorioEtiquetaConexion;
                }
            }
        }

        /// <summary>
        /// Like every property here, reading it never returns null, because a missing field is
        /// filled before it is returned.
        /// </summary>
        public IRepositorioOpciones RepositorioOpciones
        {
            get
            {
                if (_repositorioOpciones == null)
                {
                    _repositorioOpciones = new RepositorioOpciones(DB);

                    return _repositorioOpciones;
                }
                else
                {
                    return _repositorioOpciones;
                }
            }
        }

        /// <summary>
        /// Repeated reads cost nothing after the first, as only the null check runs once the field
        /// holds an instance.
        /// </summary>
        public IRepositorioTuberia RepositorioTuberia
        {
            get
            {
                if (_repositorioTuberia == null)
                {
                    _repositorioTuberia = new RepositorioTuberia(DB);

                    return _repositorioTuberia;
                }
                else
                {
                    return _repositorioTuberia;
                }
            }
        }

        public IRepositorioValvula RepositorioValvula
        {
            get
            {
                if (_repositorioValvula == null)
                {
                    _repositorioValvula = new RepositorioValvula(DB);

                    return _repositorioValvula;
                }
                else
                {
                    return _repositorioValvula;
                }
            }
        }

        /// <summary>
        /// Each repository keeps the database it was constructed with, so its lifetime is tied to
        /// this service, and Dispose in the base disposes that database.
        /// </summary>
        public IRepositorioConexion RepositorioConexion
        {
            get
            {
                if (_repositorioConexion == null)
                {
                    _repositorioConexion = new RepositorioConexion(DB);

                    return _repositorioConexion;
                }
                else
                {
                    return _repositorioConexion;
                }
            }
        }

        public IRepositorioDeposito RepositorioDeposito
        {
            get
            {
                if (_repositorioDeposito == null)
                {
                    _repositorioDeposito = new RepositorioDeposito(DB);

                    return _repositorioDeposito;
                }
                else
                {
                    return _repositorioDeposito;
                }
            }
        }

        /// <summary>
        /// The drawing-geometry repositories from here on (Polilinea, Linea, Circulo, Patron,
        /// Curva) are built unqualified and share the same DB as the hydraulic ones.
        /// </summary>
        public IRepositorioPolilinea RepositorioPolilinea
        {
            get
            {
                if (_repositorioPolilinea == null)
                {
                    _repositorioPolilinea = new RepositorioPolilinea(DB);

                    return _repositorioPolilinea;
                }
                else
                {
                    return _repositorioPolilinea;
                }
            }
        }

        public IRepositorioLinea RepositorioLinea
        {
            get
            {
                if (_repositorioLinea == null)
                {
                    _repositorioLinea = new RepositorioLinea(DB);

                    return _repositorioLinea;
                }
                else
                {
                    return _repositorioLinea;
                }
            }
        }

        /// <summary>
        /// Opening order does not matter: whichever property is read first opens the database, and
        /// the ones read afterwards reuse it.
        /// </summary>
        public IRepositorioCirculo RepositorioCirculo
        {
            get
            {
                if (_repositorioCirculo == null)
                {
                    _repositorioCirculo = new RepositorioCirculo(DB);

                    return _repositorioCirculo;
                }
                else
                {
                    return _repositorioCirculo;
                }
            }
        }

        public IRepositorioPatron RepositorioPatron
        {
            get
            {
                if (_repositorioPatron == null)
                {
                    _repositorioPatron = new RepositorioPatron(DB);

                    return _repositorioPatron;
                }
                else
                {
                    return _repositorioPatron;
                }
            }
        }

        /// <summary>
        /// Last of the lazy properties. A new repository type would need its own private field
        /// above and a getter following this same check, create and store pattern.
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
    }
}
