// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): what a jig draws its preview with; the console shows no graphics, so it only keeps the model transforms.
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }

    public class Geometry
    {
        private readonly Stack<Matrix3d> Transforms = new Stack<Matrix3d>();

        public bool PushModelTransform(Matrix3d matrix)
        {
            Transforms.Push(matrix);
            return true;
        }

        public bool PopModelTransform()
        {
            Transforms.Pop();
            return true;
        }

        public bool Draw(Entity value)
        {
            return true;
        }
    }

    public class WorldGeometry : Geometry { }
}
