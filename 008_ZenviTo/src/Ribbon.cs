/*
 * Builds the "GALDANEX Dren Urba" ribbon tab from a single entry point, CreateRibbon, and behaves
 * differently on a first and a later call. On the first call, when no tab with that title exists,
 * it creates the tab and fills six panels of split buttons and buttons. On a later call with
 * UsarCursos set, it appends a "Cursos" panel to the tab already present. Every icon comes from an
 * embedded PNG through GetBitmapFromResource. The private CreateButton and CreateSplitButton
 * wrappers turn a resource name into a bitmap before handing it to the base class.
 */
using Autodesk.Windows;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Controls;
using static GALDANEXCommon.Ribbon;

namespace ZenviTo
{
	/// <summary>
	/// Inheriting from GALDANEXCommon.Ribbon, together with the using static above, lets the
	/// unqualified calls to Exists, GetRibbonTab, CreateTab, CreatePanel and GetBitmapImage resolve
	/// to that base class.
	/// </summary>
	internal class Ribbon : GALDANEXCommon.Ribbon
	{
		/// <summary>
		/// Tab title used both to look up an existing tab and to create a new one, so the two
		/// branches of CreateRibbon stay keyed to the same tab.
		/// </summary>
		private const string Nombre = "GALDANEX Dren Urba";

		/// <summary>
		/// The two branches exclude each other. When the tab is missing, only the standard panels
		/// are built and UsarCursos is ignored, so the Cursos panel appears only on a later call
		/// that finds the tab. Nothing checks for an existing Cursos panel, so each such call with
		/// UsarCursos appends another one.
		/// </summary>
		internal static void CreateRibbon( bool Active = false, bool UsarCursos = false )
		{
			RibbonTab Tab;

			if( Exists( Nombre ) )
			{
				if( UsarCursos )
				{
					// If the lookup yields null, the method returns without adding anything.
					Tab = GetRibbonTab( Nombre );
					if( Tab is not null )
					{
						// One flow panel holds all three course split buttons, so they sit
						// together in a single row of the Cursos panel.
						RibbonFlowPanel Row = new();
						// IsSynchronizedWithCurrentItem = false keeps the fixed "Sanitario" text
						// and image instead of showing the last item picked. IsSplit = false makes
						// the whole button open its list.
						RibbonSplitButton SanitarioCursos = new()
						{
							Text = "Sanitario",
							ShowText = true,
							Image = GetBitmapImage( GetBitmapFromResource( "HTPDU_CURSOS_SANITARIO" ) ),
							ShowImage = true,
							IsSynchronizedWithCurrentItem = false,
							Orientation = Orientation.Horizontal,
							IsSplit = false,
						};
						// The three-string overload takes the command as the second argument and
						// the image resource as the third. Here the command is
						// HTPDU_CURSOS_SANITARIO_EJERCICIO and the icon is HTPDU_CURSOS_EJERCICIO,
						// so several course buttons share one icon.
						SanitarioCursos.Items.Add( CreateButton( "Ejercicio", "HTPDU_CURSOS_SANITARIO_EJERCICIO", "HTPDU_CURSOS_EJERCICIO", true ) );
						SanitarioCursos.Items.Add( new RibbonSeparator() );
						SanitarioCursos.Items.Add( CreateButton( "Presentación", "HTPDU_CURSOS_SANITARIO_PRESENTACION", "HTPDU_CURSOS_PRESENTACION", true ) );
						SanitarioCursos.Items.Add( new RibbonSeparator() );
						// Both session buttons use the same HTPDU_CURSOS_GRABACION icon and differ
						// only in their command names.
						SanitarioCursos.Items.Add( CreateButton( "1ª Sesión", "HTPDU_CURSOS_SANITARIO_1A_SESION", "HTPDU_CURSOS_GRABACION", true ) );
						SanitarioCursos.Items.Add( CreateButton( "2ª Sesión", "HTPDU_CURSOS_SANITARIO_2A_SESION", "HTPDU_CURSOS_GRABACION", true ) );
						Row.Items.Add( SanitarioCursos );

						// Built the same way as the Sanitario button, but it has two presentation
						// entries where Sanitario has one.
						RibbonSplitButton PluvialCursos = new()
						{
							Text = "Pluvial",
							ShowText = true,
							Image = GetBitmapImage( GetBitmapFromResource( "HTPDU_CURSOS_PLUVIAL" ) ),
							ShowImage = true,
							IsSynchronizedWithCurrentItem = false,
							Orientation = Orientation.Horizontal,
							IsSplit = false,
						};
						PluvialCursos.Items.Add( CreateButton( "Ejercicio", "HTPDU_CURSOS_PLUVIAL_EJERCICIO", "HTPDU_CURSOS_EJERCICIO", true ) );
						PluvialCursos.Items.Add( new RibbonSeparator() );
						// The two presentations share the HTPDU_CURSOS_PRESENTACION icon but keep
						// separate commands.
						PluvialCursos.Items.Add( CreateButton( "1ª Presentación", "HTPDU_CURSOS_PLUVIAL_1A_PRESENTACION", "HTPDU_CURSOS_PRESENTACION", true ) );
						PluvialCursos.Items.Add( CreateButton( "2ª Presentación", "HTPDU_CURSOS_PLUVIAL_2A_PRESENTACION", "HTPDU_CURSOS_PRESENTACION", true ) );
						PluvialCursos.Items.Add( new RibbonSeparator() );
						PluvialCursos.Items.Add( CreateButton( "1ª Sesión", "HTPDU_CURSOS_PLUVIAL_1A_SESION", "HTPDU_CURSOS_GRABACION", true ) );
						PluvialCursos.Items.Add( CreateButton( "2ª Sesión", "HTPDU_CURSOS_PLUVIAL_2A_SESION", "HTPDU_CURSOS_GRABACION", true ) );
						Row.Items.Add( PluvialCursos );

						// Created with IsEnabled = false, so its list cannot be opened from the
						// ribbon even though items are added below.
						RibbonSplitButton RetDetCursos = new()
						{
							Text = "Regulación",
							ShowText = true,
							Image = GetBitmapImage( GetBitmapFromResource( "HTPDU_CURSOS_RETENCION_DETENCION" ) ),
							IsSynchronizedWithCurrentItem = false,
							Orientation = Orientation.Horizontal,
							IsSplit = false,
							IsEnabled = false
						};
						// The arguments (string, string, bool) match only the two-string overload,
						// because a bool cannot bind to the Resource string. The command name
						// therefore also serves as the icon name.
						RetDetCursos.Items.Add( CreateButton( "Ejercicio", "HTPDU_CURSOS_SANITARIO_EJERCICIO", true ) );
						RetDetCursos.Items.Add( CreateButton( "Presentación", "HTPDU_CURSOS_SANITARIO_PRESENTACION", true ) );
						RetDetCursos.Items.Add( new RibbonSeparator() );
						RetDetCursos.Items.Add( CreateButton( "Grabación", "HTPDU_CURSOS_SANITARIO_GRABACIONES", true ) );
						Row.Items.Add( RetDetCursos );

						// The Cursos panel is added after whatever panels the tab already has, so
						// it follows Cotizaciones when the tab came from the branch below.
						RibbonPanel PanelCursos = CreatePanel( "Cursos" );
						PanelCursos.Source.Items.Add( Row );

						Tab.Panels.Add( PanelCursos );
					}
				}
			}
			else
			{
				// First-call path: the tab is created, registered and then filled. Panels appear
				// in the order they are added to Tab.Panels.
				Tab = CreateTab( Nombre );
				// Qualified with the base class so the name refers to the inherited RibbonControl
				// member rather than the Autodesk.Windows type of the same name.
				GALDANEXCommon.Ribbon.RibbonControl.Tabs.Add( Tab );
				Tab.IsActive = Active;

				#region Redes
				RibbonPanel PanelRedes = CreatePanel( "Generar Redes" );
				// The two-argument CreateSplitButton wrapper loads the HTPDU_REDES image and
				// passes it, with Habilitado defaulting to true, to the base overload that takes a
				// bitmap.
				RibbonSplitButton SplitRedes = CreateSplitButton( "Redes", "HTPDU_REDES" );
				// With the two-string overload, "HTPDU_REDES_TRAZO" names both the command and the
				// icon file ZenviTo.Resources.Ribbon.HTPDU_REDES_TRAZO.png.
				SplitRedes.Items.Add( CreateButton( "Trazo", "HTPDU_REDES_TRAZO" ) );
				SplitRedes.Items.Add( new RibbonSeparator() );
				SplitRedes.Items.Add( CreateButton( "Red", "HTPDU_REDES_RECONOCER" ) );
				SplitRedes.Items.Add( CreateButton( "Configurar", "HTPDU_REDES_CONFIGURAR" ) );
				SplitRedes.Items.Add( CreateButton( "Eliminar", "HTPDU_REDES_ELIMINAR" ) );
				PanelRedes.Source.Items.Add( SplitRedes );

				RibbonSplitButton SplitPozos = CreateSplitButton( "Pozos", "HTPDU_POZOS" );
				SplitPozos.Items.Add( CreateButton( "Numerar Pozos", "HTPDU_POZOS_NUMERAR_POZOS" ) );
				SplitPozos.Items.Add( CreateButton( "Editar Numeración", "HTPDU_POZOS_EDITAR_NUMERACION" ) );
				SplitPozos.Items.Add( new RibbonSeparator() );
				SplitPozos.Items.Add( CreateButton( "Indicar Rasante", "HTPDU_POZOS_INDICAR_RASANTE" ) );
				SplitPozos.Items.Add( CreateButton( "Calcular Rasante", "HTPDU_POZOS_CALCULAR_RASANTE" ) );
				PanelRedes.Source.Items.Add( SplitPozos );

				RibbonSplitButton SplitTramos = CreateSplitButton( "Tramos", "HTPDU_TRAMOS" );
				SplitTramos.Items.Add( CreateButton( "Sentido de Flujo", "HTPDU_TRAMOS_SENTIDO_DE_FLUJO" ) );
				SplitTramos.Items.Add( CreateButton( "Invertir Sentido", "HTPDU_TRAMOS_INVERTIR_SENTIDO" ) );
				SplitTramos.Items.Add( new RibbonSeparator() );
				SplitTramos.Items.Add( CreateButton( "Insertar Cabeza de Atarjea", "HTPDU_TRAMOS_INSERTAR_CABEZA_DE_ATARJEA" ) );
				SplitTramos.Items.Add( CreateButton( "Eliminar Cabeza de Atarjea", "HTPDU_TRAMOS_ELIMINAR_CABEZA_DE_ATARJEA" ) );
				PanelRedes.Source.Items.Add( SplitTramos );

				Tab.Panels.Add( PanelRedes );
				#endregion

				#region Hidrología
				RibbonPanel PanelHidrologia = CreatePanel( "Hidrología" );
				RibbonSplitButton SplitCuencas = CreateSplitButton( "Cuencas", "HTPDU_CUENCA" );
				SplitCuencas.Items.Add( CreateButton( "Importar KML", "HTPDU_CUENCA_IMPORTAR_KML" ) );
				SplitCuencas.Items.Add( CreateButton( "Cuenca", "HTPDU_CUENCA_RECONOCER" ) );
				SplitCuencas.Items.Add( CreateButton( "Configurar", "HTPDU_CUENCA_CONFIGURAR" ) );
				SplitCuencas.Items.Add( CreateButton( "Eliminar", "HTPDU_CUENCA_ELIMINAR" ) );
				PanelHidrologia.Source.Items.Add( SplitCuencas );

				RibbonSplitButton SplitEstaciones = CreateSplitButton( "Nube Estaciones", "HTPDU_ESTACIONES" );
				SplitEstaciones.Items.Add( CreateButton( "Insertar o Modificar", "HTPDU_ESTACIONES_INSERTAR_MODIFICAR" ) );
				SplitEstaciones.Items.Add( CreateButton( "Configurar", "HTPDU_ESTACIONES_CONFIGURAR" ) );
				SplitEstaciones.Items.Add( CreateButton( "Eliminar Estación", "HTPDU_ESTACIONES_ELIMINAR_ESTACION" ) );
				SplitEstaciones.Items.Add( CreateButton( "Eliminar Nube", "HTPDU_ESTACIONES_ELIMINAR" ) );
				PanelHidrologia.Source.Items.Add( SplitEstaciones );

				// Added straight to the panel rather than inside a split button, so I-D-F shows as
				// a single button.
				PanelHidrologia.Source.Items.Add( CreateButton( "I-D-F", "HTPDU_IDF" ) );

				// The embedded \n splits the label text over two lines. The same device is used
				// for the other two-word captions below.
				RibbonSplitButton SplitMetodosPrecipitacion = CreateSplitButton( "Métodos de\nPrecipitación", "HTPDU_METODOS_DE_PRECIPITACION" );
				SplitMetodosPrecipitacion.Items.Add( CreateButton( "Por Estación", "HTPDU_METODOS_DE_PRECIPITACION_ESTACION" ) );
				SplitMetodosPrecipitacion.Items.Add( CreateButton( "Por Polígonos de Thiessen", "HTPDU_METODOS_DE_PRECIPITACION_POLIGONOS_THIESSEN" ) );
				SplitMetodosPrecipitacion.Items.Add( CreateButton( "Resumen", "HTPDU_METODOS_DE_PRECIPITACION_RESUMEN" ) );
				SplitMetodosPrecipitacion.Items.Add( CreateButton( "Quitar Metodo de Precipitación", "HTPDU_METODOS_DE_PRECIPITACION_QUITAR_METODO_DE_PRECIPITACION" ) );
				PanelHidrologia.Source.Items.Add( SplitMetodosPrecipitacion );

				Tab.Panels.Add( PanelHidrologia );
				#endregion

				#region Tipo de Servicio

				// Despite the variable name, this is the panel titled "Tipo de Servicio".
				RibbonPanel PanelVivienda = CreatePanel( "Tipo de Servicio" );

				RibbonSplitButton SplitSanitario = CreateSplitButton( "Sanitario", "HTPDU_SANITARIO" );
				SplitSanitario.Items.Add( CreateButton( "Longitud Acumulada", "HTPDU_SANITARIO_LONGITUD_ACUMULADA" ) );
				SplitSanitario.Items.Add( CreateButton( "Unidades Drenadas", "HTPDU_SANITARIO_UNIDADES_DRENADAS" ) );
				SplitSanitario.Items.Add( CreateButton( "Parámetros y Coeficientes", "HTPDU_SANITARIO_CONFIGURAR" ) );
				SplitSanitario.Items.Add( CreateButton( "Gasto Puntual", "HTPDU_SANITARIO_GASTO_PUNTUAL_SANITARIO" ) );
				PanelVivienda.Source.Items.Add( SplitSanitario );

				RibbonSplitButton SplitPluvial = CreateSplitButton( "Pluvial", "HTPDU_PLUVIAL" );
				SplitPluvial.Items.Add( CreateButton( "Gasto Puntual", "HTPDU_PLUVIAL_GASTO_PUNTUAL" ) );
				SplitPluvial.Items.Add( CreateButton( "Gasto Simplificado", "HTPDU_PLUVIAL_GASTO_SIMPLIFICADO" ) );
				PanelVivienda.Source.Items.Add( SplitPluvial );

				RibbonSplitButton SplitRetDet = CreateSplitButton( "Retención/\nDetención", "HTPDU_RETENCION_DETENCION" );
				SplitRetDet.Items.Add( CreateButton( "Calcular Volumen", "HTPDU_RETENCION_DETENCION_CALCULAR_VOLUMEN" ) );
				// The command name contains "Ñ", so the embedded resource must be named
				// HTPDU_RETENCION_DETENCION_PRE_DISEÑO.png to be found. Otherwise the fallback
				// icon is shown.
				SplitRetDet.Items.Add( CreateButton( "Pre Diseño", "HTPDU_RETENCION_DETENCION_PRE_DISEÑO" ) );
				PanelVivienda.Source.Items.Add( SplitRetDet );

				RibbonSplitButton SplitHerramientasDiseño = CreateSplitButton( "Herramientas\nde Diseño", "HTPDU_HERRAMIENTAS_DE_DISEÑO" );
				SplitHerramientasDiseño.Items.Add( CreateButton( "Caracteristicas Constructivas", "HTPDU_HERRAMIENTAS_DE_DISEÑO_CARACTERISTICAS_CONSTRUCTIVAS" ) );
				SplitHerramientasDiseño.Items.Add( CreateButton( "Modificar Geometría", "HTPDU_HERRAMIENTAS_DE_DISEÑO_MODIFICAR_GEOMETRIA" ) );
				SplitHerramientasDiseño.Items.Add( CreateButton( "Diseña Entrada/Salida", "HTPDU_HERRAMIENTAS_DE_DISEÑO_ENTRADA_Y_SALIDA" ) );
				SplitHerramientasDiseño.Items.Add( CreateButton( "Obtener Reporte", "HTPDU_HERRAMIENTAS_DE_DISEÑO_OBTENER_REPORTE" ) );
				SplitHerramientasDiseño.Items.Add( CreateButton( "Configuracion", "HTPDU_HERRAMIENTAS_DE_DISEÑO_CONFIGURACION" ) );
				SplitHerramientasDiseño.Items.Add( CreateButton( "Eliminar Sistema", "HTPDU_HERRAMIENTAS_DE_DISEÑO_ELIMINAR" ) );
				PanelVivienda.Source.Items.Add( SplitHerramientasDiseño );

				Tab.Panels.Add( PanelVivienda );
				#endregion

				#region Calcular Red
				RibbonPanel PanelCalcularRed = CreatePanel( "Calcular Red" );
				// A lone button rather than a split button, since this panel offers one command.
				PanelCalcularRed.Source.Items.Add( CreateButton( "Cálculo\nHidráulico", "HTPDU_CALCULO_HIDRAULICO" ) );
				Tab.Panels.Add( PanelCalcularRed );
				#endregion

				#region Ajustar Red
				RibbonPanel PanelAjustesRed = CreatePanel( "Ajustes de Red" );

				RibbonSplitButton SplitPerfilHidraulico = CreateSplitButton( "Perfil\nHidráulico", "HTPDU_PERFIL_HIDRAULICO" );
				SplitPerfilHidraulico.Items.Add( CreateButton( "Generar", "HTPDU_PERFIL_HIDRAULICO_GENERAR_PERFIL" ) );
				SplitPerfilHidraulico.Items.Add( CreateButton( "Configurar", "HTPDU_PERFIL_HIDRAULICO_CONFIGURAR_PERFIL" ) );
				SplitPerfilHidraulico.Items.Add( CreateButton( "Eliminar", "HTPDU_PERFIL_HIDRAULICO_ELIMINAR_PERFIL" ) );
				PanelAjustesRed.Source.Items.Add( SplitPerfilHidraulico );

				RibbonSplitButton SplitModificarGeometria = CreateSplitButton( "Modificar\nGeometría", "HTPDU_MODIFICAR_GEOMETRIA" );
				SplitModificarGeometria.Items.Add( CreateButton( "Insertar Pozo Interior", "HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_INTERIOR" ) );
				SplitModificarGeometria.Items.Add( CreateButton( "Insertar Pozo Exterior", "HTPDU_MODIFICAR_GEOMETRIA_INSERTAR_POZO_EXTERIOR" ) );
				SplitModificarGeometria.Items.Add( CreateButton( "Mover Pozo", "HTPDU_MODIFICAR_GEOMETRIA_MOVER_POZO" ) );
				SplitModificarGeometria.Items.Add( CreateButton( "Unir Pozos", "HTPDU_MODIFICAR_GEOMETRIA_UNIR_POZOS" ) );
				SplitModificarGeometria.Items.Add( CreateButton( "Eliminar Pozo", "HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_POZO" ) );
				SplitModificarGeometria.Items.Add( CreateButton( "Eliminar Tramo", "HTPDU_MODIFICAR_GEOMETRIA_ELIMINAR_TRAMO" ) );
				SplitModificarGeometria.Items.Add( new RibbonSeparator() );
				// These two entries carry HTPDU_POZOS_ command and icon names even though they sit
				// under Modificar Geometría.
				SplitModificarGeometria.Items.Add( CreateButton( "Insertar Etiqueta", "HTPDU_POZOS_ETIQUETAR" ) );
				SplitModificarGeometria.Items.Add( CreateButton( "Localizar Pozo", "HTPDU_POZOS_LOCALIZAR" ) );
				PanelAjustesRed.Source.Items.Add( SplitModificarGeometria );

				RibbonSplitButton SplitHerramientas = CreateSplitButton( "Herramientas", "HTPDU_HERRAMIENTAS" );
				SplitHerramientas.Items.Add( CreateButton( "Población de Proyecto", "HTPDU_HERRAMIENTAS_POBLACION_DE_PROYECTO" ) );
				SplitHerramientas.Items.Add( CreateButton( "Insertar Detalles", "HTPDU_HERRAMIENTAS_INSERTAR_DETALLES" ) );
				SplitHerramientas.Items.Add( CreateButton( "Calculador de Canales", "HTPDU_HERRAMIENTAS_CALCULADOR_DE_CANALES" ) );
				PanelAjustesRed.Source.Items.Add( SplitHerramientas );

				Tab.Panels.Add( PanelAjustesRed );
				#endregion

				#region Cotizaciones
				RibbonPanel PanelCotizar = CreatePanel( "Cotizaciones" );
				// The last panel added in this branch; a Cursos panel added by a later call lands
				// after it.
				PanelCotizar.Source.Items.Add( CreateButton( "Solicitar\nCotización", "HTPDU_COTIZACIONES" ) );
				Tab.Panels.Add( PanelCotizar );
				#endregion
			}
		}

		/// <summary>
		/// Loads an embedded PNG named "ZenviTo.Resources.Ribbon." + Name + ".png". For example,
		/// "HTPDU_IDF" resolves to ZenviTo.Resources.Ribbon.HTPDU_IDF.png.
		/// </summary>
		private static Bitmap GetBitmapFromResource( string Name )
		{
			// new Bitmap throws when GetManifestResourceStream returns null for a missing name.
			// The catch then turns any missing icon into the shared GALDANEX_ICON instead of
			// failing ribbon construction.
			try
			{
				return new Bitmap( Assembly.GetExecutingAssembly().GetManifestResourceStream( "ZenviTo.Resources.Ribbon." + Name + ".png" ) );
			}
			catch
			{
				// The fallback has no guard of its own. If GALDANEX_ICON.png is not embedded, this
				// exception reaches the caller.
				return new Bitmap( Assembly.GetExecutingAssembly().GetManifestResourceStream( "ZenviTo.Resources.Ribbon.GALDANEX_ICON.png" ) );
			}
		}

		/// <summary>
		/// Inside this wrapper, the parameter Nombre hides the class constant of the same name and
		/// holds the image resource. It turns that name into a bitmap and delegates to the base
		/// CreateSplitButton overload taking a Bitmap.
		/// </summary>
		private static RibbonSplitButton CreateSplitButton( string Texto, string Nombre, string Comando = null, bool Habilitado = true ) => CreateSplitButton( Texto, GetBitmapFromResource( Nombre ), Habilitado );
		/// <summary>
		/// Chosen when only one name is given. That name is used both to load the icon and as the
		/// command passed to the base CreateButton.
		/// </summary>
		private static RibbonButton CreateButton( string Texto, string Comando, bool Habilitado = true, RibbonToolTip ToolTip = null ) => CreateButton( Texto, GetBitmapFromResource( Comando ), Comando, Habilitado, ToolTip );
		/// <summary>
		/// Chosen when a third string is given. Comando still goes to the base CreateButton, but
		/// the icon is loaded from Resource, which lets different commands share one image.
		/// </summary>
		private static RibbonButton CreateButton( string Texto, string Comando, string Resource, bool Habilitado = true, RibbonToolTip ToolTip = null ) => CreateButton( Texto, GetBitmapFromResource( Resource ), Comando, Habilitado, ToolTip );
	}
}
