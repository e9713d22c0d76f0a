// Stand-in for ArcGIS Engine's geometry (ESRI.ArcGIS.Geometry): points, polylines, polygons and
// multipoints as a shapefile holds them, with the transformations and measures the program calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryNull = 0,
        esriGeometryPoint = 1,
        esriGeometryMultipoint = 2,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4
    }

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        void PutCoords(double X, double Y);
    }

    public interface IPointCollection
    {
        int PointCount { get; }
        IPoint get_Point(int i);
    }

    public interface ITransform2D
    {
        void Move(double dx, double dy);
        void Scale(IPoint Origin, double sx, double sy);
    }

    public interface IPolyline : IGeometry
    {
        double Length { get; }
    }

    public interface IPolygon : IGeometry
    {
        double Length { get; }
    }

    public interface IArea
    {
        double Area { get; }
    }

    public interface ITopologicalOperator2
    {
        void Simplify();
    }

    public class PointClass : IPoint, ITransform2D
    {
        public double X { get; set; }
        public double Y { get; set; }

        public esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPoint; }
        }

        public void PutCoords(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }

        public void Move(double dx, double dy)
        {
            X += dx;
            Y += dy;
        }

        public void Scale(IPoint Origin, double sx, double sy)
        {
            X = Origin.X + (X - Origin.X) * sx;
            Y = Origin.Y + (Y - Origin.Y) * sy;
        }
    }

    /// <summary>A geometry made of parts (paths or rings) of points.</summary>
    public abstract class PartsGeometry : IGeometry, IPointCollection, ITransform2D
    {
        internal readonly List<List<PointClass>> Parts = new List<List<PointClass>>();

        public abstract esriGeometryType GeometryType { get; }

        public int PointCount
        {
            get { return Parts.Sum(p => p.Count); }
        }

        public IPoint get_Point(int i)
        {
            foreach (List<PointClass> part in Parts)
            {
                if (i < part.Count)
                {
                    PointClass p = new PointClass();
                    p.PutCoords(part[i].X, part[i].Y);
                    return p;
                }
                i -= part.Count;
            }
            throw new ArgumentOutOfRangeException("i");
        }

        public void Move(double dx, double dy)
        {
            foreach (PointClass p in Parts.SelectMany(p => p))
                p.Move(dx, dy);
        }

        public void Scale(IPoint Origin, double sx, double sy)
        {
            foreach (PointClass p in Parts.SelectMany(p => p))
                p.Scale(Origin, sx, sy);
        }

        /// <summary>
        /// For a polygon this adds up only the segments between the listed points, so the edge back
        /// to the first point counts only once Simplify has closed the ring; ArcGIS's polygon
        /// Length always includes that closing edge.
        /// </summary>
        public double Length
        {
            get
            {
                double length = 0;
                foreach (List<PointClass> part in Parts)
                    for (int i = 1; i < part.Count; i++)
                        length += Math.Sqrt(Math.Pow(part[i].X - part[i - 1].X, 2) + Math.Pow(part[i].Y - part[i - 1].Y, 2));
                return length;
            }
        }

        /// <summary>The points of a shape, in place: the point itself, or every vertex of its parts.</summary>
        internal static IEnumerable<IPoint> VerticesOf(IGeometry shape)
        {
            IPoint point = shape as IPoint;
            return point != null ? new[] { point } : ((PartsGeometry)shape).Parts.SelectMany(p => p).Cast<IPoint>();
        }

        internal void AddPart(IEnumerable<double[]> coordinates)
        {
            Parts.Add(coordinates.Select(c => { PointClass p = new PointClass(); p.PutCoords(c[0], c[1]); return p; }).ToList());
        }

        internal PartsGeometry Clone()
        {
            PartsGeometry copy = (PartsGeometry)Activator.CreateInstance(GetType());
            foreach (List<PointClass> part in Parts)
                copy.AddPart(part.Select(p => new[] { p.X, p.Y }));
            return copy;
        }
    }

    public class MultipointClass : PartsGeometry
    {
        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryMultipoint; }
        }
    }

    public class PolylineClass : PartsGeometry, IPolyline
    {
        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPolyline; }
        }
    }

    public class PolygonClass : PartsGeometry, IPolygon, IArea, ITopologicalOperator2
    {
        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPolygon; }
        }

        /// <summary>Outer rings clockwise and positive, holes counter-clockwise and negative.</summary>
        public double Area
        {
            get { return -Parts.Sum(r => SignedArea(r)); }
        }

        /// <summary>Closes every ring and orients it: clockwise where it lies inside an even number of other rings.</summary>
        public void Simplify()
        {
            // ArcGIS's Simplify also resolves self-intersections and overlapping rings; this stub
            // only drops rings of fewer than three points, closes the rest and sets their
            // direction by nesting, so a ring that crosses itself stays as it is.
            Parts.RemoveAll(r => r.Count < 3);
            foreach (List<PointClass> ring in Parts)
            {
                if (ring[0].X != ring[ring.Count - 1].X || ring[0].Y != ring[ring.Count - 1].Y)
                {
                    PointClass last = new PointClass();
                    last.PutCoords(ring[0].X, ring[0].Y);
                    ring.Add(last);
                }
            }
            foreach (List<PointClass> ring in Parts)
            {
                int depth = Parts.Count(other => other != ring && Contains(other, ring[0]));
                bool clockwise = SignedArea(ring) < 0;
                if (clockwise != (depth % 2 == 0))
                    ring.Reverse();
            }
        }

        internal static double SignedArea(List<PointClass> ring)
        {
            double sum = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                PointClass a = ring[i], b = ring[(i + 1) % ring.Count];
                sum += a.X * b.Y - b.X * a.Y;
            }
            return sum / 2;
        }

        static bool Contains(List<PointClass> ring, PointClass p)
        {
            bool inside = false;
            for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
            {
                if ((ring[i].Y > p.Y) != (ring[j].Y > p.Y) &&
                    p.X < (ring[j].X - ring[i].X) * (p.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
                    inside = !inside;
            }
            return inside;
        }
    }
}
