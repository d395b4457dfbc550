/*
 * Parses text lines into points, using the given UTM zone and hemisphere as their source system,
 * and returns them as features that can be projected to Web Mercator.
 */
using GALDANEXCommon;
using NetTopologySuite.Geometries;
using Mapsui.Providers;
using ProjNet.CoordinateSystems;
using System;
using System.Collections.Generic;

namespace TorraRix.Geometrias
{
    public class FuncionesTXT
    {

        public static List<Feature> LeerPuntosUTM(List<string> Textos, int Patron, int Zona, bool Hemisferio, bool Proyectar)
        {
            List<Feature> Puntos = new List<Feature>();

            

            foreach(string linea in Textos)
            {
                // Empty lines and lines that do not yield a point are skipped.
                if(linea != String.Empty)
                {
                    Point ptn = Conversion.ObtenerPuntoNet(Conversion.ObtenerPuntoCadena(linea), Patron);

                    if (ptn == null)
                    {
                     
                        continue;
                    }

                   

                    // ProjNet's WGS84_UTM takes the zone number and a north flag, so Hemisferio
                    // true means the northern hemisphere.
                    Feature P = Conversion.GuardarPuntoFeature(ptn, Proyectar, ProjectedCoordinateSystem.WGS84_UTM(Zona, Hemisferio), Proyeccion.WebMercator());
                    if (P != null) Puntos.Add(P);
                    else
                    {
                        // The first point that fails to convert ends the loop, and only the points
                        // collected before it are returned.
                        break;
                    }

                    
                }
                
                
            }
            return Puntos;
           
        }
    }
}
