/*
 * Moves feature classes into and out of a shifted and scaled working coordinate space. ToGdlayer
 * and ReverseGdlayer run one four-step pipeline: ReProject puts the input into the projected
 * system the branch selects, createFC makes an empty in-memory copy of its schema, Transform or
 * ReverseTransform rewrites every feature into that copy with its geometry scaled about (xOrigin,
 * yOrigin) and moved by (xOffset, yOffset) or the exact inverse, and ReverseProject projects the
 * result back. Reprojection goes through geoprocessing tools that write shapefiles under a Temp
 * folder in the process's current directory. Each step returns 1 on success and 0 on failure, and
 * a 0 stops the pipeline.
 */
namespace libOffset
{
    using System;
    using System.IO;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.DataSourcesGDB;
    using ESRI.ArcGIS.DataSourcesFile;
    using ESRI.ArcGIS.Geoprocessor;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.DataSourcesRaster;
    using ESRI.ArcGIS.DataManagementTools;
        /// <summary>
    /// 调用GDOffset项目中的方法
    /// </summary>
    public class GDOffset
    {
        #region private field

        /// <summary>
        /// Scaling is centred on (xOrigin, yOrigin). At (0, 0), scaling just multiplies each
        /// coordinate by xScale or yScale, so a point far from the origin moves further than one
        /// near it. These fields are static and not readonly, so every instance shares them.
        /// </summary>
        private static double xOrigin = 0;
        private static double yOrigin = 0;
        /// <summary>
        /// Scale factor applied before the shift. For example, x = 500000 becomes 500000 × 0.99998
        /// = 499990. The reverse pass divides by the same factor, so it must stay non-zero and
        /// equal in both directions.
        /// </summary>
        private static double xScale = 0.99998;
        private static double yScale = 0.99998;
        /// <summary>
        /// Shift added after scaling, in the units of the working projected system. Continuing the
        /// example, 499990 + 40 = 500030. The reverse pass subtracts the same amount first.
        /// </summary>
        private static double xOffset = 40;
        private static double yOffset = 40;

        /// <summary>
        /// File name of a .prj file, looked up in a Prj folder under Environment.CurrentDirectory
        /// rather than under the assembly's folder. It is used only when iProjType is 2, both when
        /// defining an unknown input and when projecting back.
        /// </summary>
        private static string CGCS = "CGCS2000.prj";
        #endregion

        /// <summary>
        /// Spatial reference read from the layer ReProject is currently handling. Each ReProject
        /// branch that uses it assigns it first, and nothing outside ReProject reads it, so one
        /// instance shared across threads would share this value.
        /// </summary>
        private ISpatialReference originSR;

        #region public function

        /// <summary>
        /// 构造方法
        /// </summary>
        public GDOffset()
        { }

        /// <summary>
        /// 坐标转移至国地空间图层
        /// </summary>
        /// <param name="InPutLayer">待转移图层</param>
        /// <param name="iZoneNum">投影带编号：0 “1954年北京坐标系”下的3度带或任意带，1 “1954年北京坐标系”下的6度带，2 “2000国家大地坐标系”下的3度带或任意带</param>
        /// <param name="iProjType">投影类型：0 TM投影，1 Gauss-Kruger投影，2 UTM投影，其它 当前系统下地理坐标系投影</param>
        /// <param name="dCentMedian">中央子午线经度或中央纬线</param>
        /// <param name="OutPutLayer">转移后图层</param>
        /// <returns></returns>
        public int ToGdlayer(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, ref IFeatureClass OutPutLayer)
        {
            // Clears the output first so a caller sees null whenever the method returns 0. The
            // value passed in through ref is never read.
            OutPutLayer = null;

            IFeatureClass pOutPutLayer = null;
            int res = 0;
            
            try
            {
                // DoOffset runs the forward pipeline. Its 1 or 0 is passed straight through, and
                // its output is copied to the ref parameter only after it returns.
                res = DoOffset(InPutLayer, iProjType, iZoneNum, dCentMedian, out pOutPutLayer);

                OutPutLayer = pOutPutLayer;
                return res;
            }
            catch
            {
                // Any exception that escapes the pipeline becomes a 0 result, with OutPutLayer
                // still null.
                return 0;
            }

        }


        /// <summary>
        /// 国地空间图层转移国家坐标系
        /// </summary>
        /// <param name="InPutLayer">待转移图层</param>
        /// <param name="iZoneNum">投影带编号：0 “1954年北京坐标系”下的3度带或任意带，1 “1954年北京坐标系”下的6度带，2 “2000国家大地坐标系”下的3度带或任意带</param>
        /// <param name="iProjType">投影类型：0 TM投影，1 Gauss-Kruger投影，2 UTM投影，其它 当前系统下地理坐标系投影</param>
        /// <param name="dCentMedian">中央子午线经度或中央纬线</param>
        /// <param name="OutPutLayer">转移后图层</param>
        /// <returns></returns>
        public int ReverseGdlayer(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out IFeatureClass OutPutLayer)
        {
            // Same contract as ToGdlayer, but it runs the inverse pipeline and uses an out
            // parameter. It returns 1 with the restored feature class, or 0 with null.
            OutPutLayer = null;

            IFeatureClass pOutPutLayer = null;
            int res = 0;

            try
            {
                // ReverseOffset undoes what DoOffset applied, as long as both calls get the same
                // iProjType, iZoneNum and dCentMedian, so that ReProject and ReverseProject pick
                // matching branches.
                res = ReverseOffset(InPutLayer, iProjType, iZoneNum, dCentMedian, out pOutPutLayer);

                OutPutLayer = pOutPutLayer;
                return res;

            }
            catch
            {
                return 0;
            }
            
        }

        #endregion 

        #region Private function

        /// <summary>
        /// Offset功能实现
        /// </summary>
        /// <param name="InPutLayer"></param>
        /// <param name="iProjType"></param>
        /// <param name="iZoneNum"></param>
        /// <param name="dCentMedian"></param>
        /// <param name="OutPutLayer"></param>
        /// <returns></returns>
        private int DoOffset(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out IFeatureClass OutPutLayer)
        {
            // Forward pipeline, in order: reproject into the working system, create an empty
            // in-memory class with that schema, copy the features across with scale-then-shift,
            // then project back. Each step needs the previous step's output, and a 0 from any of
            // the first three returns at once.
            int res=0;
            OutPutLayer = null;
            IFeatureClass pOutPutLayer = null;
            IFeatureClass pTransProjectLayer = null;
            IFeatureClass pTempLayer = null;
            IFeatureClass pBackTransLayer = null;
            try
            {
                // For the branches that call the Project tool, the working system is always Xian
                // 1980 3-degree Gauss-Kruger with central meridian 114E. Pass-through cases hand
                // the input on unchanged.
                res = ReProject(InPutLayer, iProjType, iZoneNum, dCentMedian, out pTransProjectLayer);
                if (res == 0) return 0;
                // The new class takes its spatial reference and geometry type from the reprojected
                // layer, so the copied geometries stay in the working system.
                res=  createFC(pTransProjectLayer,out pTempLayer);
                if (res == 0) return 0;

                // Fills pTempLayer. If pTransProjectLayer has no features, Transform returns
                // pTransProjectLayer itself instead of the empty copy.
                res = Transform(pTransProjectLayer, pTempLayer, out pOutPutLayer);
                if (res == 0) return 0;

                // The back-projection's own code becomes the result. ReverseProject chooses its
                // target system from the same three arguments as ReProject.
                res = ReverseProject(pOutPutLayer, iProjType, iZoneNum, dCentMedian, out pBackTransLayer);
                OutPutLayer = pBackTransLayer;
                return res;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// ReverseOffset功能实现
        /// </summary>
        /// <param name="InPutLayer"></param>
        /// <param name="iProjType"></param>
        /// <param name="iZoneNum"></param>
        /// <param name="dCentMedian"></param>
        /// <param name="OutPutLayer"></param>
        /// <returns></returns>
        private int ReverseOffset(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out IFeatureClass OutPutLayer)
        {
            // Mirror of DoOffset. Only the third step differs: it moves by minus the offset first
            // and then divides by the scale.
            int res = 0;
            OutPutLayer = null;
            IFeatureClass pOutPutLayer = null;
            IFeatureClass pTransProjectLayer = null;
            IFeatureClass pTempLayer = null;
            IFeatureClass pBackTransLayer = null;
            try
            {
                res = ReProject(InPutLayer, iProjType, iZoneNum, dCentMedian, out pTransProjectLayer);
                if (res == 0) return 0;
                
                res = createFC(pTransProjectLayer, out pTempLayer);
                if (res == 0) return 0;

                // ReverseTransform undoes exactly the offset and scale that Transform added.
                res = ReverseTransform(pTransProjectLayer, pTempLayer, out pOutPutLayer);
                if (res == 0) return 0;

                res = ReverseProject(pOutPutLayer, iProjType, iZoneNum, dCentMedian, out pBackTransLayer);
                OutPutLayer = pBackTransLayer;
                return res;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 对图层进行投影转换
        /// </summary>
        /// <param name="InPutLayer"></param>
        /// <param name="iProjType"></param>
        /// <param name="iZoneNum"></param>
        /// <param name="dCentMedian"></param>
        /// <param name="OutPutLayer"></param>
        /// <returns></returns>
        private int ReProject(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out IFeatureClass OutPutLayer)//0 “1954年北京坐标系”下的3度带或任意带，1 “1954年北京坐标系”下的6度带，2 “2000国家大地坐标系”下的3度带或任意带
        {
            // Chooses a branch from iProjType, iZoneNum and dCentMedian. 9999, and any combination
            // that no branch matches (including every iProjType 0 call), pass the input through
            // and return 1 at the end. Branches -1, 2 and Gauss-Kruger 111/117 first give an input
            // with an "Unknown" spatial reference a definition, reopen it and call themselves
            // again. After that, or when a definition already exists, the Project tool converts
            // the layer to Xian 1980 3-degree GK 114E in Temp\tmpFC.shp. Case 114 only defines,
            // never projects.
            OutPutLayer = null;
            try
            {
                // 9999 hands the input on unchanged. ReverseProject treats 9999 the same way, so
                // no reprojection happens on either side.
                if (iProjType == 9999)
                {
                    OutPutLayer = InPutLayer;
                }
                else if (iProjType == 2)
                {

                    // Receives the layer reopened after DefineProjection, which the recursive call
                    // then projects.
                    IFeatureClass pFct = null;

                    //原图层
                    string prjpath = System.Environment.CurrentDirectory + "\\Prj\\" + CGCS;
                    ISpatialReferenceFactory pSpatialRF = new SpatialReferenceEnvironmentClass();
                    // Builds the target definition from the .prj file named by CGCS. If that file
                    // is missing, the exception is caught below and the method returns 0.
                    ISpatialReference newSR = pSpatialRF.CreateESRISpatialReferenceFromPRJFile(prjpath);

                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    // Wrapping the class in a FeatureLayer lets its spatial reference be read
                    // through IGeoDataset.
                    originSR = pGeoDataset.SpatialReference;

                    // A spatial reference named "Unknown" means the input has no coordinate
                    // system, so the Project tool would have no source system to convert from. It
                    // is first defined with the CGCS .prj.
                    if (originSR.Name == "Unknown")
                    {

                        Geoprocessor GP = new Geoprocessor();
                        DefineProjection pDefinePro = new DefineProjection();

                        GP.OverwriteOutput = true;
                        pDefinePro.in_dataset = pDefaultLayer.FeatureClass;
                        pDefinePro.coor_system = newSR;

                        // Creates the Temp folder on first use, because the tools and DeleteTemp
                        // below expect it to exist.
                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC0.shp";
                        // Removes an earlier tmpFC0 shapefile so this run starts from a fresh
                        // path. A failure here throws and is caught as a 0 result.
                        DeleteTemp(tmpOutPath);
                        pDefinePro.out_dataset = tmpOutPath;

                        GP.Execute(pDefinePro, null);

                        // Opens whatever is at tmpFC0.shp and runs ReProject on it with the same
                        // arguments. The second pass expects a named spatial reference and so
                        // takes the Project branch. A 0 from opening stops here.
                        int res = shp2FC(tmpOutPath, out pFct);
                        if (res == 0) return 0;
                        return ReProject(pFct, iProjType, iZoneNum, dCentMedian, out OutPutLayer);

                    }
                    else
                    {
                        Geoprocessor GP = new Geoprocessor();
                        Project pProject = new Project();

                        GP.OverwriteOutput = true;
                        pProject.in_dataset = pDefaultLayer.FeatureClass;
                        pProject.in_coor_system = originSR;


                        // The output system is fixed at 114E whatever dCentMedian is. Every
                        // Project branch in this method uses the same target, so Transform always
                        // works in one system.
                        pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;

                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        // tmpFC.shp holds the projected result, kept apart from tmpFC0.shp, which
                        // holds the defined-only copy.
                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC.shp";
                        DeleteTemp(tmpOutPath);
                        pProject.out_dataset = tmpOutPath;

                        GP.Execute(pProject, null);

                        // The returned feature class is backed by Temp\tmpFC.shp. The next
                        // ReProject call on a Project branch deletes and rewrites that file.
                        int res = shp2FC(tmpOutPath, out OutPutLayer);
                        return res;
                    }


                }
                else if (iProjType == -1)
                {
                    // Case -1: an undefined input is first defined as Xian 1980 geographic
                    // coordinates. It then goes through the same projection to 114E as the other
                    // cases.
                    IFeatureClass pFct = null;

                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    originSR = pGeoDataset.SpatialReference;

                    if (originSR.Name == "Unknown")
                    {

                        Geoprocessor GP = new Geoprocessor();
                        DefineProjection pDefinePro = new DefineProjection();

                        GP.OverwriteOutput = true;
                        pDefinePro.in_dataset = pDefaultLayer.FeatureClass;
                        // A predefined geographic system code is assigned here instead of a .prj
                        // file.
                        pDefinePro.coor_system = esriSRGeoCS3Type.esriSRGeoCS_Xian1980;

                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC0.shp";
                        DeleteTemp(tmpOutPath);
                        pDefinePro.out_dataset = tmpOutPath;

                        GP.Execute(pDefinePro, null);

                        int res = shp2FC(tmpOutPath, out pFct);
                        if (res == 0) return 0;
                        return ReProject(pFct, iProjType, iZoneNum, dCentMedian, out OutPutLayer);

                    }
                    else
                    {

                        Geoprocessor GP = new Geoprocessor();
                        Project pProject = new Project();

                        GP.OverwriteOutput = true;
                        pProject.in_dataset = pDefaultLayer.FeatureClass;
                        pProject.in_coor_system = originSR;

                        pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;

                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC.shp";
                        DeleteTemp(tmpOutPath);
                        pProject.out_dataset = tmpOutPath;

                        GP.Execute(pProject, null);

                        int res = shp2FC(tmpOutPath, out OutPutLayer);
                        return res;
                    }
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 111)//gausskrug
                {
                    #region pio 111
                    // Gauss-Kruger, zone flag 0, central meridian 111: an undefined input is taken
                    // to be Xian 1980 3-degree GK 111E. Once defined, it is projected to 114E like
                    // the others.
                    IFeatureClass pFct = null;

                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    originSR = pGeoDataset.SpatialReference;

                    if (originSR.Name == "Unknown")
                    {


                        Geoprocessor GP = new Geoprocessor();
                        DefineProjection pDefinePro = new DefineProjection();

                        GP.OverwriteOutput = true;
                        pDefinePro.in_dataset = pDefaultLayer.FeatureClass;

                        // Applies only when the layer had no system. A layer that already has one
                        // keeps it as the Project tool's source.
                        pDefinePro.coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_111E;

                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC0.shp";
                        DeleteTemp(tmpOutPath);
                        pDefinePro.out_dataset = tmpOutPath;

                        GP.Execute(pDefinePro, null);

                        int res = shp2FC(tmpOutPath, out pFct);
                        if (res == 0) return 0;
                        return ReProject(pFct, iProjType, iZoneNum, dCentMedian, out OutPutLayer);
                    }
                    else
                    {
                        Geoprocessor GP = new Geoprocessor();
                        Project pProject = new Project();

                        GP.OverwriteOutput = true;
                        pProject.in_dataset = pDefaultLayer.FeatureClass;
                        pProject.in_coor_system = originSR;

                        // Even with central meridian 111 requested, the data is moved to the 114E
                        // working system. ReverseProject's matching branch brings it back to 111E.
                        pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;

                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC.shp";
                        DeleteTemp(tmpOutPath);
                        pProject.out_dataset = tmpOutPath;

                        GP.Execute(pProject, null);

                        int res = shp2FC(tmpOutPath, out OutPutLayer);
                        return res;
                    }
                    #endregion
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 114)
                {
                    #region pio 114

                    // Central meridian 114 is already the working system, so nothing is projected.
                    // ReverseProject's matching branch also passes through.
                    IFeatureLayer pConvertLayer = new FeatureLayerClass();
                    pConvertLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pConvertLayer as IGeoDataset;
                    originSR = pGeoDataset.SpatialReference;

                    if (originSR.Name == "Unknown")
                    {
                      
                        Geoprocessor GP = new Geoprocessor();
                        DefineProjection pDefinePro = new DefineProjection();

                        GP.OverwriteOutput = true;
                        pDefinePro.in_dataset = pConvertLayer.FeatureClass;

                        // Labels an undefined layer as Xian 1980 3-degree GK 114E.
                        pDefinePro.coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;

                        // No out_dataset and no Temp file here. The definition is applied to the
                        // input dataset itself, and that same class is returned.
                        GP.Execute(pDefinePro, null);

                        OutPutLayer = pConvertLayer.FeatureClass;
                        return 1;
                    }
                    else
                    {
                        // A layer that already has a system is returned as it is, whatever that
                        // system is.
                        OutPutLayer = InPutLayer;
                        return 1;
                    }
                    #endregion
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 117)//gausskrug
                {
                    #region pio 117 

                    // Central meridian 117: same pattern as the 111 branch. Undefined input is
                    // labelled 117E, and then everything is projected to 114E.
                    IFeatureClass pFct = null;

                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    originSR = pGeoDataset.SpatialReference;

                    if (originSR.Name == "Unknown")
                    {

                        Geoprocessor GP = new Geoprocessor();
                        DefineProjection pDefinePro = new DefineProjection();

                        GP.OverwriteOutput = true;
                        pDefinePro.in_dataset = pDefaultLayer.FeatureClass;

                        pDefinePro.coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_117E;


                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC0.shp";
                        DeleteTemp(tmpOutPath);
                        pDefinePro.out_dataset = tmpOutPath;

                        GP.Execute(pDefinePro, null);

                        int res = shp2FC(tmpOutPath, out pFct);
                        if (res == 0) return 0;
                        return ReProject(pFct, iProjType, iZoneNum, dCentMedian, out OutPutLayer);
                    }
                    else
                    {
                        Geoprocessor GP = new Geoprocessor();
                        Project pProject = new Project();

                        GP.OverwriteOutput = true;
                        pProject.in_dataset = pDefaultLayer.FeatureClass;
                        pProject.in_coor_system = originSR;

                        pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;

                        if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }

                        string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC.shp";
                        DeleteTemp(tmpOutPath);
                        pProject.out_dataset = tmpOutPath;

                        GP.Execute(pProject, null);

                        int res = shp2FC(tmpOutPath, out OutPutLayer);
                        return res;
                    } 
                    #endregion

                }
                else
                {
                    // Catch-all pass-through. It covers iProjType 0, iZoneNum other than 0, and
                    // central meridians other than 111, 114 and 117, for example iProjType 1 with
                    // dCentMedian 120.
                    OutPutLayer = InPutLayer;
                }
            }

                
            catch
            {
                // Tool, file or workspace failures inside any branch become 0. OutPutLayer may
                // already hold a value from the branch that failed.
                return 0;
            }
            // Reached only by the pass-through branches. The tool branches return from inside.
            return 1;
        }

        /// <summary>
        /// 逆投影为原图层
        /// </summary>
        /// <param name="InPutLayer"></param>
        /// <param name="iProjType"></param>
        /// <param name="iZoneNum"></param>
        /// <param name="dCentMedian"></param>
        /// <param name="OutPutLayer"></param>
        /// <returns></returns>
        private int ReverseProject(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out IFeatureClass OutPutLayer)//0 “1954年北京坐标系”下的3度带或任意带，1 “1954年北京坐标系”下的6度带，2 “2000国家大地坐标系”下的3度带或任意带
        {
            // Projects the offset layer out of the working system. The target depends on the
            // arguments: case 2 uses the CGCS .prj file, case -1 uses Xian 1980 geographic,
            // iProjType 0 uses Beijing 1954 3-degree GK at 111, 114 or 117, and iProjType 1 uses
            // Xian 1980 3-degree GK at 111 or 117 (114 passes through). The source is always the
            // layer's current spatial reference. Every projected result goes to Temp\tmpFC1.shp.
            OutPutLayer = null;
            try
            {
                if (iProjType == 9999)
                {
                    OutPutLayer = InPutLayer;
                }
                else if (iProjType == 2)
                {

                    // The target is rebuilt from the .prj file on each call, not kept from the
                    // ReProject step.
                    string prjpath = System.Environment.CurrentDirectory + "\\Prj\\" + CGCS;
                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    // The source system is read from the layer itself. For an in-memory class made
                    // by createFC, that is the system copied from the reprojected layer.
                    ISpatialReference pUTMSpatialReference = pGeoDataset.SpatialReference;
                    ISpatialReferenceFactory pSpatialRF = new SpatialReferenceEnvironmentClass();
                    ISpatialReference pOriginSpatialRt = pSpatialRF.CreateESRISpatialReferenceFromPRJFile(prjpath);

                    Geoprocessor GP = new Geoprocessor();
                    Project pProject = new Project();

                    GP.OverwriteOutput = true;
                    pProject.in_dataset = pDefaultLayer.FeatureClass;
                    pProject.in_coor_system = pUTMSpatialReference;
                    pProject.out_coor_system = pOriginSpatialRt;

                    if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }

                    // A separate file name keeps this output apart from tmpFC0.shp and tmpFC.shp
                    // written during ReProject.
                    string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC1.shp";
                    DeleteTemp(tmpOutPath);
                    pProject.out_dataset = tmpOutPath;

                    GP.Execute(pProject, null);


                    // The caller's final result is backed by Temp\tmpFC1.shp. The next call of any
                    // tool branch deletes and rewrites that file, so a result that must be kept
                    // should be copied elsewhere first.
                    int res = shp2FC(tmpOutPath, out OutPutLayer);
                    return res;
                }
                else if (iProjType == -1)
                {

                    // Case -1: returns the data to Xian 1980 geographic coordinates, the system
                    // ReProject gives undefined input in this case.
                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    ISpatialReference pUTMSpatialReference = pGeoDataset.SpatialReference;

                    Geoprocessor GP = new Geoprocessor();
                    Project pProject = new Project();

                    GP.OverwriteOutput = true;
                    pProject.in_dataset = pDefaultLayer.FeatureClass;
                    pProject.in_coor_system = pUTMSpatialReference;
                    pProject.out_coor_system = esriSRGeoCS3Type.esriSRGeoCS_Xian1980;

                    if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }

                    string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC1.shp";
                    DeleteTemp(tmpOutPath);
                    pProject.out_dataset = tmpOutPath;

                    GP.Execute(pProject, null);

                    int res = shp2FC(tmpOutPath, out OutPutLayer);
                    return res;
                }
                else if (iProjType == 0 && iZoneNum == 0 && dCentMedian == 111)
                {
                    #region pio 111
                    // iProjType 0 has no branch in ReProject, so the data reaching this point was
                    // never projected there. This branch projects it from its current system to
                    // Beijing 1954 3-degree GK 111E.
                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    ISpatialReference pUTMSpatialReference = pGeoDataset.SpatialReference;

                    Geoprocessor GP = new Geoprocessor();
                    Project pProject = new Project();

                    GP.OverwriteOutput = true;
                    pProject.in_dataset = pDefaultLayer.FeatureClass;
                    pProject.in_coor_system = pUTMSpatialReference;

                    // Beijing 1954 target at 111E. The 114 and 117 branches below differ only in
                    // this constant.
                    pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Beijing1954_3_Degree_GK_CM_111E;

                    if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }

                    string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC1.shp";
                    DeleteTemp(tmpOutPath);
                    pProject.out_dataset = tmpOutPath;

                    GP.Execute(pProject, null);

                    int res = shp2FC(tmpOutPath, out OutPutLayer);
                    return res;
                    #endregion
                }
                else if (iProjType == 0 && iZoneNum == 0 && dCentMedian == 114)
                {
                    #region pio 114
                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    ISpatialReference pUTMSpatialReference = pGeoDataset.SpatialReference;

                    Geoprocessor GP = new Geoprocessor();
                    Project pProject = new Project();

                    GP.OverwriteOutput = true;
                    pProject.in_dataset = pDefaultLayer.FeatureClass;
                    pProject.in_coor_system = pUTMSpatialReference;

                    // Same as the 111 branch, with the Beijing 1954 central meridian at 114E.
                    pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Beijing1954_3_Degree_GK_CM_114E;

                    if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }

                    string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC1.shp";
                    DeleteTemp(tmpOutPath);
                    pProject.out_dataset = tmpOutPath;

                    GP.Execute(pProject, null);

                    int res = shp2FC(tmpOutPath, out OutPutLayer);
                    return res;
                    #endregion
                }
                else if (iProjType == 0 && iZoneNum == 0 && dCentMedian == 117)
                {
                    #region pio 117
                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    ISpatialReference pUTMSpatialReference = pGeoDataset.SpatialReference;

                    Geoprocessor GP = new Geoprocessor();
                    Project pProject = new Project();

                    GP.OverwriteOutput = true;
                    pProject.in_dataset = pDefaultLayer.FeatureClass;
                    pProject.in_coor_system = pUTMSpatialReference;

                    // Same as the 111 branch, with the Beijing 1954 central meridian at 117E.
                    pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Beijing1954_3_Degree_GK_CM_117E;

                    if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }

                    string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC1.shp";
                    DeleteTemp(tmpOutPath);
                    pProject.out_dataset = tmpOutPath;

                    GP.Execute(pProject, null);

                    int res = shp2FC(tmpOutPath, out OutPutLayer);
                    return res;
                    #endregion
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 111)//gausskrug
                {
                    #region pio 111
                    // Gauss-Kruger 111: returns the data from the 114E working system to Xian 1980
                    // 3-degree GK 111E, matching ReProject's branch for the same arguments.
                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    ISpatialReference pUTMSpatialReference = pGeoDataset.SpatialReference;

                    Geoprocessor GP = new Geoprocessor();
                    Project pProject = new Project();

                    GP.OverwriteOutput = true;
                    pProject.in_dataset = pDefaultLayer.FeatureClass;
                    pProject.in_coor_system = pUTMSpatialReference;

                    pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_111E;

                    if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }

                    string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC1.shp";
                    DeleteTemp(tmpOutPath);
                    pProject.out_dataset = tmpOutPath;

                    GP.Execute(pProject, null);

                    int res = shp2FC(tmpOutPath, out OutPutLayer);
                    return res;
                    #endregion
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 114)
                {
                    // Matches the 114 pass-through in ReProject. The data already sits in the
                    // system it is returned in.
                    OutPutLayer = InPutLayer;
                    return 1;
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 117)//gausskrug
                {
                    #region pio 117
                    // Gauss-Kruger 117: back from 114E to Xian 1980 3-degree GK 117E.
                    IFeatureLayer pDefaultLayer = new FeatureLayerClass();
                    pDefaultLayer.FeatureClass = InPutLayer;
                    IGeoDataset pGeoDataset = pDefaultLayer as IGeoDataset;
                    ISpatialReference pUTMSpatialReference = pGeoDataset.SpatialReference;

                    Geoprocessor GP = new Geoprocessor();
                    Project pProject = new Project();

                    GP.OverwriteOutput = true;
                    pProject.in_dataset = pDefaultLayer.FeatureClass;
                    pProject.in_coor_system = pUTMSpatialReference;

                    pProject.out_coor_system = esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_117E;

                    if (!Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }

                    string tmpOutPath = System.Environment.CurrentDirectory + "\\Temp\\tmpFC1.shp";
                    DeleteTemp(tmpOutPath);
                    pProject.out_dataset = tmpOutPath;

                    GP.Execute(pProject, null);

                    int res = shp2FC(tmpOutPath, out OutPutLayer);
                    return res;
                    #endregion
                }
                else
                {
                    // Any combination not listed is returned without reprojection, like
                    // ReProject's own catch-all.
                    OutPutLayer = InPutLayer;
                }

            }

            catch
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 要素平移,每100个要素插入shp后进行一次flush,结束后清除Buffer，不然会导致平铺显示，顶点数很少等问题
        /// </summary>
        /// <param name="pgeo"></param>
        /// <param name="pFeatCur"></param>
        /// <param name="pFeatureBuffer"></param>
        /// <param name="pFea"></param>
        /// <param name="q"></param>
        /// 
        private void moveGeo(IFeature pgeo, IFeatureCursor pFeatCur, IFeatureBuffer pFeatureBuffer, IFeature pFea, long q)
        {
            object o = Type.Missing;
            object obj = Type.Missing;

            // Copies one source feature into the insert cursor with its geometry scaled about the
            // origin point and then shifted. Only point, multipoint, polyline and polygon are
            // handled. Other geometry types match no branch and are dropped without an insert.
            // pFea is the same object as pFeatureBuffer, cast to IFeature, so setting its Shape
            // fills the buffer's geometry.
            IPoint originPoint = new PointClass();
            originPoint.PutCoords(xOrigin, yOrigin);
            #region Point 要素
            // A null feature inserts nothing. The null check comes before any use of pgeo.Shape.
            if (pgeo == null)
            {
                return;
            }
            if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPoint || pgeo.Shape.GeometryType == esriGeometryType.esriGeometryMultipoint)
            {

                IGeometry p = pgeo.Shape;
                ITransform2D trans2 = p as ITransform2D;
                // Scaling comes before the shift. Example: (500000, 3000000) scales to (499990,
                // 2999940), then moves to (500030, 2999980). RevmoveGeo must apply these in the
                // opposite order to get back the original point.
                trans2.Scale(originPoint, xScale, yScale);
                trans2.Move(xOffset, yOffset);
                pFea.Shape = p;

                #region 给属性字段赋值

                // Values are copied by position i, skipping OID and geometry. The target field at
                // index i must therefore hold the same attribute as source field i. createFC
                // places shape and OID first and then the other fields in source order, which
                // lines up when the source also starts with its OID and shape fields, as
                // shapefiles do.
                for (int i = 0; i < pgeo.Fields.FieldCount; i++)
                {
                    IField f = pgeo.Fields.get_Field(i);
                    if (f.Type != esriFieldType.esriFieldTypeOID &&
                        f.Type != esriFieldType.esriFieldTypeGeometry)
                    {
                        pFeatureBuffer.set_Value(i, pgeo.get_Value(i));
                    }
                }

                #endregion

                // The same buffer is reused for every feature. Each attribute is overwritten on
                // each call, so no value from the previous feature carries over into the new row.
                pFeatCur.InsertFeature(pFeatureBuffer);
                // With the unconditional Flush after it, every inserted feature is flushed at
                // once, and every hundredth feature gets a second Flush. q counts from 1, so the
                // extra flushes fall on 100, 200 and so on.
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
            }
            #endregion

            #region  polyline 要素
            else if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolyline)
            {

                // Polyline case: transformed like the points, plus a length recomputed from the
                // new geometry.
                IPolyline pPolyLine = pgeo.Shape as IPolyline;
                ITransform2D trans2 = pPolyLine as ITransform2D;
                trans2.Scale(originPoint, xScale, yScale);
                trans2.Move(xOffset, yOffset);
                pFea.Shape = pPolyLine;

                #region 给属性字段赋值

                for (int i = 0; i < pgeo.Fields.FieldCount; i++)
                {
                    IField f = pgeo.Fields.get_Field(i);
                    if (f.Type != esriFieldType.esriFieldTypeOID &&
                        f.Type != esriFieldType.esriFieldTypeGeometry)
                    {
                        // An existing s_length value is replaced by the length of the scaled line.
                        // At scale 0.99998, a 1000 m line is stored as about 999.98. The shift
                        // does not change length.
                        if (f.Name == "s_length")
                        {
                            pFeatureBuffer.set_Value(i, pPolyLine.Length.ToString());//长度单位是m,必须 小数点后有一位以上，不然以后会显示为0
                        }
                        if (f.Name != "s_length")
                        {
                            pFeatureBuffer.set_Value(i, pgeo.get_Value(i));
                        }
                    }
                }

                #endregion

                // If the source has no s_length but the target does (createFC added it), the
                // target's index is looked up by name. The positional loop above never reaches
                // that field.
                if (pgeo.Fields.FindField("s_length") == -1 && pFea.Fields.FindField("s_length") != -1)//其实不用这个判断，但保险起见
                {
                    pFeatureBuffer.set_Value(pFea.Fields.FindField("s_length"), pPolyLine.Length.ToString());

                }


                pFeatCur.InsertFeature(pFeatureBuffer);
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
            }
            #endregion

            #region polygon 要素
            else if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {

                // Polygon case. Simplify runs before the transform, so the scaled shape and the
                // s_area and s_length values below come from the simplified polygon.
                ITopologicalOperator2 pTop2 = (pgeo.Shape as IPolygon) as ITopologicalOperator2;
                pTop2.Simplify();
                IPolygon pPolygon = pgeo.Shape as IPolygon;
                ITransform2D trans2 = pPolygon as ITransform2D;
                trans2.Scale(originPoint, xScale, yScale);
                trans2.Move(xOffset, yOffset);
                pFea.Shape = pPolygon;

                #region 给属性字段赋值

                for (int i = 0; i < pgeo.Fields.FieldCount; i++)
                {
                    IField f = pgeo.Fields.get_Field(i);
                    if (f.Type != esriFieldType.esriFieldTypeOID &&
                        f.Type != esriFieldType.esriFieldTypeGeometry)
                    {

                        if (f.Name == "s_area")
                        {
                            // Area is recomputed after scaling, so it shrinks by about xScale ×
                            // yScale. For example, 10000 square units becomes about 9999.6.
                            pFeatureBuffer.set_Value(i, (pPolygon as IArea).Area.ToString());

                        }
                        if (f.Name == "s_length")
                        {
                            // Perimeter is taken from the scaled polygon.
                            pFeatureBuffer.set_Value(i, pPolygon.Length.ToString());//长度单位是m,必须 小数点后有一位以上，不然以后会显示为0
                        }
                        // Any other attribute is copied unchanged by position, the same way as for
                        // points and lines.
                        if ((f.Name != "s_area") &&
                          (f.Name != "s_length"))
                        {
                            pFeatureBuffer.set_Value(i, pgeo.get_Value(i));
                        }
                    }
                }
                #endregion

                // Fills s_length when createFC added it to the target. The index comes from the
                // target's fields, not the source's.
                if (pgeo.Fields.FindField("s_length") == -1 && pFea.Fields.FindField("s_length") != -1)
                {
                    pFeatureBuffer.set_Value(pFea.Fields.FindField("s_length"), pPolygon.Length.ToString());

                }

                // Same for s_area: a newly added field is found by name in the target.
                if (pgeo.Fields.FindField("s_area") == -1 && pFea.Fields.FindField("s_area") != -1)
                {
                    pFeatureBuffer.set_Value(pFea.Fields.FindField("s_area"), (pPolygon as IArea).Area.ToString());

                }

                // Flushing works as in the point branch.
                pFeatCur.InsertFeature(pFeatureBuffer);
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
            }
            #endregion
        }


        /// <summary>
        /// 要素逆向平移,每100个要素插入shp后进行一次flush,结束后清除Buffer，不然会导致平铺显示，顶点数很少等问题
        /// </summary>
        /// <param name="pgeo"></param>
        /// <param name="pFeatCur"></param>
        /// <param name="pFeatureBuffer"></param>
        /// <param name="pFea"></param>
        /// <param name="q"></param>
        /// 
        private void RevmoveGeo(IFeature pgeo, IFeatureCursor pFeatCur, IFeatureBuffer pFeatureBuffer, IFeature pFea, long q)
        {
            // Inverse of moveGeo. The shift is subtracted first, and then coordinates are divided
            // by the scale about the same origin, so geometry made by moveGeo returns to its
            // earlier coordinates. Attributes and s_length and s_area are handled exactly as in
            // moveGeo, with lengths and areas recomputed from the restored geometry.
            object o = Type.Missing;
            object obj = Type.Missing;
            //原点
            IPoint originPoint = new PointClass();
            originPoint.PutCoords(xOrigin, yOrigin);

            #region Point 要素
            // Null source: nothing is inserted.
            if (pgeo == null)
            {
                return;
            }
            if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPoint || pgeo.Shape.GeometryType == esriGeometryType.esriGeometryMultipoint)
            {

                IGeometry p = pgeo.Shape;
                ITransform2D trans2 = p as ITransform2D;
                // The order must be the reverse of moveGeo. From (500030, 2999980), subtracting 40
                // gives (499990, 2999940), and dividing by 0.99998 gives (500000, 3000000).
                // Dividing first would scale the 40 as well, leaving x about 0.0008 too large.
                trans2.Move(-xOffset, -yOffset);
                //新偏移后坐标的缩放变换有到原点的偏移，记录缩放是在原点处的
                trans2.Scale(originPoint, 1 / xScale, 1 / yScale);
                pFea.Shape = p;

                #region 给属性字段赋值

                for (int i = 0; i < pgeo.Fields.FieldCount; i++)
                {
                    IField f = pgeo.Fields.get_Field(i);
                    if (f.Type != esriFieldType.esriFieldTypeOID &&
                        f.Type != esriFieldType.esriFieldTypeGeometry)
                    {
                        pFeatureBuffer.set_Value(i, pgeo.get_Value(i));
                    }
                }

                #endregion

                // Flushing follows the same pattern as in moveGeo.
                pFeatCur.InsertFeature(pFeatureBuffer);
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
            }
            #endregion

            #region  polyline 要素
            else if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolyline)
            {

                IPolyline pPolyLine = pgeo.Shape as IPolyline;
                ITransform2D trans2 = pPolyLine as ITransform2D;
                // Shift first, then scale, as in the point branch.
                trans2.Move(-xOffset, -yOffset);
                trans2.Scale(originPoint, 1 / xScale, 1 / yScale);

                pFea.Shape = pPolyLine;

                #region 给属性字段赋值

                for (int i = 0; i < pgeo.Fields.FieldCount; i++)
                {
                    IField f = pgeo.Fields.get_Field(i);
                    if (f.Type != esriFieldType.esriFieldTypeOID &&
                        f.Type != esriFieldType.esriFieldTypeGeometry)
                    {
                        // The restored length grows back by 1 / 0.99998, so 999.98 returns to
                        // about 1000.
                        if (f.Name == "s_length")
                        {
                            pFeatureBuffer.set_Value(i, pPolyLine.Length.ToString());//长度单位是m,必须 小数点后有一位以上，不然以后会显示为0
                        }
                        if (f.Name != "s_length")
                        {
                            pFeatureBuffer.set_Value(i, pgeo.get_Value(i));
                        }
                    }
                }

                #endregion

                if (pgeo.Fields.FindField("s_length") == -1 && pFea.Fields.FindField("s_length") != -1)//其实不用这个判断，但保险起见
                {
                    pFeatureBuffer.set_Value(pFea.Fields.FindField("s_length"), pPolyLine.Length.ToString());

                }


                pFeatCur.InsertFeature(pFeatureBuffer);
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
            }
            #endregion

            #region polygon 要素
            else if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {

                ITopologicalOperator2 pTop2 = (pgeo.Shape as IPolygon) as ITopologicalOperator2;
                // Simplify runs on the offset polygon before it is moved back, the same way as the
                // forward pass.
                pTop2.Simplify();
                IPolygon pPolygon = pgeo.Shape as IPolygon;
                ITransform2D trans2 = pPolygon as ITransform2D;
                // Subtraction comes before division, as the point branch shows.
                trans2.Move(-xOffset, -yOffset);
                trans2.Scale(originPoint, 1 / xScale, 1 / yScale);
                pFea.Shape = pPolygon;

                #region 给属性字段赋值

                for (int i = 0; i < pgeo.Fields.FieldCount; i++)
                {
                    IField f = pgeo.Fields.get_Field(i);
                    if (f.Type != esriFieldType.esriFieldTypeOID &&
                        f.Type != esriFieldType.esriFieldTypeGeometry)
                    {

                        if (f.Name == "s_area")
                        {
                            // Area is recomputed from the restored polygon, not carried over from
                            // the offset copy.
                            pFeatureBuffer.set_Value(i, (pPolygon as IArea).Area.ToString());

                        }
                        if (f.Name == "s_length")
                        {
                            pFeatureBuffer.set_Value(i, pPolygon.Length.ToString());//长度单位是m,必须 小数点后有一位以上，不然以后会显示为0
                        }
                        if ((f.Name != "s_area") &&
                          (f.Name != "s_length"))
                        {
                            pFeatureBuffer.set_Value(i, pgeo.get_Value(i));
                        }
                    }
                }
                #endregion

                if (pgeo.Fields.FindField("s_length") == -1 && pFea.Fields.FindField("s_length") != -1)
                {
                    pFeatureBuffer.set_Value(pFea.Fields.FindField("s_length"), pPolygon.Length.ToString());

                }

                if (pgeo.Fields.FindField("s_area") == -1 && pFea.Fields.FindField("s_area") != -1)
                {
                    pFeatureBuffer.set_Value(pFea.Fields.FindField("s_area"), (pPolygon as IArea).Area.ToString());

                }

                // The inverse feature is inserted and flushed the same way as the forward copy.
                pFeatCur.InsertFeature(pFeatureBuffer);
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
            }
            #endregion
        }



        /// <summary>
        /// 要素平移后并且从原点缩放，需要逆向转移到原图层上
        /// </summary>
        /// <param name="InPutLayer"></param>
        /// <param name="TempLayer"></param>
        /// <param name="OutPutLayer"></param>
        /// <returns></returns>
        private int ReverseTransform(IFeatureClass InPutLayer, IFeatureClass TempLayer, out IFeatureClass OutPutLayer)
        {
            // Reads every feature of InPutLayer and writes the inverse-transformed copy into
            // TempLayer through one buffered insert cursor. It returns TempLayer with 1, or 0 on
            // any exception.
            OutPutLayer = null;
            IFeatureCursor pFeaCur = null;
            IFeatureCursor ifeatCursor = null;
            try
            {
                long index = 0;

                // An empty input is returned itself, not TempLayer, so the next step receives the
                // reprojected layer instead of the in-memory copy.
                if (InPutLayer.FeatureCount(null) == 0)
                {
                    OutPutLayer = InPutLayer;
                    return 1;
                }

                // Passes a null filter so every feature is read. The cursor is released in
                // finally.
                pFeaCur = InPutLayer.Search(null, false);
                IFeature pLyFea = pFeaCur.NextFeature();

                esriGeometryType geoTyp = pLyFea.Shape.GeometryType;

                // One buffer serves every feature. RevmoveGeo overwrites its geometry and
                // attributes before each insert.
                IFeatureBuffer featureBuffer = TempLayer.CreateFeatureBuffer();
                IFeature pFea = featureBuffer as IFeature;

                // A buffered insert cursor holds rows until a Flush. RevmoveGeo flushes after each
                // insert.
                ifeatCursor = TempLayer.Insert(true);


                while (pLyFea != null)
                {
                    // Counting starts at 1 before the call, so RevmoveGeo's q % 100 test is true
                    // on the 100th, 200th and so on.
                    index++;

                    #region 要素平移

                    RevmoveGeo(pLyFea, ifeatCursor, featureBuffer, pFea, index);

                    #endregion

                    pLyFea = pFeaCur.NextFeature();
                }
                // Points the output at the filled in-memory class. Any feature with an unsupported
                // geometry type is missing from it.
                OutPutLayer = TempLayer;
                return 1;
            }

            catch
            {
                return 0;
            }
            finally
            {
                // Releases both COM cursors whether the loop finished or threw, instead of waiting
                // for the .NET garbage collector.
                if (pFeaCur != null && System.Runtime.InteropServices.Marshal.IsComObject(pFeaCur)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeaCur);
                if (ifeatCursor != null && System.Runtime.InteropServices.Marshal.IsComObject(ifeatCursor)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ifeatCursor);
            }
        }

        /// <summary>
        /// 图层要素平移分别为：xOffset,yOffset;并且从原点将图形以xScale*yScale比例系数缩放
        /// </summary>
        /// <param name="InPutLayer"></param>
        /// <param name="TempLayer"></param>
        /// <param name="OutPutLayer"></param>
        /// <returns></returns>
        private int Transform(IFeatureClass InPutLayer, IFeatureClass TempLayer, out IFeatureClass OutPutLayer)
        {
            // Forward counterpart of ReverseTransform: same cursor handling, with moveGeo for each
            // feature.
            OutPutLayer = null;
            IFeatureCursor pFeaCur = null;
            IFeatureCursor ifeatCursor = null;
            try
            {
                long index = 0;

                // An empty input again comes back as itself, leaving TempLayer unused.
                if (InPutLayer.FeatureCount(null) == 0)
                {
                    OutPutLayer = InPutLayer;
                    return 1;
                }

                pFeaCur = InPutLayer.Search(null, false);
                IFeature pLyFea = pFeaCur.NextFeature();

                esriGeometryType geoTyp = pLyFea.Shape.GeometryType;

                IFeatureBuffer featureBuffer = TempLayer.CreateFeatureBuffer();
                IFeature pFea = featureBuffer as IFeature;

                // Buffered inserts into the in-memory class. moveGeo flushes after each one.
                ifeatCursor = TempLayer.Insert(true);


                while (pLyFea != null)
                {
                    // Numbering starts at 1, so moveGeo's extra Flush comes on every hundredth
                    // feature.
                    index++;

                    #region 要素平移

                    moveGeo(pLyFea, ifeatCursor, featureBuffer, pFea, index);

                    #endregion

                    pLyFea = pFeaCur.NextFeature();
                }
                OutPutLayer = TempLayer;
                return 1;
            }

            catch
            {
                return 0;
            }
            finally
            {
                // Cursors are released in finally, as in ReverseTransform.
                if (pFeaCur != null && System.Runtime.InteropServices.Marshal.IsComObject(pFeaCur)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeaCur);
                if (ifeatCursor != null && System.Runtime.InteropServices.Marshal.IsComObject(ifeatCursor)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ifeatCursor);
            }
        }

        /// <summary>
        /// Opens a shapefile path as a feature class. The folder becomes the workspace and the file
        /// name is passed as the class name. It returns 1 with outFC set, or 0 with outFC null if
        /// any call throws, for example because the tool did not write the file.
        /// </summary>
        int shp2FC(string pPath, out IFeatureClass outFC)
        {
            outFC = null;

            try
            {
                string sDir = Path.GetDirectoryName(pPath);
                string sLayerName = Path.GetFileName(pPath);

                //读取Shape文件
                IWorkspaceFactory pWorkspaceFactory = new ShapefileWorkspaceFactoryClass();
                // A shapefile workspace is the folder itself, so only the directory part is passed
                // here.
                IFeatureWorkspace pFeatureWorkspace = (IFeatureWorkspace)pWorkspaceFactory.OpenFromFile(sDir, 0);//sFilePath为文件路径，不包含文件名，string (IWorkspace)	
                IFeatureClass pFeatureClass = pFeatureWorkspace.OpenFeatureClass(sLayerName);
                
                outFC = pFeatureClass;

                return 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes an existing shapefile at path before a tool writes there. It checks the .shp
        /// file on disk and, if present, opens it as a dataset and deletes it through ArcObjects.
        /// Nothing here catches exceptions, so an open lock or unreadable file throws into the
        /// calling branch, which returns 0.
        /// </summary>
        void DeleteTemp(string path)
        {
            FileInfo fInfo = new FileInfo(path);
            // A missing file is not an error. The method simply does nothing.
            if (fInfo.Exists)
            {
                string sDir = Path.GetDirectoryName(path);
                string sLayerName = Path.GetFileName(path);

                //读取Shape文件
                IWorkspaceFactory pWorkspaceFactory = new ShapefileWorkspaceFactoryClass();
                IFeatureWorkspace pFeatureWorkspace = (IFeatureWorkspace)pWorkspaceFactory.OpenFromFile(sDir, 0);//sFilePath为文件路径，不包含文件名，string (IWorkspace)	
                IFeatureClass pFeatureClass = pFeatureWorkspace.OpenFeatureClass(sLayerName);
                IDataset pDateset = pFeatureClass as IDataset;
                // Deleting the dataset, rather than calling File.Delete on path, lets the
                // shapefile workspace remove the dataset as a whole.
                pDateset.Delete();
            }

        }
 
        /// <summary>
        /// Builds an empty in-memory feature class with the same geometry type, spatial reference
        /// and non-system fields as pFC. It adds double fields s_length (lines and polygons) and
        /// s_area (polygons) when missing, so moveGeo and RevmoveGeo can store recomputed measures.
        /// It returns 1 with outFC set, or 0 if anything throws.
        /// </summary>
        int createFC(IFeatureClass pFC, out IFeatureClass outFC)
        {
            outFC = null;
            try
            {
                IFields fields = new FieldsClass();
                IFieldsEdit fieldsEdit = fields as IFieldsEdit;

                // The geometry field is named "shape" and later passed by that name to
                // CreateFeatureClass. The two names must match.
                IField shapeField = new FieldClass();
                IFieldEdit shapeFieldEdit = shapeField as IFieldEdit;
                shapeFieldEdit.Name_2 = "shape";
                shapeFieldEdit.Type_2 = esriFieldType.esriFieldTypeGeometry;

                IGeometryDef geometryDef = new GeometryDefClass();
                IGeometryDefEdit geometryDefEdit = geometryDef as IGeometryDefEdit;
                // Geometry type and spatial reference come from pFC, so the copy lives in the same
                // coordinate system as the reprojected source.
                geometryDefEdit.GeometryType_2 = pFC.ShapeType;
                IFeatureLayer pfl = new FeatureLayerClass();
                pfl.FeatureClass = pFC;
                geometryDefEdit.SpatialReference_2 = ((IGeoDataset)pfl).SpatialReference;
                shapeFieldEdit.GeometryDef_2 = geometryDef;
                fieldsEdit.AddField(shapeField);

                // The OID field goes second, after shape. The positional attribute copy in moveGeo
                // relies on this layout.
                IField oidField = new FieldClass();
                IFieldEdit oidFieldEdit = oidField as IFieldEdit;
                oidFieldEdit.Name_2 = "OID";
                oidFieldEdit.Type_2 = esriFieldType.esriFieldTypeOID;
                fieldsEdit.AddField(oidField);
                if (pFC != null)
                {

                    // Source fields are added in their original order, skipping the source OID and
                    // geometry, because the new class has its own.
                    IFields tFields = pFC.Fields;

                    for (int i = 0; i < tFields.FieldCount; i++)
                    {
                        IField field = tFields.get_Field(i);
                        //添加非坐标字段
                        if (field.Type != esriFieldType.esriFieldTypeOID && field.Type != esriFieldType.esriFieldTypeGeometry)
                        {
                            fieldsEdit.AddField(field);
                        }
                    }

                    // Only lines and polygons get s_length, and only if the source lacks it.
                    // Points and multipoints get no extra field.
                    if (pFC.ShapeType == esriGeometryType.esriGeometryPolyline
                           && pFC.Fields.FindField("s_length") == -1)
                    {
                        IField pLengthField = new FieldClass();
                        IFieldEdit pLengthFieldEdit = pLengthField as IFieldEdit;

                        pLengthFieldEdit.Name_2 = "s_length";
                        pLengthFieldEdit.Type_2 = esriFieldType.esriFieldTypeDouble;
                        pLengthFieldEdit.Length_2 = 50;

                        fieldsEdit.AddField(pLengthFieldEdit);

                    }

                    // Polygons may receive both s_length and s_area, each added only when missing
                    // from the source.
                    if (pFC.ShapeType == esriGeometryType.esriGeometryPolygon)
                    {
                        if (pFC.Fields.FindField("s_length") == -1)
                        {
                            IField pLengthField = new FieldClass();
                            IFieldEdit pLengthFieldEdit = pLengthField as IFieldEdit;

                            pLengthFieldEdit.Name_2 = "s_length";
                            pLengthFieldEdit.Type_2 = esriFieldType.esriFieldTypeDouble;
                            pLengthFieldEdit.Length_2 = 50;

                            fieldsEdit.AddField(pLengthFieldEdit);

                        }

                        if (pFC.Fields.FindField("s_area") == -1)
                        {
                            IField pAreaField = new FieldClass();
                            IFieldEdit pAreaFieldEdit = pAreaField as IFieldEdit;

                            pAreaFieldEdit.Name_2 = "s_area";
                            pAreaFieldEdit.Type_2 = esriFieldType.esriFieldTypeDouble;
                            pAreaFieldEdit.Length_2 = 50;

                            fieldsEdit.AddField(pAreaFieldEdit);
                        }

                    }

                    // The new class takes the source dataset's name plus "New", for example
                    // "tmpFCNew" for a class opened from tmpFC.shp.
                    string featureClassName = ((IDataset)pFC).Name + "New";
                    // Each call creates its own in-memory workspace. The class is never written to
                    // disk and exists only in memory until it is released.
                    IWorkspaceFactory workspaceFactory = new InMemoryWorkspaceFactoryClass();
                    IWorkspaceName workspaceName = workspaceFactory.Create("", "TempWorkspace", null, 0);
                    IWorkspace ws = (IWorkspace)((IName)workspaceName).Open();
                    IFeatureWorkspace tempWS = (IFeatureWorkspace)ws;
                    // "shape" names the geometry field added above. No configuration keyword or
                    // class extension is set.
                    IFeatureClass tempFC = tempWS.CreateFeatureClass(featureClassName, fields, null, null, esriFeatureType.esriFTSimple, "shape", "");
                    outFC = tempFC;
                }
                // Reached with outFC set only when pFC was not null.
                return 1;
            }

            catch
            {
                return 0;
            }
        }
        #endregion

    }
}
