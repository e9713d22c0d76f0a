// Stand-in for ArcGIS Engine's shapefile workspace (ESRI.ArcGIS.DataSourcesFile): .shp, .shx and
// .dbf read and written through NetTopologySuite.IO.Esri.Shapefile, the .prj as WKT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Nts = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class ShapefileWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            if (!Directory.Exists(fileName))
                throw new DirectoryNotFoundException(fileName);
            return new Workspace(fileName);
        }

        public IWorkspaceName Create(string parentDirectory, string Name, object ConnectionProperties, int hWnd)
        {
            throw new NotSupportedException("A shapefile workspace is a folder");
        }
    }

    public class ShapefileWorkspaceFactory : ShapefileWorkspaceFactoryClass
    {
    }

    /// <summary>Reads a shapefile into a feature class (FID and Shape first, then the .dbf fields) and writes one out.</summary>
    internal static class ShapefileIO
    {
        static readonly Nts.GeometryFactory Factory = new Nts.GeometryFactory();

        internal static FeatureClass Read(Workspace workspace, string path)
        {
            if (!path.EndsWith(".shp", StringComparison.OrdinalIgnoreCase))
                path += ".shp";
            using (var reader = Shapefile.OpenRead(path))
            {
                FieldsClass fields = new FieldsClass();
                fields.AddField(NewField("FID", esriFieldType.esriFieldTypeOID, 0, null));
                GeometryDefClass def = new GeometryDefClass();
                def.GeometryType_2 = ToGeometryType(reader.ShapeType);
                def.SpatialReference_2 = WktSpatialReference.ReadPrj(path);
                fields.AddField(NewField("Shape", esriFieldType.esriFieldTypeGeometry, 0, def));
                foreach (DbfField field in reader.Fields)
                    fields.AddField(NewField(field.Name, ToFieldType(field), field.Length, null));
                FeatureClass featureClass = new FeatureClass(Path.GetFileNameWithoutExtension(path), workspace, fields, ToGeometryType(reader.ShapeType), "Shape");
                while (reader.Read())
                {
                    Feature row = new Feature(featureClass, new object[fields.FieldCount]);
                    row.Shape = FromNts(reader.Geometry);
                    for (int i = 0; i < reader.Fields.Count; i++)
                        row.set_Value(i + 2, reader.Fields[i].Value);
                    featureClass.Add(row.Values);
                }
                return featureClass;
            }
        }

        internal static void Write(FeatureClass featureClass, string path)
        {
            if (Path.GetExtension(path) == "")
                path += ".shp";
            List<int> columns = new List<int>();
            List<DbfField> dbfFields = new List<DbfField>();
            for (int i = 0; i < featureClass.fields.FieldCount; i++)
            {
                FieldClass field = (FieldClass)featureClass.fields.get_Field(i);
                if (field.Type == esriFieldType.esriFieldTypeOID || field.Type == esriFieldType.esriFieldTypeGeometry)
                    continue;
                columns.Add(i);
                dbfFields.Add(ToDbfField(field));
            }
            ShapefileWriterOptions options = new ShapefileWriterOptions(ToShapeType(featureClass.ShapeType), dbfFields.ToArray());
            options.Projection = ((WktSpatialReference)featureClass.SpatialReference).Wkt;
            int shape = featureClass.fields.IndexOf(esriFieldType.esriFieldTypeGeometry);
            using (var writer = Shapefile.OpenWrite(path, options))
            {
                foreach (object[] row in featureClass.Rows)
                {
                    writer.Geometry = ToNts((IGeometry)row[shape]);
                    for (int c = 0; c < columns.Count; c++)
                        writer.Fields[c].Value = row[columns[c]] is DBNull ? null : row[columns[c]];
                    writer.Write();
                }
            }
            if (options.Projection == null)
                File.Delete(Path.ChangeExtension(path, ".prj"));
        }

        static FieldClass NewField(string name, esriFieldType type, int length, GeometryDefClass def)
        {
            FieldClass field = new FieldClass();
            field.Name_2 = name;
            field.Type_2 = type;
            field.Length_2 = length;
            field.GeometryDef_2 = def;
            return field;
        }

        static esriFieldType ToFieldType(DbfField field)
        {
            // as ArcGIS reads them: a whole number too wide for a 32-bit integer is a double
            if (field is DbfNumericInt32Field)
                return esriFieldType.esriFieldTypeInteger;
            // Unlike ArcGIS, which reads a whole-number field of up to four digits as a short
            // integer, this stub never gives a short-integer type.
            switch (field.FieldType)
            {
                case DbfType.Numeric: case DbfType.Float: return esriFieldType.esriFieldTypeDouble;
                case DbfType.Date: return esriFieldType.esriFieldTypeDate;
                default: return esriFieldType.esriFieldTypeString;
            }
        }

        static DbfField ToDbfField(FieldClass field)
        {
            switch (field.Type)
            {
                case esriFieldType.esriFieldTypeInteger: return DbfField.Create(field.Name, typeof(int));
                case esriFieldType.esriFieldTypeDouble: return DbfField.Create(field.Name, typeof(double));
                case esriFieldType.esriFieldTypeDate: return DbfField.Create(field.Name, typeof(DateTime));
                default: return new DbfCharacterField(field.Name, field.Length > 0 ? field.Length : 50);
            }
        }

        static esriGeometryType ToGeometryType(ShapeType type)
        {
            switch (type)
            {
                case ShapeType.Point: case ShapeType.PointM: case ShapeType.PointZM: return esriGeometryType.esriGeometryPoint;
                case ShapeType.MultiPoint: case ShapeType.MultiPointM: case ShapeType.MultiPointZM: return esriGeometryType.esriGeometryMultipoint;
                case ShapeType.PolyLine: case ShapeType.PolyLineM: case ShapeType.PolyLineZM: return esriGeometryType.esriGeometryPolyline;
                case ShapeType.Polygon: case ShapeType.PolygonM: case ShapeType.PolygonZM: return esriGeometryType.esriGeometryPolygon;
                default: return esriGeometryType.esriGeometryNull;
            }
        }

        static ShapeType ToShapeType(esriGeometryType type)
        {
            switch (type)
            {
                case esriGeometryType.esriGeometryPoint: return ShapeType.Point;
                case esriGeometryType.esriGeometryMultipoint: return ShapeType.MultiPoint;
                case esriGeometryType.esriGeometryPolyline: return ShapeType.PolyLine;
                default: return ShapeType.Polygon;
            }
        }

        /// <summary>
        /// Only X and Y are read, so the Z and M values of PointZ, PointM and like shapes are
        /// dropped, and Write, through ToShapeType, stores plain 2D shapes; ArcGIS keeps Z and M on
        /// a Z- or M-aware feature class.
        /// </summary>
        static IGeometry FromNts(Nts.Geometry geometry)
        {
            if (geometry is Nts.Point)
            {
                PointClass point = new PointClass();
                point.PutCoords(geometry.Coordinate.X, geometry.Coordinate.Y);
                return point;
            }
            PartsGeometry shape = geometry is Nts.MultiPoint ? new MultipointClass()
                : geometry is Nts.ILineal ? (PartsGeometry)new PolylineClass() : new PolygonClass();
            if (geometry is Nts.MultiPoint)
                shape.AddPart(geometry.Coordinates.Select(c => new[] { c.X, c.Y }));
            for (int i = 0; i < geometry.NumGeometries && !(geometry is Nts.MultiPoint); i++)
            {
                Nts.Geometry part = geometry.GetGeometryN(i);
                Nts.Polygon polygon = part as Nts.Polygon;
                IEnumerable<Nts.LineString> lines = polygon == null ? new[] { (Nts.LineString)part } : new Nts.LineString[] { polygon.Shell }.Concat(polygon.Holes);
                foreach (Nts.LineString line in lines)
                    shape.AddPart(line.Coordinates.Select(c => new[] { c.X, c.Y }));
            }
            return shape;
        }

        /// <summary>Clockwise rings are outer rings; a counter-clockwise ring is a hole of the outer ring before it.</summary>
        static Nts.Geometry ToNts(IGeometry geometry)
        {
            if (geometry == null)
                return null;
            IPoint point = geometry as IPoint;
            if (point != null)
                return Factory.CreatePoint(new Nts.Coordinate(point.X, point.Y));
            List<Nts.Coordinate[]> parts = ((PartsGeometry)geometry).Parts.Select(p => p.Select(c => new Nts.Coordinate(c.X, c.Y)).ToArray()).ToList();
            switch (geometry.GeometryType)
            {
                case esriGeometryType.esriGeometryMultipoint:
                    return Factory.CreateMultiPointFromCoords(parts.SelectMany(p => p).ToArray());
                case esriGeometryType.esriGeometryPolyline:
                    return Factory.CreateMultiLineString(parts.Select(p => Factory.CreateLineString(p)).ToArray());
            }
            List<KeyValuePair<Nts.LinearRing, List<Nts.LinearRing>>> polygons = new List<KeyValuePair<Nts.LinearRing, List<Nts.LinearRing>>>();
            foreach (Nts.Coordinate[] part in parts)
            {
                Nts.Coordinate[] ring = part[0].Equals2D(part[part.Length - 1]) ? part : part.Concat(new[] { part[0] }).ToArray();
                Nts.LinearRing linearRing = Factory.CreateLinearRing(ring);
                if (polygons.Count == 0 || !NetTopologySuite.Algorithm.Orientation.IsCCW(ring))
                    polygons.Add(new KeyValuePair<Nts.LinearRing, List<Nts.LinearRing>>(linearRing, new List<Nts.LinearRing>()));
                else
                    polygons[polygons.Count - 1].Value.Add(linearRing);
            }
            return Factory.CreateMultiPolygon(polygons.Select(p => Factory.CreatePolygon(p.Key, p.Value.ToArray())).ToArray());
        }
    }
}
