// Stand-in for ArcGIS Engine's geoprocessor (ESRI.ArcGIS.Geoprocessor) and the data management
// tools the program runs; coordinates are carried between systems by ProjNET. A tool that fails throws.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geoprocessor
{
    public interface IGPProcess
    {
    }

    public class Geoprocessor
    {
        /// <summary>
        /// This stub never reads the flag; in ArcGIS, when it is false, a tool whose output already
        /// exists fails.
        /// </summary>
        public bool OverwriteOutput { get; set; }

        public object Execute(IGPProcess process, object trackCancel)
        {
            ((IToolRun)process).Run();
            // ArcGIS returns a result object for the run; this stub returns null and ignores
            // trackCancel.
            return null;
        }
    }
}

namespace ESRI.ArcGIS.DataManagementTools
{
    using ESRI.ArcGIS.Geoprocessor;

    internal interface IToolRun
    {
        void Run();
    }

    internal static class ToolData
    {
        /// <summary>Writes a feature class as a shapefile, in the given coordinate system, each vertex carried into it.</summary>
        internal static void WriteFeatures(object input, object from, WktSpatialReference to, string path)
        {
            FeatureClass source = (FeatureClass)input;
            Func<double, double, double[]> transform = WktSpatialReference.Transformation(WktSpatialReference.From(from), to);
            FeatureClass target = new FeatureClass(source.Name, new Workspace(null), source.Fields, source.ShapeType, source.ShapeFieldName);
            target.Reference = to;
            foreach (Feature feature in source.Features)
            {
                foreach (IPoint vertex in PartsGeometry.VerticesOf(feature.Shape))
                {
                    double[] xy = transform(vertex.X, vertex.Y);
                    vertex.PutCoords(xy[0], xy[1]);
                }
                target.Add(feature.Values);
            }
            ShapefileIO.Write(target, path);
        }

        /// <summary>Samples a raster, nearest neighbour, onto a grid of the given cell size in another system.</summary>
        internal static void WriteRaster(object input, object from, WktSpatialReference to, double cellSize, string path)
        {
            RasterDataset source = (RasterDataset)input;
            RasterGrid grid = source.Grid;
            Func<double, double, double[]> forward = WktSpatialReference.Transformation(WktSpatialReference.From(from), to);
            Func<double, double, double[]> backward = WktSpatialReference.Transformation(to, WktSpatialReference.From(from));
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (double[] corner in grid.Corners(source.Pixels.Size).Select(c => forward(c[0], c[1])))
            {
                minX = Math.Min(minX, corner[0]);
                maxX = Math.Max(maxX, corner[0]);
                minY = Math.Min(minY, corner[1]);
                maxY = Math.Max(maxY, corner[1]);
            }
            RasterGrid output = new RasterGrid { Left = minX, Top = maxY, CellX = cellSize, CellY = cellSize };
            Bitmap pixels = new Bitmap(Math.Max(1, (int)Math.Ceiling((maxX - minX) / cellSize - 1e-9)), Math.Max(1, (int)Math.Ceiling((maxY - minY) / cellSize - 1e-9)));
            for (int row = 0; row < pixels.Height; row++)
                for (int col = 0; col < pixels.Width; col++)
                {
                    double[] xy = backward(minX + (col + 0.5) * cellSize, maxY - (row + 0.5) * cellSize);
                    int sourceCol = (int)Math.Floor((xy[0] - grid.Left) / grid.CellX), sourceRow = (int)Math.Floor((grid.Top - xy[1]) / grid.CellY);
                    if (sourceCol >= 0 && sourceRow >= 0 && sourceCol < source.Pixels.Width && sourceRow < source.Pixels.Height)
                        pixels.SetPixel(col, row, source.Pixels.GetPixel(sourceCol, sourceRow));
                }
            RasterDataset.Write(path, pixels, output, to);
        }
    }

    /// <summary>Copies a feature class to a shapefile.</summary>
    public class CopyFeatures : IGPProcess, IToolRun
    {
        public object in_features { get; set; }
        public object out_feature_class { get; set; }

        void IToolRun.Run()
        {
            IGeoDataset features = (IGeoDataset)in_features;
            ToolData.WriteFeatures(features, features.SpatialReference, (WktSpatialReference)features.SpatialReference, (string)out_feature_class);
        }
    }

    /// <summary>Sets the coordinate system of a feature class or raster; where out_dataset is set, the dataset is written there.</summary>
    public class DefineProjection : IGPProcess, IToolRun
    {
        public object in_dataset { get; set; }
        public object coor_system { get; set; }
        public object out_dataset { get; set; }

        void IToolRun.Run()
        {
            WktSpatialReference reference = WktSpatialReference.From(coor_system);
            FeatureClass features = in_dataset as FeatureClass;
            RasterDataset raster = in_dataset as RasterDataset;
            if (features != null)
            {
                features.Reference = reference;
                if (features.FilePath != null)
                    reference.WritePrj(features.FilePath);
                if (out_dataset != null)
                    ToolData.WriteFeatures(features, reference, reference, (string)out_dataset);
            }
            else
            {
                raster.Reference = reference;
                reference.WritePrj(raster.Path);
                if (out_dataset != null)
                    RasterDataset.Write((string)out_dataset, raster.Pixels, raster.Grid, reference);
            }
        }
    }

    /// <summary>Projects a feature class into another coordinate system.</summary>
    public class Project : IGPProcess, IToolRun
    {
        public object in_dataset { get; set; }
        public object in_coor_system { get; set; }
        public object out_coor_system { get; set; }
        public object out_dataset { get; set; }

        void IToolRun.Run()
        {
            ToolData.WriteFeatures(in_dataset, in_coor_system, WktSpatialReference.From(out_coor_system), (string)out_dataset);
        }
    }

    /// <summary>Projects a raster into another coordinate system.</summary>
    public class ProjectRaster : IGPProcess, IToolRun
    {
        public object in_raster { get; set; }
        public object in_coor_system { get; set; }
        public object out_coor_system { get; set; }
        /// <summary>
        /// Never read: this stub always samples nearest neighbour, whereas ArcGIS resamples by the
        /// method named here, such as bilinear or cubic.
        /// </summary>
        public object resampling_type { get; set; }
        public object cell_size { get; set; }
        public object out_raster { get; set; }

        void IToolRun.Run()
        {
            ToolData.WriteRaster(in_raster, in_coor_system, WktSpatialReference.From(out_coor_system), Convert.ToDouble(cell_size), (string)out_raster);
        }
    }

    /// <summary>Copies a raster to a raster file.</summary>
    public class CopyRaster : IGPProcess, IToolRun
    {
        public object in_raster { get; set; }
        /// <summary>
        /// Never read: the copy keeps every pixel as it is, whereas ArcGIS marks cells of this
        /// value as NoData in the output.
        /// </summary>
        public object nodata_value { get; set; }
        public object out_rasterdataset { get; set; }

        void IToolRun.Run()
        {
            RasterDataset raster = (RasterDataset)in_raster;
            RasterDataset.Write((string)out_rasterdataset, raster.Pixels, raster.Grid, raster.Reference);
        }
    }
}
