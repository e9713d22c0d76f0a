/*
 * Main window of a map viewer built on ArcGIS Engine controls. The constructor links the table of
 * contents to the map, wires the menu and mouse events, and checks out a license, closing the form
 * if that fails. Menu items load shapefiles and add a GDOffset-processed copy of each, open the
 * vector and raster dialogs, clear the map, or install AreaTool or MeasureTool as the map's
 * current tool. A right-click in the table of contents stores the hit layer in pLayerHit for the
 * delete and attribute-table items. A right-click on the map sets prj and enables the length and
 * area items, which measure the first selected feature through Measure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using libOffset;
using dlgOffset;
using ESRI.ArcGIS.Display;
using System.Data;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.esriSystem;

namespace ShapeMove
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set by the table-of-contents right-click hit test and read later by the delete-layer and
        /// attribute-table handlers, which match layers against its Name.
        /// </summary>
        private ILayer pLayerHit = null;
        /// <summary>
        /// Map units, refreshed whenever the map is replaced; the mouse-move handler uses them to
        /// pick the coordinate suffix.
        /// </summary>
        private esriUnits units;
        /// <summary>
        /// Digit string taken from a spatial reference name, later converted to double and passed
        /// as the dCentMedian argument of the Measure calls. It is written by the measure menu
        /// items and by the map right-click, so the right-click menu's length and area items always
        /// see the value set just before that menu was shown.
        /// </summary>
        private string prj;
        private Measure oMeasure;
        private Boolean M = false;

        public frmMain()
        {
            // Designer controls must exist before the buddy link and event subscriptions below use
            // them.
            InitializeComponent(); 
            // Links the TOC to the map, so the TOC lists the map control's layers.
            axTOCControl1.SetBuddyControl(axMapControl1);
            oMeasure = new Measure();
            //订阅事件
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            // These items get their handlers here rather than in InitializeComponent, which wires
            // only the context-menu items.
            TSClear.Click += new EventHandler(this.TSClear_Click);
            TSTrans.Click += new EventHandler(this.TSTrans_Click);
            TSRaster.Click += new EventHandler(this.TSRaster_Click);
            TSOpen.Click += new EventHandler(this.TSOpen_Click);
            TSMLength.Click += new EventHandler(this.TSMLength_Click);
            TSMArea.Click += new EventHandler(this.TSMArea_Click);
            axMapControl1.OnMouseMove += new IMapControlEvents2_Ax_OnMouseMoveEventHandler(axMapControl1_OnMouseMove);
            axMapControl1.OnMapReplaced += new IMapControlEvents2_Ax_OnMapReplacedEventHandler(axMapControl1_OnMapReplaced);
            axTOCControl1.OnMouseDown += new ITOCControlEvents_Ax_OnMouseDownEventHandler(axTOCControl1_OnMouseDown);
            axMapControl1.OnMouseDown += new IMapControlEvents2_Ax_OnMouseDownEventHandler(axMapControl1_OnMouseDown);
            //设置状态条
            TSLabel.Alignment = ToolStripItemAlignment.Right;
            
            // License checkout runs after all wiring. On failure Close is called from inside the
            // constructor.
            if (!InitializeApplication())
            {
                this.Close();
            }
        }
        #region "工具处理事件"

        //测量面积
        private void TSMArea_Click(object sender, EventArgs e)
        {
            M = true;
            // With no layers there is nothing to read a spatial reference from, so no tool is
            // installed; M has already been set.
            if (axMapControl1.LayerCount == 0) { return; }
            // Layer 0, the top of the map, supplies the spatial reference for the whole
            // measurement.
            ILayer pLayer = axMapControl1.Map.get_Layer(0);
            ESRI.ArcGIS.Geometry.ISpatialReference pSpatial;
            // For a raster layer, the spatial reference is read through the first band obtained
            // from the raster's band enumeration, cast to a dataset.
            if (pLayer is IRasterLayer)
            {
                IRasterLayer pRasterLayer = pLayer as IRasterLayer;
                IRaster pRaster = pRasterLayer.Raster;
                IRasterBandCollection pRsBandCol = pRaster as IRasterBandCollection;
                IRasterBand pRasterBand = pRsBandCol.Bands.Next();
                IRasterDataset pRsDataSet = pRasterBand as IRasterDataset;
                IGeoDataset pGeoDataSet = pRsDataSet as IGeoDataset;
                pSpatial = pGeoDataSet.SpatialReference;
            }
            else
            {
                IGeoDataset pGeoDataSet = (pLayer as IFeatureLayer) as IGeoDataset;
                pSpatial = pGeoDataSet.SpatialReference;
            }
            // First match wins: a name containing both "111" and "114" yields "111". A name with
            // none of the three strings falls back to "114".
            if (pSpatial.Name.Contains("111"))
            {
                prj = "111";
            }
            else if (pSpatial.Name.Contains("114"))
            {
                prj = "114";
            }
            else if (pSpatial.Name.Contains("117"))
            {
                prj = "117";
            }
            else
            {
                prj = "114";
            }
            // The tool receives this form and prj. After OnCreate hooks it to the map control, it
            // becomes the current tool, replacing whatever tool was active.
            AreaTool tool = new AreaTool(this, prj);
            ESRI.ArcGIS.SystemUI.ICommand command = tool as ESRI.ArcGIS.SystemUI.ICommand;
            command.OnCreate(axMapControl1.Object);
            axMapControl1.CurrentTool = (ESRI.ArcGIS.SystemUI.ITool)command;
        }

        //测量长度
        private void TSMLength_Click(object sender, EventArgs e)
        {
            // Same sequence as the area item, but the installed tool is MeasureTool.
            M = true;
            if (axMapControl1.LayerCount == 0) { return; }
            ILayer pLayer = axMapControl1.Map.get_Layer(0);
            ESRI.ArcGIS.Geometry.ISpatialReference pSpatial;
            if (pLayer is IRasterLayer)
            {
                IRasterLayer pRasterLayer = pLayer as IRasterLayer;
                IRaster pRaster = pRasterLayer.Raster;
                IRasterBandCollection pRsBandCol = pRaster as IRasterBandCollection;
                IRasterBand pRasterBand = pRsBandCol.Bands.Next();
                IRasterDataset pRsDataSet = pRasterBand as IRasterDataset;
                IGeoDataset pGeoDataSet = pRsDataSet as IGeoDataset;
                pSpatial = pGeoDataSet.SpatialReference;
            }
            else
            {
                IGeoDataset pGeoDataSet = (pLayer as IFeatureLayer) as IGeoDataset;
                pSpatial = pGeoDataSet.SpatialReference;
            }
            // Same substring test as elsewhere in this form; for example a name containing "117"
            // but neither "111" nor "114" gives prj "117".
            if (pSpatial.Name.Contains("111"))
            {
                prj = "111";
            }
            else if (pSpatial.Name.Contains("114"))
            {
                prj = "114";
            }
            else if (pSpatial.Name.Contains("117"))
            {
                prj = "117";
            }
            else
            {
                prj = "114";
            }
            MeasureTool tool = new MeasureTool(this, prj);
            ESRI.ArcGIS.SystemUI.ICommand command = tool as ESRI.ArcGIS.SystemUI.ICommand;
            command.OnCreate(axMapControl1.Object);
            axMapControl1.CurrentTool = (ESRI.ArcGIS.SystemUI.ITool)command;
        }
       
        //打开影像图层
        private void TSOpen_Click(object sender, EventArgs e)
        {
            // Resets the cursor, which a measuring tool may have changed.
            axMapControl1.MousePointer = esriControlsMousePointer.esriPointerDefault;
            OpenFileDialog dlgOpenShp = new OpenFileDialog();
            dlgOpenShp.Multiselect = true;
            dlgOpenShp.Filter = "shp文件(*.shp)|*.shp";
            // The two lists stay index-aligned: exactly one entry is added to pResFeatCls per
            // source class, even when conversion fails. The second loop relies on this to name
            // each result after pOrgFeatCls[i].
            IList<IFeatureClass> pOrgFeatCls = null;//原始数据
            IList<IFeatureClass> pResFeatCls = new List<IFeatureClass>(); //叠加后数据
            GDOffset clsOfset = new GDOffset();
            IFeatureClass pAddFeatCls = null; //叠加后图层

            string strFeatClsName = null; //数据源中的图层名称
            ISpatialReference pspatial = null; //当前数据的投影信息
            IGeoDataset pGeoDataset = null;
            // Cancelling the dialog returns at once. The later FileNames check and DoEvents run
            // only after OK.
            if (dlgOpenShp.ShowDialog() == DialogResult.OK)
            {
                Application.DoEvents();
                // Opens every chosen shapefile. Any exception from getShpLayers is not caught
                // here.
                pOrgFeatCls = getShpLayers(dlgOpenShp.FileNames);
                for (int i = 0; i < pOrgFeatCls.Count; i++)
                {
                    strFeatClsName = (pOrgFeatCls[i] as IDataset).Name; //第一个要素类名称
                    // This layer is only a wrapper for reading the spatial reference. It is never
                    // added to the map; only the converted result is.
                    ESRI.ArcGIS.Carto.IFeatureLayer pFLayer = new FeatureLayerClass();
                    pFLayer.Name = (pOrgFeatCls[i] as IDataset).Name;
                    pFLayer.FeatureClass = pOrgFeatCls[i];

                    pGeoDataset = pFLayer as IGeoDataset;
                    pspatial = pGeoDataset.SpatialReference;
                    string strCentMedian = null;
                    // For example, a spatial reference named with "114" gives strCentMedian "114"
                    // and dCentMedian 114.0. Unmatched names also give 114.0.
                    if (pspatial.Name.Contains("111"))
                    {
                        strCentMedian = "111";
                    }
                    else if (pspatial.Name.Contains("114"))
                    {
                        strCentMedian = "114";
                    }
                    else if (pspatial.Name.Contains("117"))
                    {
                        strCentMedian = "117";
                    }
                    else
                    {
                        strCentMedian = "114";
                    }
                    double dCentMedian = Convert.ToDouble(strCentMedian);
                    // The arguments 1 and 0 and the derived double are passed unchanged to
                    // GDOffset. A return value of 0 is treated as failure and reported by layer
                    // name.
                    int iErr = clsOfset.ToGdlayer(pOrgFeatCls[i], 1, 0, dCentMedian, ref pAddFeatCls);
                    if (iErr == 0) { MessageBox.Show("图层 " + strFeatClsName + "转换错误！"); }
                    // pAddFeatCls is added even after a reported failure, keeping the list aligned
                    // with the source list.
                    pResFeatCls.Add(pAddFeatCls);
                }
                for (int i = 0; i < pResFeatCls.Count; i++)
                {
                    // Null results are skipped, so the map gets a layer only where the conversion
                    // produced a feature class.
                    if (pResFeatCls[i] == null) { continue; }
                    ESRI.ArcGIS.Carto.IFeatureLayer pFLayer = new FeatureLayerClass();
                    // Each added layer is named after its source dataset plus the suffix 叠加, which
                    // keeps the results apart from the source names.
                    pFLayer.Name = (pOrgFeatCls[i] as IDataset).Name + "叠加";
                    pFLayer.FeatureClass = pResFeatCls[i];
                    axMapControl1.Map.AddLayer(pFLayer);
                }
                axMapControl1.Refresh();
                Application.DoEvents();
            }
            else
            {
                return;
            }
            if (dlgOpenShp.FileNames == null) { return; }
            Application.DoEvents();
        }

        //矢量转换
        private void TSTrans_Click(object sender, EventArgs e)
        {
            axMapControl1.MousePointer = esriControlsMousePointer.esriPointerDefault;
            // Opens frmOffset modally; the main form is blocked until it closes.
            frmOffset offsetForm = new frmOffset();
            offsetForm.ShowDialog();
        }
        //影像转换
        private void TSRaster_Click(object sender, EventArgs e)
        {
            axMapControl1.MousePointer = esriControlsMousePointer.esriPointerDefault;
            // Opens frmRasterOffset modally, in the same way as the vector dialog.
            frmRasterOffset rasterForm = new frmRasterOffset();
            rasterForm.ShowDialog();
        }
        //清空图层
        private void TSClear_Click(object sender, EventArgs e)
        {
            axMapControl1.MousePointer = esriControlsMousePointer.esriPointerDefault;
            // The count is captured first, and index 0 is deleted that many times. Each deletion
            // shifts the remaining layers up, so walking i upward would skip layers or run past
            // the end.
            int numLay = axMapControl1.Map.LayerCount;
            if (numLay != 0)
            {
                for (int i = 0; i < numLay; i++)
                {
                    ILayer pLayer = axMapControl1.Map.get_Layer(0);
                    axMapControl1.Map.DeleteLayer(pLayer);
                }
                // The TOC is updated explicitly after the removals; with no layers, neither the
                // loop nor this update runs.
                axTOCControl1.Update();
            }
        }
        #endregion

        #region "程序初始化"
        private void axMapControl1_OnMapReplaced(object sender, IMapControlEvents2_OnMapReplacedEvent e)
        {
            // Stored once per map replacement, so each OnMouseMove event reads the units without
            // querying the map.
            units = axMapControl1.Map.MapUnits;
        }
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Shuts down the ArcObjects runtime as the window closes.
            ESRI.ArcGIS.ADF.COMSupport.AOUninitialize.Shutdown();
        }
        /// <summary>
        /// Read-only accessors that expose the map control and three status labels to code outside
        /// this form, such as the tools that receive this form in their constructors.
        /// </summary>
        public ESRI.ArcGIS.Controls.AxMapControl mapcon
        {
            get
            {
                return axMapControl1;
            }
        }
        public ToolStripStatusLabel tsWait
        {
            get
            {
                return TSWait;
            }
        }
        public ToolStripStatusLabel tsLayer
        {
            get
            {
                return TSLayer;
            }
        }
        public ToolStripStatusLabel tsFeature
        {
            get
            {
                return TSFeature;
            }
        }
        /// <summary>
        /// Shows the cursor's map coordinates with five decimals. Meters get 米 and decimal degrees
        /// get °. Kilometers and every other unit fall to the default, with no suffix, the same as
        /// unknown units.
        /// </summary>
        private void axMapControl1_OnMouseMove(object sender, IMapControlEvents2_OnMouseMoveEvent e)
        {
            switch (units)
            {
                case esriUnits.esriUnknownUnits:
                    TSLabel.Text = e.mapX.ToString("0.00000") + "," + e.mapY.ToString("0.00000");
                    break;
                case esriUnits.esriMeters:
                    TSLabel.Text = e.mapX.ToString("0.00000") + "米," + e.mapY.ToString("0.00000") + "米";
                    break;
                case esriUnits.esriDecimalDegrees:
                    TSLabel.Text = e.mapX.ToString("0.00000") + "°," + e.mapY.ToString("0.00000") + "°";
                    break;
                case esriUnits.esriKilometers:
                default:
                    TSLabel.Text = e.mapX.ToString("0.00000") + "," + e.mapY.ToString("0.00000");
                    break;
            }
        }
        private void axTOCControl1_OnMouseDown(object sender, ITOCControlEvents_OnMouseDownEvent e)
        {
            // Button value 2 is the right button; other clicks fall through to the TOC's normal
            // handling.
            if (e.button == 2)
            {
                esriTOCControlItem pItem = esriTOCControlItem.esriTOCControlItemNone;
                IBasicMap pBasicMap = null;
                // Cleared before the hit test so a click that hits no layer cannot leave the
                // previous layer in place.
                pLayerHit = null;
                object obj1 = new object();
                object obj2 = new object();
                // HitTest fills pItem with the kind of element under the cursor and pLayerHit with
                // its layer. The two object arguments are required out slots whose results are
                // ignored.
                axTOCControl1.HitTest(e.x, e.y, ref pItem, ref pBasicMap, ref pLayerHit, ref obj1, ref obj2);
                // The layer menu appears only when a layer row itself is clicked, not the map
                // heading or a legend entry.
                if (pItem == esriTOCControlItem.esriTOCControlItemLayer)
                {
                    System.Drawing.Point pScreenPoint = new System.Drawing.Point();
                    pScreenPoint.X = e.x;
                    pScreenPoint.Y = e.y;
                    contextMenuStrip1.Show(axTOCControl1, pScreenPoint);
                }
            }
        }
        private void axMapControl1_OnMouseDown(object sender, IMapControlEvents2_OnMouseDownEvent e)
        {
            // The context menu is offered only on a right-click and only when the map holds at
            // least one layer.
            if (e.button == 2)
            {
                if (axMapControl1.LayerCount == 0)
                {
                    return;
                }
                ESRI.ArcGIS.Carto.ILayer pLayer = axMapControl1.Map.get_Layer(0);
                // Only the first feature of the map-wide selection decides which measuring items
                // are enabled; it may belong to any layer.
                ESRI.ArcGIS.Geodatabase.IEnumFeature pEnumFeature = axMapControl1.Map.FeatureSelection as ESRI.ArcGIS.Geodatabase.IEnumFeature;
                ESRI.ArcGIS.Geodatabase.IFeature pFeature = pEnumFeature.Next();
                ESRI.ArcGIS.Geometry.ISpatialReference pSpatial;
                //选择结果预判
                if (pLayer is IRasterLayer) //影像图层
                {
                    IRasterLayer pRasterLayer = pLayer as IRasterLayer;
                    IRaster pRaster = pRasterLayer.Raster;
                    IRasterBandCollection pRsBandCol = pRaster as IRasterBandCollection;
                    IRasterBand pRasterBand = pRsBandCol.Bands.Next();
                    IRasterDataset pRsDataSet = pRasterBand as IRasterDataset;
                    IGeoDataset pGeoDataSet = pRsDataSet as IGeoDataset;
                    pSpatial = pGeoDataSet.SpatialReference;
                    TSArea.Enabled = false;
                    TSLength.Enabled = false;
                }
                else
                {
                    // Polylines allow length only, and polygons allow both length and area. Points
                    // and an empty selection disable both. Any other geometry type leaves the
                    // enabled state from the previous right-click.
                    if (pFeature == null) //没有选择要素
                    {
                        TSArea.Enabled = false;
                        TSLength.Enabled = false;
                    }
                    else if (pFeature.Shape.GeometryType == esriGeometryType.esriGeometryPolyline) //返回的线图类
                    {

                        TSArea.Enabled = false;
                        TSLength.Enabled = true;
                    }
                    else if (pFeature.Shape.GeometryType == esriGeometryType.esriGeometryPolygon) //返回的面图类
                    {
                        TSArea.Enabled = true;
                        TSLength.Enabled = true;
                    }
                    else if (pFeature.Shape.GeometryType == esriGeometryType.esriGeometryPoint) //返回的点图类
                    {
                        TSArea.Enabled = false;
                        TSLength.Enabled = false;
                    }
                    // The spatial reference still comes from layer 0, not from the selected
                    // feature's layer.
                    IGeoDataset pGeoDataSet = (pLayer as IFeatureLayer) as IGeoDataset;
                    pSpatial = pGeoDataSet.SpatialReference;
                }             
               
                // Sets prj before the menu opens, so TSArea_Click and TSLength_Click use the value
                // for the current top layer.
                if (pSpatial.Name.Contains("111"))
                {
                    prj = "111";
                }
                else if (pSpatial.Name.Contains("114"))
                {
                    prj = "114";
                }
                else if (pSpatial.Name.Contains("117"))
                {
                    prj = "117";
                }
                else
                {
                    prj = "114";
                }
                System.Drawing.Point pScreenPoint = new System.Drawing.Point();
                pScreenPoint.X = e.x;
                pScreenPoint.Y = e.y;
                contextMenuStrip2.Show(axMapControl1, pScreenPoint);
            }
        }
        //右键选择清空
        private void 清除选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears the selection on every layer, then redraws so the highlight disappears.
            axMapControl1.Map.ClearSelection();
            axMapControl1.ActiveView.Refresh();
        }
        //右键计算面积
        private void TSArea_Click(object sender, EventArgs e)
        {
            double Area1 = 0;
            String str = "";//消息框显示
            // Only the first selected feature is measured. With no selection the handler returns
            // silently.
            ESRI.ArcGIS.Geodatabase.IEnumFeature pEnuFeature = axMapControl1.Map.FeatureSelection as ESRI.ArcGIS.Geodatabase.IEnumFeature;
            ESRI.ArcGIS.Geodatabase.IFeature pFeature = pEnuFeature.Next();//下一个选择元素
            if (pFeature == null)
                return;
            ESRI.ArcGIS.Geometry.IPointCollection infromation = pFeature.Shape as ESRI.ArcGIS.Geometry.IPointCollection;
            // Vertex coordinates are copied into two parallel arrays of length PointCount, which
            // is passed on with them.
            double[] x = new double[infromation.PointCount];
            double[] y = new double[infromation.PointCount];
            for (int i = 0; i < infromation.PointCount; i++)
            {
                x[i] = infromation.get_Point(i).X;
                y[i] = infromation.get_Point(i).Y;
            }
            // prj holds the digit string chosen at right-click time; for example "111" becomes
            // 111.0.
            double dCentMedian = System.Convert.ToDouble(prj);
            oMeasure.getArea(1, 0, dCentMedian, x, y, infromation.PointCount, out Area1);
            // Area is shown in square meters with three decimals.
            str = "面积:" + Area1.ToString("F3") + " 平方米";
            MessageBox.Show(str);
        }
        //右键计算长度
        private void TSLength_Click(object sender, EventArgs e)
        {
            double Length1 = 0;
            String str = "";//消息框显示
            ESRI.ArcGIS.Geodatabase.IEnumFeature pEnuFeature = axMapControl1.Map.FeatureSelection as ESRI.ArcGIS.Geodatabase.IEnumFeature;
            ESRI.ArcGIS.Geodatabase.IFeature pFeature = pEnuFeature.Next();//下一个选择元素
            if (pFeature == null)
                return;
            ESRI.ArcGIS.Geometry.IPointCollection infromation = pFeature.Shape as ESRI.ArcGIS.Geometry.IPointCollection;
            double[] x = new double[infromation.PointCount];
            double[] y = new double[infromation.PointCount];
            for (int i = 0; i < infromation.PointCount; i++)
            {
                x[i] = infromation.get_Point(i).X;
                y[i] = infromation.get_Point(i).Y;
            }
            double dCentMedian = System.Convert.ToDouble(prj);
            // Polygons reach this item too, so the same vertex-array call is used for both shapes.
            // The label then distinguishes total length for a polyline from perimeter for anything
            // else.
            oMeasure.getPolylineLength(1, 0, dCentMedian, x, y, infromation.PointCount, out Length1);
            if (pFeature.Shape.GeometryType == esriGeometryType.esriGeometryPolyline)
            {
                str = "总长度:" + Length1.ToString("F6") + " 米";
            }
            else
            {
                str = "周长:" + Length1.ToString("F6") + " 米";
            }
            MessageBox.Show(str);
        }

        private void 打开属性表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenAttributeTable();
        }
        /// <summary>
        /// Deletes the first map layer whose name equals that of the layer right-clicked in the
        /// TOC. With duplicate names, the one with the lowest index goes. Any exception ends in the
        /// failure message.
        /// </summary>
        private void 删除图层ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (axMapControl1.LayerCount == 0)
                {
                    return;
                }
                ESRI.ArcGIS.Carto.IFeatureLayer pPolygonLayer = null;
                for (int i = 0; i < axMapControl1.LayerCount; i++)
                {
                    ESRI.ArcGIS.Carto.ILayer pTempLayer = axMapControl1.get_Layer(i);
                    if (pTempLayer.Name == pLayerHit.Name)
                    {
                        axMapControl1.DeleteLayer(i);
                        break;
                    }
                }
                axTOCControl1.Update();
            }
            catch { MessageBox.Show("删除图层失败！"); }
        }
        /// <summary>
        /// Copies every feature of the right-clicked layer into a DataTable and shows it in a new
        /// frmData grid, so edits in the grid do not reach the data source. The layer is found by
        /// name in the same way as in the delete handler. A non-feature layer gives a null cast and
        /// returns without a window.
        /// </summary>
        public void OpenAttributeTable()
        {
            try
            {
                if (axMapControl1.LayerCount == 0)
                {
                    return;
                }
                //查询左边图层列表中 当前选中的Layer
                ESRI.ArcGIS.Carto.IFeatureLayer pPolygonLayer = null;
                for (int i = 0; i < axMapControl1.LayerCount; i++)
                {
                    ESRI.ArcGIS.Carto.ILayer pTempLayer = axMapControl1.get_Layer(i);
                    if (pTempLayer.Name == pLayerHit.Name)
                    {
                        pPolygonLayer = pTempLayer as ESRI.ArcGIS.Carto.IFeatureLayer;
                        break;
                    }
                }
                if (pPolygonLayer == null)
                {
                    return;
                }

                //获取图层对象的 featureClass 要素
                //设置图层 Name 数据集属性
                ESRI.ArcGIS.Carto.ILayerFields pLayerFields = pPolygonLayer as ESRI.ArcGIS.Carto.ILayerFields;
                ESRI.ArcGIS.Geodatabase.IFeatureClass m_pfeatureClass = pPolygonLayer.FeatureClass;

                //自定义DataSet表 
                System.Data.DataSet pPolygonDataSet = new System.Data.DataSet("Test");
                //根据图层的属性数据创建 Table
                System.Data.DataTable pPoygonTable = new System.Data.DataTable(pPolygonLayer.Name);

                //根据文件字段创建DataColumn 并为 Table 表添加列名
                for (int i = 0; i < pLayerFields.FieldCount; i++)
                {
                    // One string column per layer field, named after the field and created in
                    // field order.
                    System.Data.DataColumn dataColumn = new System.Data.DataColumn(pLayerFields.get_Field(i).Name);
                    pPoygonTable.Columns.Add(dataColumn);
                    dataColumn = null;
                }

                //逐行记录 遍历数据Table添加属性数据 遍历要素结果集 要素结果添加到行记录中                 
                ESRI.ArcGIS.Geodatabase.IFeatureCursor pFcursor = m_pfeatureClass.Search(null, false);
                ESRI.ArcGIS.Geodatabase.IFeature pFeature = pFcursor.NextFeature();

                while (pFeature != null)
                {
                    System.Data.DataRow dataRow = pPoygonTable.NewRow();

                    //逐列记录 
                    for (int j = 0; j < pLayerFields.FieldCount; j++)
                    {
                        // The geometry column would show a COM object, so it shows the feature
                        // class's shape type name instead. Every other column gets the field value
                        // as text.
                        if (pLayerFields.FindField(m_pfeatureClass.ShapeFieldName) == j)
                        {
                            //Shape字段显示几何类型
                            dataRow[j] = m_pfeatureClass.ShapeType.ToString();
                        }
                        else
                        {
                            //非Shape字段Shp文件的SHAPE_AREA   Shp文件的SHAPE_LEN  Shp文件的增加的字段(编码规范的第一个编码规范)                            
                            dataRow[j] = pFeature.get_Value(j).ToString();
                        }
                    }
                    pPoygonTable.Rows.Add(dataRow);
                    pFeature = pFcursor.NextFeature();
                }
                //复制表不能改动原数据
                if (System.Runtime.InteropServices.Marshal.IsComObject(pFcursor)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFcursor);
                pPolygonDataSet.Tables.Add(pPoygonTable);
                frmData dataFrm = new frmData();
                dataFrm.gridData.DataSource = pPolygonDataSet;
                // DataMember matches the table name given at creation, so the grid binds to this
                // layer's table inside the data set.
                dataFrm.gridData.DataMember = pPolygonLayer.Name;
                dataFrm.gridData.Refresh();
                dataFrm.Show();
            }
            catch { MessageBox.Show("打开属性表失败！"); }
        }

        /// <summary>
        /// Public form of the clear-layers logic: it also removes index 0 repeatedly for the
        /// captured count, but leaves the cursor unchanged.
        /// </summary>
        public void DeleteAllLayers()
        {
            int numLay = axMapControl1.Map.LayerCount;
            if (numLay != 0)
            {
                for (int i = 0; i < numLay; i++)
                {
                    ILayer pLayer = axMapControl1.Map.get_Layer(0);
                    axMapControl1.Map.DeleteLayer(pLayer);
                }
                axTOCControl1.Update();
            }
        }
        /// <summary>
        /// Adds each shapefile as its own layer, named after its dataset. An exception stops at
        /// that file and shows the message: layers already added stay, and the TOC update inside
        /// the try is skipped.
        /// </summary>
        public void ShowAllLayers(string[] filenames)
        {
            try
            {
                for (int i = 0; i < filenames.Length; i++)
                {
                    string Path = System.IO.Path.GetDirectoryName(filenames[i]);
                    string FileName = System.IO.Path.GetFileName(filenames[i]);
                    ESRI.ArcGIS.Geodatabase.IWorkspaceFactory workspaceFactory = new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass();
                    ESRI.ArcGIS.Geodatabase.IFeatureWorkspace featureWorkspace = workspaceFactory.OpenFromFile(Path, 0) as ESRI.ArcGIS.Geodatabase.IFeatureWorkspace;
                    ESRI.ArcGIS.Geodatabase.IFeatureClass featureClass = featureWorkspace.OpenFeatureClass(FileName);
                    ESRI.ArcGIS.Carto.IFeatureLayer pLayer = new FeatureLayerClass() { FeatureClass = featureClass, Name = (featureClass as ESRI.ArcGIS.Geodatabase.IDataset).Name };
                    axMapControl1.AddLayer(pLayer);
                }
                axTOCControl1.Update();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("打开图层失败！");
            }
        }
        #endregion
        //获取文件集合所包含图层
        public static IList<IFeatureClass> getShpLayers(string[] inputPaths)
        {
            // Returns the feature classes in the same order as inputPaths, opening a shapefile
            // workspace for each path's directory and the class by file name. It has no catch, so
            // any failure propagates to the caller.
            IList<IFeatureClass> featureClasses = new List<IFeatureClass>();
            for (int i = 0; i < inputPaths.Length; i++)
            {
                string Path = System.IO.Path.GetDirectoryName(inputPaths[i]);
                string FileName = System.IO.Path.GetFileName(inputPaths[i]);
                //打开FeatureClass
                ESRI.ArcGIS.Geodatabase.IWorkspaceFactory workspaceFactory = new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass();
                ESRI.ArcGIS.Geodatabase.IFeatureWorkspace featureWorkspace = (IFeatureWorkspace)workspaceFactory.OpenFromFile(Path, 0);
                ESRI.ArcGIS.Geodatabase.IFeatureClass pFeaturecClass = featureWorkspace.OpenFeatureClass(FileName);
                featureClasses.Add(pFeaturecClass);
            }
            return featureClasses;
        }
        #region "授权函数"
        /// <summary>
        /// Kept as a field because CheckOutLicenses uses the same AoInitialize object that
        /// InitializeApplication creates.
        /// </summary>
        private IAoInitialize m_pAoInitialize;
        /// <summary>
        /// Returns false if either step fails, and each failure shows its own message. The license
        /// check still runs after a failed first test.
        /// </summary>
        private bool InitializeApplication()
        {
            bool bflag = true;
            m_pAoInitialize = new AoInitializeClass();
            //设置需要的License类型
            esriLicenseStatus licenseStatus = esriLicenseStatus.esriLicenseUnavailable;
            if (m_pAoInitialize == null)
            {
                System.Windows.Forms.MessageBox.Show("Unable to initialize ArcGIS. This application cannot run! Please check that ArcGIS (Desktop, Engine or Server) is installed.");
                bflag = false;
            }
            //检查该应用程序可用的License
            licenseStatus = CheckOutLicenses(esriLicenseProductCode.esriLicenseProductCodeAdvanced);
            if (licenseStatus != esriLicenseStatus.esriLicenseCheckedOut)
            {
                System.Windows.Forms.MessageBox.Show(LicenseMessage(ref licenseStatus));
                bflag = false;
            }
            return bflag;
        }
        private esriLicenseStatus CheckOutLicenses(esriLicenseProductCode productCode)
        {
            esriLicenseStatus licenseStatus;
            // Initialize is attempted only when the product is available; its status then replaces
            // the availability status. Otherwise the availability status is returned as is.
            licenseStatus = m_pAoInitialize.IsProductCodeAvailable(productCode);
            if (licenseStatus == esriLicenseStatus.esriLicenseAvailable)
                licenseStatus =
                    m_pAoInitialize.Initialize(productCode);
            return licenseStatus;
        }
        /// <summary>
        /// Maps four failure statuses to fixed texts; any other status, including an unhandled one,
        /// returns the literal "Else".
        /// </summary>
        private string LicenseMessage(ref esriLicenseStatus licenseStatus)
        {
            if (licenseStatus ==
                esriLicenseStatus.esriLicenseFailure)
                return "You are not licensed to run this product!";
            if (licenseStatus ==
                esriLicenseStatus.esriLicenseUnavailable)
                return "There are insuffient licenses to run!";
            if (licenseStatus ==
                esriLicenseStatus.esriLicenseNotInitialized)
                return "Unexpected license failure! Please contact your administrator.";
            if (licenseStatus ==
                esriLicenseStatus.esriLicenseAlreadyInitialized)
                return "The license has already been initialized! Please check your implementation.";
            else
                return "Else";
        }
        #endregion
    }
}
