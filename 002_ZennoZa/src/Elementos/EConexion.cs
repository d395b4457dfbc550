namespace ZennoZa.Elementos
{
    using System;
    using GALDANEXCommon;
    using MileLio;
    using RalmeRio;
    using MileLio.AutoCAD;
    using MileLio.BaseDatos;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.ApplicationServices;

    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.DatabaseServices;
    using System.Collections.Generic;
    using Autodesk.AutoCAD.DatabaseServices.Filters;
    using Autodesk.AutoCAD.Runtime;
    using MileLio.SPE.ElementosFisicos;
    using MileLio.Topografia.Geometrias;
    using Dreambuild.AutoCAD;
    using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
    using Autodesk.AutoCAD.Colors;
    using ObjectId = LiteDB.ObjectId;
    using Extra = TorraRix.FuncionesPerfiles;

    /// <summary>
    /// Clase con métodos CRUD para los objetos del tipo Conexion.
    /// </summary>
    public class EConexion : EElementoC
    {
        /// <summary>
        /// Crea una lista de Conexiones a partir de un sistema.
        /// </summary>
        /// <param name="Puntos">Lista de puntos.</param>
        /// <param name="Sistema">Sistema que contendrá a las conexiones.</param>
        /// <returns></returns>
        public static List<Conexion> CrearConexiones(List<Point3d> Puntos, Sistema Sistema)
        {
            // Each point yields one junction named by the internal id from GenerarIdElemento, which
            // the label and the number text also use.
            var result = new List<Conexion>();

            for (var i = 0; i < Puntos.Count; i++)
            {
                var id = ObjectId.NewObjectId();
                // The internal id depends on the ids already registered in the system; it is added
                // to IdsElementosC at the end of each iteration so the next point gets a different
                // one.
                var idSistemaInterno = GenerarIdElemento(Sistema.IdInicialC, Sistema.IdsElementosC);
                // The label is offset 1.25 times the junction scale in X and Y; with a scale of 2
                // it sits 2.5 units up and to the right.
                var posCirculo = new Point3d(Puntos[i].X + (Sistema.EscalaConexion * 1.25), Puntos[i].Y + (Sistema.EscalaConexion * 1.25), 0);
                // The number text is offset one scale in X and 1.1 scales in Y; with a scale of 2
                // it is 2.0 right and 2.2 up.
                var posTexto = new Point3d(Puntos[i].X + Sistema.EscalaConexion, Puntos[i].Y + (Sistema.EscalaConexion * 1.1), 0);

                var etiqueta = GenerarEtiquetaConexion(idSistemaInterno, "0.00", "0.00", "0.00", posCirculo, Sistema.EscalaConexion, id, Sistema);

                var circulo = new Circulo
                {
                    Centro = Point3d_Tuple(Puntos[i]),
                    Radio = Sistema.EscalaConexion,
                    Id = ObjectId.NewObjectId(),
                    FechaCreacion = DateTime.Now,
                    Proyectar = false,
                    IdPadre = id,
                    IdGranPadre = Sistema.Id
                };

                // The number text shows the same internal id given to the label.
                var textoSistema = new Texto
                {
                    Contenido = idSistemaInterno,
                    Posicion = Point3d_Tuple(new Point3d(posTexto.X, posTexto.Y, posTexto.Z)),
                    FechaCreacion = DateTime.Now,
                    Id = ObjectId.NewObjectId(),
                    IdPadre = id,
                    IdGranPadre = Sistema.Id,
                };

                var conexion = new Conexion()
                {
                    Id = id,
                    IdPadre = Sistema.Id,
                    Nombre = idSistemaInterno,
                    AlturaTotal = 0.00,
                    Calidad = 0,
                    CotaPiezometrica = 0.00,
                    CoeficienteEmisor = 0,
                    DemandaActual = 0,
                    Descripcion = "",
                    CotaDeTerreno = 0,
                    Presion = 0,
                    ProfundidadDeLaInstalacion = 0,
                    Circulo = circulo,
                    CalidadInicial = 0,
                    FechaCreacion = DateTime.Now,
                    EtiquetaConexion = etiqueta,
                    Tipo = "Conexion",
                    Numeracion = textoSistema,
                    Patron = Sistema.PatronPorDefecto,
                    Demandas = new List<Demanda>(),
                };

                result.Add(conexion);

                // Registering the id inside the loop prevents two junctions created in the same
                // call from receiving the same internal id.
                Sistema.IdsElementosC.Add(idSistemaInterno);
            }

            return result;
        }

        /// <summary>
        /// Crea un objeto tipo Conexion a partir de un punto.
        /// </summary>
        /// <param name="Punto">Punto insercción, se toma la posición x, y.</param>
        /// <param name="Sistema">Objeto con el que se creará la conexión.</param>
        /// <returns></returns>
        public static Conexion CrearConexion(Point3d Punto, Sistema Sistema)
        {
            var id = ObjectId.NewObjectId();
            // The internal id serves as the name, the number text and the label, so all three
            // start out the same.
            var idSistemaInterno = GenerarIdElemento(Sistema.IdInicialC, Sistema.IdsElementosC);
            var posCirculo = new Point3d(Punto.X + (Sistema.EscalaConexion * 1.25), Punto.Y + (Sistema.EscalaConexion * 1.25), 0);
            var posTexto = new Point3d(Punto.X + Sistema.EscalaConexion, Punto.Y + (Sistema.EscalaConexion * 1.1), 0);

            var etiqueta = GenerarEtiquetaConexion(idSistemaInterno, "0.00", "0.00", "0.00", posCirculo, Sistema.EscalaConexion, id, Sistema);

            var circulo = new Circulo
            {
                Centro = Point3d_Tuple(Punto),
                Radio = Sistema.EscalaConexion,
                Id = ObjectId.NewObjectId(),
                FechaCreacion = DateTime.Now,
                Proyectar = false,
                IdPadre = id,
                IdGranPadre = Sistema.Id
            };

            var textoSistema = new Texto
            {
                Contenido = idSistemaInterno,
                Posicion = Point3d_Tuple(new Point3d(posTexto.X, posTexto.Y, posTexto.Z)),
                FechaCreacion = DateTime.Now,
                Id = ObjectId.NewObjectId(),
                IdPadre = id,
                IdGranPadre = Sistema.Id,
            };

            var conexion = new Conexion()
            {
                Id = id,
                IdPadre = Sistema.Id,
                Nombre = idSistemaInterno,
                AlturaTotal = 0.00,
                Calidad = 0,
                CotaPiezometrica = 0.00,
                CoeficienteEmisor = 0,
                DemandaActual = 0,
                DemandaBase = 0,
                Descripcion = "",
                CotaDeTerreno = 0,
                Presion = 0,
                ProfundidadDeLaInstalacion = 0,
                Circulo = circulo,
                CalidadInicial = 0,
                FechaCreacion = DateTime.Now,
                EtiquetaConexion = etiqueta,
                Numeracion = textoSistema,
                Patron = Sistema.PatronPorDefecto,
                Tipo = "Conexion",
                Altura = 0,
                CalidadDeLaFuente = 0,
                CalidadFinal = 0,
                CategoriaDeDemanda = 0,
                ElevacionDeLaTuberia = 0,
                Demandas = new List<Demanda>(),
            };

            // The id is registered here, at creation, even though the junction has not been saved
            // yet.
            Sistema.IdsElementosC.Add(idSistemaInterno);

            return conexion;
        }

        /// <summary>
        /// Edita una conexión a partir de un punto.
        /// </summary>
        /// <param name="Punto">Punto insercción, se toma la posición x, y.</param>
        /// <param name="Sistema">Objeto con el que se creará la conexión.</param>
        /// <param name="ConexionOLD">Objeto a editar.</param>
        /// <returns></returns>
        public static Conexion CrearConexionDeConexion(Point3d Punto, Sistema Sistema, Conexion ConexionOLD)
        {
            // The Id and name are kept from the old junction so references to it stay valid; the
            // circle and text receive new Ids.
            var id = ConexionOLD.Id;
            var idSistemaInterno = ConexionOLD.Nombre;
            var posCirculo = new Point3d(Punto.X + (Sistema.EscalaConexion * 1.25), Punto.Y + (Sistema.EscalaConexion * 1.25), 0);
            var posTexto = new Point3d(Punto.X + Sistema.EscalaConexion, Punto.Y + (Sistema.EscalaConexion * 1.1), 0);

            // The label text is rebuilt from the old values formatted with two decimals, using the
            // current culture's separators.
            var etiqueta = GenerarEtiquetaConexion(idSistemaInterno, ConexionOLD.CotaPiezometrica.ToString("N2"), ConexionOLD.CotaDeTerreno.ToString("N2"), ConexionOLD.Altura.ToString("N2"), posCirculo, Sistema.EscalaConexion, id, Sistema);

            var circulo = new Circulo
            {
                Centro = Point3d_Tuple(Punto),
                Radio = Sistema.EscalaConexion,
                Id = ObjectId.NewObjectId(),
                FechaCreacion = DateTime.Now,
                Proyectar = false,
                IdPadre = id,
                IdGranPadre = Sistema.Id
            };

            var textoSistema = new Texto
            {
                Contenido = idSistemaInterno,
                Posicion = Point3d_Tuple(new Point3d(posTexto.X, posTexto.Y, posTexto.Z)),
                FechaCreacion = DateTime.Now,
                Id = ObjectId.NewObjectId(),
                IdPadre = id,
                IdGranPadre = Sistema.Id,
            };

            var conexion = new Conexion()
            {
                Id = id,
                IdPadre = Sistema.Id,
                Nombre = idSistemaInterno,
                AlturaTotal = ConexionOLD.AlturaTotal,
                Calidad = ConexionOLD.Calidad,
                CotaPiezometrica = ConexionOLD.CotaPiezometrica,
                CoeficienteEmisor = ConexionOLD.CoeficienteEmisor,
                DemandaActual = ConexionOLD.DemandaActual,
                Descripcion = ConexionOLD.Descripcion,
                CotaDeTerreno = ConexionOLD.CotaDeTerreno,
                Presion = ConexionOLD.Presion,
                ProfundidadDeLaInstalacion = ConexionOLD.ProfundidadDeLaInstalacion,
                Circulo = circulo,
                CalidadInicial = ConexionOLD.CalidadInicial,
                FechaCreacion = DateTime.Now,
                EtiquetaConexion = etiqueta,
                Numeracion = textoSistema,
                Patron = ConexionOLD.Patron,
                IdPatronDeDemanda = ConexionOLD.IdPatronDeDemanda,
                Tipo = "Conexion",
                Altura = ConexionOLD.Altura,
                CalidadDeLaFuente = ConexionOLD.CalidadDeLaFuente,
                CalidadFinal = ConexionOLD.CalidadFinal,
                CategoriaDeDemanda = ConexionOLD.CategoriaDeDemanda,
                ElevacionDeLaTuberia = ConexionOLD.ElevacionDeLaTuberia,
                IndexEPANET = ConexionOLD.IndexEPANET,
                PatronDeTiempo = ConexionOLD.PatronDeTiempo,
                TipoDeFuente = ConexionOLD.TipoDeFuente,
                DemandaBase = ConexionOLD.DemandaBase,
                Demandas = ConexionOLD.Demandas,
                Etiqueta = ConexionOLD.Etiqueta,
            };

            return conexion;
        }

        /// <summary>
        /// Crea un objeto tipo Conexion a partir de un punto, con datos por defecto.
        /// </summary>
        /// <param name="Punto">Punto insercción, se toma la posición x, y.</param>
        /// <param name="Sistema">Objeto con el que se creará la conexión.</param>
        /// <returns></returns>
        public static Conexion CrearConexionPorDefecto(Point3d Punto, Sistema Sistema)
        {
            var id = ObjectId.NewObjectId();
            // The placeholder name is not registered in IdsElementosC, so several default
            // junctions can share it.
            var idSistemaInterno = "_N/A";
            var posCirculo = new Point3d(Punto.X + (Sistema.EscalaConexion * 1.25), Punto.Y + (Sistema.EscalaConexion * 1.25), 0);
            var posTexto = new Point3d(Punto.X + Sistema.EscalaConexion, Punto.Y + (Sistema.EscalaConexion * 1.1), 0);

            var etiqueta = GenerarEtiquetaConexion(idSistemaInterno, "0.00", "0.00", "0.00", posCirculo, Sistema.EscalaConexion, id, Sistema);

            var circulo = new Circulo
            {
                Centro = Point3d_Tuple(Punto),
                Radio = Sistema.EscalaConexion,
                Id = ObjectId.NewObjectId(),
                FechaCreacion = DateTime.Now,
                Proyectar = false,
                IdPadre = id,
                IdGranPadre = Sistema.Id
            };

            var textoSistema = new Texto
            {
                Contenido = idSistemaInterno,
                Posicion = Point3d_Tuple(new Point3d(posTexto.X, posTexto.Y, posTexto.Z)),
                FechaCreacion = DateTime.Now,
                Id = ObjectId.NewObjectId(),
                IdPadre = id,
                IdGranPadre = Sistema.Id,
            };

            var conexion = new Conexion()
            {
                Id = id,
                IdPadre = Sistema.Id,
                Nombre = idSistemaInterno,
                AlturaTotal = 0.00,
                Calidad = 0,
                CotaPiezometrica = 0.00,
                CoeficienteEmisor = 0,
                DemandaActual = 0,
                Descripcion = "",
                CotaDeTerreno = 0,
                Presion = 0,
                ProfundidadDeLaInstalacion = 0,
                Circulo = circulo,
                CalidadInicial = 0,
                FechaCreacion = DateTime.Now,
                EtiquetaConexion = etiqueta,
                Tipo = "Conexion",
                Numeracion = textoSistema,
                Patron = Sistema.PatronPorDefecto,
                Demandas = new List<Demanda>(),
            };

            return conexion;
        }

        /// <summary>
        /// Guarda las conexiones en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexiones">Lista de Conexiones a guardar.</param>
        /// <returns></returns>
        public static List<Conexion> GuardarConexiones(ServicioDatosSP SD, List<Conexion> Conexiones)
        {
            // The circle, label and number are saved before the junction itself, which keeps them
            // in its Circulo, EtiquetaConexion and Numeracion properties.
            Conexiones.ForEach(x => SD.RepositorioCirculo.Crear(x.Circulo));
            Conexiones.ForEach(x => GuardarEtiquetaConexion(SD, x.EtiquetaConexion));
            Conexiones.ForEach(x => SD.RepositorioTextoSistema.Crear(x.Numeracion));
            Conexiones.ForEach(x => SD.RepositorioConexion.Crear(x));

            return Conexiones;
        }

        /// <summary>
        /// Guarda una conexión en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexion">Conexion a guardar.</param>
        /// <returns></returns>
        public static Conexion GuardarConexion(ServicioDatosSP SD, Conexion Conexion)
        {
            SD.RepositorioCirculo.Crear(Conexion.Circulo);
            GuardarEtiquetaConexion(SD, Conexion.EtiquetaConexion);
            SD.RepositorioTextoSistema.Crear(Conexion.Numeracion);
            SD.RepositorioConexion.Crear(Conexion);

            return Conexion;
        }

        /// <summary>
        /// Actualiza las conexiones en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexiones">Lista de Conexiones a actualizar.</param>
        /// <returns></returns>
        public static List<Conexion> ActualizarConexiones(ServicioDatosSP SD, List<Conexion> Conexiones)
        {
            // In this list version the circle goes through Actualizar, as in ActualizarConexion.
            Conexiones.ForEach(x => SD.RepositorioCirculo.Actualizar(x.Circulo));
            Conexiones.ForEach(x => ActualizarEtiquetaConexion(SD, x.EtiquetaConexion));
            Conexiones.ForEach(x => SD.RepositorioTextoSistema.Actualizar(x.Numeracion));
            Conexiones.ForEach(x => SD.RepositorioConexion.Actualizar(x));

            return Conexiones;
        }

        /// <summary>
        /// Actualiza una conexión en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexion">Conexion a actualizar en la base de datos.</param>
        /// <returns></returns>
        public static Conexion ActualizarConexion(ServicioDatosSP SD, Conexion Conexion)
        {
            SD.RepositorioCirculo.Actualizar(Conexion.Circulo);
            ActualizarEtiquetaConexion(SD, Conexion.EtiquetaConexion);
            SD.RepositorioTextoSistema.Actualizar(Conexion.Numeracion);
            SD.RepositorioConexion.Actualizar(Conexion);

            return Conexion;
        }

        /// <summary>
        /// Elimina una conexión en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexion">Conexión a eliminar.</param>
        public static void EliminarConexion(ServicioDatosSP SD, Conexion Conexion)
        {
            // The circle, label and number are deleted by their own Ids along with the junction;
            // Circulo, EtiquetaConexion and Numeracion must not be null.
            SD.RepositorioCirculo.Eliminar(Conexion.Circulo.Id);
            EliminarEtiquetaConexion(SD, Conexion.EtiquetaConexion);
            SD.RepositorioTextoSistema.Eliminar(Conexion.Numeracion.Id);
            SD.RepositorioConexion.Eliminar(Conexion.Id);
        }

        /// <summary>
        /// Elimina una conexión en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexiones">Lista de las Conexiones a eliminar.</param>
        public static void EliminarConexiones(ServicioDatosSP SD, List<Conexion> Conexiones)
        {
            foreach (Conexion x in Conexiones)
            {
                SD.RepositorioCirculo.Eliminar(x.Circulo.Id);
                EliminarEtiquetaConexion(SD, x.EtiquetaConexion);
                SD.RepositorioTextoSistema.Eliminar(x.Numeracion.Id);
                SD.RepositorioConexion.Eliminar(x.Id);
            }
        }

        /// <summary>
        /// Dibuja una conexión en el dibujo y guarda enlaces que apuntan a sus elementos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexion">Objeto a dibujar.</param>
        /// <returns></returns>
        public static Conexion DibujarConexion(ServicioDatosSP SD, Conexion Conexion, Sistema Sistema)
        {
            var dibujoSP = new Dibujos.DibujosConexiones(SD, Sistema);
            return dibujoSP.DibujarConexion(Conexion);
        }

        /// <summary>
        /// Dibuja una lista de Conexiones en el dibujo y guarda enlaces que apuntan a sus elementos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexiones">Lista de Conexiones a dibujar.</param>
        /// <returns></returns>
        public static List<Conexion> DibujarConexiones(ServicioDatosSP SD, List<Conexion> Conexiones, Sistema Sistema)
        {
            var dibujoSP = new Dibujos.DibujosConexiones(SD, Sistema);
            return dibujoSP.DibujarConexiones(Conexiones);
        }

        /// <summary>
        /// Actualiza un dibujo de una conexión en el dibujo, en función de sus elementos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexion">Conexión a actualizar.</param>
        public static Conexion ActualizarDibujoConexion(ServicioDatosSP SD, Conexion Conexion, Sistema Sistema, bool RN)
        {
            var dibujoSP = new Dibujos.DibujosConexiones(SD, Sistema);
            return dibujoSP.ActualizarDibujoConexion(Conexion, RN);
        }

        /// <summary>
        /// Actualiza un dibujo de una lista de Conexiones en el dibujo, en función de sus elementos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexiones">Lista de conexiones a actualizar.</param>
        public static void ActualizarDibujosConexiones(ServicioDatosSP SD, List<Conexion> Conexiones, Sistema Sistema)
        {
            var dibujoSP = new Dibujos.DibujosConexiones(SD, Sistema);
            dibujoSP.ActualizarDibujosConexiones(Conexiones);
        }

        /// <summary>
        /// Vuelve invisible el dibujo de una Conexión 
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexion">Conexión a cuyo dibujo se desea volver invisible.</param>
        public static void EliminarDibujoConexion(ServicioDatosSP SD, Conexion Conexion, Sistema Sistema)
        {
            var dibujoSP = new Dibujos.DibujosConexiones(SD, Sistema);
            dibujoSP.EliminarDibujoConexion(Conexion);
        }

        /// <summary>
        /// Vuelve invisible el dibujo de una lista de Conexiones.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Conexiones">Lista de Conexiones  a las que se les desea volver invisible el dibujo.</param>
        public static void EliminarDibujosConexion(ServicioDatosSP SD, List<Conexion> Conexiones, Sistema Sistema)
        {
            var dibujoSP = new Dibujos.DibujosConexiones(SD, Sistema);
            dibujoSP.EliminarDibujosConexiones(Conexiones);
        }

        /// <summary>
        /// Asigna la elevación a la conexión en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Elevacion">Elevación de la conexión.</param>
        /// <param name="ProfundidadDeInstalacion">Profunidad de la instalación de la conexión.</param>
        /// <param name="Conexion">Conexión a la que se le desea asignar la elevación.</param>
        public static void AsignarElevacion(ServicioDatosSP SD, double Elevacion, double ProfundidadDeInstalacion, Conexion Conexion, Sistema Sistema)
        {
            Conexion.CotaDeTerreno = Elevacion;
            Conexion.ProfundidadDeLaInstalacion = ProfundidadDeInstalacion;
            // Pipe elevation is ground level minus installation depth: 100.0 with a depth of 1.2
            // gives 98.8.
            Conexion.ElevacionDeLaTuberia = Elevacion - ProfundidadDeInstalacion;
            // The label shows the elevation with ToString(), without the two-decimal format used
            // when the label is built.
            Conexion.EtiquetaConexion.CotaDeTerreno.Contenido = Elevacion.ToString();

            // The drawing is refreshed before the database is saved, and both use the values
            // assigned above.
            ActualizarDibujoConexion(SD, Conexion, Sistema, false);
            ActualizarConexion(SD, Conexion);
        }

        /// <summary>
        /// Asigna la demanda la conexión en la base de datos.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Demanda">Demanda a asignar.</param>
        /// <param name="Conexion">Conexión a la que se le desea asignar la demanda.</param>
        public static void AsignarDemanda(ServicioDatosSP SD, double Demanda, Conexion Conexion, Sistema Sistema)
        {
            // Only the base demand changes; the drawing is not refreshed because the label does
            // not show demand.
            Conexion.DemandaBase = Demanda;
            ActualizarConexion(SD, Conexion);
        }

        /// <summary>
        /// Asigna el coeficiente emisor de la conexión.
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="CoeficienteEmisor">Coeficiente emisor a asignar.</param>
        /// <param name="Conexion">Conexión a la que se le desea asignar el Coeficiente emisor.</param>
        public static void AsignarCoeficienteEmisor(ServicioDatosSP SD, double CoeficienteEmisor, Conexion Conexion, Sistema Sistema)
        {
            Conexion.CoeficienteEmisor = CoeficienteEmisor;

            ActualizarConexion(SD, Conexion);
            // The system is saved as well as the junction after the emitter coefficient changes.
            ESistema.ActualizarSistema(SD, Sistema);
        }

        /// <summary>
        /// Edita el nombre de una Conexion
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Nombre">Nombre de la Conexion a editar.</param>
        /// <param name="Conexion">Conexion a editar.</param>
        public static void EditarNumeracion(ServicioDatosSP SD, string Nombre, Conexion Conexion, Sistema Sistema)
        {
            // The name, the number text and the label node number are kept identical so the
            // drawing and the database match. The new name replaces the old one in
            // Sistema.IdsElementosC, which is stored with the system.
            Sistema.IdsElementosC.Remove(Conexion.Nombre);
            Sistema.IdsElementosC.Add(Nombre);
            Conexion.Nombre = Nombre;
            Conexion.Numeracion.Contenido = Nombre;
            Conexion.EtiquetaConexion.NumeroDeNodo.Contenido = Nombre;

            ActualizarDibujoConexion(SD, Conexion, Sistema, false);
            ActualizarConexion(SD, Conexion);
            SD.RepositorioSistema.Actualizar(Sistema);
        }

        /// <summary>
        /// Calcula las Rasantes de los elementos 
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Lista">Lista de elementos a los que se les calcularán las rasantes.</param>
        /// <param name="Ids">Lista de Ids de terrenos, generalmente de SuperficieTIN o Terreno.</param>
        /// <param name="ProfundidadDeTuberia">Profundidad de las tuberías.</param>
        public static void CalcularRasantes(ServicioDatosSP SD, List<ElementoC> Lista, List<Autodesk.AutoCAD.DatabaseServices.ObjectId> Ids, double ProfundidadDeTuberia, Sistema Sistema)
        {
            var database = HostApplicationServices.WorkingDatabase;

            var caras = QuickSelection.QOpenForRead<Face>(Ids);
            // Nothing is done if the face query returns null.
            if (caras == null) return;
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                foreach (var x in Lista)
                {
                    // Only X and Y of the circle centre matter for the face test; the terrain
                    // height comes from the face vertices.
                    var cir = new Point3d(x.Circulo.Centro.Item1, x.Circulo.Centro.Item2, x.Circulo.Centro.Item3);
                    foreach (var item in caras)
                    {
                        // Only the first three vertices of each face are used, so every face is
                        // treated as a triangle.
                        if (Extra.ComprobacionTriangulacion(cir, item.GetVertexAt(0), item.GetVertexAt(1), item.GetVertexAt(2)))
                        {
                            var cotaTerreno = Convert.ToDouble(Extra.CalcularElevacion(cir, item.GetVertexAt(0), item.GetVertexAt(1), item.GetVertexAt(2)));
                            // The ground level is rounded to 3 decimals before the pipe elevation
                            // is derived: 101.23456 gives 101.235, and with a depth of 1.5 the
                            // pipe sits at 99.735.
                            x.CotaDeTerreno = Math.Round(cotaTerreno, 3);
                            x.ElevacionDeLaTuberia = Math.Round(cotaTerreno, 3) - ProfundidadDeTuberia;
                            x.EtiquetaConexion.CotaDeTerreno.Contenido = x.CotaDeTerreno.ToString(); 

                            // An element lying on several faces, such as on a shared edge, is
                            // updated once for each face, and the last match wins.
                            ActualizarEtiquetaConexion(SD, x.EtiquetaConexion);

                            // The element is saved through the repository for its type; a type
                            // other than these three updates only the label and the drawing.
                            if (x.Tipo.Equals("Conexion"))
                            {
                                SD.RepositorioConexion.Actualizar(x as Conexion);
                            }
                            if (x.Tipo.Equals("Embalse"))
                            {
                                SD.RepositorioEmbalse.Actualizar(x as Embalse);
                            }
                            if (x.Tipo.Equals("Deposito"))
                            {
                                SD.RepositorioDeposito.Actualizar(x as Deposito);
                            }

                            // Drawn texts are updated inside the transaction and only take effect
                            // when it is committed after the loop.
                            Dibujar.ActualizarTexto(x.EtiquetaConexion.CotaDeTerreno, transaction);
                        }
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Numera la red de tuberías recorriendo todos los nodos de la red. 
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Sistema">Sistema en el que se numerarán las conexiones.</param>
        /// <param name="Raiz">Conexion raiz. Debe ser el nodo en la cual se ingresa a la red del sistema.</param>
        /// <param name="NumeroInicial">Número desde el que empezará la numeración. </param>
        public static void NumerarNodos(ServicioDatosSP SD, Sistema Sistema, ElementoC Raiz, int NumeroInicial)
        {
            IniciarNumeracion(SD, Sistema, Raiz, NumeroInicial);
        }

        /// <summary>
        /// Numera la red de tuberías recorriendo todos los nodos de la red. 
        /// </summary>
        /// <param name="SD">Servicio por el que se conectará a la base de datos.</param>
        /// <param name="Sistema">Sistema en el que se numerarán las conexiones.</param>
        /// <param name="Raiz">Conexion raiz. Debe ser el nodo en la cual se ingresa a la red del sistema.</param>
        /// <param name="NumeroInicial">Número desde el que empezará la numeración. </param>
        public static void IniciarNumeracion(ServicioDatosSP SD, Sistema Sistema, ElementoC Raiz, int NumeroInicial)
        {
            // Numbering stops if the network is not connected, because nodes that cannot be
            // reached from the root would keep their old names.
            if (!VerificarRedConexa(Sistema))
            {
                Interaction.WriteLine("Existen nodos inaccesibles, verifique su diseño");
                return;
            }
            // Visited flags are reset before the traversal; flags left over from an earlier run
            // would make the recursion skip nodes.
            ESistema.VisitadosFalse(Sistema);

            // The root is looked up again in the system by its Id so the traversal marks and
            // renames the instance held in the system's own lists.
            Raiz = BuscarElementoC(Sistema, Raiz.Id);

            Raiz.Nombre = NumeroInicial.ToString();
            Raiz.Visitado = true;
            NumeroInicial++;
            var adyacentes = ElementosCAdyacentes(Raiz.Id, Sistema);

            foreach (ElementoC elemento in adyacentes)
            {
                // Each adjacent branch continues from the counter returned by the previous one, so
                // numbers stay consecutive across branches in depth-first order.
                NumeroInicial = IniciarNumeracion(Sistema, elemento, NumeroInicial);
            }

            var nombres = new List<string>();

            // Labels, numbers, drawing and database are refreshed for every node in the system,
            // not only those the traversal reached.
            foreach (Conexion node in Sistema.Conexiones)
            {
                node.EtiquetaConexion.NumeroDeNodo.Contenido = node.Nombre;


                node.Numeracion.Contenido = node.Nombre;

                nombres.Add(node.Nombre);

                ActualizarDibujoConexion(SD, node, Sistema, false);
                ActualizarConexion(SD, node);
            }

            foreach (Deposito node in Sistema.Depositos)
            {
                node.EtiquetaConexion.NumeroDeNodo.Contenido = node.Nombre;
                node.Numeracion.Contenido = node.Nombre;

                nombres.Add(node.Nombre);

                Elementos.EDeposito.ActualizarDibujoDeposito(SD, node, Sistema, false);
                Elementos.EDeposito.ActualizarDeposito(SD, node);
            }

            foreach (Embalse node in Sistema.Embalses)
            {
                node.EtiquetaConexion.NumeroDeNodo.Contenido = node.Nombre;
                node.Numeracion.Contenido = node.Nombre;

                nombres.Add(node.Nombre);

                Elementos.EEmbalse.ActualizarDibujoEmbalse(SD, node, Sistema, false);
                Elementos.EEmbalse.ActualizarEmbalse(SD, node);
            }

            // The system is reloaded from the database before the counters are written, so the
            // copy saved below comes from the repository rather than the object traversed above.
            Sistema = SD.RepositorioSistema.EncontrarPorId(Sistema.Id);
            // NumeroInicial now holds one past the last number assigned, so the next element
            // created starts from it.
            Sistema.Opciones.NumeroInicialDeConexiones = NumeroInicial;
            Sistema.IdInicialC = NumeroInicial;
            // The list of used names is rebuilt from the new numbering; keeping old entries would
            // block numbers that are free again or allow repeats.
            Sistema.IdsElementosC.Clear();
            nombres.ForEach(x => Sistema.IdsElementosC.Add(x));
            ESistema.ActualizarSistema(SD, Sistema);
        }

        /// <summary>
        /// Numera la red de tuberías recorriendo todos los nodos de la red. 
        /// </summary>
        /// <param name="Sistema">Sistema en el que se numerarán las conexiones.</param>
        /// <param name="Raiz">Conexion raiz. Debe ser el nodo en la cual se ingresa a la red del sistema.</param>
        /// <param name="NumeroInicial">Número desde el que empezará la numeración. </param>
        /// <returns>Retorna la cantidad de conexiones + 1</returns>
        public static int IniciarNumeracion(Sistema Sistema, ElementoC Raiz, int NumeroInicial)
        {
            // Already numbered elements return the counter unchanged, so loops in the network
            // never renumber a node or recurse forever.
            if (Raiz.Visitado) return NumeroInicial;

            Raiz.Visitado = true;
            Raiz.Nombre = NumeroInicial.ToString();
            NumeroInicial++;
            List<ElementoC> aristas = ElementosCAdyacentes(Raiz.Id, Sistema);
            foreach (ElementoC arista in aristas)
            {
                NumeroInicial = IniciarNumeracion(Sistema, arista, NumeroInicial);
            }

            // The post-increment returns the value before incrementing, so the result is the next
            // free number: numbering 3 nodes from 1 returns 4.
            return NumeroInicial++;
        }
    }
}
