// Stand-in for ArcGIS Engine's rasters (ESRI.ArcGIS.DataSourcesRaster): a raster file whose
// georeferencing is in a world file beside it and whose coordinate system is in a .prj beside it.
// Pixels are read and written through System.Drawing; no IMAGINE codec is served, so .img files
// hold their pixels in the same encoding as a TIFF.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public interface IRasterDataset
    {
        string Format { get; }
        IRaster CreateDefaultRaster();
    }

    public interface IRaster
    {
    }

    public interface IPnt
    {
        double X { get; }
        double Y { get; }
    }

    /// <summary>Where a raster lies: the upper-left corner and the cell sizes.</summary>
    internal class RasterGrid
    {
        internal double Left, Top, CellX, CellY;

        /// <summary>The four corners of a raster of this size.</summary>
        internal double[][] Corners(Size size)
        {
            double right = Left + CellX * size.Width, bottom = Top - CellY * size.Height;
            return new[] { new[] { Left, Top }, new[] { right, Top }, new[] { Left, bottom }, new[] { right, bottom } };
        }

        internal RasterGrid Copy()
        {
            return (RasterGrid)MemberwiseClone();
        }
    }

    /// <summary>A raster file with its world file and .prj; also its own single band.</summary>
    internal class RasterDataset : IRasterDataset, IDataset, IGeoDataset, IRasterBand
    {
        internal readonly string Path;
        internal RasterGrid Grid;
        internal ISpatialReference Reference;
        internal readonly Bitmap Pixels;

        internal RasterDataset(string path)
        {
            Path = path;
            if (!File.Exists(path))
                throw new FileNotFoundException(path);
            Grid = ReadWorldFile(path);
            Reference = WktSpatialReference.ReadPrj(path);
            using (FileStream stream = File.OpenRead(path))
            using (Image image = Image.FromStream(stream))
                Pixels = new Bitmap(image);
        }

        public string Name { get { return System.IO.Path.GetFileName(Path); } }
        public IWorkspace Workspace { get { return new RasterWorkspace(System.IO.Path.GetDirectoryName(Path)); } }
        public ISpatialReference SpatialReference { get { return Reference; } }

        public string Format
        {
            // Any extension other than .img gives "TIFF" here, so a JPEG or PNG is also reported
            // as TIFF; ArcGIS names the file's real format.
            get { return System.IO.Path.GetExtension(Path).ToLowerInvariant() == ".img" ? "IMAGINE Image" : "TIFF"; }
        }

        public IRaster CreateDefaultRaster()
        {
            return new Raster(this, Grid.Copy());
        }

        public void Delete()
        {
            File.Delete(Path);
            File.Delete(WorldFile(Path));
            File.Delete(System.IO.Path.ChangeExtension(Path, ".prj"));
        }

        /// <summary>Writes pixels with their georeferencing and coordinate system to a raster file.</summary>
        internal static void Write(string path, Bitmap pixels, RasterGrid grid, ISpatialReference reference)
        {
            using (FileStream stream = File.Create(path))
                pixels.Save(stream, ImageFormat.Tiff);
            File.WriteAllLines(WorldFile(path), new[] { grid.CellX, 0, 0, -grid.CellY, grid.Left + grid.CellX / 2, grid.Top - grid.CellY / 2 }
                .Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
            ((WktSpatialReference)reference).WritePrj(path);
        }

        static string WorldFile(string path)
        {
            string extension = System.IO.Path.GetExtension(path);
            return System.IO.Path.ChangeExtension(path, extension.Length >= 4 ? "" + extension[1] + extension[3] + "w" : "wld");
        }

        static RasterGrid ReadWorldFile(string path)
        {
            string worldFile = WorldFile(path);
            if (!File.Exists(worldFile))
                return new RasterGrid { Left = 0, Top = 0, CellX = 1, CellY = 1 };
            double[] v = File.ReadAllLines(worldFile).Where(l => l.Trim() != "").Select(l => double.Parse(l, CultureInfo.InvariantCulture)).ToArray();
            return new RasterGrid { CellX = v[0], CellY = -v[3], Left = v[4] - v[0] / 2, Top = v[5] - v[3] / 2 };
        }
    }

    /// <summary>A raster made from a dataset: its georeferencing can be changed without touching the dataset.</summary>
    internal class Raster : IRaster, IRasterProps, IRasterBandCollection, IEnumRasterBand
    {
        internal readonly RasterDataset Dataset;
        internal readonly RasterGrid Grid;
        bool bandRead;

        internal Raster(RasterDataset dataset, RasterGrid grid)
        {
            Dataset = dataset;
            Grid = grid;
        }

        public IPnt MeanCellSize()
        {
            return new Pnt { X = Grid.CellX, Y = Grid.CellY };
        }

        public IEnumRasterBand Bands
        {
            get { bandRead = false; return this; }
        }

        public IRasterBand Next()
        {
            if (bandRead)
                return null;
            bandRead = true;
            return Dataset;
        }
    }

    internal class Pnt : IPnt
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace ESRI.ArcGIS.DataSourcesRaster
{
    using ESRI.ArcGIS.Geodatabase;

    public interface IRasterWorkspace
    {
        IRasterDataset OpenRasterDataset(string Name);
    }

    public interface IRasterProps
    {
        IPnt MeanCellSize();
    }

    public interface IRasterBand
    {
    }

    public interface IEnumRasterBand
    {
        IRasterBand Next();
    }

    public interface IRasterBandCollection
    {
        IEnumRasterBand Bands { get; }
    }

    public interface IRasterGeometryProc3
    {
        void ReScale(double xScale, double yScale, IRaster pRaster);
        void Shift(double xShift, double yShift, IRaster pRaster);
        void Rectify(string saveas_name, string Format, IRaster pRaster);
    }

    /// <summary>Changes a raster's georeferencing: scaling is about the origin (0,0).</summary>
    public class RasterGeometryProcClass : IRasterGeometryProc3
    {
        public void ReScale(double xScale, double yScale, IRaster pRaster)
        {
            RasterGrid grid = ((Raster)pRaster).Grid;
            grid.Left *= xScale;
            grid.Top *= yScale;
            grid.CellX *= xScale;
            grid.CellY *= yScale;
        }

        public void Shift(double xShift, double yShift, IRaster pRaster)
        {
            RasterGrid grid = ((Raster)pRaster).Grid;
            grid.Left += xShift;
            grid.Top += yShift;
        }

        public void Rectify(string saveas_name, string Format, IRaster pRaster)
        {
            Raster raster = (Raster)pRaster;
            // The Format argument is ignored and the same pixels are written with the changed cell
            // size and corner; ArcGIS writes the rectified raster in the format named.
            RasterDataset.Write(saveas_name, raster.Dataset.Pixels, raster.Grid, raster.Dataset.Reference);
        }
    }

    internal class RasterWorkspace : IWorkspace, IRasterWorkspace
    {
        readonly string folder;

        internal RasterWorkspace(string folder)
        {
            this.folder = folder;
        }

        public string PathName { get { return folder; } }

        public IRasterDataset OpenRasterDataset(string Name)
        {
            return new RasterDataset(System.IO.Path.Combine(folder, Name));
        }
    }

    public class RasterWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            if (!Directory.Exists(fileName))
                throw new DirectoryNotFoundException(fileName);
            return new RasterWorkspace(fileName);
        }

        public IWorkspaceName Create(string parentDirectory, string Name, object ConnectionProperties, int hWnd)
        {
            throw new NotSupportedException("A raster workspace is a folder");
        }
    }
}
