/*
 * AutoCAD commands that act on Embalse and Deposito elements of a network. Each command has the
 * user pick an entity and uses the handle of that entity to find its records in the repositories
 * held by SD. Configuring opens a dialog on the record and its parent network, then refreshes both
 * the record and its drawing. Converting turns a selected Conexion or Deposito into a new Embalse.
 * It repoints every adjacent Tuberia, Bomba and Valvula at the new element before the old one is
 * removed from the network and erased. Deleting first suppresses the adjacent elements, then
 * removes the Embalse from the network, the drawing and its repository.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using Dreambuild.AutoCAD;

using RalmeRio;
using GALDANEXCommon;

using ZennoZa;
using ZennoZa.Elementos;

using VelviLia.Formularios;
using MileLio.BaseDatos;
using MileLio.SPE.ElementosFisicos;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;

#endregion

namespace VelviLia
{
    public partial class Comandos
    {
        #region Embalse

        /// <summary>
        /// Lets the user edit an Embalse through FormularioParaLaConfiguracionDeEmbalse, which
        /// receives the Embalse and its parent network. The record found by handle is linked to its
        /// network through IdPadre.
        /// </summary>
        [CommandMethod("HTPSP_EMBALSE_CONFIGURAR")]
        public void EmbalseConfigurar()
        {
            // A cancelled pick comes back as ObjectId.Null and ends the command without touching
            // the database.
            var id = Interaction.GetEntity("Seleccione un embalse...");
            if (ObjectId.Null == id)
                return;
            // Recuperar los datos del Embalse seleccionado            
            var e = SD.RepositorioEmbalse.ObtenerPorHandle(id.Handle.Value.ToString());
            // Verificar si el handle es valido
            if (e != null)
            {
                // Recuperar la red
                var r = SD.RepositorioSistema.EncontrarPorId(e.IdPadre);
                // If the parent network is missing, the command returns here, so the GuardarDB
                // call at the end is skipped.
                if (r == null)
                {
                    Interaction.WriteLine("Error al recuperar la red");
                    return;
                }

                var formulario = new FormularioParaLaConfiguracionDeEmbalse(e, r);
                // Changes are applied only when the dialog returns OK. The record is updated first
                // and the drawing after, so the drawing is built from the updated values.
                if (formulario.ShowDialog() == DialogResult.OK)
                {
                    // Actualizar los valores del embalse
                    EEmbalse.ActualizarEmbalse(SD, e);
                    // Actualizar en el dibujo
                    EEmbalse.ActualizarDibujoEmbalse(SD, e, r, false);
                }
            }

            // This call also runs when the picked entity is not an Embalse or when the dialog is
            // cancelled.
            SD.GuardarDB();
        }



        /// <summary>
        /// Converts a Conexion or a Deposito into an Embalse placed at the centre of its circle.
        /// All lookups use the handle's numeric value as a decimal string, so handle 0x1A3 becomes
        /// "419". The network is found from that same handle. Then the Conexion and Deposito
        /// branches are tried one after the other, and nothing stops both from running if both
        /// lookups succeed.
        /// </summary>
        [CommandMethod("HTPSP_EMBALSE_CONVERTIR")]
        public void EmbalseConvertir()
        {
            var id = Interaction.GetEntity("Seleccione una Conexión/Deposito...");
            if (ObjectId.Null == id)
                return;

            // Recuperar la red a la que pertenece el elemento seleccionado
            var red = SD.RepositorioSistema.ObtenerPorHandle(id.Handle.Value.ToString());
            if (red == null)
            {
                Interaction.WriteLine("Error al recuperar la red");
                return;
            }


            // Tratar de recuperar la Conexion
            var c = SD.RepositorioConexion.ObtenerPorHandle(id.Handle.Value.ToString());
            // The new Embalse takes the Conexion's name in three places: Nombre, the Numeracion
            // label and the node number of its connection label.
            if (c != null)
            {
                // Crear un Embalse
                Embalse em = EEmbalse.CrearEmbalse(EElemento.Point3dFromTuple(c.Circulo.Centro), red);
                // Reasignar el Nombre del Embalse
                em.Nombre = c.Nombre;
                em.Numeracion.Contenido = c.Nombre;
                em.EtiquetaConexion.NumeroDeNodo.Contenido = c.Nombre;

                // The Embalse has already been created at this point. An error here returns before
                // any adjacent element is rewired.
                if (!red.Conexiones.Exists(x => x.Id.Equals(c.Id)))
                {
                    Interaction.WriteLine("Error al Convertir [" + c.Nombre + "]");
                    return;
                }
                // Lista de Elementos T que se van a reconectar
                var ets = ESistema.ElementosTAdyacentes(SD, c);

                // Each adjacent element id is checked against the Tuberia, Bomba and Valvula
                // repositories in turn. Each end that pointed at the Conexion is redirected to the
                // Embalse. An element with both ends on the Conexion gets both ends changed.
                foreach (var et in ets)
                {
                    // Verificar si la reconexion es de una tuberia...
                    var t = SD.RepositorioTuberia.EncontrarPorId(et.Id);
                    if (t != null)
                    {
                        if (t.Inicial.Equals(c.Id)) t.Inicial = em.Id;
                        if (t.Final.Equals(c.Id)) t.Final = em.Id;
                        SD.RepositorioTuberia.Actualizar(t);
                    }

                    // Verificar si la reconexion es de una Bomba...
                    var b = SD.RepositorioBomba.EncontrarPorId(et.Id);
                    if (b != null)
                    {
                        if (b.Inicial.Equals(c.Id)) b.Inicial = em.Id;
                        if (b.Final.Equals(c.Id)) b.Final = em.Id;
                        SD.RepositorioBomba.Actualizar(b);
                    }

                    // Verificar si la reconexion es de una Valvula...
                    var vl = SD.RepositorioValvula.EncontrarPorId(et.Id);
                    if (vl != null)
                    {
                        if (vl.Inicial.Equals(c.Id)) vl.Inicial = em.Id;
                        if (vl.Final.Equals(c.Id)) vl.Final = em.Id;
                        SD.RepositorioValvula.Actualizar(vl);
                    }


                }

                // Recuperar los datos de la red
                red = SD.RepositorioSistema.EncontrarPorId(red.Id);

                // Remover la conexion
                var idx = -1;
                // Only the last match is kept. If the id is absent, idx stays -1 and the
                // conversion is reported as an error.
                for (var i = 0; i < red.Conexiones.Count; i++)
                {
                    // The search runs on the network read again from the repository after the
                    // rewiring, not on the copy loaded at the start.
                    if (red.Conexiones[i].Id.Equals(c.Id)) idx = i;
                }
                // The order is: drop the Conexion from the network list, erase its drawing and
                // record, save the Embalse, draw it and refresh it, and only then add it to
                // Embalses and update the network.
                if (idx != -1)
                {
                    // Eliminar de la lista de la red
                    red.Conexiones.RemoveAt(idx);
                    // Eliminar la etiqueta de la conexion
                    EConexion.EliminarDibujoConexion(SD, c, red);
                    EConexion.EliminarConexion(SD, c);
                    // Dibujar el Embalse
                    EEmbalse.GuardarEmbalse(SD, em);
                    EEmbalse.DibujarEmbalse(SD, em, red);
                    // Actualizar la etiqueta de la conexion
                    EEmbalse.ActualizarEmbalse(SD, em);
                    red.Embalses.Add(em);
                    ESistema.ActualizarSistema(SD, red);
                }
                else
                {
                    Interaction.WriteLine("Error al Convertir [" + c.Nombre + "]");
                    return;
                }
            }


            // Tratar de recuperar el Deposito
            var d = SD.RepositorioDeposito.ObtenerPorHandle(id.Handle.Value.ToString());
            // This branch mirrors the Conexion branch but uses the Deposito's name, circle and
            // repository.
            if (d != null)
            {
                // Dibujar un embalse
                Embalse em = EEmbalse.CrearEmbalse(EElemento.Point3dFromTuple(d.Circulo.Centro), red);
                // Reasignar el Nombre del Embalse
                em.Nombre = d.Nombre;
                em.Numeracion.Contenido = d.Nombre;
                em.EtiquetaConexion.NumeroDeNodo.Contenido = d.Nombre;

                // As in the Conexion branch, an Embalse already exists before this check can
                // return.
                if (!red.Depositos.Exists(x => x.Id.Equals(d.Id)))
                {
                    Interaction.WriteLine("Error al Convertir [" + d.Nombre + "]");
                    return;
                }
                // Lista de Elementos T que se van a reconectar
                var ets = ESistema.ElementosTAdyacentes(SD, d);

                // Tuberia, Bomba and Valvula ends that referenced the Deposito id are switched to
                // the Embalse id, and each changed element is saved.
                foreach (var et in ets)
                {
                    // Verificar si la reconexion es de una tuberia...
                    var t = SD.RepositorioTuberia.EncontrarPorId(et.Id);
                    if (t != null)
                    {
                        if (t.Inicial.Equals(d.Id)) t.Inicial = em.Id;
                        if (t.Final.Equals(d.Id)) t.Final = em.Id;
                        SD.RepositorioTuberia.Actualizar(t);
                    }

                    // Verificar si la reconexion es de una Bomba...
                    var b = SD.RepositorioBomba.EncontrarPorId(et.Id);
                    if (b != null)
                    {
                        if (b.Inicial.Equals(d.Id)) b.Inicial = em.Id;
                        if (b.Final.Equals(d.Id)) b.Final = em.Id;
                        SD.RepositorioBomba.Actualizar(b);
                    }

                    // Verificar si la reconexion es de una Valvula...
                    var vl = SD.RepositorioValvula.EncontrarPorId(et.Id);
                    if (vl != null)
                    {
                        if (vl.Inicial.Equals(d.Id)) vl.Inicial = em.Id;
                        if (vl.Final.Equals(d.Id)) vl.Final = em.Id;
                        SD.RepositorioValvula.Actualizar(vl);
                    }
                }

                // Recuperar los datos de la red
                red = SD.RepositorioSistema.EncontrarPorId(red.Id);

                // Remover el Deposito
                var idx = -1;
                // Only the last matching index is kept. If the id is absent, idx stays -1 and an
                // error is reported.
                for (var i = 0; i < red.Depositos.Count; i++)
                {
                    if (red.Depositos[i].Id.Equals(d.Id)) idx = i;
                }
                // Removal follows the same order as the Conexion branch: list, drawing, record,
                // then save, draw and refresh the Embalse.
                if (idx != -1)
                {
                    // Eliminar de la lista de la red
                    red.Depositos.RemoveAt(idx);
                    // Eliminar la etiqueta del deposito
                    EDeposito.EliminarDibujoDeposito(SD, d, red);
                    EDeposito.EliminarDeposito(SD, d);
                    // Dibujar el Embalse
                    EEmbalse.GuardarEmbalse(SD, em);
                    EEmbalse.DibujarEmbalse(SD, em, red);
                    // Actualizar la etiqueta de la conexion
                    EEmbalse.ActualizarEmbalse(SD, em);
                    // Unlike the Conexion branch, this branch also adds the Deposito's name to
                    // IdsElementosC. EmbalseEliminar removes the Embalse's name from that list.
                    red.IdsElementosC.Add(d.Nombre);
                    red.Embalses.Add(em);
                    ESistema.ActualizarSistema(SD, red);

                }
                else
                {
                    Interaction.WriteLine("Error al Convertir [" + d.Nombre + "]");
                    return;
                }
            }
        }


        /// <summary>
        /// Deletes an Embalse. The variable paso records the last step reached, and any exception
        /// is passed to VerError together with it. For example, an exception thrown inside
        /// ElementosTAdyacentes is reported with paso "20".
        /// </summary>
        [CommandMethod("HTPSP_EMBALSE_ELIMINAR")]
        public void EmbalseEliminar()
        {
            var paso = "0";
            try
            {
                paso = "1";
                var id = Interaction.GetEntity("Seleccione un elemento...");
                if (ObjectId.Null == id)
                    return;
                paso = "2";
                // If the picked entity is not an Embalse, the try block ends and nothing changes.
                var e = SD.RepositorioEmbalse.ObtenerPorHandle(id.Handle.Value.ToString());
                if (e != null)
                {
                    paso = "18";
                    var r = SD.RepositorioSistema.EncontrarPorId(e.IdPadre);
                    if (r == null)
                    {
                        paso = "19";
                        Interaction.WriteLine("Error al recuperar la red");
                        return;
                    }
                    paso = "20";

                    var lets = ESistema.ElementosTAdyacentes(SD, e);
                    paso = "21";
                    // Every adjacent element is suppressed from the network before the Embalse
                    // itself is looked up in the network's list.
                    foreach (var let in lets)
                    {
                        ESistema.SuprimirElementoT(SD, r, let);
                    }
                    paso = "22";
                    // Eliminar el elemento...
                    paso = "23";
                    // The Embalse is matched by Nombre, not by Id, and the last match wins.
                    var idx = -1;
                    for (var i = 0; i < r.Embalses.Count; i++)
                        if (r.Embalses[i].Nombre.Equals(e.Nombre)) idx = i;
                    paso = "24";
                    // Returning here leaves the adjacent elements already suppressed by the loop
                    // above.
                    if (idx == -1)
                    {
                        Interaction.WriteLine("Ocurrió un error al Eliminar el elemento");
                        return;
                    }
                    r.Embalses.RemoveAt(idx);
                    // The name is also taken out of IdsElementosC, matching what the Deposito
                    // conversion adds.
                    r.IdsElementosC.Remove(e.Nombre);
                    paso = "25";

                    // Eliminar la Etiqueta del embalse
                    EEmbalse.EliminarDibujoEmbalse(SD, e, r);
                    paso = "26";
                    // Eliminar el Embalse de la BD
                    EEmbalse.EliminarEmbalse(SD, e);
                    paso = "27";

                    // Actualizar la red sin el elemento C
                    paso = "28";
                    // The network is updated only after the drawing and the repository record of
                    // the Embalse are gone.
                    ESistema.ActualizarSistema(SD, r);
                }
            }
            catch (System.Exception err)
            {
                EElemento.VerError(err, paso);
            }
        }
        #endregion

        #region Deposito
        // Implementado

        [CommandMethod("HTPSP_DEPOSITO_INSERTAR")]
        public void DepositoInsertar()
        {
            // Inserts a Deposito into the network that owns the picked entity. Nothing happens if
            // the pick is cancelled.
            var id = Interaction.GetEntity("Seleccione un elemento del sistema...");
            if (ObjectId.Null != id)
            {
                var red = SD.RepositorioSistema.ObtenerPorHandle(id.Handle.Value.ToString());
                if (red == null)
                {
                    Interaction.WriteLine("Elemento invalido");
                    return;
                }
                var opc = Interaction.GetPoint("Indica la posición del Deposito...");
                // If the point is not valid, only a message is written. Otherwise
                // SistemaComandos.InsertarDeposito receives the point and the network.
                if (Algorithms.IsNull(opc))
                    Interaction.WriteLine("No se seleccionó un punto valido");
                else
                    SistemaComandos.InsertarDeposito(SD, opc, red);
            }
        }

        [CommandMethod("HTPSP_DEPOSITO_NUMERACION_EDITAR")]
        public void DepositoEditarNumeracion()
        {

        }

        [CommandMethod("HTPSP_DEPOSITO_LOCALIZAR")]
        public void DepositoLocalizar()
        {

        }
        // Implementado
        [CommandMethod("HTPSP_DEPOSITO_CONFIGURAR")]
        public void DepositoConfigurar()
        {
            // Works the same way as EmbalseConfigurar, using the Deposito repository and
            // FormularioParaLaConfiguracionDeDeposito.
            var id = Interaction.GetEntity("Seleccione un Deposito...");
            if (ObjectId.Null == id)
                return;
            var d = SD.RepositorioDeposito.ObtenerPorHandle(id.Handle.Value.ToString());
            if (d != null)
            {
                var r = SD.RepositorioSistema.EncontrarPorId(d.IdPadre);
                if (r == null)
                {
                    Interaction.WriteLine("Error al recuperar la red");
                    return;
                }

                var formulario = new FormularioParaLaConfiguracionDeDeposito(d, r);
                // On OK, the Deposito record is updated before its drawing is refreshed.
                if (formulario.ShowDialog() == DialogResult.OK)
                {
                    // Actualizar los valores del Deposito
                    EDeposito.ActualizarDeposito(SD, d);
                    // Actualizar en el dibujo
                    EDeposito.ActualizarDibujoDeposito(SD, d, r, false);
                }
            }
            // Like the Embalse version, this call is skipped only when the parent network cannot
            // be found.
            SD.GuardarDB();
        }

        #endregion
    }
}
