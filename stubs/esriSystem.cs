// Stand-in for ArcGIS Engine's esriSystem and ADF support types (the licence check, IName, units).
// ArcGIS Engine cannot be had here; the licence check always refuses, as on an unlicensed machine.
namespace ESRI.ArcGIS.esriSystem
{
    public enum esriLicenseProductCode
    {
        esriLicenseProductCodeAdvanced = 40
    }

    public enum esriLicenseStatus
    {
        esriLicenseAvailable = 10,
        esriLicenseNotLicensed = 20,
        esriLicenseUnavailable = 30,
        esriLicenseFailure = 40,
        esriLicenseAlreadyInitialized = 50,
        esriLicenseNotInitialized = 60,
        esriLicenseCheckedOut = 70
    }

    public interface IAoInitialize
    {
        esriLicenseStatus IsProductCodeAvailable(esriLicenseProductCode productCode);
        esriLicenseStatus Initialize(esriLicenseProductCode productCode);
    }

    /// <summary>The licence check: there is no licence here, so it always refuses.</summary>
    public class AoInitializeClass : IAoInitialize
    {
        public esriLicenseStatus IsProductCodeAvailable(esriLicenseProductCode productCode)
        {
            return esriLicenseStatus.esriLicenseUnavailable;
        }

        public esriLicenseStatus Initialize(esriLicenseProductCode productCode)
        {
            return esriLicenseStatus.esriLicenseUnavailable;
        }
    }

    public interface IName
    {
        object Open();
    }

    public enum esriUnits
    {
        esriUnknownUnits = 0,
        esriMeters = 9,
        esriKilometers = 10,
        esriDecimalDegrees = 11
    }
}

namespace ESRI.ArcGIS.ADF.COMSupport
{
    public static class AOUninitialize
    {
        /// <summary>Shuts ArcGIS Engine down; the stand-in holds nothing to release.</summary>
        public static void Shutdown()
        {
        }
    }
}
