using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ShapeMove
{
    /// <summary>
    /// Reads k1, k2, a and b, then writes a scaled and shifted copy of every feature layer on the
    /// main map and adds each copy as a new layer.
    /// </summary>
    public class frmMove1 : Form
    {
        /// <summary>
        /// 控件初始化
        /// </summary>

        #region 窗体初始化

        public frmMove1()
        {
            InitializeComponent();
        }

        #endregion

        #region 变量定义

        private frmMain frm1 = null;  // 主窗体
        private IFeatureClass pFC1 = null;  // 要素类
        /// <summary>
        /// getObj checks for "Quality" and "Performance". The first writes a shapefile directly;
        /// the second fills an in-memory class and then saves it to a shapefile.
        /// </summary>
        private string pMode = "Quality";  // 操作模式
        private double K1 = 0;
        private double K2 = 0;
        private double A = 0;
        private double B = 0;

        #region 带窗体参数对象初始化

        public frmMove1(frmMain frm)
        {
            InitializeComponent();
            frm1 = frm;
        }

        #endregion

        #endregion

        #region 转换主函数--遍历地图图层进行操作并显示

        /// <summary>
        /// 执行转换
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            Application.DoEvents();

            Application.DoEvents();
            Application.DoEvents();

            // All four boxes must hold text. If any is blank, the handler stops here with the
            // dialog still open.
            if (txtk1.Text.Trim() == "" || txtk2.Text.Trim() == "" || txtA.Text.Trim() == "" || txtB.Text.Trim() == "")
            {
                MessageBox.Show("请输入参数");
            }
            else
            {
                try
                {
                    K1 = Convert.ToDouble(txtk1.Text.Trim());
                    K2 = Convert.ToDouble(txtk2.Text.Trim());
                    A = Convert.ToDouble(txtA.Text.Trim());
                    B = Convert.ToDouble(txtB.Text.Trim());
                }
                catch(Exception err)
                {
                    MessageBox.Show("参数错误，请重新输入");
                    return;
                }

                // The dialog is hidden, not closed. It closes only after every layer is done, and
                // stays hidden if an exception ends the loop.
                this.Hide();


                try
                {

                    Application.DoEvents();
                    Application.DoEvents();


                    IMap pMap = frm1.mapcon.Map;
                    int layerCou = pMap.LayerCount;
                    // Layers are copied out first because AddLayer inside the loop changes the
                    // map's layer list. The loop then works on the original layers only and never
                    // reprocesses a copy it has just added.
                    ILayer[] pLayers = new ILayer[layerCou];
                    for (int i = 0; i < layerCou; i++)
                    {
                        pLayers[i] = pMap.get_Layer(i);
                    }
                    for (int i = 0; i < layerCou; i++)
                    {
                        frm1.tsWait.Text = "正在转换中，请稍后。。。";

                        ILayer pLayer = pLayers[i];
                        IFeatureLayer featLayer = pLayer as IFeatureLayer;

                        // DoEvents lets the status labels repaint while the work runs on the UI
                        // thread. It also lets other queued UI events run in between.
                        Application.DoEvents();
                        frm1.tsLayer.Text = "     图层：" + pLayer.Name + "           ";
                        Application.DoEvents();

                        // getFC also sets pFC1, which getDirectory, getNewFC, createFC and
                        // createSHP read, so it must run before getObj for each layer. For a layer
                        // that is not a feature layer it returns null; getObj then returns null
                        // and the loop moves on after a message.
                        IFeatureClass pFC = getFC(featLayer);

                        // The timing covers the copy and adding the layer, not the wait on the
                        // message box.
                        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                        sw.Start();

                        IFeatureClass pCopyFC = getObj(pFC, pMode);

                        if (pCopyFC == null)
                        {
                            MessageBox.Show("处理错误，请检查数据类型");
                            continue;
                        }

                        IFeatureLayer newFeatLayer = new FeatureLayer();
                        newFeatLayer.FeatureClass = pCopyFC;
                        // The new layer takes the output dataset's name, such as "roadsNew" for a
                        // source class "roads".
                        newFeatLayer.Name = (pCopyFC as IDataset).Name;

                        //增加图层，并刷新
                        frm1.mapcon.Map.AddLayer(newFeatLayer);

                        Application.DoEvents();
                        frm1.mapcon.Refresh();
                        Application.DoEvents();

                        sw.Stop();
                        Application.DoEvents();

                        frm1.tsWait.Text = "转换结束";
                        frm1.tsLayer.Text = "";

                        Application.DoEvents();
                        Application.DoEvents();


                        MessageBox.Show("处理完成！共耗时" + sw.Elapsed.TotalSeconds.ToString() + "秒");
                    }

                }
                catch (Exception err)
                {
                    Application.DoEvents();
                    Application.DoEvents();

                    frm1.tsWait.Text = "转换结束";
                    frm1.tsLayer.Text = "";

                    Application.DoEvents();
                    Application.DoEvents();


                    MessageBox.Show("处理错误，请检查数据类型");
                    return;
                }
                Close();
            }
        }

        #endregion

        #region 获取shp目录函数--根据选定的要素类返回文件所在的目录

        /// <summary>
        /// 获取要素类所在的目录
        /// </summary>
        /// <returns>返回calssname所在的目录名</returns>
        private string getDirectory()
        {
            if (pFC1 != null)
            {
                // For a shapefile class, the workspace PathName is its folder.
                string dir = (pFC1 as IDataset).Workspace.PathName;
                return dir;
            }
            else
                return null;
        }

        #endregion

        #region 获取选择图层的要素类对象

        /// <summary>
        /// 获取选择图层的要素类
        /// </summary>
        /// <param name="pLayer">目标层</param>
        /// <returns>返回目标要素类</returns>
        private IFeatureClass getFC(IFeatureLayer pLayer)
        {
            if (pLayer == null)
                return null;
            else
            {
                //以全局变量让他继续享受生命
                pFC1 = pLayer.FeatureClass;
                return pLayer.FeatureClass;
            }
        }

        #endregion

        #region 获取新要素类对象--根据全局变量pFC1对应的图层打开新要素集

        /// <summary>
        /// 获得新要素类
        /// </summary>
        /// <returns>返回新要素类对象</returns>
        private IFeatureClass getNewFC()
        {
            if (pFC1 != null)
            {
                IWorkspaceFactory pWSF = new ShapefileWorkspaceFactory();
                string dir = getDirectory();
                // The name must match the one createSHP builds.
                string lyrName = (pFC1 as IDataset).Name + "New";
                //打开要素空间集
                IWorkspace pWS = pWSF.OpenFromFile(dir, 0);
                IFeatureWorkspace pFWS = pWS as IFeatureWorkspace;
                //打开要素集
                IFeatureClass pFC = pFWS.OpenFeatureClass(lyrName);
                return pFC;
            }
            else
                return null;
        }

        #endregion

        #region 获取新对象函数--实现主要的操作,依据pFC1来获取fClass


        /// <summary>
        /// 获取新对象
        /// </summary>
        /// <param name="FC">传入要素类对象</param>
        /// <param name="mode">操作模式</param>
        /// <returns>返回按比例缩小的新对象</returns>
        private IFeatureClass getObj(IFeatureClass FC, string mode)
        {
            long i = 0;
            int m = 0;

            long w = 0;

            esriGeometryType t;

            IFeatureClass newFC = null;
            IFeatureClass pFCr = null;
            IFeatureCursor pFeatCur = null;
            IFeatureCursor pMemFeatCur = null;
            IFeatureCursor pFeatureCursor = null;
            IFeatureCursor pFeatCursor = null;

            if (FC == null)
            {
                return null;
            }

            try
            {
                //查询所有feature
                pFeatureCursor = FC.Search(null, false);
                // w is used only as the total in the progress text.
                w = FC.FeatureCount(null);
                IFeature pFeature = pFeatureCursor.NextFeature();

                t = FC.ShapeType;
                if (mode == "Quality")
                {
                    //生成shapefile
                    if (createSHP(t))
                        newFC = getNewFC();
                }
                else if (mode == "Performance")
                {
                    //生成featurecalss
                    newFC = createFC(t);
                }

                if (newFC == null)
                {
                    return null;
                }

                // One buffer serves every insert. moveGeo overwrites its shape and attributes each
                // time, so every field is rewritten per feature.
                IFeatureBuffer pFeatureBuffer = newFC.CreateFeatureBuffer();
                IFeature pFea = pFeatureBuffer as IFeature;

                // Insert(true) opens a buffered insert cursor. Rows reach the class when flushed
                // or when the cursor is released in the finally block.
                pFeatCursor = newFC.Insert(true);

                while(pFeature != null)
                {
                    i++;

                    Application.DoEvents();
                    frm1.tsFeature.Text = "转换要素：" + i.ToString() + "/" + w.ToString();
                    Application.DoEvents();

                    moveGeo(pFeature, pFeatCursor, pFeatureBuffer, pFea, i);
                    pFeature = pFeatureCursor.NextFeature();
                }

                if (mode == "Performance")
                {
                    try
                    {             
                        string dir = getDirectory();
                        string lyrName = (pFC1 as IDataset).Name + "New";
                        try
                        {
                            //将内存shapfile保存成硬盘shapefile
                            if (pFC1 != null)
                            {
                                pMemFeatCur = newFC.Search(null, false);
                                IFeature pMemFeature = pMemFeatCur.NextFeature();

                                // If the shapefile cannot be made, the in-memory class is returned
                                // and becomes the layer.
                                if (!createSHP(newFC.ShapeType))
                                {
                                    return newFC;
                                }
                                pFCr = getNewFC();

                                IFeatureBuffer pShpFeatureBuffer = pFCr.CreateFeatureBuffer();
                                IFeature pFea2 = pShpFeatureBuffer as IFeature;

                                pFeatCur = pFCr.Insert(true);

                                while (pMemFeature != null)
                                {
                                    m++;

                                    pShpFeatureBuffer.Shape = pMemFeature.Shape;

                                    for (int j = 0; j < pMemFeature.Fields.FieldCount; j++)
                                    {
                                        IField pField = pMemFeature.Fields.get_Field(j);
                                        if (pField.Type != esriFieldType.esriFieldTypeGeometry && pField.Type != esriFieldType.esriFieldTypeOID)
                                        {
                                            pShpFeatureBuffer.set_Value(j, pMemFeature.get_Value(j));
                                        }
                                    }

                                    pMemFeature = pMemFeatCur.NextFeature();
                                    pFeatCur.InsertFeature(pShpFeatureBuffer);

                                    if (m % 100 == 0)
                                    {
                                        pFeatCur.Flush();
                                    }

                                    pFeatCur.Flush();

                                    Application.DoEvents();
                                    frm1.tsFeature.Text = "保存要素：" + m.ToString() + "/" + w.ToString();
                                    Application.DoEvents();

                                    pShpFeatureBuffer = pFCr.CreateFeatureBuffer();
                                }

                                //返回
                                newFC = pFCr;
                            }
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("生成shapefile错误！");
                        }

                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("保存shp失败！");
                    }
                }
            }
            finally
            {
                //释放内存占用的资源（计算机不知道托管对象具体啥时候用完?只能手动释放不托管的资源）
                if (pFeatureCursor != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
                }
                if (pFeatCursor != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCursor);
                }
                if (pMemFeatCur != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pMemFeatCur);
                }
                if (pFeatCur != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
                }
            }

            return newFC;
        }

        #endregion

        #region 计算点的坐标缩放后的坐标值


        /// <summary>
        /// 计算点的坐标缩放后的坐标值
        /// </summary>
        /// <param name="pgeo">要素</param>
        /// <param name="pFeatureBuffer">featurebuffer</param>
        /// <param name="pFea">缓存</param>
        /// <param name="pFeatCur">Cursor</param>
        /// <param name="q">要素索引</param>

        private void moveGeo(IFeature pgeo, IFeatureCursor pFeatCur, IFeatureBuffer pFeatureBuffer, IFeature pFea, long q)
        {
            object missingType = Type.Missing;
            object o = Type.Missing;

            // Scale uses (0,0) as its fixed point, so coordinates are multiplied by K1 and K2
            // directly.
            IPoint pOri = new PointClass();
            pOri.PutCoords(0, 0);

            if (pgeo == null)
            {
                return;
            }

            // Geometry types other than point, multipoint, polyline and polygon match no branch
            // and are not written. The output can then hold fewer features than the progress
            // total.
            if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPoint || pgeo.Shape.GeometryType == esriGeometryType.esriGeometryMultipoint)
            {
                IGeometry pPoint = pgeo.Shape;
                ITransform2D pTransform = pPoint as ITransform2D;
                // Scale runs first and Move second, so the offset is not scaled. With the defaults
                // k = 0.99999 and a = b = 10, (500000, 3000000) becomes (500005, 2999980).
                pTransform.Scale(pOri, K1, K2);
                pTransform.Move(A, B);

                pFea.Shape = pPoint;
                for (int j = 0; j < pgeo.Fields.FieldCount; j++)
                {
                    IField pField = pgeo.Fields.get_Field(j);
                    // Attribute j goes to position j of the output, so the output must list its
                    // fields in the source's order. createSHP and createFC add the geometry and
                    // OID fields first, then the remaining source fields in source order.
                    if (pField.Type != esriFieldType.esriFieldTypeGeometry && pField.Type != esriFieldType.esriFieldTypeOID)
                    {
                        pFeatureBuffer.set_Value(j, pgeo.get_Value(j));
                    }
                }
                pFeatCur.InsertFeature(pFeatureBuffer);

                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }

                pFeatCur.Flush();
            }
            else if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolyline)
            {
                IPolyline pLine = pgeo.Shape as IPolyline;
                ITransform2D pTransform = pLine as ITransform2D;
                pTransform.Scale(pOri, K1, K2);
                pTransform.Move(A, B);

                pFea.Shape = pLine;
                for (int j = 0; j < pgeo.Fields.FieldCount; j++)
                {
                    IField pField = pgeo.Fields.get_Field(j);
                    if (pField.Type != esriFieldType.esriFieldTypeGeometry && pField.Type != esriFieldType.esriFieldTypeOID)
                    {
                        pFeatureBuffer.set_Value(j, pgeo.get_Value(j));
                    }
                }
                pFeatCur.InsertFeature(pFeatureBuffer);

                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }

                pFeatCur.Flush();
            }
            else if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {
                // Polygons are simplified before the transform so the ring written is valid.
                ITopologicalOperator2 topo = pgeo.Shape as IPolygon as ITopologicalOperator2;
                topo.Simplify();

                IPolygon pPolygon = pgeo.Shape as IPolygon;
                ITransform2D pTransform = pPolygon as ITransform2D;
                pTransform.Scale(pOri, K1, K2);
                pTransform.Move(A, B);

                pFea.Shape = pPolygon;
                for (int j = 0; j < pgeo.Fields.FieldCount; j++)
                {
                    IField pField = pgeo.Fields.get_Field(j);
                    if (pField.Type != esriFieldType.esriFieldTypeGeometry && pField.Type != esriFieldType.esriFieldTypeOID)
                    {
                        pFeatureBuffer.set_Value(j, pgeo.get_Value(j));
                    }
                }
                pFeatCur.InsertFeature(pFeatureBuffer);

                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }

                pFeatCur.Flush();
            }
        }



        #endregion

        #region 创建内存要素集

        /// <summary>
        /// 创建featureclass
        /// </summary>
        /// <param name="pType">要素类型</param>
        /// <returns>新的要素类</returns>
        private IFeatureClass createFC(esriGeometryType pType)
        {
            try
            {
                IFields pFeas = new Fields();

                IFieldsEdit pField = pFeas as IFieldsEdit;

                IField pSField = new ESRI.ArcGIS.Geodatabase.Field();
                IFieldEdit pSFE = pSField as IFieldEdit;
                pSFE.Name_2 = "shape";
                pSFE.Type_2 = esriFieldType.esriFieldTypeGeometry;

                IGeometryDef pGeoDef = new GeometryDef();
                IGeometryDefEdit pGeoDefE = (IGeometryDefEdit)pGeoDef;
                pGeoDefE.GeometryType_2 = pType;
                // The output takes the map control's spatial reference, not the source class's.
                pGeoDefE.SpatialReference_2 = frm1.mapcon.SpatialReference;
                pSFE.GeometryDef_2 = pGeoDef;
                pField.AddField(pSField);

                IField pF = new ESRI.ArcGIS.Geodatabase.Field();
                IFieldEdit pFE = (IFieldEdit)pF;
                pFE.Name_2 = "OID";
                pFE.Type_2 = esriFieldType.esriFieldTypeOID;
                pField.AddField(pF);


                // With pFC1 null no class is made and null is returned.
                if (pFC1 != null)
                {
                    //跳过几何字段和OID字段，解决要素类内存化失败问题
                    IFields pFields = pFC1.Fields;

                    for (int j = 0; j < pFields.FieldCount; j++)
                    {
                        IField pFieldTemp = pFields.get_Field(j);
                        // Source OID and geometry fields are skipped because the two fields added
                        // above already fill those roles, and a class holds only one of each.
                        if (pFieldTemp.Type != esriFieldType.esriFieldTypeOID && pFieldTemp.Type != esriFieldType.esriFieldTypeGeometry)
                        {
                            pField.AddField(pFieldTemp);
                        }
                    }


                    string dir = getDirectory();
                    string nLyrName = (pFC1 as IDataset).Name + "New";
                    //创建临时要素集
                    IWorkspaceFactory pWSF = new InMemoryWorkspaceFactoryClass();
                    // This workspace lives in memory. Nothing reaches disk until getObj copies it
                    // into a shapefile.
                    IWorkspaceName pWSName = pWSF.Create("", "TempWorkspace", null, 0);
                    IWorkspace pWS = (pWSName as IName).Open() as IWorkspace;
                    IFeatureWorkspace pFWS = pWS as IFeatureWorkspace;
                    IFeatureClass pFC = pFWS.CreateFeatureClass(nLyrName, pFeas, null, null, esriFeatureType.esriFTSimple, "shape", "");

                    return pFC;
                }
                else
                    return null;


            }
            catch (Exception err)
            {
                MessageBox.Show("生成临时要素集错误！");
                return null;
            }
        }

        #endregion

        #region 创建shapefile--创建一空的要素集

        /// <summary>
        /// 创建shp
        /// </summary>
        /// <param name="pType">点对象类型</param>
        private bool createSHP(esriGeometryType pType)
        {
            try
            {
                IFields pFeas = new Fields();

                IFieldsEdit pField = pFeas as IFieldsEdit;

                IField pSField = new ESRI.ArcGIS.Geodatabase.Field();
                IFieldEdit pSFE = pSField as IFieldEdit;
                pSFE.Name_2 = "shape";
                pSFE.Type_2 = esriFieldType.esriFieldTypeGeometry;

                IGeometryDef pGeoDef = new GeometryDef();
                IGeometryDefEdit pGeoDefE = (IGeometryDefEdit)pGeoDef;
                pGeoDefE.GeometryType_2 = pType;
                pGeoDefE.SpatialReference_2 = frm1.mapcon.SpatialReference;
                pSFE.GeometryDef_2 = pGeoDef;
                pField.AddField(pSField);

                IField pF = new ESRI.ArcGIS.Geodatabase.Field();
                IFieldEdit pFE = (IFieldEdit)pF;
                pFE.Name_2 = "OID";
                pFE.Type_2 = esriFieldType.esriFieldTypeOID;
                pField.AddField(pF);


                // With pFC1 null nothing is created, yet true is returned; getNewFC then also
                // returns null.
                if (pFC1 != null)
                {
                    //跳过几何字段和OID字段，解决要素类内存化失败问题
                    IFields pFields = pFC1.Fields;

                    for (int j = 0; j < pFields.FieldCount; j++)
                    {
                        IField pFieldTemp = pFields.get_Field(j);
                        if (pFieldTemp.Type != esriFieldType.esriFieldTypeOID && pFieldTemp.Type != esriFieldType.esriFieldTypeGeometry)
                        {
                            pField.AddField(pFieldTemp);
                        }
                    }

                    string dir = getDirectory();
                    // The output sits beside the source, named after it plus "New". Source "roads"
                    // gives "roadsNew.shp" in the same folder, and rerunning on "roadsNew" gives
                    // "roadsNewNew".
                    string newLyrName = (pFC1 as IDataset).Name + "New";
                    //生成硬盘shapfile
                    IWorkspaceFactory pWSF = new ShapefileWorkspaceFactory();
                    IFeatureWorkspace pFWS = pWSF.OpenFromFile(dir, 0) as IFeatureWorkspace;

                    System.IO.FileInfo shptest = new System.IO.FileInfo(dir + "\\" + newLyrName + ".shp");
                    // An earlier output of the same name is deleted first so CreateFeatureClass
                    // does not meet an existing file.
                    if (shptest.Exists)
                    {
                        IFeatureClass pFC = pFWS.OpenFeatureClass(newLyrName);
                        (pFC as IDataset).Delete();
                    }

                    pFWS.CreateFeatureClass(newLyrName + ".shp", pFeas, null, null, esriFeatureType.esriFTSimple, "shape", "");
                }
                return true;
            }
            catch (Exception err)
            {
                MessageBox.Show("生成shapefile错误！");
                return false;
            }
        }

        #endregion

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtk1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtk2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtB;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtk1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtA = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtk2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtB = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "k1";
            // 
            // txtk1
            // 
            this.txtk1.Location = new System.Drawing.Point(47, 4);
            this.txtk1.Name = "txtk1";
            this.txtk1.Size = new System.Drawing.Size(100, 21);
            this.txtk1.TabIndex = 1;
            this.txtk1.Text = "0.99999";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(190, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "a";
            // 
            // txtA
            // 
            this.txtA.Location = new System.Drawing.Point(207, 4);
            this.txtA.Name = "txtA";
            this.txtA.Size = new System.Drawing.Size(100, 21);
            this.txtA.TabIndex = 3;
            this.txtA.Text = "10";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "k2";
            // 
            // txtk2
            // 
            this.txtk2.Location = new System.Drawing.Point(47, 43);
            this.txtk2.Name = "txtk2";
            this.txtk2.Size = new System.Drawing.Size(100, 21);
            this.txtk2.TabIndex = 5;
            this.txtk2.Text = "0.99999";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(190, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "b";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(138, 81);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtB
            // 
            this.txtB.Location = new System.Drawing.Point(208, 43);
            this.txtB.Name = "txtB";
            this.txtB.Size = new System.Drawing.Size(100, 21);
            this.txtB.TabIndex = 9;
            this.txtB.Text = "10";
            // 
            // frmMove1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 116);
            this.Controls.Add(this.txtB);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtk2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtA);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtk1);
            this.Controls.Add(this.label1);
            this.Name = "frmMove1";
            this.Text = "调整参数";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
