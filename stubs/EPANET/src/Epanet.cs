// Stand-in for the EPANET 2 toolkit (native epanet2, not served here): reads the .inp file (junction demands with their [DEMANDS] categories) and solves heads and flows by Newton's gradient method; valves act as open links with their minor loss (TCV: its setting), emitters, controls and water quality are not modelled.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ZennoZa.EPANET
{
    public static class Epanet
    {
        class Nodo { public string Id; public double Elev, Demanda, Nivel, Nivel0, NivelMin, NivelMax, Diametro; public string Patron; public List<Tuple<double, string>> Demandas; public int Tipo; public double H, Salida; }
        class Arco { public string Id; public int A, B, Tipo; public double L, D, Rug, K, Q, Potencia, Velocidad = 1; public bool Cerrado; public List<double[]> Curva; }

        const double G = 9.81;
        static List<Nodo> Nodos;
        static List<Arco> Arcos;
        static Dictionary<string, List<double>> Patrones;
        static string Perdidas = "H-W";
        static double FQ = 0.001, FL = 1, FD = 0.001, FRug = 0.001, Multiplicador = 1, Viscosidad = 1.0e-6, Precision = 0.001;
        static bool SI = true;
        static int Intentos = 40, Duracion, Paso = 3600, PasoPatron = 3600;
        static long Tiempo;
        static int Aviso;

        static double Num(string s) => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        /// <summary>
        /// Only decimal hours or hours:minutes are read. A seconds field is dropped and a following
        /// unit word is ignored, so "HYDRAULIC TIMESTEP 15 MIN" gives 54000 s, while EPANET honours
        /// such units.
        /// </summary>
        static int Segundos(string s)
        {
            var p = s.Split(':');
            return (int)Math.Round(p.Length > 1 ? Num(p[0]) * 3600 + Num(p[1]) * 60 : Num(p[0]) * 3600);
        }

        /// <summary>
        /// rpt and outFile are never used, so no report or output file is written as EPANET's
        /// ENopen does. An unknown junction in [DEMANDS] returns 203 here, where EPANET returns
        /// 200.
        /// </summary>
        public static int ENopen(string inp, string rpt, string outFile)
        {
            if (!File.Exists(inp)) return 302;
            Nodos = new List<Nodo>(); Arcos = new List<Arco>(); Patrones = new Dictionary<string, List<double>>();
            var curvas = new Dictionary<string, List<double[]>>();
            var enlaces = new List<string[]>();
            var demandas = new List<string[]>();
            string patronPorDefecto = "1", unidades = "GPM", seccion = "";
            Perdidas = "H-W"; Multiplicador = 1; Duracion = 0; Paso = PasoPatron = 3600;
            try
            {
                foreach (var crudo in File.ReadAllLines(inp))
                {
                    var linea = crudo.Split(';')[0].Trim();
                    if (linea.Length == 0) continue;
                    if (linea.StartsWith("[")) { seccion = linea.ToUpperInvariant(); continue; }
                    var c = linea.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    string clave = c.Length > 1 ? (c[0] + " " + c[1]).ToUpperInvariant() : c[0].ToUpperInvariant();
                    switch (seccion)
                    {
                        case "[JUNCTIONS]": Nodos.Add(new Nodo { Id = c[0], Elev = Num(c[1]), Demanda = c.Length > 2 ? Num(c[2]) : 0, Patron = c.Length > 3 ? c[3] : null }); break;
                        case "[RESERVOIRS]": Nodos.Add(new Nodo { Id = c[0], Tipo = 1, Elev = Num(c[1]) }); break;
                        case "[TANKS]": Nodos.Add(new Nodo { Id = c[0], Tipo = 2, Elev = Num(c[1]), Nivel0 = Num(c[2]), NivelMin = Num(c[3]), NivelMax = Num(c[4]), Diametro = Num(c[5]) }); break;
                        case "[PIPES]": case "[PUMPS]": case "[VALVES]": enlaces.Add(new[] { seccion }.Concat(c).ToArray()); break;
                        case "[DEMANDS]": demandas.Add(c); break;
                        case "[CURVES]": if (!curvas.ContainsKey(c[0])) curvas[c[0]] = new List<double[]>(); curvas[c[0]].Add(new[] { Num(c[1]), Num(c[2]) }); break;
                        case "[PATTERNS]": if (!Patrones.ContainsKey(c[0])) Patrones[c[0]] = new List<double>(); Patrones[c[0]].AddRange(c.Skip(1).Select(Num)); break;
                        case "[TIMES]":
                            if (clave.StartsWith("DURATION")) Duracion = Segundos(c[1]);
                            else if (clave == "HYDRAULIC TIMESTEP") Paso = Segundos(c[2]);
                            else if (clave == "PATTERN TIMESTEP") PasoPatron = Segundos(c[2]);
                            break;
                        case "[OPTIONS]":
                            if (clave.StartsWith("UNITS")) unidades = c[1].ToUpperInvariant();
                            else if (clave.StartsWith("HEADLOSS")) Perdidas = c[1].ToUpperInvariant();
                            else if (clave.StartsWith("VISCOSITY")) Viscosidad = 1.0e-6 * Num(c[1]);
                            else if (clave.StartsWith("TRIALS")) Intentos = (int)Num(c[1]);
                            else if (clave.StartsWith("ACCURACY")) Precision = Num(c[1]);
                            else if (clave == "DEMAND MULTIPLIER") Multiplicador = Num(c[2]);
                            else if (clave.StartsWith("PATTERN")) patronPorDefecto = c[1];
                            break;
                    }
                }
                var factores = new Dictionary<string, double> { { "LPS", 0.001 }, { "LPM", 0.001 / 60 }, { "MLD", 1000.0 / 86400 }, { "CMH", 1.0 / 3600 }, { "CMD", 1.0 / 86400 },
                    { "CFS", 0.0283168 }, { "GPM", 0.0000630902 }, { "MGD", 0.0438126 }, { "IMGD", 0.0526167 }, { "AFD", 0.0142764 } };
                FQ = factores[unidades];
                SI = new[] { "LPS", "LPM", "MLD", "CMH", "CMD" }.Contains(unidades);
                FL = SI ? 1 : 0.3048; FD = SI ? 0.001 : 0.0254; FRug = SI ? 0.001 : 0.0003048;
                foreach (var n in Nodos.Where(n => n.Tipo == 0 && n.Patron == null && Patrones.ContainsKey(patronPorDefecto))) n.Patron = patronPorDefecto;
                foreach (var n in Nodos) n.Demandas = new List<Tuple<double, string>> { Tuple.Create(n.Demanda, n.Patron) };
                // A junction's [DEMANDS] rows replace the demand given in [JUNCTIONS].
                foreach (var filas in demandas.GroupBy(d => d[0]))
                {
                    var n = Nodos.Find(x => x.Id == filas.Key && x.Tipo == 0);
                    if (n == null) return 203;
                    n.Demandas = filas.Select(d => Tuple.Create(Num(d[1]), d.Length > 2 ? d[2] : Patrones.ContainsKey(patronPorDefecto) ? patronPorDefecto : null)).ToList();
                }
                foreach (var e in enlaces)
                {
                    var a = new Arco { Id = e[1], A = Nodos.FindIndex(n => n.Id == e[2]), B = Nodos.FindIndex(n => n.Id == e[3]) };
                    if (a.A < 0 || a.B < 0) return 200;
                    if (e[0] == "[PIPES]") { a.L = Num(e[4]) * FL; a.D = Num(e[5]) * FD; a.Rug = Num(e[6]); a.K = e.Length > 7 ? Num(e[7]) : 0; a.Cerrado = e.Length > 8 && e[8].ToUpperInvariant() == "CLOSED"; }
                    else if (e[0] == "[VALVES]") { a.Tipo = 2; a.D = Num(e[4]) * FD; a.K = e[5].ToUpperInvariant() == "TCV" ? Num(e[6]) : (e.Length > 7 ? Num(e[7]) : 0); }
                    else
                    {
                        a.Tipo = 1;
                        for (int i = 4; i + 1 < e.Length; i += 2)
                        {
                            var p = e[i].ToUpperInvariant();
                            if (p == "HEAD") { if (!curvas.TryGetValue(e[i + 1], out a.Curva)) return 200; }
                            else if (p == "POWER") a.Potencia = Num(e[i + 1]) * (SI ? 1000 : 745.7);
                            else if (p == "SPEED") a.Velocidad = Num(e[i + 1]);
                        }
                        if (a.Curva == null && a.Potencia <= 0) return 200;
                    }
                    Arcos.Add(a);
                }
            }
            catch (Exception) { return 200; }
            Iniciar();
            return 0;
        }

        public static int ENclose() { Nodos = null; Arcos = null; return 0; }
        /// <summary>
        /// These only check that a project is open. ENrunH works right after ENopen, whereas EPANET
        /// refuses hydraulics until ENopenH and ENinitH have been called.
        /// </summary>
        public static int ENopenH() => Nodos == null ? 102 : 0;
        public static int ENcloseH() => Nodos == null ? 102 : 0;
        /// <summary>
        /// The flag is ignored: flows are always reset and nothing is saved. In EPANET the flag
        /// chooses both.
        /// </summary>
        public static int ENinitH(int flag) { if (Nodos == null) return 102; Iniciar(); return 0; }

        static void Iniciar()
        {
            Tiempo = 0;
            foreach (var n in Nodos) n.Nivel = n.Nivel0;
            foreach (var a in Arcos) a.Q = a.Tipo == 1 ? 0.01 : Math.PI * a.D * a.D / 4 * 0.3;
        }

        public static int ENrunH(ref long t) { if (Nodos == null) return 102; t = Tiempo; return Resolver(); }

        public static int ENnextH(ref long tstep)
        {
            if (Nodos == null) return 102;
            // The step is always the fixed hydraulic time step, cut at the duration. EPANET
            // shortens it to the next pattern change, control, report time or tank filling or
            // emptying.
            tstep = Math.Min(Paso, Math.Max(0, Duracion - Tiempo));
            foreach (var n in Nodos.Where(n => n.Tipo == 2))
                n.Nivel = Math.Max(n.NivelMin, Math.Min(n.NivelMax, n.Nivel + n.Salida * FQ * tstep / (Math.PI * n.Diametro * n.Diametro * FL * FL / 4) / FL));
            Tiempo += tstep;
            return 0;
        }

        public static int ENsolveH()
        {
            if (Nodos == null) return 102;
            Iniciar();
            long t = 0, paso = 0; int err, peor = 0;
            do { err = ENrunH(ref t); if (err > 100) return err; peor = Math.Max(peor, err); ENnextH(ref paso); } while (paso > 0);
            return peor;
        }

        // Head loss (m) of a link for a flow (m3/s), and its derivative.
        static void Perdida(Arco a, double q, out double h, out double g)
        {
            double aq = Math.Max(Math.Abs(q), 1e-8), s = Math.Sign(q);
            if (a.Cerrado) { h = 1e8 * q; g = 1e8; return; }
            if (a.Tipo == 1)
            {
                double v = a.Velocidad;
                if (a.Potencia > 0) { h = -a.Potencia / (G * 1000 * aq); g = a.Potencia / (G * 1000 * aq * aq); return; }
                var c = a.Curva.Select(p => new[] { p[0] * FQ * v, p[1] * FL * v * v }).ToList();
                // A one-point curve becomes straight segments through 4/3 of the design head at
                // zero flow, the design point, and twice the design flow at zero head. EPANET fits
                // a smooth power curve through these points.
                if (c.Count == 1) c = new List<double[]> { new[] { 0, c[0][1] * 4 / 3 }, c[0], new[] { 2 * c[0][0], 0 } };
                int i = 1; while (i < c.Count - 1 && c[i][0] < aq) i++;
                double pend = (c[i][1] - c[i - 1][1]) / (c[i][0] - c[i - 1][0]);
                h = -(c[i - 1][1] + pend * (aq - c[i - 1][0])); g = Math.Max(-pend, 1e-3);
                if (q < 0) { h = 1e8 * q; g = 1e8; }
                return;
            }
            double area = Math.PI * a.D * a.D / 4, r, n = 2;
            if (a.Tipo == 2) r = 0;
            else if (Perdidas == "D-W")
            {
                double re = aq / area * a.D / Viscosidad;
                // Every Reynolds number of 2000 or more uses the Swamee-Jain factor, whereas
                // EPANET interpolates between 2000 and 4000.
                double f = re < 2000 ? 64 / Math.Max(re, 1e-3) : 0.25 / Math.Pow(Math.Log10(a.Rug * FRug / (3.7 * a.D) + 5.74 / Math.Pow(re, 0.9)), 2);
                r = f * a.L / (a.D * 2 * G * area * area);
                if (re < 2000) { r *= aq; n = 1; }
            }
            else if (Perdidas == "C-M") r = 10.29 * a.Rug * a.Rug * a.L / Math.Pow(a.D, 5.333);
            else { r = 10.67 * a.L / (Math.Pow(a.Rug, 1.852) * Math.Pow(a.D, 4.871)); n = 1.852; }
            double m = a.K / (2 * G * area * area);
            h = s * (r * Math.Pow(aq, n) + m * aq * aq);
            g = Math.Max(n * r * Math.Pow(aq, n - 1) + 2 * m * aq, 1e-6);
        }

        static int Resolver()
        {
            int periodo = PasoPatron > 0 ? (int)(Tiempo / PasoPatron) : 0;
            var nodos = Nodos.Select((n, i) => i).Where(i => Nodos[i].Tipo == 0).ToList();
            foreach (var n in Nodos)
            {
                n.H = n.Tipo == 1 ? n.Elev * FL : (n.Elev + n.Nivel) * FL;
                n.Salida = n.Tipo != 0 ? 0 : Multiplicador * n.Demandas.Sum(d => d.Item1 * (d.Item2 != null && Patrones.TryGetValue(d.Item2, out var p) && p.Count > 0 ? p[periodo % p.Count] : 1));
            }
            int k = nodos.Count;
            var pos = new Dictionary<int, int>();
            for (int i = 0; i < k; i++) pos[nodos[i]] = i;
            bool converge = false;
            for (int it = 0; it < Intentos && !converge; it++)
            {
                var M = new double[k, k + 1];
                var ps = new double[Arcos.Count]; var ys = new double[Arcos.Count];
                for (int i = 0; i < k; i++) M[i, k] = -Nodos[nodos[i]].Salida * FQ;
                for (int j = 0; j < Arcos.Count; j++)
                {
                    var a = Arcos[j];
                    Perdida(a, a.Q, out double h, out double g);
                    double p = 1 / g, y = h / g;
                    ps[j] = p; ys[j] = y;
                    foreach (var (nodo, otro, signo) in new[] { (a.A, a.B, -1.0), (a.B, a.A, 1.0) })
                    {
                        if (!pos.TryGetValue(nodo, out int i)) continue;
                        M[i, i] += p; M[i, k] += signo * (a.Q - y);
                        if (pos.TryGetValue(otro, out int o)) M[i, o] -= p; else M[i, k] += p * Nodos[otro].H;
                    }
                }
                if (!Gauss(M, k)) return 110;
                for (int i = 0; i < k; i++) Nodos[nodos[i]].H = M[i, k];
                double cambio = 0, total = 0;
                for (int j = 0; j < Arcos.Count; j++)
                {
                    var a = Arcos[j];
                    double q = a.Q - ys[j] + ps[j] * (Nodos[a.A].H - Nodos[a.B].H);
                    cambio += Math.Abs(q - a.Q); total += Math.Abs(q); a.Q = q;
                }
                converge = cambio <= Precision * Math.Max(total, 1e-9);
            }
            foreach (var n in Nodos.Where(n => n.Tipo != 0))
                n.Salida = Arcos.Where(a => a.B == Nodos.IndexOf(n)).Sum(a => a.Q) / FQ - Arcos.Where(a => a.A == Nodos.IndexOf(n)).Sum(a => a.Q) / FQ;
            Aviso = !converge ? 1 : Nodos.Any(n => n.Tipo == 0 && n.H < n.Elev * FL - 1e-6) ? 6 : 0;
            return Aviso;
        }

        static bool Gauss(double[,] M, int k)
        {
            for (int c = 0; c < k; c++)
            {
                int f = c;
                for (int i = c + 1; i < k; i++) if (Math.Abs(M[i, c]) > Math.Abs(M[f, c])) f = i;
                if (Math.Abs(M[f, c]) < 1e-14) return false;
                for (int j = 0; j <= k; j++) { var t = M[c, j]; M[c, j] = M[f, j]; M[f, j] = t; }
                for (int i = 0; i < k; i++)
                {
                    if (i == c) continue;
                    double r = M[i, c] / M[c, c];
                    for (int j = c; j <= k; j++) M[i, j] -= r * M[c, j];
                }
            }
            for (int i = 0; i < k; i++) M[i, k] /= M[i, i];
            return true;
        }

        public static int ENgetcount(int code, ref int count)
        {
            if (Nodos == null) return 102;
            if (code == 0) count = Nodos.Count; else if (code == 2) count = Arcos.Count; else return 251;
            return 0;
        }

        public static int ENgetnodeindex(string id, ref int index)
        {
            int i = Nodos?.FindIndex(n => n.Id == id) ?? -1;
            if (i < 0) return 203;
            index = i + 1; return 0;
        }

        public static int ENgetlinkindex(string id, ref int index)
        {
            int i = Arcos?.FindIndex(a => a.Id == id) ?? -1;
            if (i < 0) return 204;
            index = i + 1; return 0;
        }

        /// <summary>
        /// Only the index is checked: id is never filled with the node's ID as in EPANET.
        /// </summary>
        public static int ENgetnodeid(int index, string id) => Nodos != null && index >= 1 && index <= Nodos.Count ? 0 : 203;

        public static int ENgetnodevalue(int index, int code, ref float value)
        {
            if (Nodos == null || index < 1 || index > Nodos.Count) return 203;
            var n = Nodos[index - 1];
            double presion = n.H / FL - n.Elev;
            // Any code but these four returns 251 (code 12 is always 0), while EPANET answers many
            // more node parameters.
            switch (code)
            {
                case 9: value = (float)n.Salida; break;
                case 10: value = (float)(n.H / FL); break;
                case 11: value = (float)(SI ? presion : presion * 0.4333); break;
                case 12: value = 0; break;
                default: return 251;
            }
            return 0;
        }

        public static int ENgetlinkvalue(int index, int code, ref float value)
        {
            if (Arcos == null || index < 1 || index > Arcos.Count) return 204;
            var a = Arcos[index - 1];
            Perdida(a, a.Q, out double h, out double g);
            // Any code but these five returns 251 (code 14 is always 0), while EPANET answers many
            // more link parameters.
            switch (code)
            {
                case 8: value = (float)(a.Q / FQ); break;
                case 9: value = a.Tipo == 1 ? 0 : (float)(Math.Abs(a.Q) / (Math.PI * a.D * a.D / 4) / FL); break;
                case 10: value = (float)(h / FL); break;
                case 11: value = a.Cerrado || (a.Tipo == 1 && a.Q < 0) ? 0 : 1; break;
                case 14: value = 0; break;
                default: return 251;
            }
            return 0;
        }
    }
}
