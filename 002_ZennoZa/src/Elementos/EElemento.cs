/*
 * Static helpers for a network model held in a Sistema: nodes (Conexion, Embalse, Deposito, typed
 * as ElementoC) joined by links (Tuberia, Valvula, Bomba, typed as ElementoT) whose Inicial and
 * Final hold the LiteDB Ids of their end nodes. Lookups find elements by Id, by repository or by a
 * point matched on each axis within the tolerance in Delta, and the adjacency builders feed a
 * recursive connectivity check that shares state through each node's Visitado flag. Other methods
 * sync model data with the open AutoCAD drawing, reaching entities through handles kept as decimal
 * strings and parsed back with long.TryParse. The Ver* methods write labelled property dumps to
 * the AutoCAD command line.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using ZennoZa.Elementos;
using LiteDB;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Dreambuild.AutoCAD;

using Autodesk.AutoCAD.ApplicationServices.Core;
using ObjectId = LiteDB.ObjectId;

namespace ZennoZa.Elementos
{
    public class EElemento
    {
        //Metodos Generales
        public static string NombreElementoC(ServicioDatosSP SD, ObjectId ObjectId)
        {
            // Returned when none of the three repositories holds an element with this Id.
            string NE = "N/A";
            // Repositories are queried in a fixed order, Conexion, then Embalse, then Deposito,
            // and the first hit wins, so an Id stored in more than one repository yields the
            // Conexion name.
            Conexion Conexion = SD.RepositorioConexion.EncontrarPorId(ObjectId);
            if (Conexion != null) return Conexion.Nombre;
            Embalse Embalse = SD.RepositorioEmbalse.EncontrarPorId(ObjectId);
            if (Embalse != null) return Embalse.Nombre;
            Deposito Deposito = SD.RepositorioDeposito.EncontrarPorId(ObjectId);
            if (Deposito != null) return Deposito.Nombre;
            return NE;
        }

        public static void VerSistema(Sistema Sistema)
        {
            // Prints the collection counts only; every list on Sistema must be non-null, or Count
            // throws.
            Interaction.WriteLine("Nombre: " + Sistema.Nombre);
            Interaction.WriteLine("Num Tuberias: " + Sistema.Tuberias.Count.ToString());
            Interaction.WriteLine("Num Conexiones: " + Sistema.Conexiones.Count.ToString());
            Interaction.WriteLine("Num Depositos: " + Sistema.Depositos.Count.ToString());
            Interaction.WriteLine("Num Embalses: " + Sistema.Embalses.Count.ToString());
            Interaction.WriteLine("Num Ids C: " + Sistema.IdsElementosC.Count.ToString());
            Interaction.WriteLine("Num Ids T: " + Sistema.IdsElementosT.Count.ToString());
            Interaction.WriteLine("");
        }

        public static void VerEtiquetaDeConexion(EtiquetaConexion EC)
        {
            // Each property goes through ?. so a null value prints as an empty string after its
            // label instead of throwing.
            Interaction.WriteLine("Altura: " + EC.Altura?.ToString());
            Interaction.WriteLine("Circulo: " + EC.Circulo?.ToString());
            Interaction.WriteLine("CotaDeTerreno: " + EC.CotaDeTerreno?.ToString());
            Interaction.WriteLine("CotaPiezometrica: " + EC.CotaPiezometrica?.ToString());
            Interaction.WriteLine("FechaCreacion: " + EC.FechaCreacion);
            Interaction.WriteLine("Id: " + EC.Id?.ToString());
            Interaction.WriteLine("IdPadre: " + EC.IdPadre?.ToString());
            Interaction.WriteLine("IdGranPadre: " + EC.IdGranPadre?.ToString());
            Interaction.WriteLine("Inferior: " + EC.Inferior?.ToString());
            Interaction.WriteLine("Media: " + EC.Media?.ToString());
            Interaction.WriteLine("NumeroDeNodo: " + EC.NumeroDeNodo?.ToString());
            Interaction.WriteLine("Superior: " + EC.Superior?.ToString());
        }

        public static void VerConexion(Conexion C)
        {
            // Circulo is dereferenced without a null check, so a Conexion with no Circulo throws
            // here, while the later ?. lines tolerate nulls.
            Interaction.WriteLine("Circulo: " + C.Circulo.Handle);
            Interaction.WriteLine("EtiquetaConexion: " + C.EtiquetaConexion?.ToString());
            Interaction.WriteLine("FechaCreacion: " + C.FechaCreacion);
            Interaction.WriteLine("Id: " + C.Id?.ToString());
            Interaction.WriteLine("IdPadre: " + C.IdPadre?.ToString());
            Interaction.WriteLine("Nombre: " + C.Nombre);
        }

        public static void VerEmbalse(Embalse Embalse)
        {
            Interaction.WriteLine("------------------------");
            Interaction.WriteLine("Nombre: " + Embalse.Nombre);
            Interaction.WriteLine("Id: " + Embalse.Id?.ToString());
            // Circulo, Numeracion, EtiquetaConexion with its NumeroDeNodo, and Bloque must all be
            // non-null; only the final Id on each chain is null-guarded.
            Interaction.WriteLine("Circulo: " + Embalse.Circulo.Id?.ToString());
            Interaction.WriteLine("Numeración: " + Embalse.Numeracion.Id?.ToString());
            Interaction.WriteLine("EtiquetaConexion: " + Embalse.EtiquetaConexion.NumeroDeNodo.Id?.ToString());
            Interaction.WriteLine("FechaCreacion: " + Embalse.FechaCreacion);
            Interaction.WriteLine("IdPadre: " + Embalse.IdPadre?.ToString());
            Interaction.WriteLine("Bloque: " + Embalse.Bloque.Id?.ToString());
            Interaction.WriteLine("CPzm: " + Embalse.CotaPiezometrica);
            Interaction.WriteLine("Terr: " + Embalse.CotaDeTerreno);
            Interaction.WriteLine("AlturaCarga: " + Embalse.Altura);
            Interaction.WriteLine("Caudal S: " + Embalse.CaudalSuministrado);
            Interaction.WriteLine("Elevacion T: " + Embalse.ElevacionDeLaTuberia);
            Interaction.WriteLine("------------------------");
        }

        public static void VerDeposito(Deposito Deposito)
        {
            Interaction.WriteLine("------------------------");
            // Circulo and Bloque are each read twice, for Id and for Handle, and both must be
            // non-null.
            Interaction.WriteLine("Circulo: " + Deposito.Circulo.Id?.ToString());
            Interaction.WriteLine("EtiquetaConexion: " + Deposito.EtiquetaConexion?.ToString());
            Interaction.WriteLine("FechaCreacion: " + Deposito.FechaCreacion);
            Interaction.WriteLine("Id: " + Deposito.Id?.ToString());
            Interaction.WriteLine("IdPadre: " + Deposito.IdPadre?.ToString());
            Interaction.WriteLine("Handle: " + Deposito.Circulo.Handle);
            Interaction.WriteLine("Bloque Id: " + Deposito.Bloque.Id?.ToString());
            Interaction.WriteLine("Bloque Handle: " + Deposito.Bloque.Handle);
            Interaction.WriteLine("Nombre: " + Deposito.Nombre);
            Interaction.WriteLine("Altura: " + Deposito.Altura);
            Interaction.WriteLine("CalidadDeLaFuente: " + Deposito.CalidadDeLaFuente);
            Interaction.WriteLine("CaudalNetoNoEntrante: " + Deposito.CaudalNetoNoEntrante);
            Interaction.WriteLine("CoeficienteDeReaccion: " + Deposito.CoeficienteDeReaccion);
            Interaction.WriteLine("Cota: " + Deposito.Cota);
            Interaction.WriteLine("CotaPiezometrica: " + Deposito.CotaPiezometrica);
            Interaction.WriteLine("CotaSalida: " + Deposito.CotaSalida);
            Interaction.WriteLine("Descripcion: " + Deposito.Descripcion);
            Interaction.WriteLine("Diametro: " + Deposito.Diametro);
            Interaction.WriteLine("ElevacionDeLaTuberia: " + Deposito.ElevacionDeLaTuberia);
            Interaction.WriteLine("FraccionDeMezcla: " + Deposito.FraccionDeMezcla);
            Interaction.WriteLine("ModeloDeMezcla: " + Deposito.ModeloDeMezcla);
            Interaction.WriteLine("NivelInicial: " + Deposito.NivelInicial);
            Interaction.WriteLine("NivelMaximo: " + Deposito.NivelMaximo);
            Interaction.WriteLine("NivelMinimo: " + Deposito.NivelMinimo);
            // Nombre is printed a second time here, at the end of the alphabetical run of
            // properties.
            Interaction.WriteLine("Nombre: " + Deposito.Nombre);
            Interaction.WriteLine("Presion: " + Deposito.Presion);
            Interaction.WriteLine("ProfundidadDeLaInstalacion: " + Deposito.ProfundidadDeLaInstalacion);
            Interaction.WriteLine("Tipo: " + Deposito.Tipo);
            Interaction.WriteLine("TipoDeFuente: " + Deposito.TipoDeFuente);
            Interaction.WriteLine("VolumenMinimo: " + Deposito.VolumenMinimo);
            Interaction.WriteLine("------------------------");
        }

        public static void VerCirculo(Circulo C)
        {
            // Centro is a coordinate tuple, so ToString prints its three items in parentheses.
            Interaction.WriteLine("Centro: " + C.Centro?.ToString());
            Interaction.WriteLine("FechaCreacion: " + C.FechaCreacion);
            Interaction.WriteLine("Id: " + C.Id?.ToString());
            Interaction.WriteLine("IdPadre: " + C.IdPadre?.ToString());
            Interaction.WriteLine("IdGranPadre: " + C.IdGranPadre?.ToString());
        }

        public static void VerCapa(Capa C)
        {
            Interaction.WriteLine("------------------------");
            // The dump opens with a separator line but does not close with one, unlike VerEmbalse
            // and VerDeposito.
            Interaction.WriteLine("Act: " + C.Act);
            Interaction.WriteLine("FechaCreacion: " + C.FechaCreacion);
            Interaction.WriteLine("Grosor: " + C.Grosor);
            Interaction.WriteLine("Id: " + C.Id?.ToString());
            Interaction.WriteLine("IdPadre: " + C.IdPadre?.ToString());
            Interaction.WriteLine("Nombre: " + C.Nombre);
            Interaction.WriteLine("Tipo: " + C.Tipo);
            Interaction.WriteLine("Transparencia: " + C.Transparencia);
        }

        public static void VerTuberia(Tuberia T)
        {
            Interaction.WriteLine("------------------------");
            Interaction.WriteLine("Nombre: " + T.Nombre);
            Interaction.WriteLine("Descripción: " + T.Descripcion);
            Interaction.WriteLine("Id: " + T.Id?.ToString());
            Interaction.WriteLine("Longitud: " + T.Longitud);
            Interaction.WriteLine("IdPadre: " + T.IdPadre?.ToString());
            // Polilinea and both Etiqueta objects must be non-null; only the Texto inside each
            // label is checked.
            Interaction.WriteLine("Polilinea: " + T.Polilinea.Handle);
            Interaction.WriteLine("EtiquetaInferior: " + T.EtiquetaInferior.Id?.ToString());
            Interaction.WriteLine("EtiquetaSuperior: " + T.EtiquetaSuperior.Id?.ToString());
            // When the label has no Texto, the line prints the null test result, so the output
            // reads "EtiquetaSuperior NULL: True" instead of the text content.
            if (T.EtiquetaSuperior.Texto == null) Interaction.WriteLine("EtiquetaSuperior NULL: " + (T.EtiquetaSuperior.Texto == null).ToString()); else Interaction.WriteLine("EtiquetaSuperiorTxT: " + T.EtiquetaSuperior.Texto.Contenido);
            if (T.EtiquetaInferior.Texto == null) Interaction.WriteLine("EtiquetaInferior NULL: " + (T.EtiquetaInferior.Texto == null).ToString()); else Interaction.WriteLine("EtiquetaInferiorTxT: " + T.EtiquetaInferior.Texto.Contenido);
        }

        public static void VerValvula(Valvula V)
        {
            Interaction.WriteLine("------------------------");
            Interaction.WriteLine("Nombre: " + V.Nombre);
            Interaction.WriteLine("Descripción: " + V.Descripcion);
            Interaction.WriteLine("Id: " + V.Id?.ToString());
            Interaction.WriteLine("Longitud: " + V.Longitud);
            Interaction.WriteLine("IdPadre: " + V.IdPadre?.ToString());
            Interaction.WriteLine("Polilinea: " + V.Polilinea.Handle);
            Interaction.WriteLine("EtiquetaInferior: " + V.EtiquetaInferior.Id?.ToString());
            Interaction.WriteLine("EtiquetaSuperior: " + V.EtiquetaSuperior.Id?.ToString());
            // The label already contains the word null, and the boolean is appended straight after
            // it, so a missing block prints "Bloque: nullTrue" and a present one "Bloque:
            // nullFalse".
            Interaction.WriteLine("Bloque: null" + (V.Bloque == null).ToString());
            if (V.EtiquetaSuperior.Texto == null) Interaction.WriteLine("EtiquetaSuperior NULL: " + (V.EtiquetaSuperior.Texto == null).ToString()); else Interaction.WriteLine("EtiquetaSuperiorTxT: " + V.EtiquetaSuperior.Texto.Contenido);
            if (V.EtiquetaInferior.Texto == null) Interaction.WriteLine("EtiquetaInferior NULL: " + (V.EtiquetaInferior.Texto == null).ToString()); else Interaction.WriteLine("EtiquetaInferiorTxT: " + V.EtiquetaInferior.Texto.Contenido);
        }

        public static void VerBomba(Bomba B)
        {
            Interaction.WriteLine("------------------------");
            Interaction.WriteLine("Nombre: " + B.Nombre);
            Interaction.WriteLine("Descripción: " + B.Descripcion);
            Interaction.WriteLine("Id: " + B.Id?.ToString());
            Interaction.WriteLine("Longitud: " + B.Longitud);
            Interaction.WriteLine("Potencia: " + B.Potencia);
            Interaction.WriteLine("VeloocidadR: " + B.VelocidadRelativa);
            Interaction.WriteLine("IdPadre: " + B.IdPadre?.ToString());
            Interaction.WriteLine("Polilinea: " + B.Polilinea.Handle);
            Interaction.WriteLine("EtiquetaInferior: " + B.EtiquetaInferior.Id?.ToString());
            Interaction.WriteLine("EtiquetaSuperior: " + B.EtiquetaSuperior.Id?.ToString());
            // Both curves must be non-null because their Nombre is read without a guard.
            Interaction.WriteLine("Curva:" + B.CurvaCaracteristica.Nombre);
            Interaction.WriteLine("CurvaRend: " + B.CurvaDeRend.Nombre);
            Interaction.WriteLine("Bloque: null" + (B.Bloque == null).ToString());
            if (B.EtiquetaSuperior.Texto == null) Interaction.WriteLine("EtiquetaSuperior NULL: " + (B.EtiquetaSuperior.Texto == null).ToString()); else Interaction.WriteLine("EtiquetaSuperiorTxT: " + B.EtiquetaSuperior.Texto.Contenido);
            if (B.EtiquetaInferior.Texto == null) Interaction.WriteLine("EtiquetaInferior NULL: " + (B.EtiquetaInferior.Texto == null).ToString()); else Interaction.WriteLine("EtiquetaInferiorTxT: " + B.EtiquetaInferior.Texto.Contenido);
        }

        public static void VerEstiloDeDimension(EstiloDimension E)
        {
            Interaction.WriteLine("Nombre: " + E.Nombre);
            // Prints the dimension-variable values exactly as stored on the EstiloDimension, one
            // per line with its name as label.
            Interaction.WriteLine("Dimjust: " + E.Dimjust);
            Interaction.WriteLine("Dimsd1: " + E.Dimsd1);
            Interaction.WriteLine("Dimsd2: " + E.Dimsd2);
            Interaction.WriteLine("Dimse1: " + E.Dimse1);
            Interaction.WriteLine("Dimse2: " + E.Dimse2);
            Interaction.WriteLine("Dimtad: " + E.Dimtad);
            Interaction.WriteLine("Dimtih: " + E.Dimtih);
            Interaction.WriteLine("Id: " + E.Id?.ToString());
            Interaction.WriteLine("FechaCreacion: " + E.FechaCreacion);
            Interaction.WriteLine("Handle: " + E.Handle);
            Interaction.WriteLine("IdPadre: " + E.IdPadre?.ToString());
        }

        public static void VerOpciones(Opciones O)
        {
            // Values are written without labels, one per line, so the output must be read by
            // position in this fixed order.
            Interaction.WriteLine(O.DuracionTotal);
            Interaction.WriteLine(O.IntervaloCalculoHidraulico);
            Interaction.WriteLine(O.IntervaloCalculoCalidad);
            Interaction.WriteLine(O.IntervaloPatrones);
            Interaction.WriteLine(O.TiempoInicioPatron);
            Interaction.WriteLine(O.TiempoInicioInforme);
            Interaction.WriteLine(O.TiempoInicioReloj);
            Interaction.WriteLine(O.Estadistica);
        }

        public static void VerEstiloTexto(EstiloTexto EstiloTexto)
        {
            // Each value is wrapped in brackets so that empty or whitespace-only values are
            // visible in the output.
            Interaction.WriteLine($"FechaCreacion :[{EstiloTexto.FechaCreacion}]");
            Interaction.WriteLine($"Fuente :[{EstiloTexto.Fuente}]");
            Interaction.WriteLine($"Handle :[{EstiloTexto.Handle}]");
            Interaction.WriteLine($"Id :[{EstiloTexto.Id}]");
            Interaction.WriteLine($"IdPadre :[{EstiloTexto.IdPadre}]");
            Interaction.WriteLine($"Nombre :[{EstiloTexto.Nombre}]");
        }

        /// <summary>
        /// Much tighter tolerance than Delta: values count as equal only when they differ by less
        /// than 1e-13, so 1.0 and 1.0000000001 are different here but equal under Delta.
        /// </summary>
        public static bool Iguales(double N1, double N2)
        {
            double Delta = Math.Abs(N1 - N2);
            return Delta < 0.0000000000001;
        }

        /// <summary>
        /// Searches upward from Inicial for the first integer whose decimal text is absent from
        /// IdsExistentes; for example Inicial 5 with existing "5", "6" and "8" returns "7", and an
        /// empty list returns Inicial at once.
        /// </summary>
        public static string GenerarIdElemento(int Inicial, List<string> IdsExistentes)
        {
            while (true)
            {
                // The match is on exact string text, so an existing "05" does not block 5.
                if (IdsExistentes.Exists(x => x.Equals(Inicial.ToString())))
                {

                }
                else return Inicial.ToString();
                // Reached only when the current number is taken; the loop then tries the next
                // integer.
                Inicial++;
            }
        }

        /// <summary>
        /// Collects the nodes at the opposite end of every pipe, valve and pump that touches the
        /// node Id, then resolves those Ids to node objects.
        /// </summary>
        public static List<ElementoC> ElementosCAdyacentes(ObjectId Id, Sistema Sistema)
        {
            List<ElementoC> Resultado = new List<ElementoC>();
            List<ObjectId> Ids = new List<ObjectId>();
            foreach (Tuberia T in Sistema.Tuberias)
            {
                // Both ends are tested separately, so a link whose Inicial and Final are both Id
                // adds Id itself twice, making the node its own neighbour.
                if (T.Inicial.Equals(Id))
                {
                    Ids.Add(T.Final);
                }
                if (T.Final.Equals(Id))
                {
                    Ids.Add(T.Inicial);
                }
            }
            foreach (Valvula Vx in Sistema.Valvulas)
            {
                if (Vx.Inicial.Equals(Id))
                {
                    Ids.Add(Vx.Final);
                }
                if (Vx.Final.Equals(Id))
                {
                    Ids.Add(Vx.Inicial);
                }
            }
            foreach (Bomba Bx in Sistema.Bombas)
            {
                if (Bx.Inicial.Equals(Id))
                {
                    Ids.Add(Bx.Final);
                }
                if (Bx.Final.Equals(Id))
                {
                    Ids.Add(Bx.Inicial);
                }
            }
            // Ids not found among the Sistema nodes are logged and skipped, so a link pointing at
            // a removed node shrinks the result instead of throwing.
            foreach (ObjectId IdElemento in Ids)
            {
                ElementoC E = BuscarElementoC(Sistema, IdElemento);
                if (E != null) Resultado.Add(E); else { Interaction.WriteLine("Es null: " + IdElemento?.ToString()); }
            }
            // Parallel links to the same neighbour resolve to the same list object, so Distinct
            // leaves one entry per neighbour node.
            return Resultado.Distinct().ToList();
        }

        /// <summary>
        /// Finds every link other than Id itself that shares an end node with it; for example pipe
        /// A from n1 to n2 and pump B from n2 to n3 make B adjacent to A.
        /// </summary>
        public static List<ElementoT> ElementosTAdyacentes(ObjectId Id, Sistema Sistema)
        {
            List<ElementoT> Resultado = new List<ElementoT>();
            ElementoT ET = BuscarElementoT(Sistema, Id);
            // An Id that is not a known link is logged and yields an empty list.
            if (ET == null)
            {
                Interaction.WriteLine("Error en la  busqueda [" + Id.ToString() + "]");
                return Resultado;
            }
            ObjectId IniET = ET.Inicial;
            ObjectId FinET = ET.Final;
            List<ObjectId> IdsAdyacentes = new List<ObjectId> { };
            foreach (Tuberia Tx in Sistema.Tuberias)
            {
                // Skips the link being queried so it is never reported as its own neighbour.
                if (Tx.Id.Equals(Id))
                {

                }
                else if (Tx.Final.Equals(IniET) || Tx.Inicial.Equals(IniET) || Tx.Final.Equals(FinET) || Tx.Inicial.Equals(FinET))
                {
                    Resultado.Add(Tx);
                }
            }
            foreach (Valvula Vx in Sistema.Valvulas)
            {
                if (Vx.Id.Equals(Id))
                {

                }
                else if (Vx.Final.Equals(IniET) || Vx.Inicial.Equals(IniET) || Vx.Final.Equals(FinET) || Vx.Inicial.Equals(FinET))
                {
                    Resultado.Add(Vx);
                }
            }
            foreach (Bomba Bx in Sistema.Bombas)
            {
                if (Bx.Id.Equals(Id))
                {

                }
                else if (Bx.Final.Equals(IniET) || Bx.Inicial.Equals(IniET) || Bx.Final.Equals(FinET) || Bx.Inicial.Equals(FinET))
                {
                    Resultado.Add(Bx);
                }
            }
            foreach (ObjectId IdElemento in IdsAdyacentes)
            {
                ElementoT E = BuscarElementoT(Sistema, IdElemento);
                if (E != null) Resultado.Add(E); else { Interaction.WriteLine("Es null: " + IdElemento?.ToString()); }
            }
            // A link joined at both ends, as a parallel pipe between the same two nodes, is added
            // once per loop pass and appears once after Distinct.
            return Resultado.Distinct().ToList();
        }

        /// <summary>
        /// Depth-first walk: marks the node, then recurses into every neighbour from
        /// ElementosCAdyacentes; already visited nodes return at once, which stops cycles from
        /// looping forever.
        /// </summary>
        public static void VerificarRedConexa(ElementoC Nodo, Sistema Sistema)
        {
            if (Nodo.Visitado) return;
            // The flag is set before the recursion so that a neighbour pointing back to this node
            // ends immediately.
            Nodo.Visitado = true;
            List<ElementoC> ElementosAdyacentes = ElementosCAdyacentes(Nodo.Id, Sistema);
            foreach (ElementoC EC in ElementosAdyacentes)
            {
                // Recursion depth follows the length of the path being explored, so a long chain
                // of nodes makes a deep call stack.
                VerificarRedConexa(EC, Sistema);
            }
        }

        /// <summary>
        /// Returns true when every node can be reached from the first Conexion through pipes,
        /// valves and pumps; an empty Conexiones list is reported and returns false.
        /// </summary>
        public static bool VerificarRedConexa(Sistema Sistema)
        {
            if (Sistema.Conexiones.Count == 0)
            {
                Interaction.WriteLine("Sistema vacío");
                return false;
            }
            // Flags left over from an earlier run must be cleared first, otherwise nodes marked
            // then would be treated as reached now.
            ESistema.VisitadosFalse(Sistema);
            // The walk always starts from the first Conexion; Embalse and Deposito nodes are
            // reached only through links from there.
            ElementoC Nodo = Sistema.Conexiones[0];
            Nodo.Visitado = true;
            List<ElementoC> ElementosAdyacentes = ElementosCAdyacentes(Nodo.Id, Sistema);
            foreach (ElementoC EC in ElementosAdyacentes)
            {
                VerificarRedConexa(EC, Sistema);
            }
            // NodosNoVisitados is read after the walk, so the answer depends on the Visitado flags
            // this walk set.
            return ESistema.NodosNoVisitados(Sistema).Count == 0;
        }

        /// <summary>
        /// Matches a point against node circle centres, checking Conexiones, then Embalses, then
        /// Depositos, and returns the first node whose centre lies within 1e-7 on every axis, or
        /// null.
        /// </summary>
        public static ElementoC BuscarElementoC(ServicioDatosSP SD, Tuple<double, double, double> Punto, Sistema Sistema)
        {
            ElementoC Resultado = null;
            double x = Punto.Item1;
            double y = Punto.Item2;
            double z = Punto.Item3;
            foreach (Conexion C in Sistema.Conexiones)
            {
                // Every node's Circulo and Centro must be non-null, since they are read without
                // guards.
                double CX = C.Circulo.Centro.Item1;
                double CY = C.Circulo.Centro.Item2;
                double CZ = C.Circulo.Centro.Item3;
                bool CompareX = Delta(CX, x);
                bool CompareY = Delta(CY, y);
                bool CompareZ = Delta(CZ, z);
                if (CompareX && CompareY && CompareZ) return C;
            }
            foreach (Embalse E in Sistema.Embalses)
            {
                double CX = E.Circulo.Centro.Item1;
                double CY = E.Circulo.Centro.Item2;
                double CZ = E.Circulo.Centro.Item3;
                bool CompareX = Delta(CX, x);
                bool CompareY = Delta(CY, y);
                bool CompareZ = Delta(CZ, z);
                if (CompareX && CompareY && CompareZ) return E;
            }
            foreach (Deposito Dp in Sistema.Depositos)
            {
                double CX = Dp.Circulo.Centro.Item1;
                double CY = Dp.Circulo.Centro.Item2;
                double CZ = Dp.Circulo.Centro.Item3;
                bool CompareX = Delta(CX, x);
                bool CompareY = Delta(CY, y);
                bool CompareZ = Delta(CZ, z);
                if (CompareX && CompareY && CompareZ) return Dp;
            }
            return Resultado;
        }

        /// <summary>
        /// Same search as the tuple overload, with the same order and tolerance, but takes an
        /// AutoCAD Point3d directly.
        /// </summary>
        public static ElementoC BuscarElementoC(Point3d Punto, Sistema Sistema)
        {
            ElementoC Resultado = null;
            double x = Punto.X;
            double y = Punto.Y;
            double z = Punto.Z;
            foreach (Conexion C in Sistema.Conexiones)
            {
                double CX = C.Circulo.Centro.Item1;
                double CY = C.Circulo.Centro.Item2;
                double CZ = C.Circulo.Centro.Item3;
                bool CompareX = Delta(CX, x);
                bool CompareY = Delta(CY, y);
                bool CompareZ = Delta(CZ, z);
                if (CompareX && CompareY && CompareZ) return C;
            }
            foreach (Embalse E in Sistema.Embalses)
            {
                double CX = E.Circulo.Centro.Item1;
                double CY = E.Circulo.Centro.Item2;
                double CZ = E.Circulo.Centro.Item3;
                bool CompareX = Delta(CX, x);
                bool CompareY = Delta(CY, y);
                bool CompareZ = Delta(CZ, z);
                if (CompareX && CompareY && CompareZ) return E;
            }
            foreach (Deposito Dp in Sistema.Depositos)
            {
                double CX = Dp.Circulo.Centro.Item1;
                double CY = Dp.Circulo.Centro.Item2;
                double CZ = Dp.Circulo.Centro.Item3;
                bool CompareX = Delta(CX, x);
                bool CompareY = Delta(CY, y);
                bool CompareZ = Delta(CZ, z);
                if (CompareX && CompareY && CompareZ) return Dp;
            }
            return Resultado;
        }

        /// <summary>
        /// Restricted to Conexiones, so a point on an Embalse or Deposito centre returns null here.
        /// </summary>
        public static Conexion BuscarConexionPorPunto(Tuple<double, double, double> Punto, Sistema Sistema)
        {
            foreach (Conexion C in Sistema.Conexiones)
            {
                double CX = C.Circulo.Centro.Item1;
                double CY = C.Circulo.Centro.Item2;
                double CZ = C.Circulo.Centro.Item3;
                double x = Punto.Item1;
                double y = Punto.Item2;
                double z = Punto.Item3;
                bool CompareX = Delta(CX, x);
                bool CompareY = Delta(CY, y);
                bool CompareZ = Delta(CZ, z);
                if (CompareX && CompareY && CompareZ) return C;
            }
            return null;
        }

        /// <summary>
        /// Per-axis tolerance used by all point matching here: 10.00000005 against 10.0 differs by
        /// 5e-8, which is below 1e-7, so the two count as equal.
        /// </summary>
        public static bool Delta(double n1, double n2) => Math.Abs(n1 - n2) < 0.0000001;

        /// <summary>
        /// Inverse of Point3dFromTuple; together they convert between the AutoCAD point type and
        /// the tuple form the model stores.
        /// </summary>
        public static Tuple<double, double, double> Point3d_Tuple(Point3d Punto)
        {
            return Tuple.Create(Punto.X, Punto.Y, Punto.Z);
        }

        /// <summary>
        /// Measures the rendered width of Text by building an MText at the origin with the text
        /// height taken from the parsed font's Size and returning its ActualWidth.
        /// </summary>
        public static double ObtenerTamañoHorizontalTexto(string Text, EstiloTexto EstiloTexto, Capa Capa)
        {
            FontConverter TC = new FontConverter();
            Autodesk.AutoCAD.DatabaseServices.ObjectId OID = Dibujar.CrearOActualizarEstiloTexto(EstiloTexto);
            // EstiloTexto.Fuente must be a string that FontConverter can parse; an unparsable
            // string makes the cast give null, and Fuente.Size then throws.
            Font Fuente = TC.ConvertFromString(EstiloTexto.Fuente) as Font;
            MText MTX = NoDraw.MText(Text, Fuente.Size, Point3d.Origin, 0, false, 0);
            return MTX.ActualWidth;
        }

        /// <summary>
        /// Builds a dimension style record with a new LiteDB Id on every call, so two calls with
        /// the same Nombre produce two distinct records.
        /// </summary>
        public static EstiloDimension GenerarEstiloDimension(string Nombre, int Dimtad, int Dimjust, bool Dimtih, bool Dimsd1, bool Dimsd2,
            bool Dimse1, bool Dimse2, ObjectId IdPadre)
        {
            EstiloDimension E = new EstiloDimension
            {
                Nombre = Nombre,
                Dimtad = Dimtad,
                Dimjust = Dimjust,
                Dimtih = Dimtih,
                Dimsd1 = Dimsd1,
                Dimsd2 = Dimsd2,
                Dimse1 = Dimse1,
                Dimse2 = Dimse2
            };
            E.Id = ObjectId.NewObjectId();
            E.IdPadre = IdPadre;
            return E;
        }

        /// <summary>
        /// Opens the AutoCAD text style named by Estilo for write and copies the parsed font's
        /// size, name, bold and italic flags onto it.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ObjectId CrearOActualizarEstiloTexto(EstiloTexto Estilo)
        {
            FontConverter TC = new FontConverter();
            Autodesk.AutoCAD.DatabaseServices.ObjectId OID = DbHelper.GetTextStyleId(Estilo.Nombre);
            Font Fuente = (Font)TC.ConvertFromString(Estilo.Fuente);
            // The record is opened by the Id looked up from the style name; the later writes
            // change that record and nothing else.
            QuickSelection.QOpenForWrite(OID, (TextStyleTableRecord entity) =>
            {
                entity.TextSize = Fuente.Size;
                entity.Name = Estilo.Nombre;
                // The two zero arguments are the character set and pitch-and-family values of the
                // font descriptor.
                entity.Font = new Autodesk.AutoCAD.GraphicsInterface.FontDescriptor(Fuente.Name, Fuente.Bold, Fuente.Italic, 0, 0);
            });
            // The handle is saved as decimal text, matching the long.TryParse decoding in
            // getObjectIdACAD and ModificarVertices.
            Estilo.Handle = OID.Handle.Value.ToString();
            return OID;
        }

        /// <summary>
        /// Id lookup over links in the order Tuberias, Bombas, Valvulas; returns the first match or
        /// null.
        /// </summary>
        public static ElementoT BuscarElementoT(Sistema Sistema, ObjectId ObjectId)
        {
            foreach (Tuberia T in Sistema.Tuberias)
            {
                if (T.Id == ObjectId) return T;
            }
            foreach (Bomba T in Sistema.Bombas)
            {
                if (T.Id == ObjectId) return T;
            }
            foreach (Valvula T in Sistema.Valvulas)
            {
                if (T.Id == ObjectId) return T;
            }
            return null;
        }

        /// <summary>
        /// Id lookup over nodes in the order Conexiones, Depositos, Embalses, unlike the point
        /// searches, which check Embalses before Depositos.
        /// </summary>
        public static ElementoC BuscarElementoC(Sistema Sistema, ObjectId ObjectId)
        {
            foreach (Conexion T in Sistema.Conexiones)
            {
                if (T.Id == ObjectId) return T;
            }
            foreach (Deposito T in Sistema.Depositos)
            {
                if (T.Id == ObjectId) return T;
            }
            foreach (Embalse T in Sistema.Embalses)
            {
                if (T.Id == ObjectId) return T;
            }
            return null;
        }

        /// <summary>
        /// Renders an AutoCAD line as well-known text for a two-point LineString that keeps Z; a
        /// null line gives an empty string.
        /// </summary>
        public static string LineToText(Line Line)
        {
            if (Line == null) return string.Empty;
            return new LineString(new Coordinate[]
            {
                new CoordinateZ(Line.StartPoint.X, Line.StartPoint.Y, Line.StartPoint.Z),
                new CoordinateZ(Line.EndPoint.X, Line.EndPoint.Y, Line.EndPoint.Z)
            }
                ).ToText();
        }

        /// <summary>
        /// Writes every standard Exception property with Mensaje as context; in ZoomToPoint,
        /// Mensaje is the last step number reached.
        /// </summary>
        public static void VerError(Exception e, string Mensaje)
        {
            Interaction.WriteLine("--------- Error---------- \n");
            Interaction.WriteLine("Error [" + Mensaje + "]\n");
            Interaction.WriteLine("Data: " + e.Data?.ToString() + "\n");
            Interaction.WriteLine("HelpLink: " + e.HelpLink + "\n");
            Interaction.WriteLine("HResult: " + e.HResult.ToString() + "\n");
            Interaction.WriteLine("InnerException: " + e.InnerException?.ToString() + "\n");
            Interaction.WriteLine("Message: " + e.Message + "\n");
            Interaction.WriteLine("Source: " + e.Source + "\n");
            Interaction.WriteLine("StackTrace: " + e.StackTrace + "\n");
            Interaction.WriteLine("TargetSite: " + e.TargetSite?.ToString() + "\n");
        }

        /// <summary>
        /// Moves whichever dimension end lies at Anterior, within the Delta tolerance, to Nuevo; if
        /// both ends match, both move to the same point.
        /// </summary>
        public static void ModificarUbicacionEtiqueta(MileLio.AutoCAD.Dimension Etiqueta, Tuple<double, double, double> Anterior, Point3d Nuevo)
        {
            Tuple<double, double, double> Tresultante = Tuple.Create(Nuevo.X, Nuevo.Y, Nuevo.Z);
            if (ComparacionDePuntos(Anterior, Etiqueta.PuntoInicial))
            {
                Etiqueta.PuntoInicial = Tresultante;
            }
            if (ComparacionDePuntos(Anterior, Etiqueta.PuntoFinal))
            {
                Etiqueta.PuntoFinal = Tresultante;
            }
        }

        /// <summary>
        /// Finds the drawing's 3D polyline through the handle stored on the element and moves every
        /// vertex that lies at Anterior to Nuevo.
        /// </summary>
        public static void ModificarVertices(ElementoT ElementoT, Tuple<double, double, double> Anterior, Point3d Nuevo)
        {
            var db = HostApplicationServices.WorkingDatabase;
            // An unparsable handle or one not present in the drawing makes the method return
            // without any change or message.
            if (long.TryParse(ElementoT.Polilinea.Handle, out long handleValue) &&
                    db.TryGetObjectId(new Handle(handleValue), out Autodesk.AutoCAD.DatabaseServices.ObjectId objectId))
            {
                QuickSelection.QOpenForWrite(objectId, (Polyline3d x) =>
                {
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId vertexId in x)
                    {
                        // Each vertex is opened for write on its own inside the polyline callback,
                        // and every matching vertex moves, not only the first.
                        QuickSelection.QOpenForWrite(vertexId, (PolylineVertex3d y) =>
                        {
                            if (ComparacionDePuntos(Anterior, y.Position))
                            {
                                y.Position = Nuevo;
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Both overloads require all three axes to pass Delta; one axis off by 1e-6 is enough for
        /// a mismatch.
        /// </summary>
        public static bool ComparacionDePuntos(Tuple<double, double, double> P1, Point3d P2) => Delta(P1.Item1, P2.X) && Delta(P1.Item2, P2.Y) && Delta(P1.Item3, P2.Z);

        public static bool ComparacionDePuntos(Tuple<double, double, double> P1, Tuple<double, double, double> P2) => Delta(P1.Item1, P2.Item1) && Delta(P1.Item2, P2.Item2) && Delta(P1.Item3, P2.Item3);

        /// <summary>
        /// Turns a decimal handle string into an AutoCAD ObjectId for the working database, or
        /// ObjectId.Null when the text is not a number or no object has that handle.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ObjectId getObjectIdACAD(string MiHandle)
        {
            var dwg = HostApplicationServices.WorkingDatabase;
            if (long.TryParse(MiHandle, out long handleValue) && dwg.TryGetObjectId(new Handle(handleValue), out Autodesk.AutoCAD.DatabaseServices.ObjectId objectId))
            {
                QuickSelection.QOpenForRead(objectId);
                return objectId;
            }
            return Autodesk.AutoCAD.DatabaseServices.ObjectId.Null;
        }

        public static void ZoomToPoint(Point2d Point)
        {
            // Progress marker: each step below updates it, so the error report names the last step
            // reached; "3", for example, means the view was read but the transaction was not yet
            // under way.
            string Comando = "0";
            try
            {
                Database db = Application.DocumentManager.MdiActiveDocument.Database;
                Comando = "1";
                Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
                Comando = "2";
                ViewTableRecord view = ed.GetCurrentView();
                Comando = "3";
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    Comando = "4";
                    // The view is changed on the copy returned by GetCurrentView and takes effect
                    // only through SetCurrentView.
                    view.CenterPoint = Point;
                    Comando = "5";
                    ed.SetCurrentView(view);
                    Comando = "6";
                    trans.Commit();
                }
            }
            catch (Exception e)
            {
                // Errors are reported and swallowed, so the caller cannot tell whether the view
                // moved.
                VerError(e, Comando);
            }
        }

        /// <summary>
        /// Builds the AutoCAD point from the tuple's three items in X, Y, Z order.
        /// </summary>
        public static Point3d Point3dFromTuple(Tuple<double, double, double> Punto) => new Point3d(Punto.Item1, Punto.Item2, Punto.Item3);

        public static List<Point3d> getPuntos(ElementoT Elemento)
        {
            List<Point3d> Puntos = new List<Point3d>();
            // Converts the stored vertex tuples to points in their stored order.
            foreach (Tuple<double, double, double> vertice in Elemento.Polilinea.Vertices)
            {
                Puntos.Add(new Point3d(vertice.Item1, vertice.Item2, vertice.Item3));
            }
            return Puntos;
        }

        public static List<Point3d> getPuntosMedios(ElementoT Elemento)
        {
            List<Point3d> Resultado = getPuntos(Elemento);
            // Returns the full vertex list, end points included, only when there are more than two
            // vertices; a two-vertex polyline gives an empty list, while four vertices give all
            // four.
            if (Resultado.Count > 2) return Resultado; else return new List<Point3d>();

        }

        /// <summary>
        /// Keeps the input order, so index i in the array is point i of the list.
        /// </summary>
        public static Tuple<double, double, double>[] Point3dToTuple(List<Point3d> Puntos)
        {
            List<Tuple<double, double, double>> Resultado = new List<Tuple<double, double, double>>();
            foreach (Point3d P in Puntos)
            {
                Resultado.Add(Tuple.Create(P.X, P.Y, P.Z));
            }
            return Resultado.ToArray();
        }

        /// <summary>
        /// Copies each point to a NetTopologySuite coordinate that keeps Z, in the same order as
        /// the input list.
        /// </summary>
        public static CoordinateZ[] CrarCoordinateZ(List<Point3d> PuntosMedios)
        {
            List<CoordinateZ> Resultado = new List<CoordinateZ>();
            foreach (Point3d P in PuntosMedios)
            {
                Resultado.Add(new CoordinateZ(P.X, P.Y, P.Z));
            }
            return Resultado.ToArray();
        }
    }
}
