/*
 * Builds the test fixtures on disk and reads them back. NewFolder gives each test its own
 * temporary folder and makes it the process's current directory, so relative paths such as Log and
 * Temp used by the code under test land there. Shapefile builds fields and rows in an in-memory
 * workspace, optionally defines a projection, and then copies the class to a shapefile with the
 * geoprocessor. Open and Rows read a shapefile back, Vertices flattens a shape into coordinate
 * pairs, and Raster and OpenRaster do the same for a small image. The current directory is shared
 * by the whole process, which is why the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geoprocessor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShapeMove.Tests
{
    /// <summary>Test data made through the stand-in's own surface, in a fresh current folder.</summary>
    static class Data
    {
        /// <summary>A new empty current folder with Prj beside it, as beside the program.</summary>
        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no dashes, so every call gets a new folder
            // and no run sees another's files.
            string folder = Path.Combine(Path.GetTempPath(), "shapemove-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Prj"));
            // File.Copy throws FileNotFoundException if the test binaries lack Prj/CGCS2000.prj,
            // so a missing file fails the test here, during setup.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Prj", "CGCS2000.prj"), Path.Combine(folder, "Prj", "CGCS2000.prj"));
            // This setting is process-wide: any test that runs after this call resolves relative
            // paths against this folder.
            Environment.CurrentDirectory = folder;
            return folder;
        }

        /// <summary>Writes a shapefile whose rows have these shapes, NAME "f0", "f1"… and CODE 0, 1…; no .prj where coorSystem is null.</summary>
        public static string Shapefile(string path, esriGeometryType type, object coorSystem, params IGeometry[] shapes)
        {
            IFields fields = new FieldsClass();
            IGeometryDefEdit def = new GeometryDefClass();
            def.GeometryType_2 = type;
            // The geometry field goes first and the OID field second, so NAME and CODE sit at
            // indexes 2 and 3, which the insert loop writes by position.
            AddField(fields, "shape", esriFieldType.esriFieldTypeGeometry).GeometryDef_2 = (IGeometryDef)def;
            AddField(fields, "OID", esriFieldType.esriFieldTypeOID);
            AddField(fields, "NAME", esriFieldType.esriFieldTypeString);
            AddField(fields, "CODE", esriFieldType.esriFieldTypeInteger);
            IWorkspaceName name = new InMemoryWorkspaceFactoryClass().Create("", "Test", null, 0);
            IFeatureClass featureClass = ((IFeatureWorkspace)((IName)name).Open()).CreateFeatureClass("data", fields, null, null, esriFeatureType.esriFTSimple, "shape", "");
            // A single buffer is reused for every row, and each InsertFeature writes its current
            // values; for two shapes the rows get ("f0", 0) and ("f1", 1).
            IFeatureCursor cursor = featureClass.Insert(true);
            IFeatureBuffer buffer = featureClass.CreateFeatureBuffer();
            for (int i = 0; i < shapes.Length; i++)
            {
                buffer.Shape = shapes[i];
                buffer.set_Value(2, "f" + i);
                buffer.set_Value(3, i);
                cursor.InsertFeature(buffer);
            }
            Geoprocessor gp = new Geoprocessor();
            // The projection is defined on the in-memory class before the copy, so CopyFeatures
            // carries it into the shapefile it writes.
            if (coorSystem != null)
                gp.Execute(new DefineProjection { in_dataset = featureClass, coor_system = coorSystem }, null);
            gp.Execute(new CopyFeatures { in_features = featureClass, out_feature_class = path }, null);
            return path;
        }

        /// <summary>
        /// The field is returned after it has been added, so Shapefile can set GeometryDef_2 on the
        /// shape field in the same line.
        /// </summary>
        static IFieldEdit AddField(IFields fields, string name, esriFieldType type)
        {
            IFieldEdit field = new FieldClass();
            field.Name_2 = name;
            field.Type_2 = type;
            ((IFieldsEdit)fields).AddField(field);
            return field;
        }

        public static IPoint Point(double x, double y)
        {
            IPoint point = new PointClass();
            point.PutCoords(x, y);
            return point;
        }

        /// <summary>A polyline (or, closed, a polygon) through the points x0, y0, x1, y1…</summary>
        public static IGeometry Shape(bool polygon, params double[] xy)
        {
            // The coordinates are read in pairs as one part, and integer division drops an odd
            // trailing value; Shape(false, 0, 0, 3, 4) is a single segment of length 5. A caller
            // closes a polygon by repeating its first point.
            IGeometry shape = polygon ? (IGeometry)new PolygonClass() : new PolylineClass();
            ((PartsGeometry)shape).Parts.Add(Enumerable.Range(0, xy.Length / 2).Select(i => (PointClass)Point(xy[2 * i], xy[2 * i + 1])).ToList());
            return shape;
        }

        public static IFeatureClass Open(string path)
        {
            // The folder opens as the workspace and the file name, with its extension, names the
            // class inside it.
            IFeatureWorkspace workspace = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(System.IO.Path.GetDirectoryName(path), 0);
            return workspace.OpenFeatureClass(System.IO.Path.GetFileName(path));
        }

        public static List<IFeature> Rows(IFeatureClass featureClass)
        {
            List<IFeature> rows = new List<IFeature>();
            // A null filter returns every row, and a non-recycling cursor keeps each feature held
            // in the list from being overwritten by the next one.
            IFeatureCursor cursor = featureClass.Search(null, false);
            for (IFeature feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
                rows.Add(feature);
            return rows;
        }

        /// <summary>The vertices of a shape as x, y pairs.</summary>
        public static double[][] Vertices(IGeometry shape)
        {
            // Each vertex becomes a two-element array, so xUnit compares the results by value,
            // pair by pair.
            return PartsGeometry.VerticesOf(shape).Select(p => new[] { p.X, p.Y }).ToArray();
        }
    
        /// <summary>Writes a 4 by 3 raster with its world file and, where coorSystem is set, its .prj.</summary>
        public static string Raster(string path, object coorSystem, double left, double top, double cellSize)
        {
            Bitmap pixels = new Bitmap(4, 3);
            for (int x = 0; x < pixels.Width; x++)
                for (int y = 0; y < pixels.Height; y++)
                    pixels.SetPixel(x, y, Color.FromArgb(255, 60 * x, 80 * y, 7));
            // The same cell size is used on both axes, and Left and Top fix the image's upper-left
            // corner.
            RasterGrid grid = new RasterGrid { Left = left, Top = top, CellX = cellSize, CellY = cellSize };
            RasterDataset.Write(path, pixels, grid, coorSystem == null ? WktSpatialReference.Unknown : WktSpatialReference.From(coorSystem));
            return path;
        }

        public static RasterDataset OpenRaster(string path)
        {
            // This opens a raster the same way Open opens a shapefile: the folder is the workspace
            // and the file name the dataset.
            IRasterWorkspace workspace = (IRasterWorkspace)new RasterWorkspaceFactoryClass().OpenFromFile(System.IO.Path.GetDirectoryName(path), 0);
            return (RasterDataset)workspace.OpenRasterDataset(System.IO.Path.GetFileName(path));
        }
    }
}
