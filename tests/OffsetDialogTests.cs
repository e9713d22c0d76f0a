/*
 * Drives frmOffset, the batch conversion dialog, through its handlers called by name. Each test
 * writes input shapefiles into a fresh folder, builds the dialog, chooses the inputs with
 * btnInputFile_Click and chooses the output folder through the frmBatch window. It then presses OK
 * and checks the messages returned, the shapefiles written and Log/log.txt in the current folder.
 * Dialog actions are passed after the handler name, in the order the click opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dlgOffset;
using ESRI.ArcGIS.Geometry;
using Xunit;

namespace ShapeMove.Tests
{
    /// <summary>The 矢量转换 dialog, driven behind its licence check.</summary>
    public class OffsetDialogTests
    {
        const esriSRProjCS4Type Cm114 = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;

        static void ChooseOutputFolder(frmOffset form, string folder)
        {
            // The batch window's output button is pressed, the folder is chosen in the dialog it
            // opens, and then the batch window is closed.
            Ui.Click(form, "btnBatch_Click",
                Ui.On<frmBatch>(batch => ((Button)Ui.Field(batch, "btnOutput")).PerformClick()),
                Ui.ChooseFolder(folder),
                Ui.On<frmBatch>(batch => batch.Close()));
        }

        [Fact]
        public void OkSavesEachConvertedLayerInTheOutputFolder()
        {
            string folder = Data.NewFolder();
            Directory.CreateDirectory(folder + "/out");
            string a = Data.Shapefile(folder + "/a.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000));
            string b = Data.Shapefile(folder + "/b.shp", esriGeometryType.esriGeometryPolyline, Cm114, Data.Shape(false, 500000, 3000000, 500300, 3000400));
            frmOffset form = Ui.BehindLicenceCheck(() => new frmOffset());
            Ui.Click(form, "btnInputFile_Click", Ui.OpenFiles(a, b));
            ChooseOutputFolder(form, folder + "/out");

            string message = Ui.Click(form, "btnOK_Click").Single();

            Assert.StartsWith("处理结束！共耗时：", message);
            Assert.EndsWith("秒", message);
            // The point (500000, 3000000) is written as (500030, 2999980), which is each
            // coordinate × 0.99998 + 40.
            Assert.Equal(new[] { 500000 * 0.99998 + 40, 3000000 * 0.99998 + 40 }, Data.Vertices(Data.Rows(Data.Open(folder + "/out/a.shp"))[0].Shape)[0]);
            // Index 4 is the first field after the four written by Data.Shapefile; the segment
            // from (500000, 3000000) to (500300, 3000400) is 500 long, so it reads 499.99.
            Assert.Equal(500 * 0.99998, (double)Data.Rows(Data.Open(folder + "/out/b.shp"))[0].get_Value(4), 6);
            // The log is written under the current folder that NewFolder set, not under the output
            // folder.
            string log = File.ReadAllText(folder + "/Log/log.txt");
            Assert.Contains("图层 a 转换完成！", log);
            Assert.Contains("图层 b 转换完成！", log);
            Assert.Contains("处理完成！总数：2 成功：2 失败：0", log);
        }

        [Fact]
        public void AnInputThatIsNotAShapefileIsCountedAsFailed()
        {
            string folder = Data.NewFolder();
            string a = Data.Shapefile(folder + "/a.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000));
            // A text file is given as the second input, so the batch holds one valid and one
            // invalid entry.
            File.WriteAllText(folder + "/notes.txt", "not a shapefile");
            frmOffset form = Ui.BehindLicenceCheck(() => new frmOffset());
            Ui.Click(form, "btnInputFile_Click", Ui.OpenFiles(a, folder + "/notes.txt"));
            ChooseOutputFolder(form, Directory.CreateDirectory(folder + "/out").FullName);

            string[] messages = Ui.Click(form, "btnOK_Click").ToArray();

            // The error message comes before the closing message, and the log counts 2 in total, 1
            // success and 1 failure.
            Assert.Equal("图层 a转换错误！", messages[0]);
            Assert.StartsWith("处理结束！共耗时：", messages[1]);
            Assert.Contains("处理完成！总数：2 成功：1 失败：1", File.ReadAllText(folder + "/Log/log.txt"));
        }

        [Fact]
        public void NoInputFilesStops()
        {
            string folder = Data.NewFolder();
            frmOffset form = Ui.BehindLicenceCheck(() => new frmOffset());
            ChooseOutputFolder(form, Directory.CreateDirectory(folder + "/out").FullName);

            // With an output folder but no input files, OK returns this message first.
            Assert.Equal("未指定输出路径！", Ui.Click(form, "btnOK_Click")[0]);
        }

        [Fact]
        public void AMeridianNotListedStopsBeforeConverting()
        {
            string folder = Data.NewFolder();
            string a = Data.Shapefile(folder + "/a.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000));
            frmOffset form = Ui.BehindLicenceCheck(() => new frmOffset());
            Ui.Click(form, "btnInputFile_Click", Ui.OpenFiles(a));
            ChooseOutputFolder(form, Directory.CreateDirectory(folder + "/out").FullName);
            // The meridian 120 is typed into the combo box, which is not among the listed
            // meridians, so OK must stop before any output is written.
            Ui.Type((ComboBox)Ui.Field(form, "comboCenLine"), "120");

            Assert.Equal(new[] { "请选择坐标系统参数！或参数填写有误！" }, Ui.Click(form, "btnOK_Click"));
            Assert.False(File.Exists(folder + "/out/a.shp"));
        }

        [Fact]
        public void BatchImportListsEveryShapefileUnderAFolderAndClearEmptiesTheList()
        {
            string folder = Data.NewFolder();
            Directory.CreateDirectory(folder + "/in/sub");
            Data.Shapefile(folder + "/in/x.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000));
            Data.Shapefile(folder + "/in/sub/y.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000));
            frmOffset form = Ui.BehindLicenceCheck(() => new frmOffset());
            ListView list = (ListView)Ui.Field(form, "lstView");
            // The value -1 marks a callback that never ran, so the assertion below also proves the
            // folder dialog was shown.
            int browsable = -1;

            Ui.Click(form, "btnBatch_Click",
                Ui.On<frmBatch>(batch => ((Button)Ui.Field(batch, "btnInputFolder")).PerformClick()),
                Ui.Answer<FolderBrowserDialog>(dialog => browsable = ((TreeView)Ui.Field(dialog, "folderBrowserTreeView")).Nodes[0].Nodes.Count),
                Ui.ChooseFolder(folder + "/in"),
                Ui.On<frmBatch>(batch => batch.Close()));

            Assert.True(browsable > 0, "the folder dialog offers no folders to browse");
            // The shapefile in the subfolder is listed too, so the import searches below the
            // chosen folder.
            Assert.Equal(new[] { "x.shp", "y.shp" }, list.Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text)).OrderBy(n => n));
            // Each item holds a full path that exists on disk, not just a file name.
            Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.True(File.Exists(i.Text)));
            Ui.Click(form, "btnClear_Click");
            Assert.Empty(list.Items);
        }
    }
}
