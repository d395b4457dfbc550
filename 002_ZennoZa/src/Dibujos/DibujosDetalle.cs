/*
 * Keeps a Sistema and copies its layer name when constructed, and turns a three-double tuple into
 * an AutoCAD Point3d by taking Item1, Item2 and Item3 as X, Y and Z.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using RalmeRio;
using MileLio.AutoCAD;
using MileLio.SPE.ElementosFisicos;
using ZennoZa.Elementos;
using System;
using GALDANEXCommon;
using System.Windows;
using System.Windows.Controls;
using AcGi = Autodesk.AutoCAD.GraphicsInterface;

namespace ZennoZa.Dibujos
{
   public class DibujosDetalle : DibujosSP
   {
      public Sistema Sistema;
      public string NombreCapa;

      public DibujosDetalle(Sistema Sistema)
      {
         this.Sistema = Sistema;
         // The name is read once, so later changes to Sistema.NombreCapa are not seen here.
         NombreCapa = Sistema.NombreCapa;
      }

      public Point3d Point3dFromTuple(Tuple<double, double, double> Tuple)
      {
         // A null tuple throws NullReferenceException.
         return new Point3d(Tuple.Item1, Tuple.Item2, Tuple.Item3);
      }
   }
}
