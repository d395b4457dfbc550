/*
 * Represents a station kept in the drawing as a hidden DBText entity, with its data held as
 * strings in attached properties. One constructor builds a new station from a MiEstacion entry and
 * fills a new GALDANEXLista with dated precipitation values. The other constructor reopens an
 * existing text by ObjectId and rebinds that list through its saved handle. Typed getters parse
 * the strings on demand, and Borrar erases the text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Controls;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using GALDANEX;
using BraroMex;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

using System.Windows;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using DataTable = System.Data.DataTable;
using Document = iTextSharp.text.Document;
using Font = iTextSharp.text.Font;
using static BraroMex.Hidrologia;

namespace ZenviTo
{
    /// <summary>
    /// The base class gets the type name, parent handle and DBObject from the overrides below; the
    /// DBObject it sees is the DBText created or opened by a constructor.
    /// </summary>
    internal class Estacion : GALDANEXObjeto
    {
        private DBText DBText;

        internal Documento Documento;

        internal const string HTPDUTipo = "ZenviToEstacion";
        internal override string GALDANEXTipo => HTPDUTipo;
        internal override string HandlePadre => Documento.Handle;
        internal override DBObject DBObject => DBText;

        /// <summary>
        /// Each read builds a fresh dictionary of ten keys with default text; the getters below
        /// read these same keys, so renaming a key here means renaming it there.
        /// </summary>
        protected override ObservableDictionary<string, string> DiccionarioDeGALDANEXPropiedades
        {
            get
            {
                var Dictionary = new ObservableDictionary<string, string>();
                Dictionary.Add("Altitud", "0.00");
                Dictionary.Add("Clave", string.Empty);
                Dictionary.Add("IndiceDeEstado", "0");
                Dictionary.Add("IndiceDeMunicipio", "0");
                Dictionary.Add("Latitud", "0.00");
                Dictionary.Add("Longitud", "0.00");
                Dictionary.Add("Nombre", string.Empty);
                Dictionary.Add("Operando", "true");
                Dictionary.Add("RH", string.Empty);
                Dictionary.Add("RegistrosPluviales", string.Empty);
                return Dictionary;
            }
        }

        internal double Altitud
        {
            get
            {
                // Parses the stored text; when parsing fails, for example on "abc", "0.0" is
                // written back into the property and 0.0 is returned, so later reads succeed
                // directly.
                if (double.TryParse(GALDANEXPropiedades["Altitud"], out double Value)) return Value;
                return Convert.ToDouble(GALDANEXPropiedades["Altitud"] = "0.0");
            }
        }

        internal int Clave
        {
            get
            {
                // Clave defaults to an empty string, which fails int.TryParse, so the first read
                // of an unset value stores "0" and returns 0.
                if (int.TryParse(GALDANEXPropiedades["Clave"], out int Value)) return Value;
                return Convert.ToInt32(GALDANEXPropiedades["Clave"] = "0");
            }
        }

        /// <summary>
        /// Estado and Municipio index Estados with the parsed indices; an unparseable index falls
        /// back to 0 through its getter.
        /// </summary>
        internal Estado Estado => Estados[IndiceDeEstado];

        internal int IndiceDeEstado
        {
            get
            {
                if (int.TryParse(GALDANEXPropiedades["IndiceDeEstado"], out int Value)) return Value;
                return Convert.ToInt32(GALDANEXPropiedades["IndiceDeEstado"] = "0");
            }
        }

        internal int IndiceDeMunicipio
        {
            get
            {
                if (int.TryParse(GALDANEXPropiedades["IndiceDeMunicipio"], out int Value)) return Value;
                return Convert.ToInt32(GALDANEXPropiedades["IndiceDeMunicipio"] = "0");
            }
        }

        internal double Latitud
        {
            get
            {
                if (double.TryParse(GALDANEXPropiedades["Latitud"], out double Value)) return Value;
                return Convert.ToDouble(GALDANEXPropiedades["Latitud"] = "0.0");
            }
        }

        internal double Longitud
        {
            get
            {
                if (double.TryParse(GALDANEXPropiedades["Longitud"], out double Value)) return Value;
                return Convert.ToDouble(GALDANEXPropiedades["Longitud"] = "0.0");
            }
        }

        /// <summary>
        /// IndiceDeMunicipio counts within the selected state's Municipios, not across all states.
        /// </summary>
        internal Municipio Municipio => Estados[IndiceDeEstado].Municipios[IndiceDeMunicipio];
        internal string Nombre => GALDANEXPropiedades["Nombre"];
        /// <summary>
        /// Unlike the numeric getters there is no fallback: Convert.ToBoolean accepts only "true"
        /// or "false" text, ignoring case, and throws on other non-null text.
        /// </summary>
        internal bool Operando => Convert.ToBoolean(GALDANEXPropiedades["Operando"]);
        internal string RH => GALDANEXPropiedades["RH"];

        /// <summary>
        /// Holds (date, precipitation) pairs; its handle is saved in the RegistrosPluviales
        /// property so the list can be reopened later.
        /// </summary>
        internal GALDANEXLista<Tuple<DateTime, double>> RegistrosPluviales;

        /// <summary>
        /// The hidden DBText is appended to model space in its own transaction with undo recording
        /// off; only after that are the properties initialized and filled from MiEstacion.
        /// </summary>
        internal Estacion(Documento Documento, FormularioParaMisEstaciones.MiEstacion MiEstacion) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    var BlockTable = Transaction.GetObject(Documento.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    var BlockTableRecord = Transaction.GetObject(BlockTable[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    DBText = new DBText();
                    DBText.Visible = false;
                    BlockTableRecord.AppendEntity(DBText);
                    Transaction.AddNewlyCreatedDBObject(DBText, true);
                    Transaction.Commit();
                }
            }
            catch (Exception e)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }

            InicializarGALDANEXPropiedades();
            GALDANEXPropiedades["Altitud"] = Convert.ToString(MiEstacion.Altitud);
            GALDANEXPropiedades["Clave"] = Convert.ToString(MiEstacion.Clave);
            GALDANEXPropiedades["IndiceDeEstado"] = Convert.ToString(MiEstacion.IndiceDeEstado);
            GALDANEXPropiedades["Latitud"] = Convert.ToString(MiEstacion.Latitud);
            GALDANEXPropiedades["Longitud"] = Convert.ToString(MiEstacion.Longitud);
            GALDANEXPropiedades["IndiceDeMunicipio"] = Convert.ToString(MiEstacion.IndiceDeMunicipio);
            GALDANEXPropiedades["Nombre"] = MiEstacion.Nombre;
            GALDANEXPropiedades["Operando"] = Convert.ToString(MiEstacion.Operando);
            GALDANEXPropiedades["RH"] = MiEstacion.RH;
            // A new list is created, kept in the field, and its Handle is saved as text; the
            // ObjectId constructor passes this saved string back to GALDANEXLista to reopen the
            // same list.
            GALDANEXPropiedades["RegistrosPluviales"] = Convert.ToString((RegistrosPluviales = new GALDANEXLista<Tuple<DateTime, double>>(Documento)).Handle);

            // Each record becomes a (Fecha, Precipitacion) tuple, appended in the order the form
            // supplies them.
            foreach (var RegistroPluvial in MiEstacion.RegistrosPluviales)
            {
                RegistrosPluviales.Add(Tuple.Create(RegistroPluvial.Fecha, RegistroPluvial.Precipitacion));
            }
        }

        /// <summary>
        /// Rebinds to an existing station: the DBText is opened for write so Visible can be reset
        /// to false, and the list is reopened from its stored handle rather than being filled
        /// again.
        /// </summary>
        internal Estacion(Documento Documento, ObjectId ObjectId) : base(Documento)
        {
            this.Documento = Documento;
            Documento.Database.DisableUndoRecording(true);
            try
            {
                using (var Transaction = Documento.Database.TransactionManager.StartTransaction())
                {
                    DBText = Transaction.GetObject(ObjectId, OpenMode.ForWrite) as DBText;
                    DBText.Visible = false;
                    Transaction.Commit();
                }
            }
            catch (Exception e)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
            }

            InicializarGALDANEXPropiedades();
            RegistrosPluviales = new GALDANEXLista<Tuple<DateTime, double>>(Documento, GALDANEXPropiedades["RegistrosPluviales"]);
        }

        internal Estacion Borrar()
        {
            Documento.Database.DisableUndoRecording(true);
            Documento.EraseProtection.Disable();
            try
            {
                using (var Transaction =
                    Documento.Database.TransactionManager.StartTransaction())
                {
                    // The text is reopened for write before erasing; both settings are restored in
                    // finally, runtime exceptions are reported and swallowed, and the same
                    // instance is returned.
                    DBText = Transaction.GetObject(DBText.ObjectId, OpenMode.ForWrite) as DBText;
                    DBText.Erase(true);
                    Transaction.Commit();
                }
            }
            catch (Exception e)
            {
                GALDANEX.WebService.SendException(Assembly.GetExecutingAssembly(), e, this);
            }
            finally
            {
                Documento.Database.DisableUndoRecording(false);
                Documento.EraseProtection.Enable();
            }

            return this;
        }
    }
}
