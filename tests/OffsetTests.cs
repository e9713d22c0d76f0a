/*
 * Calls GDOffset's ToGdlayer and ReverseGdlayer directly on shapefiles written to a fresh folder.
 * Offset asserts that ToGdlayer returns 1 and hands back the class it returns through the ref
 * argument. In the 114E zone the expected output is each coordinate × 0.99998 + 40. For another
 * zone, the input is carried to 114E with ProjNet, moved there, carried back, and then compared.
 * Failures must return 0 and leave the output null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using libOffset;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using Xunit;

namespace ShapeMove.Tests
{
    /// <summary>libOffset.GDOffset as frmMain and frmOffset call it, on shapefiles on disk.</summary>
    public class OffsetTests
    {
        const esriSRProjCS4Type Cm114 = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
        const esriSRProjCS4Type Cm117 = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_117E;

        static IFeatureClass Offset(string path, int projType, double centralMeridian)
        {
            IFeatureClass result = null;
            // The result starts at null and is filled in through ref. The 0 argument is passed as
            // the frmMain and frmOffset callers pass it.
            Assert.Equal(1, new GDOffset().ToGdlayer(Data.Open(path), projType, 0, centralMeridian, ref result));
            return result;
        }

        [Fact]
        public void ToGdlayerScalesAndMovesEachGeometryTypeAndKeepsAttributes()
        {
            string folder = Data.NewFolder();
            string points = Data.Shapefile(folder + "/points.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000), Data.Point(501000, 3002000));
            string lines = Data.Shapefile(folder + "/lines.shp", esriGeometryType.esriGeometryPolyline, Cm114, Data.Shape(false, 500000, 3000000, 500300, 3000400, 500300, 3001000));
            string polygons = Data.Shapefile(folder + "/polygons.shp", esriGeometryType.esriGeometryPolygon, Cm114, Data.Shape(true, 500000, 3000000, 500300, 3000000, 500000, 3000400, 500000, 3000000));
            MultipointClass multipoint = new MultipointClass();
            multipoint.Parts.Add(new List<PointClass> { (PointClass)Data.Point(500000, 3000000), (PointClass)Data.Point(500300, 3000400) });
            // The multipoint is built by adding its points as a single part, as Data.Shape does
            // for lines.
            string multipoints = Data.Shapefile(folder + "/multipoints.shp", esriGeometryType.esriGeometryMultipoint, Cm114, multipoint);

            foreach (string path in new[] { points, lines, polygons, multipoints })
            {
                IFeature[] input = Data.Rows(Data.Open(path)).ToArray();
                IFeatureClass output = Offset(path, 1, 114);
                IFeature[] rows = Data.Rows(output).ToArray();
                Assert.Equal(input.Length, rows.Length);
                for (int i = 0; i < rows.Length; i++)
                {
                    // Every vertex of every geometry type goes through the same map; (500300,
                    // 3000400) becomes (500324, 3000380).
                    double[][] expected = Data.Vertices(input[i].Shape).Select(v => new[] { v[0] * 0.99998 + 40, v[1] * 0.99998 + 40 }).ToArray();
                    double[][] actual = Data.Vertices(rows[i].Shape);
                    Assert.Equal(expected.Length, actual.Length);
                    for (int v = 0; v < actual.Length; v++)
                    {
                        Assert.Equal(expected[v][0], actual[v][0], 6);
                        Assert.Equal(expected[v][1], actual[v][1], 6);
                    }
                    // Attributes are found by name, since the output may order its fields
                    // differently from the input.
                    Assert.Equal("f" + i, rows[i].get_Value(output.Fields.FindField("NAME")));
                    Assert.Equal(i, rows[i].get_Value(output.Fields.FindField("CODE")));
                }
                // FindField returns -1 when a field is absent, so points must have neither a
                // length nor an area field.
                int length = output.Fields.FindField("s_length"), area = output.Fields.FindField("s_area");
                if (path == points)
                    Assert.True(length < 0 && area < 0);
                if (path == lines)
                    Assert.Equal(1100 * 0.99998, (double)rows[0].get_Value(length), 6);
                if (path == polygons)
                {
                    Assert.Equal(1200 * 0.99998, (double)rows[0].get_Value(length), 6);
                    // The 300-400-500 triangle has a perimeter of 1200 and an area of 60000; area
                    // scales by the square of 0.99998.
                    Assert.Equal(60000 * 0.99998 * 0.99998, (double)rows[0].get_Value(area), 4);
                }
            }
        }

        [Fact]
        public void ReverseGdlayerGivesBackTheInput()
        {
            string folder = Data.NewFolder();
            string lines = Data.Shapefile(folder + "/lines.shp", esriGeometryType.esriGeometryPolyline, Cm114, Data.Shape(false, 500000, 3000000, 500300, 3000400));
            IFeatureClass back;
            // Reversing the offset output must give back the input vertices to six decimals, with
            // the attributes kept.
            Assert.Equal(1, new GDOffset().ReverseGdlayer(Offset(lines, 1, 114), 1, 0, 114, out back));
            double[][] vertices = Data.Vertices(Data.Rows(back)[0].Shape);
            Assert.Equal(500000, vertices[0][0], 6);
            Assert.Equal(3000400, vertices[1][1], 6);
            Assert.Equal("f0", Data.Rows(back)[0].get_Value(back.Fields.FindField("NAME")));
        }

        /// <summary>Projected to the 114E zone, offset there, and projected back to 117E, as ProjNET carries points.</summary>
        static void AssertOffsetIn114Zone(string input, IFeatureClass output)
        {
            CoordinateSystemFactory factory = new CoordinateSystemFactory();
            // "Gauss_Kruger" is replaced with "Transverse_Mercator" so that ProjNet can read the
            // projection names in these .prj files.
            Func<string, CoordinateSystem> read = path => (CoordinateSystem)factory.CreateFromWkt(File.ReadAllText(path).Replace("Gauss_Kruger", "Transverse_Mercator"));
            // The 114E zone is read from Temp/tmpFC.prj under the current folder, where the
            // conversion writes the class it projects.
            CoordinateSystem zone117 = read(Path.ChangeExtension(input, ".prj")), zone114 = read(Path.Combine(Environment.CurrentDirectory, "Temp", "tmpFC.prj"));
            Assert.Contains("117", zone117.Name);
            Assert.Contains("114", zone114.Name);
            CoordinateTransformationFactory transformations = new CoordinateTransformationFactory();
            MathTransform to114 = transformations.CreateFromCoordinateSystems(zone117, zone114).MathTransform;
            MathTransform back = transformations.CreateFromCoordinateSystems(zone114, zone117).MathTransform;
            double[] original = Data.Vertices(Data.Rows(Data.Open(input))[0].Shape)[0];
            // The offset is applied in 114E coordinates, and only then carried back to 117E.
            double[] moved = to114.Transform(original).Select(c => c * 0.99998 + 40).ToArray();
            double[] expected = back.Transform(moved);
            double[] actual = Data.Vertices(Data.Rows(output)[0].Shape)[0];
            Assert.Equal(expected[0], actual[0], 4);
            Assert.Equal(expected[1], actual[1], 4);
            // The actual value must differ, to one decimal, from an offset made directly in the
            // 117E zone, which shows the detour through 114E took place.
            Assert.NotEqual(original[0] * 0.99998 + 40, actual[0], 1);
        }

        [Fact]
        public void ToGdlayerOffsetsAnotherZoneInThe114Zone()
        {
            string folder = Data.NewFolder();
            string points = Data.Shapefile(folder + "/points.shp", esriGeometryType.esriGeometryPoint, Cm117, Data.Point(480000, 3100000));
            AssertOffsetIn114Zone(points, Offset(points, 1, 117));
        }

        [Fact]
        public void ToGdlayerDefinesTheZoneOfAnInputWithoutOne()
        {
            string folder = Data.NewFolder();
            string points = Data.Shapefile(folder + "/points.shp", esriGeometryType.esriGeometryPoint, null, Data.Point(480000, 3100000));
            // Without a .prj the shapefile's spatial reference reads as "Unknown".
            Assert.Equal("Unknown", ((IGeoDataset)Data.Open(points)).SpatialReference.Name);
            IFeatureClass output = Offset(points, 1, 117);
            // The undefined input has no .prj to read, so a copy defined in 117E supplies the zone
            // the expected values are computed from.
            Data.Shapefile(folder + "/defined.shp", esriGeometryType.esriGeometryPoint, Cm117, Data.Point(480000, 3100000));
            AssertOffsetIn114Zone(folder + "/defined.shp", output);
        }

        [Fact]
        public void ToGdlayerAndReverseGdlayerReportAFailedStep()
        {
            string folder = Data.NewFolder();
            // Deleting the Prj folder that NewFolder copied in makes a step fail for these
            // arguments, so both calls must report 0.
            Directory.Delete(folder + "/Prj", true);
            IFeatureClass input = Data.Open(Data.Shapefile(folder + "/points.shp", esriGeometryType.esriGeometryPoint, Cm114, Data.Point(500000, 3000000))), output = null;
            Assert.Equal(0, new GDOffset().ToGdlayer(input, 2, 0, 0, ref output));
            Assert.Null(output);
            Assert.Equal(0, new GDOffset().ReverseGdlayer(input, 2, 0, 0, out output));
            Assert.Null(output);
        }

        [Fact]
        public void ToGdlayerGivesAnEmptyClassForAnEmptyOne()
        {
            string folder = Data.NewFolder();
            // With no shapes given, the shapefile has no rows, and the output must also have none.
            string empty = Data.Shapefile(folder + "/empty.shp", esriGeometryType.esriGeometryPolygon, Cm114);
            Assert.Equal(0, Offset(empty, 1, 114).FeatureCount(null));
        }
    }
}
