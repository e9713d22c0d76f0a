// Stand-in for ArcGIS Engine's spatial references (ESRI.ArcGIS.Geometry): the factory codes the
// program passes, .prj files read and written as WKT, and transformations handed on to ProjNET.
using System;
using System.IO;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>Factory codes of the projected systems (their well-known IDs).</summary>
    public enum esriSRProjCS4Type
    {
        /// <summary>
        /// ArcGIS's enum lists many more projected systems; this stub defines only these six codes.
        /// </summary>
        esriSRProjCS_Xian1980_3_Degree_GK_CM_111E = 2382,
        esriSRProjCS_Xian1980_3_Degree_GK_CM_114E = 2383,
        esriSRProjCS_Xian1980_3_Degree_GK_CM_117E = 2384,
        esriSRProjCS_Beijing1954_3_Degree_GK_CM_111E = 2434,
        esriSRProjCS_Beijing1954_3_Degree_GK_CM_114E = 2435,
        esriSRProjCS_Beijing1954_3_Degree_GK_CM_117E = 2436
    }

    public enum esriSRGeoCS3Type
    {
        esriSRGeoCS_Xian1980 = 4610
    }

    public enum esriSRGeoCSType
    {
        esriSRGeoCS_WGS1984 = 4326
    }

    /// <summary>
    /// The real ISpatialReference also exposes FactoryCode, domain and precision members; this stub
    /// keeps only Name.
    /// </summary>
    public interface ISpatialReference
    {
        string Name { get; }
    }

    public interface ISpatialReferenceFactory
    {
        /// <summary>
        /// ArcGIS's factory interface also creates systems from factory codes
        /// (CreateProjectedCoordinateSystem, CreateGeographicCoordinateSystem); this stub offers
        /// only the .prj reader.
        /// </summary>
        ISpatialReference CreateESRISpatialReferenceFromPRJFile(string prjFile);
    }

    public class SpatialReferenceEnvironmentClass : ISpatialReferenceFactory
    {
        public ISpatialReference CreateESRISpatialReferenceFromPRJFile(string prjFile)
        {
            return WktSpatialReference.FromWkt(File.ReadAllText(prjFile));
        }
    }

    /// <summary>A coordinate system held as WKT; "Unknown" where a dataset has none.</summary>
    internal sealed class WktSpatialReference : ISpatialReference
    {
        internal static readonly WktSpatialReference Unknown = new WktSpatialReference("Unknown", null, null);

        const string GeogcsWkt = "GEOGCS[\"GCS_{0}\",DATUM[\"D_{0}\",SPHEROID[\"{1}\",{2},{3}]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]";
        const string ProjcsWkt = "PROJCS[\"{0}_3_Degree_GK_CM_{1}E\",{2},PROJECTION[\"Gauss_Kruger\"],PARAMETER[\"False_Easting\",500000.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\",{1}.0],PARAMETER[\"Scale_Factor\",1.0],PARAMETER[\"Latitude_Of_Origin\",0.0],UNIT[\"Meter\",1.0]]";
        static readonly string Xian1980 = string.Format(GeogcsWkt, "Xian_1980", "Xian_1980", "6378140.0", "298.257");
        static readonly string Beijing1954 = string.Format(GeogcsWkt, "Beijing_1954", "Krasovsky_1940", "6378245.0", "298.3");
        static readonly string Wgs1984 = string.Format(GeogcsWkt, "WGS_1984", "WGS_1984", "6378137.0", "298.257223563");

        public string Name { get; private set; }
        internal string Wkt { get; private set; }
        internal CoordinateSystem System { get; private set; }

        WktSpatialReference(string name, string wkt, CoordinateSystem system)
        {
            Name = name;
            Wkt = wkt;
            System = system;
        }

        internal static WktSpatialReference FromWkt(string wkt)
        {
            if (string.IsNullOrWhiteSpace(wkt))
                return Unknown;
            // Gauss-Kruger is the transverse Mercator projection, which ProjNET knows by that name.
            CoordinateSystem system = (CoordinateSystem)new CoordinateSystemFactory().CreateFromWkt(wkt.Replace("\"Gauss_Kruger\"", "\"Transverse_Mercator\""));
            return new WktSpatialReference(system.Name, wkt.Trim(), system);
        }

        /// <summary>A coordinate system given as a spatial reference or as a factory code.</summary>
        internal static WktSpatialReference From(object coorSystem)
        {
            WktSpatialReference reference = coorSystem as WktSpatialReference;
            if (reference != null)
                return reference;
            int code = Convert.ToInt32(coorSystem);
            if (code >= 2370 && code <= 2390)
                return FromWkt(string.Format(ProjcsWkt, "Xian_1980", 75 + (code - 2370) * 3, Xian1980));
            if (code >= 2422 && code <= 2442)
                return FromWkt(string.Format(ProjcsWkt, "Beijing_1954", 75 + (code - 2422) * 3, Beijing1954));
            if (code == 4610)
                return FromWkt(Xian1980);
            if (code == 4326)
                return FromWkt(Wgs1984);
            throw new ArgumentException("Unknown coordinate system " + coorSystem);
        }

        internal void WritePrj(string datasetPath)
        {
            string prj = Path.ChangeExtension(datasetPath, ".prj");
            if (Wkt == null)
                File.Delete(prj);
            else
                File.WriteAllText(prj, Wkt);
        }

        internal static WktSpatialReference ReadPrj(string datasetPath)
        {
            string prj = Path.ChangeExtension(datasetPath, ".prj");
            return File.Exists(prj) ? FromWkt(File.ReadAllText(prj)) : Unknown;
        }

        /// <summary>Carries a point from one system into another; the identity where both are the same.</summary>
        internal static Func<double, double, double[]> Transformation(WktSpatialReference from, WktSpatialReference to)
        {
            if (from.Wkt == to.Wkt)
                return (x, y) => new[] { x, y };
            if (from.System == null || to.System == null)
                throw new InvalidOperationException("The dataset has no coordinate system");
            MathTransform transform = new CoordinateTransformationFactory().CreateFromCoordinateSystems(from.System, to.System).MathTransform;
            return (x, y) => transform.Transform(new[] { x, y });
        }
    }
}
