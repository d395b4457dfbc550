/*
 * Restyles the drawing entities of pressurized-system elements inside a transaction that the
 * caller supplies. Each low-level method turns a stored handle string into an ObjectId in the
 * working database and opens that object for write. It then sets colour, visibility and, for text
 * and aligned dimensions, the displayed content. The element-level methods call these helpers for
 * every part of a connection or a pipe, either restoring each part from its system layer or
 * forcing one highlight colour. Nothing is committed here, so the changes belong to the caller's
 * transaction.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using GALDANEXCommon;
using MileLio.AutoCAD;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using MileLio.Topografia.Geometrias;
using MileLio.SPE;
using System.Windows.Media;
using Color = Autodesk.AutoCAD.Colors.Color;
using Dimension = MileLio.AutoCAD.Dimension;

namespace ZennoZa.Dibujos
{
    public class DibujosSP : Dibujar
    {
        /// <summary>
        /// The handle is parsed as a base-10 long. A non-numeric string, a handle with no object in
        /// the working database, or an object that is not a Circle leaves the drawing untouched.
        /// </summary>
        public void ActualizarColorCirculos(Circulo Circulo, Color Color, bool Visible, Transaction Transaction)
        {
            Database currentDatabase = HostApplicationServices.WorkingDatabase;
            ObjectId handleId;

            if (long.TryParse(Circulo.Handle, out long x) && currentDatabase.TryGetObjectId(new Handle(x), out handleId))
            {

                if (Transaction.GetObject(handleId, OpenMode.ForWrite) is Autodesk.AutoCAD.DatabaseServices.Circle linea)
                {
                    linea.Visible = Visible;
                    linea.Color = Color;
                }

            }
        }
        /// <summary>
        /// Uses the same lookup as for circles, but only an AutoCAD Line is changed, and any other
        /// entity type at that handle is ignored.
        /// </summary>
        public void ActualizarColorLineas(Linea Linea, Color Color, bool Visible, Transaction Transaction)
        {
            Database currentDatabase = HostApplicationServices.WorkingDatabase;
            ObjectId handleId;

            if (long.TryParse(Linea.Handle, out long x) && currentDatabase.TryGetObjectId(new Handle(x), out handleId))
            {

                if (Transaction.GetObject(handleId, OpenMode.ForWrite) is Autodesk.AutoCAD.DatabaseServices.Line linea)
                {
                    linea.Visible = Visible;
                    linea.Color = Color;
                }

            }
        }
        /// <summary>
        /// Only a Polyline3d is matched, so any other kind of polyline at the same handle is left
        /// as it is.
        /// </summary>
        public void ActualizarColorPolilinea(Polilinea Polilinea, Color Color, bool Visible, Transaction Transaction)
        {
            Database currentDatabase = HostApplicationServices.WorkingDatabase;
            ObjectId handleId;

            if (long.TryParse(Polilinea.Handle, out long x) && currentDatabase.TryGetObjectId(new Handle(x), out handleId))
            {

                if (Transaction.GetObject(handleId, OpenMode.ForWrite) is Polyline3d polilinea)
                {
                    polilinea.Visible = Visible;
                    polilinea.Color = Color;
                }

            }
        }
        /// <summary>
        /// Only MText is changed, and its Contents is overwritten with Contenido before colour and
        /// visibility are set.
        /// </summary>
        public void ActualizarColorTexto(Texto Texto, string Contenido, Color Color, bool Visible, Transaction Transaction)
        {
            Database currentDatabase = HostApplicationServices.WorkingDatabase;
            ObjectId handleId;

            if (long.TryParse(Texto.Handle, out long x) && currentDatabase.TryGetObjectId(new Handle(x), out handleId))
            {

                if (Transaction.GetObject(handleId, OpenMode.ForWrite) is MText textoEditable)
                {
                    textoEditable.Contents = Contenido;
                    textoEditable.Visible = Visible;
                    textoEditable.Color = Color;
                }
            }
        }
        public void ActualizarColorDimension(Dimension Dimension, string Contenido, Color Color, bool Visible, Transaction Transaction)
        {
            LineWeightConverter A = new LineWeightConverter();

            Database currentDatabase = HostApplicationServices.WorkingDatabase;
            // CrearEstiloDimension, from the base class, runs before the handle check, so it is
            // called on every invocation even when no dimension is found.
            ObjectId CotaId = CrearEstiloDimension(Dimension.EstiloDimension);
            ObjectId handleId;

            if (long.TryParse(Dimension.Handle, out long x) && currentDatabase.TryGetObjectId(new Handle(x), out handleId))
            {
                // Only an AlignedDimension is edited, and DimensionText replaces its displayed
                // measurement text with Contenido.
                if (Transaction.GetObject(handleId, OpenMode.ForWrite) is AlignedDimension CotaEditable)
                {
                    CotaEditable.DimensionText = Contenido;
                    CotaEditable.Visible = Visible;
                    CotaEditable.Color = Color;
                }
            }
        }
        /// <summary>
        /// Restores a connection to its layer styling. The circle follows the symbol layer, the
        /// number follows the numbering layer, and the four label texts plus three label lines
        /// follow the annotation layer, each taking visibility from its layer's Act flag. Texts are
        /// rewritten with their own stored Contenido, so only colour and visibility change.
        /// </summary>
        public void RestaurarElementoC(ElementoC EC, Sistema Sistema,Transaction Transaction)
        {
            System.Windows.Media.Color CapaSP = Sistema.CapaDeConexion_Simbolo.Color;
            // The layer colour is a WPF colour, and only its R, G and B are copied into an AutoCAD
            // colour, so alpha is dropped.
            Color ColorCapa = Color.FromRgb(CapaSP.R, CapaSP.G, CapaSP.B);
            ActualizarColorCirculos(EC.Circulo, ColorCapa, Sistema.CapaDeConexion_Simbolo.Act, Transaction);

            CapaSP = Sistema.CapaDeConexion_Numeracion.Color;
            ColorCapa = Color.FromRgb(CapaSP.R, CapaSP.G, CapaSP.B);
            ActualizarColorTexto(EC.Numeracion, EC.Numeracion.Contenido, ColorCapa, Sistema.CapaDeConexion_Numeracion.Act, Transaction);

            CapaSP = Sistema.CapaDeConexion_Anotaciones.Color;
            ColorCapa = Color.FromRgb(CapaSP.R, CapaSP.G, CapaSP.B);
            ActualizarColorTexto(EC.EtiquetaConexion.Altura, EC.EtiquetaConexion.Altura.Contenido, ColorCapa, Sistema.CapaDeConexion_Anotaciones.Act, Transaction);
            ActualizarColorTexto(EC.EtiquetaConexion.CotaDeTerreno, EC.EtiquetaConexion.CotaDeTerreno.Contenido, ColorCapa, Sistema.CapaDeConexion_Anotaciones.Act, Transaction);
            ActualizarColorTexto(EC.EtiquetaConexion.CotaPiezometrica, EC.EtiquetaConexion.CotaPiezometrica.Contenido, ColorCapa, Sistema.CapaDeConexion_Anotaciones.Act, Transaction);
            ActualizarColorTexto(EC.EtiquetaConexion.NumeroDeNodo, EC.EtiquetaConexion.NumeroDeNodo.Contenido, ColorCapa, Sistema.CapaDeConexion_Anotaciones.Act, Transaction);
            ActualizarColorLineas(EC.EtiquetaConexion.Superior, ColorCapa, Sistema.CapaDeConexion_Anotaciones.Act, Transaction);
            ActualizarColorLineas(EC.EtiquetaConexion.Media, ColorCapa, Sistema.CapaDeConexion_Anotaciones.Act, Transaction);
            ActualizarColorLineas(EC.EtiquetaConexion.Inferior, ColorCapa, Sistema.CapaDeConexion_Anotaciones.Act, Transaction);
            // The circle is restyled again with the symbol layer, so its final colour and
            // visibility come from the symbol layer and not the annotation layer.
            ActualizarColorCirculos(EC.Circulo, Color.FromRgb(Sistema.CapaDeConexion_Simbolo.Color.R, Sistema.CapaDeConexion_Simbolo.Color.G, Sistema.CapaDeConexion_Simbolo.Color.B), Sistema.CapaDeConexion_Simbolo.Act, Transaction);
        }
        /// <summary>
        /// Restores a pipe-type element. The polyline takes the layer chosen by its runtime type,
        /// and both dimensions take the pipe annotation layer and keep their stored text.
        /// </summary>
        public void RestaurarElementoT(ElementoT ET, Sistema Sistema, Transaction Transaction)
        {
            Capa Capa = Sistema.CapaDeTuberia_Linea;
            if (ET is Valvula)
                Capa = Sistema.CapaDeTuberia_Valvula;
            // This test comes after the Valvula test, so an element passing both would end up on
            // the pump layer. Any other element stays on the plain pipe layer.
            if (ET is Bomba)
                Capa = Sistema.CapaDeTuberia_Bomba;

            System.Windows.Media.Color CapaST = Capa.Color;
            Color ColorCapa = Color.FromRgb(CapaST.R, CapaST.G, CapaST.B);
            ActualizarColorPolilinea(ET.Polilinea, ColorCapa, Capa.Act, Transaction);
            CapaST = Sistema.CapaDeTuberia_Anotacion.Color;
            ColorCapa = Color.FromRgb(CapaST.R, CapaST.G, CapaST.B);
            ActualizarColorDimension(ET.EtiquetaInferior, ET.EtiquetaInferior.Texto.Contenido, ColorCapa, Sistema.CapaDeTuberia_Anotacion.Act, Transaction);
            ActualizarColorDimension(ET.EtiquetaSuperior, ET.EtiquetaSuperior.Texto.Contenido, ColorCapa, Sistema.CapaDeTuberia_Anotacion.Act, Transaction);
        }
        /// <summary>
        /// Highlights a connection with one colour and forces every part visible, ignoring layer
        /// flags. Only the number text receives new content from Numeracion, while the label texts
        /// are rewritten with their current content.
        /// </summary>
        public void ActualizarColorElementoC(ElementoC EC, string Numeracion,Sistema Sistema, Color Color, Transaction Transaction)
        {
            ActualizarColorCirculos(EC.Circulo, Color, true, Transaction);
            ActualizarColorTexto(EC.Numeracion, Numeracion, Color, true, Transaction);
            ActualizarColorTexto(EC.EtiquetaConexion.Altura, EC.EtiquetaConexion.Altura.Contenido, Color, true, Transaction);
            ActualizarColorTexto(EC.EtiquetaConexion.CotaDeTerreno, EC.EtiquetaConexion.CotaDeTerreno.Contenido, Color, true, Transaction);
            ActualizarColorTexto(EC.EtiquetaConexion.CotaPiezometrica, EC.EtiquetaConexion.CotaPiezometrica.Contenido, Color, true, Transaction);
            ActualizarColorTexto(EC.EtiquetaConexion.NumeroDeNodo, EC.EtiquetaConexion.NumeroDeNodo.Contenido, Color, true, Transaction);
            ActualizarColorLineas(EC.EtiquetaConexion.Superior, Color, true, Transaction);
            ActualizarColorLineas(EC.EtiquetaConexion.Media, Color, true, Transaction);
            ActualizarColorLineas(EC.EtiquetaConexion.Inferior, Color, true, Transaction);
            ActualizarColorCirculos(EC.Circulo, Color, true, Transaction);


        }
        /// <summary>
        /// The polyline is forced visible, but both dimensions take visibility from the pipe
        /// annotation layer's Act flag, so a hidden annotation stays hidden while it is recoloured.
        /// </summary>
        public void ActualizarColorElementoT(ElementoT ET, Color Color,string ContenidoCapaSuperior, string ContenidoCapaInferior,Sistema Sistema, Transaction Transaction)
        {
            ActualizarColorPolilinea(ET.Polilinea, Color, true, Transaction);
            // ContenidoCapaSuperior is written to EtiquetaInferior, and ContenidoCapaInferior to
            // EtiquetaSuperior.
            ActualizarColorDimension(ET.EtiquetaInferior, ContenidoCapaSuperior, Color, Sistema.CapaDeTuberia_Anotacion.Act, Transaction);
            ActualizarColorDimension(ET.EtiquetaSuperior, ContenidoCapaInferior, Color, Sistema.CapaDeTuberia_Anotacion.Act, Transaction);
        }
    }
}
