/*
 * Draws the triangles and contour polygons of a triangulation form and keeps the data store in
 * step. Each element is created, updated or deleted through RepositorioTriangulo or
 * RepositorioPoligonoContorno right after the matching Dibujar call. Triangles use CapaTriangulos
 * and contours use CapaContorno, both taken from Formulario.Capas by the first constructor. The
 * form-level methods handle triangles, then contours, then layers and styles through Guardado, and
 * write the form record last.
 */
using GALDANEXCommon;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.Topografia.Formularios;
using MileLio.Topografia.Geometrias;
using TorraRix.AutoCAD;
using LiteDB;
using System.Collections.Generic;

namespace TorraRix.Dibujos
{
    public class DibujosTriangulacion : Dibujar
    {
        private ServicioDatosT SD;
        private FormularioTriangulacion Formulario;
        /// <summary>
        /// Layer name taken from the form; passed to the create calls, to the list update for
        /// triangles and to the single contour update.
        /// </summary>
        private string NombreCapa;
        private Capa CapaTriangulos;
        private Capa CapaContorno;

        /// <summary>
        /// Capas[0] is the triangle layer and Capas[1] the contour layer, so the form needs at
        /// least two layers or an out-of-range index throws.
        /// </summary>
        public DibujosTriangulacion(ServicioDatosT SD, FormularioTriangulacion Formulario)
        {
            this.SD = SD;
            this.Formulario = Formulario;
            CapaTriangulos = Formulario.Capas[0];
            CapaContorno = Formulario.Capas[1];
            NombreCapa = Formulario.NombreCapa;
        }

        /// <summary>
        /// Leaves Formulario, NombreCapa and both layers unset. Of the methods in this class, only
        /// the four triangle and contour Eliminar methods use none of them.
        /// </summary>
        public DibujosTriangulacion(ServicioDatosT SD)
        {
            this.SD = SD;
        }

        #region Formulario

        /// <summary>
        /// The drawn lists replace Formulario.Triangulos and Contornos before layers and styles are
        /// created and the form is stored, so the record keeps the values returned by drawing.
        /// </summary>
        public FormularioTriangulacion CrearFormulario(ObjectId IdGranPadre)
        {
            Formulario.Triangulos = CrearTriangulosTopograficos(Formulario.Triangulos, IdGranPadre);
            Formulario.Contornos = CrearContornosTopograficos(Formulario.Contornos, IdGranPadre);

            Guardado Guardado = new Guardado(SD);
            Formulario.Capas = Guardado.CrearCapas(Formulario.Capas);
            Formulario.Estilos = Guardado.CrearEstilos(Formulario.Estilos);
            SD.RepositorioFormularioTriangulacion.Crear(Formulario);

            return Formulario;
        }

        /// <summary>
        /// Updates layers and styles on the Formulario object only; unlike ActualizarFormulario, it
        /// writes nothing to RepositorioFormularioTriangulacion.
        /// </summary>
        public void ActualizarCapasEstilos()
        {
            Guardado Guardado = new Guardado(SD);
            Formulario.Capas = Guardado.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = Guardado.ActualizarEstilos(Formulario.Estilos);
        }

        /// <summary>
        /// Updates triangles, then contours, then layers and styles, and saves the form holding the
        /// returned lists.
        /// </summary>
        public FormularioTriangulacion ActualizarFormulario(ObjectId IdGranPadre)
        {
            Formulario.Triangulos = ActualizarTriangulosTopograficos(Formulario.Triangulos);
            Formulario.Contornos = ActualizarContornosTopograficos(Formulario.Contornos);

            Guardado Guardado = new Guardado(SD);
            Formulario.Capas = Guardado.ActualizarCapas(Formulario.Capas);
            Formulario.Estilos = Guardado.ActualizarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioTriangulacion.Actualizar(Formulario);

            return Formulario;
        }

        /// <summary>
        /// Erases triangles and contours along with their records, then layers and styles, and
        /// deletes the form by Formulario.Id; the lists on Formulario are left unchanged.
        /// </summary>
        public void EliminarFormulario()
        {
            EliminarTriangulosTopograficos(Formulario.Triangulos);
            EliminarContornosTopograficos(Formulario.Contornos);

            Guardado Guardado = new Guardado(SD);
            Guardado.EliminarCapas(Formulario.Capas);
            Guardado.EliminarEstilos(Formulario.Estilos);
            SD.RepositorioFormularioTriangulacion.Eliminar(Formulario.Id);
        }

        #endregion Formulario

        #region Triangulo

        /// <summary>
        /// Draws the whole list in one call, then creates one repository record per returned
        /// triangle. The returned list, not the argument, is the one the caller should keep.
        /// </summary>
        public List<Triangulo> CrearTriangulosTopograficos(List<Triangulo> Triangulos, ObjectId IdGranPadre)
        {
            var trianguloLineas = DibujarTriangulos(Triangulos, CapaTriangulos, NombreCapa, IdGranPadre);
            trianguloLineas.ForEach(x => SD.RepositorioTriangulo.Crear(x));
            return trianguloLineas;
        }

        public Triangulo CrearTrianguloTopografico(Triangulo Triangulo, ObjectId IdGranPadre)
        {
            var trianguloLineas = DibujarTriangulo(Triangulo, CapaTriangulos, NombreCapa, IdGranPadre);
            SD.RepositorioTriangulo.Crear(trianguloLineas);
            return trianguloLineas;
        }

        public List<Triangulo> ActualizarTriangulosTopograficos(List<Triangulo> Triangulos)
        {
            var trianguloLineas = ActualizarDibujoTriangulos(Triangulos, CapaTriangulos, NombreCapa);
            trianguloLineas.ForEach(x => SD.RepositorioTriangulo.Actualizar(x));
            return trianguloLineas;
        }

        public Triangulo ActualizarTrianguloTopografico(Triangulo Triangulo)
        {
            var trianguloLineas = ActualizarDibujoTriangulo(Triangulo, CapaTriangulos);
            SD.RepositorioTriangulo.Actualizar(trianguloLineas);
            return trianguloLineas;
        }

        /// <summary>
        /// The erase call's result is discarded here, and records are deleted by the Ids of the
        /// list passed in, which is also the list returned.
        /// </summary>
        public List<Triangulo> EliminarTriangulosTopograficos(List<Triangulo> Triangulos)
        {
            EliminarDibujoTriangulos(Triangulos);
            Triangulos.ForEach(x => SD.RepositorioTriangulo.Eliminar(x.Id));
            return Triangulos;
        }

        public Triangulo EliminarTrianguloTopografico(Triangulo Triangulo)
        {
            EliminarDibujoTriangulo(Triangulo);
            SD.RepositorioTriangulo.Eliminar(Triangulo.Id);
            return Triangulo;
        }
        #endregion Triangulo

        #region Contorno
        /// <summary>
        /// Same pattern as the triangle list: one drawing call on CapaContorno, then one
        /// RepositorioPoligonoContorno record per returned polygon.
        /// </summary>
        public List<Poligono> CrearContornosTopograficos(List<Poligono> Poligonos, ObjectId IdGranPadre)
        {
            var trianguloLineas = DibujarPoligonos(Poligonos, CapaContorno, NombreCapa, IdGranPadre);
            trianguloLineas.ForEach(x => SD.RepositorioPoligonoContorno.Crear(x));
            return trianguloLineas;
        }

        public Poligono CrearContornoTopografica(Poligono Poligono, ObjectId IdGranPadre)
        {
            Poligono = DibujarPoligono(Poligono, CapaContorno, NombreCapa, IdGranPadre);
            SD.RepositorioPoligonoContorno.Crear(Poligono);
            return Poligono;
        }

        public Poligono ActualizarContornoTopografico(Poligono Poligono)
        {
            Poligono = ActualizarDibujoPoligono(Poligono, CapaContorno, NombreCapa);
            SD.RepositorioPoligonoContorno.Actualizar(Poligono);
            return Poligono;
        }

        public List<Poligono> ActualizarContornosTopograficos(List<Poligono> Poligonos)
        {
            var trianguloLineas = ActualizarDibujoPoligonos(Poligonos, CapaContorno);
            trianguloLineas.ForEach(x => SD.RepositorioPoligonoContorno.Actualizar(x));
            return trianguloLineas;
        }

        public List<Poligono> EliminarContornosTopograficos(List<Poligono> Poligonos)
        {
            EliminarDibujoPoligonos(Poligonos);
            Poligonos.ForEach(x => SD.RepositorioPoligonoContorno.Eliminar(x.Id));
            return Poligonos;
        }

        public Poligono EliminarContornoTopografico(Poligono Poligono)
        {
            EliminarDibujoPoligono(Poligono);
            SD.RepositorioPoligonoContorno.Eliminar(Poligono.Id);
            return Poligono;
        }
        #endregion Contorno
    }
}
