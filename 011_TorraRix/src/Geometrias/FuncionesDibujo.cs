/*
 * Turns the given AutoCAD entities into topographic geometries and stores them on the surface's
 * geographic form. Each id is sorted by its entity class, and its object is converted through
 * Conversion into one of three lists: points, open lines (Polilinea) or closed shapes (Poligono).
 * Only after every id is converted does DibujosGeograficos build the topographic records for each
 * list, tagged with the surface id. These records are appended to the form, then the form and the
 * surface are updated in their repositories and saved with a single GuardarDB call.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Dreambuild.AutoCAD;
using GALDANEXCommon;
using RalmeRio;
using MileLio.Topografia;
using TorraRix.Dibujos;
using ProjNet.CoordinateSystems;
using System;
using System.Collections.Generic;
using MileLio.Topografia.Geometrias;
using MileLio.Topografia.Formularios;

namespace TorraRix.Geometrias
{
    public class FuncionesDibujo
    {

        /// <summary>
        /// op, Origen and Destino are passed unchanged to every Conversion call, and FS only
        /// supplies the data service used for the records and for saving.
        /// </summary>
        public static void AgregarNuevasGeometrias(ObjectId[] ids, Superficie Superficie, bool op, FuncionesSuperficie FS, CoordinateSystem Origen = null, CoordinateSystem Destino = null)
        {
            List<MileLio.Topografia.Geometrias.Punto> Puntos1 = new List<MileLio.Topografia.Geometrias.Punto>();
            List<Polilinea> Polilineas1 = new List<Polilinea>();
            List<Poligono> Poligonos1 = new List<Poligono>();
            ServicioDatosT ST = FS.ObtenerSD();
            DibujosGeograficos DG;

            // Ids whose class is not point, 3D polyline or 2D polyline match none of the branches
            // and are ignored.
            foreach (ObjectId id in ids)
            {
                if (id.ObjectClass.Name.Equals("AcDbPoint"))
                {
                    MileLio.Topografia.Geometrias.Punto P = Conversion.PointCADToPunto(id, Superficie.FormularioGeografico, op, Origen, Destino);
                    // An entity that Conversion cannot turn into a geometry (null result) is
                    // skipped, and the rest of the ids are still processed.
                    if (P == null) continue;
                    Puntos1.Add(P);
                }

                if (id.ObjectClass.Name.Equals("AcDb3dPolyline"))
                {
                    Polyline3d p3D = id.QOpenForRead<Polyline3d>();

                    // For 3D polylines the Closed flag decides the type: open ones become
                    // Polilinea, closed ones Poligono.
                    if (p3D.Closed == false)
                    {
                        MileLio.Topografia.Geometrias.Polilinea Pol = Conversion.Polyline3dCADToPolilinea(id, Superficie.FormularioGeografico, op, Origen, Destino);

                        if(Pol == null)
                        {
                            continue; 
                        }
                        Polilineas1.Add(Pol);
                    }
                    else
                    {
                        MileLio.Topografia.Geometrias.Poligono Poly = Conversion.Polyline3dCADToPoligono(id, Superficie.FormularioGeografico, op, Origen, Destino);

                        if (Poly == null)
                        {
                            continue;
                        }

                        Poligonos1.Add(Poly);
                    }
                }

                if (id.ObjectClass.Name.Equals("AcDbPolyline"))
                {
                    Polyline p = id.QOpenForRead<Polyline>();
                    
                    if (p != null)
                    {


                        // For 2D polylines the type comes from geometry, not from the Closed flag.
                        // A polyline whose start and end are at exactly the same coordinates
                        // becomes a Poligono; any nonzero gap, however small, makes it a
                        // Polilinea.
                        if (p.StartPoint.DistanceTo(p.EndPoint) != 0)
                        {
                            MileLio.Topografia.Geometrias.Polilinea Pol = Conversion.PolylineCADToPolilinea(id, Superficie.FormularioGeografico, op, Origen, Destino);
                            if (Pol == null)
                            {
                                continue;
                            }
                            Polilineas1.Add(Pol);
                        }
                        else
                        {
                            if (p.StartPoint.DistanceTo(p.EndPoint) == 0)
                            {
                                MileLio.Topografia.Geometrias.Poligono Poly = Conversion.PolylineCADToPoligono(id, Superficie.FormularioGeografico, op, Origen, Destino);
                                if (Poly == null)
                                {
                                    continue;
                                }
                                Poligonos1.Add(Poly);
                            }
                        }
                    }   
                }


            }


            // DG is built after the loop, with the same data service and form that receive the
            // results.
            DG = new DibujosGeograficos(ST, Superficie.FormularioGeografico);

            // The created records are appended to the form's existing lists, so geometries already
            // on the form are kept.
            Superficie.FormularioGeografico.Puntos.AddRange(DG.CrearPuntosTopograficos(Puntos1, Superficie.Id));
            Superficie.FormularioGeografico.Polilineas.AddRange(DG.CrearPolilineasTopograficas(Polilineas1, Superficie.Id));
            Superficie.FormularioGeografico.Poligonos.AddRange(DG.CrearPoligonosTopograficos(Poligonos1, Superficie.Id));

            // The form and the surface are both updated before the single save, so the new
            // geometries and the surface are written together by GuardarDB.
            ST.RepositorioFormularioGeografico.Actualizar(Superficie.FormularioGeografico);
            ST.RepositorioSuperficie.Actualizar(Superficie);

            ST.GuardarDB();


        }
    }
}
