/*
 * EditManipulation receives each mouse state from the Mapsui map control, converts the position to
 * world coordinates and calls the EditManager method that fits the current EditMode. EditManager
 * keeps one state object per gesture: adding, dragging, rotating or scaling. Every change moves
 * vertices in place, then clears the feature's rendered geometry so the next refresh draws it
 * anew. FeaturesCopia copies features together with their vertices.
 */
using Mapsui.Geometries;
using Mapsui.Layers;
using Mapsui.Providers;
using Mapsui.UI;
using Mapsui.UI.Wpf;
using NortaVia.Elementos.Superficie.Extra;
using NortaVia.MetodosExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NortaVia.Edicion
{
    /// <summary>
    /// Edits the features of Layer in world coordinates according to EditMode: adds points, lines and
    /// polygons vertex by vertex, drags or inserts vertices, rotates and scales whole features.
    /// </summary>
    public class EditManager
    {
        /// <summary>
        /// Add modes put new features here, so it must be set before a click in AddPoint, AddLine
        /// or AddPolygon mode.
        /// </summary>
        public WritableLayer Layer { get; set; }
        public EditMode EditMode { get; set; }
        /// <summary>Pixels around a vertex that still hit it.</summary>
        public int VertexRadius { get; set; } = 12;

        /// <summary>
        /// Holds the line or polygon being drawn: its feature, its vertex list and the vertex that
        /// follows the mouse. EndEdit sets all three to null.
        /// </summary>
        private readonly AddInfo _addInfo = new AddInfo();
        private readonly DragInfo _dragInfo = new DragInfo();
        private readonly RotateInfo _rotateInfo = new RotateInfo();
        private readonly ScaleInfo _scaleInfo = new ScaleInfo();

        /// <summary>
        /// A click while adding: a point becomes a feature; a line or polygon starts with two vertices,
        /// the second following the mouse, and each later click fixes one more.
        /// </summary>
        public bool AddVertex(Point worldPosition)
        {
            switch (EditMode)
            {
                case EditMode.AddPoint:
                    Layer.Add(new Feature { Geometry = worldPosition.Clone() });
                    break;
                case EditMode.AddLine:
                    // Both vertices start at the click; the first is fixed and the last is the one
                    // HoveringVertex moves. A click at (10,20) gives [(10,20),(10,20)], and moving
                    // to (15,25) gives [(10,20),(15,25)].
                    _addInfo.Vertices = new List<Point> { worldPosition.Clone(), worldPosition.Clone() };
                    // The geometry is given the _addInfo.Vertices list object itself, which later
                    // clicks and EndEdit change.
                    _addInfo.Feature = new Feature { Geometry = new LineString { Vertices = _addInfo.Vertices } };
                    _addInfo.Vertex = _addInfo.Vertices.Last();
                    Layer.Add(_addInfo.Feature);
                    EditMode = EditMode.DrawingLine;
                    break;
                case EditMode.AddPolygon:
                    _addInfo.Vertices = new List<Point> { worldPosition.Clone(), worldPosition.Clone() };
                    _addInfo.Feature = new Feature { Geometry = new Polygon(new LinearRing { Vertices = _addInfo.Vertices }) };
                    _addInfo.Vertex = _addInfo.Vertices.Last();
                    Layer.Add(_addInfo.Feature);
                    EditMode = EditMode.DrawingPolygon;
                    break;
                case EditMode.DrawingLine:
                case EditMode.DrawingPolygon:
                    // The hover vertex stays where the click left it, and a new vertex appended
                    // last takes over following the mouse: [(10,20),(15,25)] clicked at (15,25)
                    // becomes [(10,20),(15,25),(15,25)].
                    _addInfo.Vertex = worldPosition.Clone();
                    _addInfo.Vertices.Add(_addInfo.Vertex);
                    // Clearing the rendered geometry makes the next draw rebuild the feature from
                    // its changed vertices.
                    _addInfo.Feature.RenderedGeometry.Clear();
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>The vertex that follows the mouse while a line or polygon is drawn.</summary>
        public void HoveringVertex(Point worldPosition)
        {
            // Called on every mouse move, so outside a drawing gesture it does nothing.
            if (_addInfo.Vertex == null) return;
            _addInfo.Vertex.X = worldPosition.X;
            _addInfo.Vertex.Y = worldPosition.Y;
            _addInfo.Feature.RenderedGeometry.Clear();
        }

        /// <summary>
        /// A double click ends the line or polygon being drawn: the vertex under the mouse is dropped
        /// and a polygon's ring is closed on its first vertex.
        /// </summary>
        public bool EndEdit()
        {
            if (EditMode != EditMode.DrawingLine && EditMode != EditMode.DrawingPolygon) return false;
            // Drops the vertex that was following the mouse, keeping only the clicked ones.
            _addInfo.Vertices.Remove(_addInfo.Vertex);
            if (EditMode == EditMode.DrawingPolygon)
                _addInfo.Vertices.Add(_addInfo.Vertices[0].Clone());
            EditMode = EditMode == EditMode.DrawingLine ? EditMode.AddLine : EditMode.AddPolygon;
            _addInfo.Feature.RenderedGeometry.Clear();
            _addInfo.Feature = null;
            _addInfo.Vertex = null;
            _addInfo.Vertices = null;
            return true;
        }

        public bool StartDragging(MapInfo mapInfo)
        {
            if (mapInfo.Feature == null) return false;
            // The tolerance is VertexRadius pixels times Resolution in world units per pixel,
            // tested per axis as a square. With resolution 2 and radius 12, a vertex at (100,100)
            // is hit by a click at (120,90). The first vertex in order wins.
            var vertex = mapInfo.Feature.Geometry.MainVertices()
                .FirstOrDefault(v => Math.Abs(v.X - mapInfo.WorldPosition.X) <= mapInfo.Resolution * VertexRadius && Math.Abs(v.Y - mapInfo.WorldPosition.Y) <= mapInfo.Resolution * VertexRadius);
            if (vertex == null) return false;
            _dragInfo.Feature = mapInfo.Feature;
            _dragInfo.Vertex = vertex;
            // Keeping the press offset stops the vertex from jumping onto the cursor: a vertex at
            // (100,100) pressed at (110,95) gives offset (-10,5), so the mouse at (130,95) puts it
            // at (120,100).
            _dragInfo.StartOffsetToVertex = new Point(vertex.X - mapInfo.WorldPosition.X, vertex.Y - mapInfo.WorldPosition.Y);
            return true;
        }

        public bool Dragging(Point worldPosition)
        {
            if (_dragInfo.Feature == null) return false;
            _dragInfo.Vertex.X = worldPosition.X + _dragInfo.StartOffsetToVertex.X;
            _dragInfo.Vertex.Y = worldPosition.Y + _dragInfo.StartOffsetToVertex.Y;
            _dragInfo.Feature.RenderedGeometry.Clear();
            return true;
        }

        public void StopDragging() => _dragInfo.Feature = null;

        /// <summary>A double click on a line or polygon edge inserts a vertex there.</summary>
        public bool TryInsertVertex(MapInfo mapInfo)
        {
            // A point has no edges to insert into; the insertion and its hit test are left to
            // EditHelper, with the same pixel radius.
            if (mapInfo.Feature == null || mapInfo.Feature.Geometry is Point) return false;
            if (!EditHelper.TryInsertVertex(mapInfo, mapInfo.Feature.Geometry.MainVertices(), VertexRadius)) return false;
            mapInfo.Feature.RenderedGeometry.Clear();
            return true;
        }

        public bool StartRotating(MapInfo mapInfo)
        {
            if (mapInfo.Feature == null) return false;
            _rotateInfo.Feature = mapInfo.Feature;
            // The centre is taken once at the press and kept for the whole gesture while the
            // feature turns.
            _rotateInfo.Center = Centro(mapInfo.Feature);
            _rotateInfo.PreviousPosition = mapInfo.WorldPosition;
            return true;
        }

        /// <summary>Turns the feature about its centre by the angle the mouse swept since the last move.</summary>
        public bool Rotating(Point worldPosition)
        {
            if (_rotateInfo.Feature == null) return false;
            var c = _rotateInfo.Center;
            var before = Math.Atan2(_rotateInfo.PreviousPosition.Y - c.Y, _rotateInfo.PreviousPosition.X - c.X);
            var now = Math.Atan2(worldPosition.Y - c.Y, worldPosition.X - c.X);
            // The angle swept since the last move, in degrees: centre (0,0), previous (10,0) and
            // now (0,10) give (0 - π/2) × 180/π = -90. Across the negative X axis, 179° to -179°
            // gives 358, the same turn as -2 modulo 360.
            Geomorpher.Rotate(_rotateInfo.Feature.Geometry, (before - now) * 180 / Math.PI, c);
            _rotateInfo.PreviousPosition = worldPosition;
            _rotateInfo.Feature.RenderedGeometry.Clear();
            return true;
        }

        public void StopRotating() => _rotateInfo.Feature = null;

        public bool StartScaling(MapInfo mapInfo)
        {
            if (mapInfo.Feature == null) return false;
            _scaleInfo.Feature = mapInfo.Feature;
            _scaleInfo.Center = Centro(mapInfo.Feature);
            _scaleInfo.PreviousPosition = mapInfo.WorldPosition;
            return true;
        }

        /// <summary>Scales the feature about its centre by how much nearer or farther the mouse went.</summary>
        public bool Scaling(Point worldPosition)
        {
            if (_scaleInfo.Feature == null) return false;
            var c = _scaleInfo.Center;
            var before = Distancia(_scaleInfo.PreviousPosition, c);
            // A previous position exactly on the centre leaves no distance to divide by, so
            // nothing is scaled. PreviousPosition then stays at the centre, so later moves in this
            // gesture scale nothing either.
            if (before == 0) return true;
            // The factor is the ratio of distances to the centre: moving from 5 to 10 units
            // doubles the size, and going back to 5 halves it again.
            Geomorpher.Scale(_scaleInfo.Feature.Geometry, Distancia(worldPosition, c) / before, c);
            _scaleInfo.PreviousPosition = worldPosition;
            _scaleInfo.Feature.RenderedGeometry.Clear();
            return true;
        }

        public void StopScaling() => _scaleInfo.Feature = null;

        private static Point Centro(IFeature feature)
        {
            var box = feature.Geometry.BoundingBox;
            // The middle of the bounding box, not the centroid: a box from (0,0) to (10,4) gives
            // (5,2).
            return new Point((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2);
        }

        private static double Distancia(Point a, Point b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
    }

    /// <summary>
    /// Turns the mouse events of the map control into edits. Returns true while an edit holds the
    /// mouse, so the caller can lock panning.
    /// </summary>
    public class EditManipulation
    {
        /// <summary>
        /// Screen position of the last press; null until the first press, and never reset.
        /// </summary>
        private Point _mouseDownPosition;

        public bool Manipulate(MouseState mouseState, Point screenPosition, EditManager editManager, MapControl mapControl)
        {
            var worldPosition = mapControl.Viewport.ScreenToWorld(screenPosition);
            bool resultado = false;
            switch (mouseState)
            {
                case MouseState.Down:
                    _mouseDownPosition = screenPosition;
                    // Only the modify, rotate and scale modes act on a press; add modes wait for
                    // the release.
                    if (editManager.EditMode == EditMode.Modify)
                        resultado = editManager.StartDragging(mapControl.GetMapInfo(screenPosition, editManager.VertexRadius));
                    else if (editManager.EditMode == EditMode.Rotate)
                        resultado = editManager.StartRotating(mapControl.GetMapInfo(screenPosition, editManager.VertexRadius));
                    else if (editManager.EditMode == EditMode.Scale)
                        resultado = editManager.StartScaling(mapControl.GetMapInfo(screenPosition, editManager.VertexRadius));
                    break;
                case MouseState.Dragging:
                    if (editManager.EditMode == EditMode.Modify) resultado = editManager.Dragging(worldPosition);
                    else if (editManager.EditMode == EditMode.Rotate) resultado = editManager.Rotating(worldPosition);
                    else if (editManager.EditMode == EditMode.Scale) resultado = editManager.Scaling(worldPosition);
                    break;
                case MouseState.Up:
                    // A release ends any gesture whatever the mode. It then counts as a click when
                    // within 2 pixels of the press on both axes, so (100,100) to (102,99) adds a
                    // vertex and (104,100) does not; AddVertex returns false outside add modes.
                    editManager.StopDragging();
                    editManager.StopRotating();
                    editManager.StopScaling();
                    // Only a release where the button went down is a click; the end of a drag adds nothing.
                    if (_mouseDownPosition != null && Math.Abs(_mouseDownPosition.X - screenPosition.X) <= 2 && Math.Abs(_mouseDownPosition.Y - screenPosition.Y) <= 2)
                        editManager.AddVertex(worldPosition);
                    break;
                case MouseState.Moving:
                    editManager.HoveringVertex(worldPosition);
                    break;
                case MouseState.DoubleClick:
                    // In Modify a double click inserts a vertex; in any other mode it ends the
                    // drawing, which EndEdit ignores unless a line or polygon is under way.
                    if (editManager.EditMode == EditMode.Modify)
                        editManager.TryInsertVertex(mapControl.GetMapInfo(screenPosition, editManager.VertexRadius));
                    else
                        editManager.EndEdit();
                    break;
            }
            mapControl.RefreshGraphics();
            // Only a press that started a gesture, or a drag that moved one, returns true;
            // releases, moves and double clicks return false.
            return resultado;
        }
    }

    public static class FeaturesCopia
    {
        /// <summary>New features with copies of the geometries and the same attributes.</summary>
        public static IEnumerable<IFeature> Copy(this IEnumerable<IFeature> features)
        {
            var copias = new List<IFeature>();
            foreach (var f in features)
            {
                var copia = new Feature { Geometry = CopiarGeometria(f.Geometry) };
                foreach (var campo in f.Fields) copia[campo] = f[campo];
                copias.Add(copia);
            }
            return copias;
        }

        private static Geometry CopiarGeometria(Geometry geometria)
        {
            if (geometria is Point p) return p.Clone();
            if (geometria is Polygon pol)
                return new Polygon(new LinearRing(pol.ExteriorRing.Vertices.Select(v => v.Clone()))) { InteriorRings = pol.InteriorRings.Select(r => new LinearRing(r.Vertices.Select(v => v.Clone()))).ToList() };
            if (geometria is LineString l) return new LineString(l.Vertices.Select(v => v.Clone()));
            // Any other geometry type is returned as is, so the copy and the original share that
            // object.
            return geometria;
        }
    }
}
