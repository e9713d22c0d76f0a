/*
 * Applies a reversible geometric offset, a rescale plus a shift, to an ArcGIS raster dataset,
 * optionally inside a round trip that projects the raster into a working projected system and
 * back. ToGdlayer and ReverseGdlayer delegate to DoOffset and ReverseOffset. These chain
 * ReProject, then Transform or ReverseTransform, then ReverseProject, and each step returns 1 or 0
 * so a failure ends the chain. Most steps write their result to a fixed-name file under the
 * current directory's Temp folder, delete any earlier file of that name first, and reopen it
 * through image2Raster. The instance field originCellSize carries the cell size from the forward
 * steps to ReverseProject, so the steps of one chain must run in order on one instance.
 */
namespace libOffset
{
    /// <summary>
    /// Holds per-run state (isPrj, originCellSize, originSR) in instance fields and the offset
    /// parameters in static fields, so every instance shares those parameters. Two chains running
    /// at once on one instance, or on separate instances, would also write the same Temp file
    /// names.
    /// </summary>
    public class GDRasterOffset
    {
        /// <summary>
        /// 原始影像投影
        /// </summary>
        ESRI.ArcGIS.Geometry.ISpatialReference originSR;
        /// <summary>
        /// 原影像分辨率
        /// </summary>
        double originCellSize;
        /// <summary>
        /// 源影像是否是投影后的影像
        /// </summary>
        bool isPrj;
        //x方向偏移/比例因子
        private static double xOrigin = 0;//x的偏离
        private static double yOrigin = 0;//y的偏离
        /// <summary>
        /// Scale and shift used whenever the instance was built with isPrj true, whatever the
        /// projection type or central meridian. The fields are static and not readonly, so a change
        /// made through one instance is seen by all of them. Transform applies the scale before the
        /// shift, and ReverseTransform undoes them in the opposite order with the inverted values.
        /// </summary>
        private static double xScale = 0.99999;
        private static double yScale = 0.99999;
        private static double xOffset = 50d;
        private static double yOffset = 50d;
        /// <summary>
        /// Parameter set picked by Transform and ReverseTransform when isPrj is false, the type is
        /// 1 and the central meridian is exactly 111.
        /// </summary>
        private static double xScale111 = 0.99999;
        private static double yScale111 = 0.99999;
        private static double xOffset111 = 50d;
        private static double yOffset111 = 50d;
        /// <summary>
        /// Parameter set for isPrj false, type 1 and central meridian exactly 114; it follows the
        /// same scale-then-shift rule as the other sets.
        /// </summary>
        private static double xScale114 = 0.99999;
        private static double yScale114 = 0.99999;
        private static double xOffset114 = 50d;
        private static double yOffset114 = 50d;
        /// <summary>
        /// Parameter set for isPrj false, type 1 and central meridian exactly 117.
        /// </summary>
        private static double xScale117 = 0.99999;
        private static double yScale117 = 0.99999;
        private static double xOffset117 = 50d;
        private static double yOffset117 = 50d;
        /// <summary>
        /// Parameter set for isPrj false and type -1. Shift works in the raster's own map units, so
        /// for a geographic raster the offset of 1 is one unit of that geographic system rather
        /// than 1 metre.
        /// </summary>
        private static double lonScale = 0.99999;
        private static double latScale = 0.99999;
        private static double lonOffset = 1d;
        private static double latOffset = 1d;
        /// <summary>
        /// File name only. ReProject and ReverseProject join it to CurrentDirectory plus "\Prj\" to
        /// load the spatial reference for type 2, so that file must exist beside the working
        /// directory.
        /// </summary>
        private static string CGCS = "CGCS2000.prj";

        /// <summary>
        /// The flag decides two things: whether DoOffset projects the input first, and which
        /// parameter set Transform and ReverseTransform use.
        /// </summary>
        public GDRasterOffset(bool isprj)
        {
            isPrj = isprj;
        }
        /// <summary>
        /// 将栅格数据库栅格数据正向加偏
        /// </summary>
        /// <param name="InPutLayer">原始栅格数据集</param>
        /// <param name="iProjType">投影类型</param>
        /// <param name="iZoneNum">投影带号 1000为通用</param>
        /// <param name="dCentMedian">中央子午线</param>
        /// <param name="OutPutLayer">输出的栅格数据集</param>
        /// <returns>1表示成功 0表示失败</returns>
        public int ToGdlayer(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int iProjType, int iZoneNum, double dCentMedian, ref ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // Because the parameter is ref, the caller's previous dataset is discarded here. It is
            // replaced with null until the chain produces a result.
            OutPutLayer = null;
            ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
            int iReturn = 0;
            try
            {
                // DoOffset reports success as 1. The dataset it returns points at a file in the
                // Temp folder, and a later run overwrites that file.
                iReturn = DoOffset(InPutLayer, iProjType, iZoneNum, dCentMedian, out p_TempRD);
                OutPutLayer =  p_TempRD;

                return iReturn;
            }
            catch
            {
                // An exception from anywhere in the chain ends up here, and the caller gets 0 with
                // OutPutLayer still null.
                return 0;
            }
        }

        /// <summary>
        /// 将栅格数据库栅格数据逆向加偏
        /// </summary>
        /// <param name="InPutLayer">原始栅格数据集</param>
        /// <param name="iProjType">投影类型</param>
        /// <param name="iZoneNum">投影带号 1000为通用</param>
        /// <param name="dCentMedian">中央子午线</param>
        /// <param name="OutPutLayer">输出的栅格数据集</param>
        /// <returns>1表示成功 0表示失败</returns>
        public int ReverseGdlayer(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // The out parameter must be assigned before the try, so it starts as null and stays
            // null on failure.
            OutPutLayer = null;
            ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
            int iReturn = 0;
            try
            {
                //逆向加偏
                iReturn = ReverseOffset(InPutLayer, iProjType, iZoneNum, dCentMedian, out p_TempRD);
                OutPutLayer = p_TempRD;
                return iReturn;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 将栅格数据库栅格数据加偏
        /// </summary>
        /// <param name="InPutLayer">原始栅格数据集</param>
        /// <param name="iProjType">投影类型</param>
        /// <param name="iZoneNum">投影带号 1000为通用</param>
        /// <param name="dCentMedian">中央子午线</param>
        /// <param name="OutPutLayer">输出的栅格数据集</param>
        /// <returns>1表示成功 0表示失败</returns>
        private int DoOffset(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // Forward chain. When isPrj is true it runs ReProject, Transform and ReverseProject.
            // Otherwise it runs only Transform and ReverseProject, and the input is used as if it
            // were already in the working system.
            int iReturn = 0;
            OutPutLayer = null;
            ESRI.ArcGIS.Geodatabase.IRasterDataset p_RD = null;      //临时影像1：投影后的影像
            ESRI.ArcGIS.Geodatabase.IRasterDataset p_RD1 = null;      //临时影像3：投影后的影像
            ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;  //临时影像4：和原图格式一样，平移缩放后的影像，但是值域可能变大
            ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD1 = null; 
            try
            {
                // The projected path moves the input into the working projected system before the
                // offset, so the shift is applied in that system's map units.
                if (isPrj)
                {
                    // ReProject sets originCellSize from the input raster. ReverseProject later
                    // reads that field to keep the output's cell size close to the original.
                    iReturn = ReProject(InPutLayer, iProjType, iZoneNum, dCentMedian, out p_RD);//原图->投影图
                    if (iReturn == 0) return 0;
                    // Transform reads p_RD, which for projected inputs sits in Temp as tmpRD, and
                    // writes tmpRD1. ReverseProject then deletes and rewrites tmpRD, so it must
                    // run only after Transform has finished reading it.
                    iReturn = Transform(p_RD, iProjType, dCentMedian, out p_TempRD1);//平移缩放
                    if (iReturn == 0) return 0;
                    // The status from ReverseProject is not checked here; it becomes the method's
                    // return value directly.
                    iReturn = ReverseProject(p_TempRD1, iProjType, iZoneNum, dCentMedian, out p_RD1);//投影图->原图
                    OutPutLayer = p_RD1;
                }
                else
                {
                    // Transform also records originCellSize, taken from the unprojected input.
                    // That gives ReverseProject a cell size even though ReProject is skipped on
                    // this path.
                    iReturn = Transform(InPutLayer, iProjType, dCentMedian, out p_TempRD1);//平移缩放
                    if (iReturn == 0) return 0;
                    // With isPrj false, ReverseProject still picks its target system from
                    // iProjType. For example, type 1 with meridian 114 reprojects the shifted
                    // raster to Xian 1980 3-degree GK CM 114E.
                    iReturn = ReverseProject(p_TempRD1, iProjType, iZoneNum, dCentMedian, out p_RD1);//投影图->原图
                    OutPutLayer = p_RD1;
                }
                return iReturn;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 将栅格数据库栅格数据逆向加偏
        /// </summary>
        /// <param name="InPutLayer">原始栅格数据集</param>
        /// <param name="iProjType">投影类型</param>
        /// <param name="iZoneNum">投影带号 1000为通用</param>
        /// <param name="dCentMedian">中央子午线</param>
        /// <param name="OutPutLayer">输出的栅格数据集</param>
        /// <returns>1表示成功 0表示失败</returns>
        private int ReverseOffset(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // Inverse of DoOffset's projected path. The raster goes into the working system, the
            // shift and scale are undone there, and then it is projected back.
            int iReturn = 0;
            OutPutLayer = null;
            ESRI.ArcGIS.Geodatabase.IRasterDataset p_RD = null;//临时影像1：投影后的影像

            ESRI.ArcGIS.Geodatabase.IRasterDataset p_RD1 = null;//临时影像3：投影后的影像

            ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null; //临时影像4：和原图格式一样，平移缩放后的影像，但是值域可能变大

            ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD1 = null; //临时影像4：和原图格式一样，平移缩放后的影像，但是值域可能变大

            try
            {
                // This call must come first because it sets originCellSize, which ReverseProject
                // reads as the output cell size.
                iReturn = ReProject(InPutLayer, iProjType, iZoneNum, dCentMedian, out p_RD);//原图->投影图
                if (iReturn == 0) return 0;
                // ReverseTransform uses the same isPrj-dependent parameter set as Transform, so an
                // instance must be built with the same isPrj value that was used for the forward
                // offset.
                iReturn = ReverseTransform(p_RD, iProjType, dCentMedian, out p_TempRD1);//平移缩放
                if (iReturn == 0) return 0;
                // Writes tmpRD again, after ReverseTransform has already turned the earlier tmpRD
                // into tmpRD1.
                iReturn = ReverseProject(p_TempRD1, iProjType, iZoneNum, dCentMedian, out p_RD1);//投影图->原图

                OutPutLayer = p_RD1;

                return iReturn;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 将原图投影到坐标系
        /// </summary>
        /// <param name="InPutLayer">原始影像</param>
        /// <param name="iProjType">投影类型</param>
        /// <param name="iZoneNum">分带号</param>
        /// <param name="dCentMedian">中央子午线</param>
        /// <param name="OutPutLayer">输出影像</param>
        /// <returns>1表示成功 0表示失败</returns>
        private int ReProject(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // Selects the source system by iProjType, and for types 1 also by zone 0 and central
            // meridian. A raster whose spatial reference is named "Unknown" first gets a system
            // defined for it and is then passed back into this method. Most known systems are
            // projected to Xian 1980 3-degree GK CM 114E at the original cell size.
            OutPutLayer = null;
            try
            {
                // Type 9999 skips projection. originCellSize is not set here, and the input is
                // returned as is with status 1 from the final return.
                if (iProjType == 9999)//不进行投影
                {
                    OutPutLayer = InPutLayer;
                }
                else if (iProjType == 3)//读取为地理坐标
                {
                    // Declared so the result of the define step can be reopened and handed to the
                    // recursive call.
                    ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    // The check compares the spatial reference name only. Any raster whose
                    // reference has a real name goes straight to ProjectRaster.
                    if (pSR.Name == "Unknown")
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.DefineProjection pDefineProjection = new ESRI.ArcGIS.DataManagementTools.DefineProjection();
                        pGP.OverwriteOutput = true;
                        pDefineProjection.in_dataset = InPutLayer;
                        // Type 3 rasters without a reference are labelled WGS 1984 geographic.
                        // ReverseProject for type 3 later projects back to that same system.
                        pDefineProjection.coor_system = ESRI.ArcGIS.Geometry.esriSRGeoCSType.esriSRGeoCS_WGS1984;
                        // Creates Temp under the process's current directory, so the output
                        // location depends on where the host was started.
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string paths = null;
                        // Only these two format names get a path, and the temp extension follows
                        // the input format. For any other format paths stays null, and the
                        // FileInfo built in DeleteTemp throws, which sends this method to its
                        // catch and returns 0.
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.tif";
                        }
                        // The fixed name tmpRD0 would hold a previous run's raster, so it is
                        // removed before the geoprocessor writes a new one.
                        DeleteTemp(paths);
                        // The cell size is read before the define step, from the original input,
                        // so the later ProjectRaster keeps this value.
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pDefineProjection.out_dataset = paths;
                        // Runs DefineProjection synchronously. The labelled raster is then opened
                        // from paths.
                        pGP.Execute(pDefineProjection, null);
                        int iReturn = image2Raster(paths, out p_TempRD);
                        if (iReturn == 0) return 0;
                        // The recursive call sees a named spatial reference on tmpRD0 and takes
                        // the ProjectRaster branch. This relies on the defined reference not being
                        // named "Unknown".
                        return ReProject(p_TempRD, iProjType, iZoneNum, dCentMedian, out OutPutLayer);
                    }
                    else
                    {
                        // Known system: project from the raster's own reference to Xian 1980
                        // 3-degree GK CM 114E, the working system for types 3, 2 and -1 and for
                        // all three type 1 meridians.
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                        pGP.OverwriteOutput = true;
                        pProjectRaster.in_raster = InPutLayer;
                        pProjectRaster.in_coor_system = pSR;
                        pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
                        // Nearest-neighbour resampling copies existing cell values instead of
                        // interpolating them, so class or index values survive the projection.
                        pProjectRaster.resampling_type = "NEAREST";
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string path = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                        }
                        DeleteTemp(path);
                        originCellSize = ReadCellSize(InPutLayer).X;
                        // Keeps the projected output at the input's X cell size; the Y cell size
                        // is not passed separately.
                        pProjectRaster.cell_size = originCellSize;
                        pProjectRaster.out_raster = path;
                        pGP.Execute(pProjectRaster, null);
                        // The status of opening tmpRD becomes this method's result, and a failed
                        // open returns 0.
                        int i = image2Raster(path, out OutPutLayer);
                        return i;
                    }
                }
                else if (iProjType == 2)//2000坐标系
                {
                    // Type 2 builds its reference from the .prj file rather than from a built-in
                    // enumeration, and it stores that reference in originSR.
                    string dataset = System.Environment.CurrentDirectory + "\\Prj\\" + CGCS;
                    ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    //待参考的创建的空间参考系统
                    ESRI.ArcGIS.Geometry.ISpatialReferenceFactory spatialReferenceFactory = new ESRI.ArcGIS.Geometry.SpatialReferenceEnvironmentClass();
                    // CreateESRISpatialReferenceFromPRJFile throws if the file is missing or
                    // unreadable, which lands in the catch and returns 0.
                    ESRI.ArcGIS.Geometry.ISpatialReference spatialReference = spatialReferenceFactory.CreateESRISpatialReferenceFromPRJFile(dataset);
                    originSR = spatialReference;
                    // The same define-then-recurse pattern as type 3, except the missing reference
                    // is taken from the .prj file.
                    if (pSR.Name == "Unknown")
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.DefineProjection pDefineProjection = new ESRI.ArcGIS.DataManagementTools.DefineProjection();
                        pGP.OverwriteOutput = true;
                        pDefineProjection.in_dataset = InPutLayer;
                        pDefineProjection.coor_system = spatialReference;
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string paths = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.tif";
                        }
                        DeleteTemp(paths);
                        pDefineProjection.out_dataset = paths;
                        // The cell size is read from the original input before the define step
                        // runs.
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pGP.Execute(pDefineProjection, null);

                        int iReturn = image2Raster(paths, out p_TempRD);
                        if (iReturn == 0) return 0;
                        return ReProject(p_TempRD, iProjType, iZoneNum, dCentMedian, out OutPutLayer);
                    }
                    else
                    {
                        // A raster that already has a reference is projected to Xian 1980 CM 114E,
                        // even though type 2 loaded its own reference above. ReverseProject later
                        // projects back to the .prj reference.
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                        pGP.OverwriteOutput = true;
                        pProjectRaster.in_raster = InPutLayer;
                        pProjectRaster.in_coor_system = pSR;
                        pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
                        pProjectRaster.resampling_type = "NEAREST";
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string path = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                        }
                        DeleteTemp(path);
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pProjectRaster.cell_size = originCellSize;
                        pProjectRaster.out_raster = path;
                        pGP.Execute(pProjectRaster, null);
                        int i = image2Raster(path, out OutPutLayer);
                        return i;
                    }
                }
                else if (iProjType == -1)//经纬度
                {
                    // Type -1 records the raster's own reference in originSR, which still reads
                    // "Unknown" for an undefined input at this point.
                    ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    originSR = pSR;
                    if (pSR.Name == "Unknown")
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.DefineProjection pDefineProjection = new ESRI.ArcGIS.DataManagementTools.DefineProjection();
                        pGP.OverwriteOutput = true;
                        pDefineProjection.in_dataset = InPutLayer;
                        // Rasters without a reference are labelled Xian 1980 geographic, which is
                        // also the system ReverseProject returns type -1 rasters to.
                        pDefineProjection.coor_system = ESRI.ArcGIS.Geometry.esriSRGeoCS3Type.esriSRGeoCS_Xian1980;
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string paths = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.tif";
                        }
                        DeleteTemp(paths);
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pDefineProjection.out_dataset = paths;
                        pGP.Execute(pDefineProjection, null);
                        int iReturn = image2Raster(paths, out p_TempRD);
                        if (iReturn == 0) return 0;
                        return ReProject(p_TempRD, iProjType, iZoneNum, dCentMedian, out OutPutLayer);
                    }
                    else
                    {
                        // A geographic raster projected this way comes out in metres, so
                        // originCellSize, still in the input's degree units, is passed as the
                        // projected cell size.
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                        pGP.OverwriteOutput = true;
                        pProjectRaster.in_raster = InPutLayer;
                        pProjectRaster.in_coor_system = pSR;
                        pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
                        pProjectRaster.resampling_type = "NEAREST";
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string path = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                        }
                        DeleteTemp(path);
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pProjectRaster.cell_size = originCellSize;
                        pProjectRaster.out_raster = path;
                        pGP.Execute(pProjectRaster, null);
                        int i = image2Raster(path, out OutPutLayer);
                        return i;
                    }
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 111)//独立坐标系
                {
                    // Type 1, zone 0, meridian 111. The double comparison is exact, so 111.0
                    // matches and 111.5 falls through to the pass-through branch at the end.
                    ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    originSR = pSR;
                    if (pSR.Name == "Unknown")
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.DefineProjection pDefineProjection = new ESRI.ArcGIS.DataManagementTools.DefineProjection();
                        pGP.OverwriteOutput = true;
                        pDefineProjection.in_dataset = InPutLayer;
                        // An undefined raster is labelled CM 111E, then the recursive call
                        // projects it from 111E to the shared 114E working system.
                        pDefineProjection.coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_111E;
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string paths = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.tif";
                        }
                        DeleteTemp(paths);
                        pDefineProjection.out_dataset = paths;
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pGP.Execute(pDefineProjection, null);
                        int iReturn = image2Raster(paths, out p_TempRD);
                        if (iReturn == 0) return 0;
                        return ReProject(p_TempRD, iProjType, iZoneNum, dCentMedian, out OutPutLayer);
                    }
                    else
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                        pGP.OverwriteOutput = true;
                        pProjectRaster.in_raster = InPutLayer;
                        pProjectRaster.in_coor_system = pSR;
                        // resampling_type is set further down, before Execute, so
                        // nearest-neighbour still applies to this run.
                        pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string path = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                        }
                        DeleteTemp(path);
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pProjectRaster.resampling_type = "NEAREST";
                        pProjectRaster.cell_size = originCellSize;
                        pProjectRaster.out_raster = path;
                        pGP.Execute(pProjectRaster, null);
                        int i = image2Raster(path, out OutPutLayer);
                        return i;
                    }
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 114)//独立坐标系
                {
                    // Meridian 114 already matches the working system, so no ProjectRaster runs
                    // and no temp file is written for this case.
                    ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    originSR = pSR;
                    if (pSR.Name == "Unknown")
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.DefineProjection pDefineProjection = new ESRI.ArcGIS.DataManagementTools.DefineProjection();
                        pGP.OverwriteOutput = true;
                        pDefineProjection.in_dataset = InPutLayer;
                        // DefineProjection here is given only the input dataset and runs against
                        // it directly. The same dataset object is then returned with status 1.
                        pDefineProjection.coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pGP.Execute(pDefineProjection, null);
                        OutPutLayer = InPutLayer;
                        return 1;
                    }
                    else
                    {
                        // Known reference with meridian 114: the input passes through unchanged,
                        // and only the cell size is recorded for ReverseProject.
                        OutPutLayer = InPutLayer;
                        originCellSize = ReadCellSize(InPutLayer).X;
                        return 1;
                    }
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 117)//独立坐标系
                {
                    // Meridian 117 follows the 111 pattern: an undefined raster is labelled CM
                    // 117E, and a known one is projected to 114E.
                    ESRI.ArcGIS.Geodatabase.IRasterDataset p_TempRD = null;
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    originSR = pSR;
                    if (pSR.Name == "Unknown")
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.DefineProjection pDefineProjection = new ESRI.ArcGIS.DataManagementTools.DefineProjection();
                        pGP.OverwriteOutput = true;
                        pDefineProjection.in_dataset = InPutLayer;
                        pDefineProjection.coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_117E;
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string paths = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD0.tif";
                        }
                        DeleteTemp(paths);
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pDefineProjection.out_dataset = paths;
                        pGP.Execute(pDefineProjection, null);
                        int iReturn = image2Raster(paths, out p_TempRD);
                        if (iReturn == 0) return 0;
                        return ReProject(p_TempRD, iProjType, iZoneNum, dCentMedian, out OutPutLayer);
                    }
                    else
                    {
                        ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                        ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                        pGP.OverwriteOutput = true;
                        pProjectRaster.in_raster = InPutLayer;
                        pProjectRaster.in_coor_system = pSR;
                        pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
                        if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                        }
                        string path = null;
                        if (InPutLayer.Format == "IMAGINE Image")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                        }
                        else if (InPutLayer.Format == "TIFF")
                        {
                            path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                        }
                        DeleteTemp(path);
                        originCellSize = ReadCellSize(InPutLayer).X;
                        pProjectRaster.resampling_type = "NEAREST";
                        pProjectRaster.cell_size = originCellSize;
                        pProjectRaster.out_raster = path;
                        pGP.Execute(pProjectRaster, null);
                        int i = image2Raster(path, out OutPutLayer);
                        return i;
                    }
                }
                else
                {
                    // Any other combination passes through unchanged and originCellSize is not
                    // touched. This includes type 0, zone numbers other than 0, and type 1
                    // meridians other than 111, 114 and 117.
                    OutPutLayer = InPutLayer;
                }
                return 1;
            }
            catch
            {
                // Errors from the geoprocessor, the workspace, or a null format path end here with
                // status 0.
                return 0;
            }
        }

        /// <summary>
        /// 将影像投影到原坐标系
        /// </summary>
        /// <param name="InPutLayer">原始影像</param>
        /// <param name="iProjType">投影类型</param>
        /// <param name="iZoneNum">分带号</param>
        /// <param name="dCentMedian">中央子午线</param>
        /// <param name="OutPutLayer">输出影像</param>
        /// <returns>1表示成功 0表示失败</returns>
        private int ReverseProject(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // Takes the working-system raster back to the system implied by iProjType. Each
            // projecting branch writes tmpRD in Temp at originCellSize and reopens it. Unlike
            // ReProject, there is no "Unknown" handling here because the input always comes from
            // an earlier step of this class.
            OutPutLayer = null;
            try
            {
                // 9999 and unmatched combinations return the input unchanged with status 1.
                if (iProjType == 9999)//不进行投影
                {
                    OutPutLayer = InPutLayer;
                }
                else if (iProjType == 3)//读取为地理坐标
                {
                    // Type 3 returns to WGS 1984 geographic, the system ReProject assigns to
                    // undefined type 3 inputs.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRGeoCSType.esriSRGeoCS_WGS1984;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;
                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    // Uses the cell size stored by the last forward step. With isPrj true that is
                    // Transform's reading of the projected raster, which ReProject produced at the
                    // original cell size.
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == 2)//2000坐标系
                {
                    // Reloads the same .prj file that ReProject used for type 2 and projects the
                    // raster back into it.
                    string dataset = System.Environment.CurrentDirectory + "\\Prj\\" + CGCS;
                    //待参考的创建的空间参考系统
                    ESRI.ArcGIS.Geometry.ISpatialReferenceFactory spatialReferenceFactory = new ESRI.ArcGIS.Geometry.SpatialReferenceEnvironmentClass();
                    ESRI.ArcGIS.Geometry.ISpatialReference spatialReference = spatialReferenceFactory.CreateESRISpatialReferenceFromPRJFile(dataset);
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = spatialReference;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;
                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    // Deleting tmpRD is safe at this point in the chain because Transform or
                    // ReverseTransform has already read it and written tmpRD1.
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == -1)//经纬度
                {
                    // Type -1 returns to Xian 1980 geographic. The metre-based working raster is
                    // resampled at originCellSize, a value ReProject read in degrees.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRGeoCS3Type.esriSRGeoCS_Xian1980;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;
                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == 0 && iZoneNum == 0 && dCentMedian == 111)//独立坐标系
                {
                    // Type 0 targets Beijing 1954 3-degree GK systems at the matching meridian.
                    // ReProject has no type 0 branch, so in the forward direction such a raster is
                    // passed through without projection.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Beijing1954_3_Degree_GK_CM_111E;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;

                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == 0 && iZoneNum == 0 && dCentMedian == 114)//独立坐标系
                {
                    // Meridian 114 variant of the type 0 return, which targets Beijing 1954 CM
                    // 114E.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;//输入影像
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;//输入影像的投影坐标系
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Beijing1954_3_Degree_GK_CM_114E;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;

                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == 0 && iZoneNum == 0 && dCentMedian == 117)//独立坐标系
                {
                    // Meridian 117 variant of the type 0 return, which targets Beijing 1954 CM
                    // 117E.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;//输入影像
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;//输入影像的投影坐标系
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Beijing1954_3_Degree_GK_CM_117E;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;

                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 111)//独立坐标系
                {
                    // Type 1 with meridian 111 goes back from the 114E working system to Xian 1980
                    // CM 111E, the system ReProject assigned or found.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;//投影后的输入影像
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;//输入影像的投影坐标系
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_111E;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;
                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    // These type 1 branches request nearest-neighbour resampling, while the types
                    // 3, 2, -1 and 0 branches above leave resampling_type unset.
                    pProjectRaster.resampling_type = "NEAREST";
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 114)//独立坐标系
                {
                    // Meridian 114: ReProject left such rasters in place, so this projects from
                    // whatever reference the shifted raster carries into Xian 1980 CM 114E.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;//投影后的输入影像
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;//输入影像的投影坐标系
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_114E;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;

                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.resampling_type = "NEAREST";
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else if (iProjType == 1 && iZoneNum == 0 && dCentMedian == 117)//独立坐标系
                {
                    // Meridian 117 returns to Xian 1980 CM 117E.
                    ESRI.ArcGIS.Geodatabase.IGeoDataset pGD = InPutLayer as ESRI.ArcGIS.Geodatabase.IGeoDataset;//输入影像
                    ESRI.ArcGIS.Geometry.ISpatialReference pSR = pGD.SpatialReference;//输入影像的投影坐标系
                    ESRI.ArcGIS.Geoprocessor.Geoprocessor pGP = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
                    ESRI.ArcGIS.DataManagementTools.ProjectRaster pProjectRaster = new ESRI.ArcGIS.DataManagementTools.ProjectRaster();
                    pGP.OverwriteOutput = true;
                    pProjectRaster.in_raster = InPutLayer;
                    pProjectRaster.in_coor_system = pSR;
                    pProjectRaster.out_coor_system = ESRI.ArcGIS.Geometry.esriSRProjCS4Type.esriSRProjCS_Xian1980_3_Degree_GK_CM_117E;
                    if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                    }
                    string paths = null;

                    if (InPutLayer.Format == "IMAGINE Image")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.img";
                    }
                    else if (InPutLayer.Format == "TIFF")
                    {
                        paths = System.Environment.CurrentDirectory + "\\Temp\\tmpRD.tif";
                    }
                    DeleteTemp(paths);
                    pProjectRaster.cell_size = originCellSize;
                    pProjectRaster.resampling_type = "NEAREST";
                    pProjectRaster.out_raster = paths;
                    pGP.Execute(pProjectRaster, null);
                    int iReturn = image2Raster(paths, out OutPutLayer);
                    return iReturn;
                }
                else
                {
                    OutPutLayer = InPutLayer;
                }

                return 1;

            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 平移缩放
        /// </summary>
        /// <param name="InPutLayer">输入的栅格数据库栅格图层</param>
        /// <param name="coordsys">输入的坐标系</param>
        /// <returns>1表示成功 0表示失败</returns>
        private int Transform(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int coordsys, double dCentMedian, out ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // Applies the forward offset to a default raster view of the input, then writes it
            // with Rectify to Temp\tmpRD1 in the input's format and reopens that file. coordsys
            // receives the projection type from the callers.
            OutPutLayer = null;
            try
            {
                // Records the cell size of this step's input, overwriting the value ReProject
                // stored. ReverseProject reads the value set here.
                originCellSize = ReadCellSize(InPutLayer).X;
                ESRI.ArcGIS.DataSourcesRaster.IRasterGeometryProc3 pIRasterGeometryProc3 = new ESRI.ArcGIS.DataSourcesRaster.RasterGeometryProcClass();
                // ReScale and Shift change the georeferencing of this in-memory raster, and
                // nothing reaches disk until Rectify runs.
                ESRI.ArcGIS.Geodatabase.IRaster pRaster = InPutLayer.CreateDefaultRaster();
                if (isPrj)
                {
                    // Example with a 2.0 m cell: ReScale by 0.99999 gives 1.99998 m cells. Shift
                    // then moves the raster 50 map units in x and 50 in y.
                    pIRasterGeometryProc3.ReScale(xScale, yScale, pRaster);
                    pIRasterGeometryProc3.Shift(xOffset, yOffset, pRaster);
                }
                else
                {
                    // Only these four cases move the raster when isPrj is false. Any other
                    // coordsys or meridian leaves the geometry unchanged, and Rectify simply
                    // writes a copy.
                    if (coordsys == 1 && dCentMedian == 111)
                    {
                        pIRasterGeometryProc3.ReScale(xScale111, yScale111, pRaster);
                        pIRasterGeometryProc3.Shift(xOffset111, yOffset111, pRaster);
                    }
                    else if (coordsys == 1 && dCentMedian == 114)
                    {
                        pIRasterGeometryProc3.ReScale(xScale114, yScale114, pRaster);
                        pIRasterGeometryProc3.Shift(xOffset114, yOffset114, pRaster);
                    }
                    else if (coordsys == 1 && dCentMedian == 117)
                    {
                        pIRasterGeometryProc3.ReScale(xScale117, yScale117, pRaster);
                        pIRasterGeometryProc3.Shift(xOffset117, yOffset117, pRaster);
                    }
                    else if (coordsys == -1)
                    {
                        // The geographic parameter set, chosen only when isPrj is false and the
                        // type is -1.
                        pIRasterGeometryProc3.ReScale(lonScale, latScale, pRaster);
                        pIRasterGeometryProc3.Shift(lonOffset, latOffset, pRaster);
                    }
                }
                // The Temp folder must exist before Rectify writes into it.
                if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                {
                    System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                }
                string path = null;
                // Format decides the extension. For formats other than these two no file is
                // written, and image2Raster receives a null path.
                if (InPutLayer.Format == "IMAGINE Image")
                {
                    path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD1.img";
                    DeleteTemp(path);
                    // Rectify writes a new raster that resamples the shifted and scaled geometry
                    // onto a regular grid. Any earlier tmpRD1 has been removed above.
                    pIRasterGeometryProc3.Rectify(path, InPutLayer.Format, pRaster);
                }
                else if (InPutLayer.Format == "TIFF")
                {
                    path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD1.tif";
                    DeleteTemp(path);
                    pIRasterGeometryProc3.Rectify(path, InPutLayer.Format, pRaster);
                }
                // Reopens tmpRD1 as a dataset so the next step can read it like any other input.
                int i = image2Raster(path, out OutPutLayer);
                return i;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 逆向平移缩放
        /// </summary>
        /// <param name="InPutLayer">输入的栅格数据库栅格图层</param>
        /// <param name="coordsys">输入的坐标系</param>
        /// <returns>1表示成功 0表示失败</returns>
        private int ReverseTransform(ESRI.ArcGIS.Geodatabase.IRasterDataset InPutLayer, int coordsys, double dCentMedian, out ESRI.ArcGIS.Geodatabase.IRasterDataset OutPutLayer)
        {
            // Undoes Transform. It shifts back first and rescales second, using the same parameter
            // set that isPrj and coordsys select in Transform.
            OutPutLayer = null;
            try
            {
                ESRI.ArcGIS.DataSourcesRaster.IRasterGeometryProc3 pIRasterGeometryProc3 = new ESRI.ArcGIS.DataSourcesRaster.RasterGeometryProcClass();
                // Unlike Transform, this method leaves originCellSize unchanged. ReverseProject
                // therefore uses the value ReProject recorded in ReverseOffset.
                ESRI.ArcGIS.Geodatabase.IRaster pRaster = InPutLayer.CreateDefaultRaster();
                if (isPrj)
                {
                    // Example: a raster moved by +50 and scaled to 1.99998 m cells is moved by
                    // -50, then scaled by 1/0.99999 ≈ 1.0000100001. That gives 1.99998 ×
                    // 1.0000100001 ≈ 2.0 m again.
                    pIRasterGeometryProc3.Shift(-xOffset, -yOffset, pRaster);
                    pIRasterGeometryProc3.ReScale(1.0 / xScale, 1.0 / yScale, pRaster);
                }
                else
                {
                    // These conditions mirror Transform's case for case. A pair that Transform
                    // left unchanged is also left unchanged here.
                    if (coordsys == 1 && dCentMedian == 111)
                    {
                        pIRasterGeometryProc3.Shift(-xOffset111, -yOffset111, pRaster);
                        pIRasterGeometryProc3.ReScale(1.0 / xScale111, 1.0 / yScale111, pRaster);
                    }
                    else if (coordsys == 1 && dCentMedian == 114)
                    {
                        pIRasterGeometryProc3.Shift(-xOffset114, -yOffset114, pRaster);
                        pIRasterGeometryProc3.ReScale(1.0 / xScale114, 1.0 / yScale114, pRaster);
                    }
                    else if (coordsys == 1 && dCentMedian == 117)
                    {
                        pIRasterGeometryProc3.Shift(-xOffset117, -yOffset117, pRaster);
                        pIRasterGeometryProc3.ReScale(1.0 / xScale117, 1.0 / yScale117, pRaster);
                    }
                    else if (coordsys == -1)
                    {
                        // Inverse of the geographic parameter set: shift by -1 in x and y, then
                        // rescale by the reciprocal.
                        pIRasterGeometryProc3.Shift(-lonOffset, -latOffset, pRaster);
                        pIRasterGeometryProc3.ReScale(1.0 / lonScale, 1.0 / latScale, pRaster);
                    }
                }
                if (!System.IO.Directory.Exists(System.Environment.CurrentDirectory + "\\Temp\\"))
                {
                    System.IO.Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Temp\\");
                }
                string path = null;
                // Uses the same tmpRD1 name as Transform. Both never run in one chain, but a later
                // run overwrites this output.
                if (InPutLayer.Format == "IMAGINE Image")
                {
                    path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD1.img";
                    DeleteTemp(path);
                    pIRasterGeometryProc3.Rectify(path, InPutLayer.Format, pRaster);
                }
                else if (InPutLayer.Format == "TIFF")
                {
                    path = System.Environment.CurrentDirectory + "\\Temp\\tmpRD1.tif";
                    DeleteTemp(path);
                    pIRasterGeometryProc3.Rectify(path, InPutLayer.Format, pRaster);
                }
                // Returns whatever image2Raster reports, so a missing or unopenable tmpRD1 yields
                // 0.
                int i = image2Raster(path, out OutPutLayer);
                return i;
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// 转换为rd类型
        /// </summary>
        /// <param name="pPath">影像路径</param>
        /// <param name="outRD">输出影像</param>
        /// <returns>1表示成功 0表示失败</returns>
        private int image2Raster(string pPath, out ESRI.ArcGIS.Geodatabase.IRasterDataset outRD)
        {
            // Opens a raster file as an IRasterDataset. It splits the path into folder and file
            // name, opens the folder as a raster workspace and the file as a dataset in it.
            outRD = null;
            try
            {
                // The folder becomes the workspace and the file name, including its extension, is
                // the dataset name within it.
                string tPath = System.IO.Path.GetDirectoryName(pPath);
                string tName = System.IO.Path.GetFileName(pPath);
                ESRI.ArcGIS.Geodatabase.IWorkspaceFactory workspaceFactory = new ESRI.ArcGIS.DataSourcesRaster.RasterWorkspaceFactoryClass();
                // The second argument is the window handle for OpenFromFile, and 0 means no parent
                // window.
                ESRI.ArcGIS.DataSourcesRaster.IRasterWorkspace pVtWS = workspaceFactory.OpenFromFile(tPath, 0) as ESRI.ArcGIS.DataSourcesRaster.IRasterWorkspace;
                // The returned dataset stays tied to the file on disk. A later DeleteTemp of the
                // same path removes the data it reads from.
                ESRI.ArcGIS.Geodatabase.IRasterDataset pRd = pVtWS.OpenRasterDataset(tName);
                outRD = pRd;
                return 1;
            }
            catch
            {
                // Any failure, such as a missing file or an unsupported format, is reported as 0
                // with outRD null.
                return 0;
            }
        }

        /// <summary>
        /// 删除临时文件路径
        /// </summary>
        /// <param name="path">文件路径</param>
        private void DeleteTemp(string path)
        {
            // A null path makes this constructor throw. The exception is not caught here, so it
            // propagates to the calling step's catch, which returns 0.
            System.IO.FileInfo fi = new System.IO.FileInfo(path);
            // A path that does not exist is skipped, so the first run, with an empty Temp folder,
            // goes straight on to writing.
            if (fi.Exists)
            {
                string tPath = System.IO.Path.GetDirectoryName(path);
                string tName = System.IO.Path.GetFileName(path);
                ESRI.ArcGIS.Geodatabase.IWorkspaceFactory workspaceFactory = new ESRI.ArcGIS.DataSourcesRaster.RasterWorkspaceFactoryClass();
                ESRI.ArcGIS.DataSourcesRaster.IRasterWorkspace pVtWS = workspaceFactory.OpenFromFile(tPath, 0) as ESRI.ArcGIS.DataSourcesRaster.IRasterWorkspace;
                ESRI.ArcGIS.Geodatabase.IRasterDataset pTRd = pVtWS.OpenRasterDataset(tName);
                ESRI.ArcGIS.Geodatabase.IDataset tDs = pTRd as ESRI.ArcGIS.Geodatabase.IDataset;
                // The file is removed through the raster workspace as a dataset rather than with
                // File.Delete. A failure to delete propagates to the caller.
                tDs.Delete();
            }
        }

        /// <summary>
        /// 读取文件的像素大小。
        /// </summary>
        /// <param name="RD">影像参数</param>
        /// <returns>文件的像素大小</returns>
        private ESRI.ArcGIS.Geodatabase.IPnt ReadCellSize(ESRI.ArcGIS.Geodatabase.IRasterDataset RD)
        {
            // Builds a default raster only to read its properties; the dataset itself is not
            // changed.
            ESRI.ArcGIS.Geodatabase.IRaster pRaster = RD.CreateDefaultRaster();
            ESRI.ArcGIS.DataSourcesRaster.IRasterProps rp = pRaster as ESRI.ArcGIS.DataSourcesRaster.IRasterProps;
            // MeanCellSize returns the X and Y cell sizes as a point. Every caller in this class
            // uses X only, so for non-square cells the Y size is ignored.
            ESRI.ArcGIS.Geodatabase.IPnt cellsize = rp.MeanCellSize();
            return cellsize;
        }
    }

}
