using System.IO;
using System.Linq;
using System.Windows.Forms;
using dlgOffset;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using libOffset;
using Xunit;

namespace ShapeMove.Tests
{
    /// <summary>libOffset.GDRasterOffset and the 影像转换 dialog, driven behind its licence check.</summary>
    public class RasterOffsetTests
    {
        const esriSRProjCS4Type Cm114 = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;

        [Fact]
        public void OkCopiesEachOffsetRasterIntoTheOutputFolder()
        {
            string folder = Data.NewFolder();
            Directory.CreateDirectory(folder + "/out");
            // A 10-unit cell grid whose corner is at (500000, 3000000).
            RasterDataset input = Data.OpenRaster(Data.Raster(folder + "/a.tif", Cm114, 500000, 3000000, 10));
            frmRasterOffset form = Ui.BehindLicenceCheck(() => new frmRasterOffset());
            Ui.Click(form, "btnInputFile_Click", Ui.OpenFiles(folder + "/a.tif"));
            Ui.Click(form, "btnOutput_Click", Ui.ChooseFolder(folder + "/out"));

            string message = Ui.Click(form, "btnOK_Click").Single();

            Assert.StartsWith("处理结束！共耗时：", message);
            RasterDataset output = Data.OpenRaster(folder + "/out/a.tif");
            // 500000 × 0.99999 + 50 = 500045, and for Top, 3000000 × 0.99999 + 50 = 3000020. Only
            // the corner moves: cell size and pixels stay as in the input.
            Assert.Equal(500000 * 0.99999 + 50, output.Grid.Left, 6);
            Assert.Equal(3000000 * 0.99999 + 50, output.Grid.Top, 6);
            Assert.Equal(10, output.Grid.CellX, 9);
            Assert.Equal(input.Pixels.Size, output.Pixels.Size);
            for (int x = 0; x < input.Pixels.Width; x++)
                for (int y = 0; y < input.Pixels.Height; y++)
                    Assert.Equal(input.Pixels.GetPixel(x, y), output.Pixels.GetPixel(x, y));
            Assert.Contains("处理完成！总数：1 成功：1 失败：0", File.ReadAllText(folder + "/Log/log.txt"));
        }

        [Fact]
        public void ReverseGdlayerGivesBackTheGeoreferencing()
        {
            string folder = Data.NewFolder();
            IRasterDataset offset = null, back;
            GDRasterOffset raster = new GDRasterOffset(false);
            // Rasters use 0.99999 and 50, not the 0.99998 and 40 used for vectors.
            Assert.Equal(1, raster.ToGdlayer(Data.OpenRaster(Data.Raster(folder + "/a.tif", Cm114, 500000, 3000000, 10)), 1, 0, 114, ref offset));
            Assert.Equal(500000 * 0.99999 + 50, ((RasterDataset)offset).Grid.Left, 6);
            Assert.Equal(1, raster.ReverseGdlayer(offset, 1, 0, 114, out back));
            Assert.Equal(500000, ((RasterDataset)back).Grid.Left, 6);
            Assert.Equal(3000000, ((RasterDataset)back).Grid.Top, 6);
            Assert.Equal(10, ((RasterDataset)back).Grid.CellX, 9);
        }

        [Fact]
        public void ToGdlayerDefinesThe111ZoneOfARasterWithoutOne()
        {
            IRasterDataset fromBare = null, fromDefined = null;
            string bare = Data.Raster(Data.NewFolder() + "/bare.tif", null, 480000, 3100000, 10);
            // A bare raster given meridian 111 must land where a raster defined in the 111E zone
            // lands.
            Assert.Equal(1, new GDRasterOffset(true).ToGdlayer(Data.OpenRaster(bare), 1, 0, 111, ref fromBare));
            string defined = Data.Raster(Data.NewFolder() + "/defined.tif", esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_111E, 480000, 3100000, 10);
            Assert.Equal(1, new GDRasterOffset(true).ToGdlayer(Data.OpenRaster(defined), 1, 0, 111, ref fromDefined));
            Assert.Equal(((RasterDataset)fromDefined).Grid.Left, ((RasterDataset)fromBare).Grid.Left, 6);
            Assert.Equal(((RasterDataset)fromDefined).Grid.Top, ((RasterDataset)fromBare).Grid.Top, 6);
        }

        [Fact]
        public void ToGdlayerAndReverseGdlayerReportAFailedStep()
        {
            string folder = Data.NewFolder();
            Directory.Delete(folder + "/Prj", true);
            IRasterDataset input = Data.OpenRaster(Data.Raster(folder + "/a.tif", Cm114, 500000, 3000000, 10)), output = null;
            // As for vectors, removing Prj makes projType 2 fail with 0 and a null output.
            Assert.Equal(0, new GDRasterOffset(true).ToGdlayer(input, 2, 0, 0, ref output));
            Assert.Null(output);
            Assert.Equal(0, new GDRasterOffset(true).ReverseGdlayer(input, 2, 0, 0, out output));
            Assert.Null(output);
        }

        [Fact]
        public void AMeridianNotListedStopsBeforeConverting()
        {
            string folder = Data.NewFolder();
            Directory.CreateDirectory(folder + "/out");
            Data.Raster(folder + "/a.tif", Cm114, 500000, 3000000, 10);
            frmRasterOffset form = Ui.BehindLicenceCheck(() => new frmRasterOffset());
            Ui.Click(form, "btnInputFile_Click", Ui.OpenFiles(folder + "/a.tif"));
            Ui.Click(form, "btnOutput_Click", Ui.ChooseFolder(folder + "/out"));
            // 120 is not in the list, so nothing reaches the output folder.
            Ui.Type((ComboBox)Ui.Field(form, "comboCenLine"), "120");

            Assert.Equal(new[] { "请选择坐标系统参数！或参数填写有误！" }, Ui.Click(form, "btnOK_Click"));
            Assert.False(File.Exists(folder + "/out/a.tif"));
        }

        [Fact]
        public void ARasterWithoutACoordinateSystemStops()
        {
            string folder = Data.NewFolder();
            Data.Raster(folder + "/bare.tif", null, 500000, 3000000, 10);
            frmRasterOffset form = Ui.BehindLicenceCheck(() => new frmRasterOffset());
            Ui.Click(form, "btnInputFile_Click", Ui.OpenFiles(folder + "/bare.tif"));
            Ui.Click(form, "btnOutput_Click", Ui.ChooseFolder(folder));

            Assert.Equal("bare.tif没有坐标信息，请先设定好影像的坐标信息！", Ui.Click(form, "btnOK_Click")[0]);
            // The check comes before the raster is copied to Temp/tmpRD.tif.
            Assert.False(File.Exists(folder + "/Temp/tmpRD.tif"));
        }

        [Fact]
        public void NoInputFilesOrNoOutputFolderStops()
        {
            string folder = Data.NewFolder();
            Data.Raster(folder + "/a.tif", Cm114, 500000, 3000000, 10);
            frmRasterOffset form = Ui.BehindLicenceCheck(() => new frmRasterOffset());
            // Missing input is reported before a missing output folder.
            Assert.Equal("未指定待转换图层！", Ui.Click(form, "btnOK_Click")[0]);
            Ui.Click(form, "btnInputFile_Click", Ui.OpenFiles(folder + "/a.tif"));

            Assert.Equal("未指定输出路径！", Ui.Click(form, "btnOK_Click")[0]);
            // The stop for a missing output folder is logged as a failed layer.
            Assert.Contains("处理完成！总数：1 成功：0 失败：1", File.ReadAllText(folder + "/Log/log.txt"));
        }

        [Fact]
        public void ViewLogCreatesTheLogBeforeAnyConversion()
        {
            string folder = Data.NewFolder();
            frmRasterOffset form = Ui.BehindLicenceCheck(() => new frmRasterOffset());
            Ui.Click(form, "btnViewLog_Click");
            // Viewing the log creates the file even when nothing has been converted.
            Assert.True(File.Exists(folder + "/Log/log.txt"));
        }
    }
}
