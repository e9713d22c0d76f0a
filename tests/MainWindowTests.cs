/*
 * Drives frmMain through its handlers, called by name, and through its map control's mouse
 * methods. Each test gets a fresh folder and a new form from the field initialisers and
 * constructor. Layers are written in the Xian 1980 3-degree GK zone at 114E before the handlers
 * run. The tests check the map's layers, its current tool, the status label, whether the menu
 * items are enabled and the messages each handler returns. MeasureTests calls Measure's functions
 * directly on coordinate arrays padded to 20000 entries.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using Xunit;

namespace ShapeMove.Tests
{
    /// <summary>The main window's jobs, through its own handlers and the map control's mouse input, behind its licence check.</summary>
    public class MainWindowTests
    {
        const esriSRProjCS4Type Cm114 = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
        /// <summary>
        /// xUnit creates a new instance for each test, so this initialiser gives every test its own
        /// folder before the constructor builds the form.
        /// </summary>
        readonly string folder = Data.NewFolder();
        readonly frmMain form;
        readonly AxMapControl map;

        public MainWindowTests()
        {
            form = Ui.BehindLicenceCheck(() => new frmMain());
            map = form.mapcon;
        }

        string Layer(string name, esriGeometryType type, params IGeometry[] shapes)
        {
            // Every layer is defined in the 114E zone, so the offset and measuring code treat its
            // coordinates as already in that zone.
            string path = Data.Shapefile(folder + "/" + name + ".shp", type, Cm114, shapes);
            form.ShowAllLayers(new[] { path });
            return path;
        }

        /// <summary>A layer whose extent is the map control's size, so that a pixel (x, y) is the map point (500000 + x, 3000000 + height - y).</summary>
        void FittedLayer()
        {
            // The diagonal from (500000, 3000000) to (500000 + width, 3000000 + height) is the
            // layer's whole extent. With it, one pixel is one metre, which is what the measuring
            // tests rely on.
            Layer("fit", esriGeometryType.esriGeometryPolyline, Data.Shape(false, 500000, 3000000, 500000 + map.ClientSize.Width, 3000000 + map.ClientSize.Height));
        }

        static void Mouse(Control control, string method, MouseButtons button, int x, int y)
        {
            // A double click gets a click count of 2 and any other event gets 1; the wheel delta
            // is always 0.
            Ui.Call(control, method, new MouseEventArgs(button, method == "OnMouseDoubleClick" ? 2 : 1, x, y, 0));
        }

        /// <summary>A right click whose handler runs to its last line, where it shows a menu: under Mono that needs the closed window's handle.</summary>
        static void RightClick(Control control, int x, int y)
        {
            // Record.Exception captures whatever the handler throws, so the assertion fails if the
            // handler throws nothing or throws something else, for example when it returns before
            // reaching the menu.
            Exception e = Record.Exception(() => Mouse(control, "OnMouseDown", MouseButtons.Right, x, y));
            Assert.IsType<ObjectDisposedException>(Assert.IsType<TargetInvocationException>(e).InnerException);
        }

        /// <summary>Clicks at the first point with the current tool, then at the others, double clicking the last; returns the messages.</summary>
        string[] Track(params int[] xy)
        {
            // The steps cover points 1 to n-1, and the last step also double clicks. Track(10, 10,
            // 13, 10, 13, 14) presses at (10, 10), then at (13, 10), then presses and double
            // clicks at (13, 14).
            Func<bool>[] steps = Enumerable.Range(1, xy.Length / 2 - 1).Select(i => (Func<bool>)(() =>
            {
                Mouse(map, "OnMouseDown", MouseButtons.Left, xy[2 * i], xy[2 * i + 1]);
                if (i == xy.Length / 2 - 1)
                    Mouse(map, "OnMouseDoubleClick", MouseButtons.Left, xy[2 * i], xy[2 * i + 1]);
                return true;
            })).ToArray();
            // The first point's press is passed apart from the steps, because it is the press that
            // starts the drawing.
            return Ui.Run(() => Mouse(map, "OnMouseDown", MouseButtons.Left, xy[0], xy[1]), steps).ToArray();
        }

        [Fact]
        public void OverlayAddsEachShapefileOffset()
        {
            string a = Data.Shapefile(folder + "/a.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000));
            Ui.Click(form, "TSOpen_Click", Ui.OpenFiles(a));
            IFeatureLayer layer = (IFeatureLayer)map.get_Layer(0);
            Assert.Equal("a叠加", layer.Name);
            // The point (500000, 3000000) becomes 500000 × 0.99998 + 40 = 500030 and 3000000 ×
            // 0.99998 + 40 = 2999980.
            Assert.Equal(new[] { 500000 * 0.99998 + 40, 3000000 * 0.99998 + 40 }, Data.Vertices(Data.Rows(layer.FeatureClass)[0].Shape)[0]);
        }

        [Fact]
        public void ClearAndDeleteAllLayersEmptyTheMap()
        {
            Layer("a", esriGeometryType.esriGeometryPoint, Data.Point(500000, 3000000));
            Layer("b", esriGeometryType.esriGeometryPoint, Data.Point(500000, 3000000));
            // The layer added last sits at index 0.
            Assert.Equal(new[] { "b", "a" }, new[] { map.get_Layer(0).Name, map.get_Layer(1).Name });
            Ui.Click(form, "TSClear_Click");
            Assert.Equal(0, map.LayerCount);
            Layer("a", esriGeometryType.esriGeometryPoint, Data.Point(500000, 3000000));
            form.DeleteAllLayers();
            Assert.Equal(0, map.LayerCount);
        }

        [Fact]
        public void MeasuringToolsShowTheLengthAndTheAreaDrawn()
        {
            Ui.Click(form, "TSMLength_Click");
            // With no layer on the map, the click sets no tool.
            Assert.Null(map.CurrentTool);
            FittedLayer();

            Ui.Click(form, "TSMLength_Click");
            Assert.IsType<MeasureTool>(map.CurrentTool);
            // On the fitted layer one pixel is one metre, so the track (10,10)-(13,10)-(13,14)
            // measures 3 + 4 = 7.
            Assert.Equal(new[] { "测量总距离:7.000000 米" }, Track(10, 10, 13, 10, 13, 14));
            // The right click ends measuring and leaves the map with no tool.
            RightClick(map, 10, 10);
            Assert.Null(map.CurrentTool);

            Ui.Click(form, "TSMArea_Click");
            Assert.IsType<AreaTool>(map.CurrentTool);
            // The same three points enclose a right triangle with legs 3 and 4, so its area is 3 ×
            // 4 / 2 = 6.
            Assert.Equal(new[] { "测量面积：6.00 平方米" }, Track(10, 10, 13, 10, 13, 14));
        }

        [Fact]
        public void MovingTheMouseShowsMapCoordinates()
        {
            FittedLayer();
            Mouse(map, "OnMouseMove", MouseButtons.None, 10, 20);
            // The pixel (10, 20) maps to x 500010 and y 3000000 + height - 20, and the label shows
            // each with five decimals.
            Assert.Equal("500010.00000," + (3000000 + map.ClientSize.Height - 20).ToString("0.00000"), ((ToolStripStatusLabel)Ui.Field(form, "TSLabel")).Text);
        }

        [Fact]
        public void LayerMenuShowsTheAttributeTableAndDeletesTheLayer()
        {
            Layer("a", esriGeometryType.esriGeometryPoint, Data.Point(500000, 3000000), Data.Point(500001, 3000001));
            // The attribute-table and delete items act on the layer, which this right click on the
            // table of contents chooses.
            RightClick((Control)Ui.Field(form, "axTOCControl1"), 5, 5);

            Ui.Click(form, "打开属性表ToolStripMenuItem_Click");
            frmData table = Application.OpenForms.OfType<frmData>().Single();
            // The grid's placeholder row for new entries is skipped, and each cell is read as a
            // string: OID, shape type, NAME, CODE.
            string[][] rows = table.gridData.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToArray();
            // The table is closed before the assertion, so a failing test does not leave the
            // window open for the next one.
            table.Close();
            Assert.Equal(new[] { new[] { "0", "esriGeometryPoint", "f0", "0" }, new[] { "1", "esriGeometryPoint", "f1", "1" } }, rows);

            Ui.Click(form, "删除图层ToolStripMenuItem_Click");
            Assert.Equal(0, map.LayerCount);
        }

        [Fact]
        public void MapMenuMeasuresTheSelectedFeatureByItsType()
        {
            ToolStripItem length = (ToolStripItem)Ui.Field(form, "TSLength"), area = (ToolStripItem)Ui.Field(form, "TSArea");
            // The triangle has legs 3 and 4 and a hypotenuse of 5, which gives a perimeter of 12
            // and an area of 6.
            Layer("triangle", esriGeometryType.esriGeometryPolygon, Data.Shape(true, 500000, 3000000, 500003, 3000000, 500003, 3000004, 500000, 3000000));
            RightClick(map, 10, 10);
            // With nothing selected, neither measuring item is enabled.
            Assert.False(length.Enabled || area.Enabled);

            IFeatureLayer polygons = (IFeatureLayer)map.get_Layer(0);
            map.Map.SelectFeature(polygons, Data.Rows(polygons.FeatureClass)[0]);
            RightClick(map, 10, 10);
            Assert.True(length.Enabled && area.Enabled);
            Assert.Equal(new[] { "周长:12.000000 米" }, Ui.Click(form, "TSLength_Click"));
            Assert.Equal(new[] { "面积:6.000 平方米" }, Ui.Click(form, "TSArea_Click"));

            Ui.Click(form, "清除选择ToolStripMenuItem_Click");
            Assert.Null(((IEnumFeature)map.Map.FeatureSelection).Next());
            // This polyline runs 3 then 4, so only the length item is enabled and it reports 7.
            Layer("line", esriGeometryType.esriGeometryPolyline, Data.Shape(false, 500000, 3000000, 500003, 3000000, 500003, 3000004));
            IFeatureLayer lines = (IFeatureLayer)map.get_Layer(0);
            map.Map.SelectFeature(lines, Data.Rows(lines.FeatureClass)[0]);
            RightClick(map, 10, 10);
            Assert.True(length.Enabled && !area.Enabled);
            Assert.Equal(new[] { "总长度:7.000000 米" }, Ui.Click(form, "TSLength_Click"));

            map.Map.ClearSelection();
            Layer("point", esriGeometryType.esriGeometryPoint, Data.Point(500000, 3000000));
            IFeatureLayer points = (IFeatureLayer)map.get_Layer(0);
            map.Map.SelectFeature(points, Data.Rows(points.FeatureClass)[0]);
            RightClick(map, 10, 10);
            // A selected point has neither a length nor an area, so both items stay disabled.
            Assert.False(length.Enabled || area.Enabled);

            IRasterLayer raster = new RasterLayerClass();
            raster.CreateFromDataset(Data.OpenRaster(Data.Raster(folder + "/r.tif", Cm114, 500000, 3000000, 10)));
            map.AddLayer(raster);
            // Both items are switched on beforehand, so the assertion shows that the right click
            // itself turned them off once the raster layer lies on top.
            length.Enabled = area.Enabled = true;
            RightClick(map, 10, 10);
            Assert.False(length.Enabled || area.Enabled);

            // a raster layer is known by its type, not by the extension in its name
            raster.Name = "影像";
            length.Enabled = area.Enabled = true;
            RightClick(map, 10, 10);
            Assert.False(length.Enabled || area.Enabled);
            // The raster on top does not stop the measuring tool from being chosen.
            Ui.Click(form, "TSMLength_Click");
            Assert.IsType<MeasureTool>(map.CurrentTool);
        }

        [Fact]
        public void MapMenuMeasuresAFeatureOfMoreThan20000Vertices()
        {
            // 20001 points 0.00015 apart run along the bottom edge, followed by (500003, 3000004)
            // and the closing point: 20003 vertices, more than the 20000 that Measure's arrays
            // hold. Perimeter and area must still come out as 12 and 6.
            double[] xy = Enumerable.Range(0, 20001).SelectMany(i => new[] { 500000 + 3.0 * i / 20000, 3000000 }).Concat(new double[] { 500003, 3000004, 500000, 3000000 }).ToArray();
            Layer("triangle", esriGeometryType.esriGeometryPolygon, Data.Shape(true, xy));
            IFeatureLayer polygons = (IFeatureLayer)map.get_Layer(0);
            map.Map.SelectFeature(polygons, Data.Rows(polygons.FeatureClass)[0]);
            RightClick(map, 10, 10);
            Assert.Equal(new[] { "周长:12.000000 米" }, Ui.Click(form, "TSLength_Click"));
            Assert.Equal(new[] { "面积:6.000 平方米" }, Ui.Click(form, "TSArea_Click"));
        }

        /// <summary>Each dialog closes at its own licence check; showing the closed dialog then throws, as on Windows.</summary>
        [Fact]
        public void ConversionMenusOpenTheDialogsBehindTheirOwnLicenceChecks()
        {
            foreach (string handler in new[] { "TSTrans_Click", "TSRaster_Click" })
            {
                // Each handler's exception is recorded inside the licence-check call, and its
                // inner exception has to be ObjectDisposedException.
                Exception shown = Ui.BehindLicenceCheck(() => Record.Exception(() => Ui.Call(form, handler, null, EventArgs.Empty)));
                Assert.IsType<ObjectDisposedException>(shown.InnerException);
            }
        }
    }

    /// <summary>Measure's public calls, as the window and the tools call them.</summary>
    public class MeasureTests
    {
        static double[] Points(params double[] values)
        {
            // The values are padded with zeros to 20000; more than 20000 values would give a
            // negative array length, which throws OverflowException.
            return values.Concat(new double[20000 - values.Length]).ToArray();
        }

        [Fact]
        public void The114ZoneIsMeasuredAsItIs()
        {
            double length, area, perimeter;
            Measure measure = new Measure();
            // The triangle (0,0)-(3,0)-(3,4) measures 3 + 4 = 7 as a polyline, 6 as an area and 12
            // as a polygon, which also closes the edge of length 5. Each call returns 1.
            Assert.Equal(1, measure.getPolylineLength(1, 0, 114, Points(0, 3, 3), Points(0, 0, 4), 3, out length));
            Assert.Equal(1, measure.getArea(1, 0, 114, Points(0, 3, 3), Points(0, 0, 4), 3, out area));
            Assert.Equal(1, measure.getPolygonLength(1, 0, 114, Points(0, 3, 3), Points(0, 0, 4), 3, out perimeter));
            Assert.Equal(new[] { 7.0, 6.0, 12.0 }, new[] { length, area, perimeter });
        }

        /// <summary>North of 45 degrees the footpoint latitude's iteration swings about its value before it settles.</summary>
        [Theory]
        [InlineData(3000000)]
        [InlineData(5500000)]
        public void AnotherZoneIsCarriedIntoThe114Zone(double north)
        {
            // The Xian 1980 spheroid (6378140, 1/298.257) projected as Transverse Mercator with
            // scale 1 and false easting 500000, at the central meridian cm.
            Func<int, CoordinateSystem> zone = cm => (CoordinateSystem)new CoordinateSystemFactory().CreateFromWkt(
                "PROJCS[\"GK\",GEOGCS[\"GCS_Xian_1980\",DATUM[\"D_Xian_1980\",SPHEROID[\"Xian_1980\",6378140.0,298.257]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],"
                + "PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"False_Easting\",500000.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\"," + cm + "],PARAMETER[\"Scale_Factor\",1.0],PARAMETER[\"Latitude_Of_Origin\",0.0],UNIT[\"Meter\",1.0]]");
            MathTransform to114 = new CoordinateTransformationFactory().CreateFromCoordinateSystems(zone(111), zone(114)).MathTransform;
            double[] x = { 600000, 601000, 601000 }, y = { north, north, north + 1000 };
            double[][] carried = Enumerable.Range(0, 3).Select(i => to114.Transform(new[] { x[i], y[i] })).ToArray();
            // The shoelace formula applied to the three points after carrying them into the 114E
            // zone; this is the area that getArea must match.
            double expected = Math.Abs(carried[0][0] * (carried[1][1] - carried[2][1]) + carried[1][0] * (carried[2][1] - carried[0][1]) + carried[2][0] * (carried[0][1] - carried[1][1])) / 2;

            double area;
            new Measure().getArea(1, 0, 111, Points(x), Points(y), 3, out area);

            Assert.Equal(expected, area, 2);
            // In the 111E zone the legs are 1000 each, which gives 500000; the area must differ
            // from that to whole metres, so it has to be measured after carrying, not before.
            Assert.NotEqual(500000, area, 0);
        }

        [Fact]
        public void TooFewPointsMeasureNothing()
        {
            double length, area, perimeter;
            Measure measure = new Measure();
            // One point for a polyline and two for a polygon are too few, so each call returns 0
            // and sets its result to 0.
            Assert.Equal(0, measure.getPolylineLength(1, 0, 114, Points(0), Points(0), 1, out length));
            Assert.Equal(0, measure.getArea(1, 0, 114, Points(0, 3), Points(0, 0), 2, out area));
            Assert.Equal(0, measure.getPolygonLength(1, 0, 114, Points(0, 3), Points(0, 0), 2, out perimeter));
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { length, area, perimeter });
        }
    }
}
