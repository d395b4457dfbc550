/*
 * Builds the in-memory catalogue once, on first use of the class, from a JSON resource embedded in
 * the assembly. The data forms a tree of brands, materials, series, thicknesses and diameters.
 * Each object is created with its parent and added to its parent's list; everything below a brand
 * is also registered by key, so the data can be reached by walking the tree or by key.
 */
using GALDANEX;
using System;
using System.IO;
using System.Reflection;

namespace BraroMex
{
    internal static partial class Catalogos
    {
        /// <summary>
        /// Llena Marcas, Materiales, Series, Espesores y Diametros desde el recurso Catalogos.json (clave "v2"),
        /// la primera vez que se usa la clase. Las claves de Series y Espesores son las del archivo.
        /// </summary>
        static Catalogos()
        {
            // Set before anything is read, so it is true even when the load below then fails.
            Inicializado = true;
            string Json;
            // Any exception in this constructor, such as a failed cast, reaches callers as a
            // TypeInitializationException on first use of Catalogos, and every later use throws
            // again.
            using (StreamReader StreamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("BraroMex.Resources.Catalogos.json")))
                Json = StreamReader.ReadToEnd();
            // Only the array under the v2 key of the root object is read; other keys of the file
            // are ignored.
            JsonArrayCollection JsonMarcas = (new JsonTextParser().Parse(Json) as JsonObjectCollection)["v2"] as JsonArrayCollection;
            foreach (JsonObjectCollection JsonMarca in JsonMarcas)
            {
                Marca Marca = new Marca(Texto(JsonMarca, "Nombre"));
                Marcas.Add(Marca);
                foreach (JsonObjectCollection M in (JsonArrayCollection)JsonMarca["Materiales"])
                {
                    // The unit index is read as a number and truncated toward zero, so 2.9 becomes
                    // 2. The two flags are cast straight to bool, so the file must hold true or
                    // false there, not text. Materials read CoeficienteDeRugosidadAbsoluta, while
                    // diameters below read CoeficienteDeRugosidadAbsoluto.
                    Material Material = new Material(Marca, Texto(M, "Nombre"), Texto(M, "Clave"), (int)Numero(M, "IndiceDeUnidad"), Numero(M, "CoeficienteDeRugosidad"), Numero(M, "CoeficienteDeRugosidadAbsoluta"), Numero(M, "PendienteMinima"), Numero(M, "DistanciaConPared"), Numero(M, "DistanciaConTubo"), Numero(M, "Grosor"), Numero(M, "VelocidadMaxima"), Numero(M, "VelocidadMinima"), (bool)M["UsarEnModuloZenviTo"].GetValue(), (bool)M["UsarEnModuloGALDANEXSistemasPresurizados"].GetValue());
                    Marca.Materiales.Add(Material);
                    Materiales.Add(Material.Clave, Material);
                    foreach (JsonObjectCollection S in (JsonArrayCollection)M["Series"])
                    {
                        Serie Serie = new Serie(Material, Texto(S, "Nombre"), (bool)S["Habilitada"].GetValue());
                        Material.Series.Add(Serie);
                        Series.Add(Texto(S, "Clave"), Serie);
                        foreach (JsonObjectCollection E in (JsonArrayCollection)S["Espesores"])
                        {
                            Espesor Espesor = new Espesor(Serie, Texto(E, "Nombre"), Texto(E, "Siglas"));
                            Serie.Espesores.Add(Espesor);
                            Espesores.Add(Texto(E, "Clave"), Espesor);
                            foreach (JsonObjectCollection D in (JsonArrayCollection)E["Diametros"])
                            {
                                Diametro Diametro = new Diametro(Material, Espesor, Texto(D, "Clave"), Numero(D, "CoeficienteDeRugosidad"), Numero(D, "CoeficienteDeRugosidadAbsoluto"), Numero(D, "DiametroExterno"), Numero(D, "DiametroInterno"), Numero(D, "DiametroNominal"), Numero(D, "DiametroNominalMM"), Numero(D, "DiametroNominalCM"), Numero(D, "DiametroNominalIN"), Numero(D, "DistanciaConPared"), Numero(D, "DistanciaConTubo"), Numero(D, "EspesorDePlantilla"), Numero(D, "Grosor"), Numero(D, "PendienteMinima"));
                                Espesor.Diametros.Add(Diametro);
                                // Each diameter is listed twice, under its thickness and under its
                                // material, so Material.Diametros gathers the diameters of all its
                                // series.
                                Material.Diametros.Add(Diametro);
                                Diametros.Add(Diametro.Clave, Diametro);
                            }
                        }
                    }
                }
            }
        }
        private static string Texto(JsonObjectCollection Objeto, string Nombre) => Convert.ToString(Objeto[Nombre].GetValue());
        private static double Numero(JsonObjectCollection Objeto, string Nombre) => Convert.ToDouble(Objeto[Nombre].GetValue());
    }
}
