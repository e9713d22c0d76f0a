/*
 * A Windows Forms dialog for batch raster conversion. The user fills lstView with full paths to
 * .img/.tif files, either picked directly or found by a recursive folder scan. The user also picks
 * a target coordinate system with a central meridian and an output folder in textBox2. OK runs
 * startTransform, which opens each path with getRasterLayer and checks that it has a spatial
 * reference. It passes the raster to GDRasterOffset.ToGdlayer and saves the returned dataset
 * through the CopyRaster geoprocessing tool. A run summary is appended to logPath. The constructor
 * checks out an ArcGIS Advanced license before anything else can run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geometry;
using System.IO;
using System.Diagnostics;
using libOffset;

namespace dlgOffset
{
    public class frmRasterOffset : Form
    {
        /// <summary>
        /// Kept for the form's lifetime because CheckOutLicenses queries and initializes the
        /// product through this same object.
        /// </summary>
        private IAoInitialize m_pAoInitialize;//arcgis auto Objcet initilization 
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel TSTips;
        private ToolStripStatusLabel TSProgress;
        private TextBox textBox2;
        private TextBox textBox1;
        private Button btnOK;
        private Button btnOutput;
        private Button btnInputFolder;
        private GroupBox groupBox1;
        private RadioButton rdoGeo;
        private RadioButton rdoPrj54;
        private RadioButton rdoProj80;
        private ColumnHeader FileStatus;
        private FolderBrowserDialog folderDlg;
        private Button btnInputFile;
        private ColumnHeader FileDate;
        private GroupBox groupBox2;
        private ComboBox comboCenLine;
        private Button btnSelGeoCoor;
        private TextBox txtGeoCorSys;
        private Label label3;
        private CheckBox chkAddNum;
        private Label label2;
        private Label label1;
        private ColumnHeader FileName;
        private OpenFileDialog openDlg;
        private Button btnClear;
        private Button btnViewLog;
        private ListView lstView;
        /// <summary>
        /// Only the last file-dialog selection; startTransform reads lstView item texts, not this
        /// array.
        /// </summary>
        private string[] SELFILE = null;
        /// <summary>
        /// OUTFOLDER mirrors the output dialog pick, but startTransform reads textBox2.Text
        /// instead.
        /// </summary>
        private string OUTFOLDER = "";
        private string SELFOLDER = "";

        private int CS = 0;
        private double Med = 0.0;

        private CheckBox CBPrj;
        /// <summary>
        /// Rebuilt at the start of every run from the current CBPrj state, so toggling the checkbox
        /// between runs takes effect.
        /// </summary>
        private GDRasterOffset offset = null;

        /// <summary>
        /// Resolved once at construction from the working directory at that moment, so the log
        /// lands under whatever folder the process was started in.
        /// </summary>
        private string logPath = Environment.CurrentDirectory + "\\Log\\log.txt";
        public frmRasterOffset()
        {
            InitializeComponent();
            // InitializeComponent adds one blank placeholder item; clearing it stops
            // startTransform from treating "" as a raster path.
            lstView.Items.Clear();
            //bind event
            btnInputFile.Click+=new EventHandler(btnInputFile_Click);
            btnInputFolder.Click += new EventHandler(btnInputFolder_Click);
            btnOutput.Click +=new EventHandler(btnOutput_Click);
            btnClear.Click += new EventHandler(btnClear_Click);
            btnViewLog.Click += new EventHandler(btnViewLog_Click);
            btnOK.Click += new EventHandler(btnOK_Click);
            rdoGeo.CheckedChanged += new EventHandler(rdoGeo_CheckedChanged);
            rdoProj80.CheckedChanged += new EventHandler(rdoProj80_CheckedChanged);
            rdoPrj54.CheckedChanged+=new EventHandler(rdoPrj54_CheckedChanged); 
            // Handlers are bound only after InitializeComponent, so the designer setting
            // rdoProj80.Checked = true never fires rdoProj80_CheckedChanged and chkAddNum stays
            // disabled at start.
            if (!InitializeApplication())
                Close();
        }

        //打开日志查看
        private void btnViewLog_Click(object sender, EventArgs e)
        {
            // Creates the folder and an empty log if needed so Process.Start always has a file to
            // open with its associated program; any failure in these steps shows the warning box
            // instead.
            FileInfo fi = new FileInfo(logPath);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(logPath));
                if (fi.Exists == true)
                {
                   Process.Start(logPath);
                }
                else
                {
                    FileStream fs = File.Create(logPath);
                    fs.Close();
                    Process.Start(logPath);
                }
            }
            catch
            {
                MessageBox.Show("日志文件打开错误！","警告",MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //写入日志
        private void writeLog(FileStream fs, System.Text.Encoding encoder, String words)
        {
            // Seeks to the end before every write, so text is appended even though startTransform
            // opens the file with OpenWrite, which starts at position 0. Write errors are printed
            // to the console and swallowed.
            byte[] bytes = encoder.GetBytes(words);
            try
            {
                fs.Position = fs.Length;
                fs.Write(bytes, 0, bytes.Length);

            }
            catch (Exception e)
            {
                Console.WriteLine("文件打开失败{0}", e.ToString());
            }
        }
        #region 影像转换
        /// <summary>
        /// 开始转换
        /// </summary>
        public void startTransform()
        {
            // Also the code passed to ToGdlayer; center stays 0 for geographic output.
            int type = 0;//-1为经纬度坐标 0为北京54平面坐标 1为西安80平面坐标
            double center = 0;
            string strName = null;
            int iSucCount = 0;
            int iTotalCount = lstView.Items.Count;
            // The boolean passed to GDRasterOffset is the checked state of CBPrj.
            if (CBPrj.Checked == true)
            {
                offset = new GDRasterOffset(true);
            }
            else
            {
                offset = new GDRasterOffset(false);
            }
            //选择输出坐标
            if (rdoGeo.Checked == true)
            {
                // The geographic choice ignores comboCenLine. Every projected choice needs the
                // combo text to be exactly "111", "114" or "117". For example, the Beijing54 radio
                // with "117" gives type 0 and center 117.
                type = -1;
            }
            else if (rdoPrj54.Checked == true && comboCenLine.Text == "111")
            {
                type = 0;
                center = 111;
            }
            else if (rdoPrj54.Checked == true && comboCenLine.Text == "114")
            {
                type = 0;
                center = 114;
            }
            else if (rdoPrj54.Checked == true && comboCenLine.Text == "117")
            {
                type = 0;
                center = 117;
            }
            else if (rdoProj80.Checked == true && comboCenLine.Text == "114")
            {
                type = 1;
                center = 114;
            }
            else if (rdoProj80.Checked == true && comboCenLine.Text == "111")
            {
                type = 1;
                center = 111;
            }
            else if (rdoProj80.Checked == true && comboCenLine.Text == "117")
            {
                type = 1;
                center = 117;
            }
            else
            {
                // Reached when the combo holds any other text, such as a typed "115". This returns
                // before the log file is opened, so nothing is logged.
                MessageBox.Show("请选择坐标系统参数！或参数填写有误！");
                return;
            }

            //设置日志文件存放位置
            Directory.CreateDirectory(Path.GetDirectoryName(logPath));
            FileInfo fi = new FileInfo(logPath);
            if (fi.Exists == false)
            {
                FileStream fs = System.IO.File.Create(logPath);
                fs.Close();
            }
          
            FileStream fmlog = null;//日志存储
            string path=logPath;
            System.Text.Encoding encoder = System.Text.Encoding.Default;
            // The log is opened before the list and output checks, so even those early returns
            // produce log output.
            fmlog = System.IO.File.OpenWrite(path);
            writeLog(fmlog, encoder, "******" + DateTime.Now.ToShortDateString() + "  " + DateTime.Now.ToShortTimeString() + "******" + Environment.NewLine);

            //创建一个新计时器
            Stopwatch stopwatch = new Stopwatch();
            // The finally block runs after the early returns too. An empty list therefore still
            // logs "total 0, success 0, fail 0", closes the log and shows the elapsed-time box.
            try
            {
                if (lstView.Items.Count == 0)
                {
                    MessageBox.Show("未指定待转换图层！");
                    return;
                }
                if (textBox2.Text == "" || textBox2.Text == null)
                {
                    MessageBox.Show("未指定输出路径！");
                    return;
                }

                // One Geoprocessor and one CopyRaster instance serve every item; their parameters
                // are overwritten on each pass.
                Geoprocessor gp = new Geoprocessor();
                CopyRaster cRaster = new CopyRaster();
                IRasterDataset rdIn = null;
                IRasterDataset rdOut = null;

                //开始计时
                stopwatch.Start();
                for (int i = 0; i < lstView.Items.Count; i++)
                {
                 
                    // Each item's text must be a full file path, because getRasterLayer splits it
                    // into a workspace folder and a dataset name.
                    rdIn = getRasterLayer(lstView.Items[i].Text);
                    string strLayeName = (rdIn as IDataset).Name;
                    strName = strLayeName;
                    //检测坐标系是否正确
                    ISpatialReference sr = (rdIn as IGeoDataset).SpatialReference;
                    // A spatial reference named "Unknown" stops the whole batch, not just this
                    // item. For example, with 3 items and the second lacking one, the summary
                    // reads success 1, fail 2.
                    if (sr.Name == "Unknown")
                    {
                        MessageBox.Show(strLayeName + "没有坐标信息，请先设定好影像的坐标信息！");
                        writeLog(fmlog, encoder, "图层 " + strName + " 未找到坐标信息！" + Environment.NewLine);
                        writeLog(fmlog, encoder, "***********************" + Environment.NewLine);
                        return;
                    }

                    // The loop runs on the UI thread, so DoEvents lets the status labels repaint
                    // between items.
                    Application.DoEvents();
                    TSTips.Text = "正在转换图层：" + strLayeName + "，请稍后。。。     ";
                    // Shows the 1-based position, e.g. the second of five items reads "进度：2/5".
                    TSProgress.Text = "进度：" + (i + 1) + "/" + lstView.Items.Count;
                    Application.DoEvents();
                    //转坐标
                    int flag = offset.ToGdlayer(rdIn, type, 0, center, ref rdOut);
                    if (flag == 0)
                        throw new Exception();
                    // 保存
                    gp.OverwriteOutput = true;
                    cRaster.in_raster = rdOut;
                    // Cells equal to 0 are written as NoData in the copy.
                    cRaster.nodata_value = 0.0;
                    // Every format branch builds the same path: the output folder plus the input
                    // dataset's name.
                    if (rdIn.Format == "IMAGINE Image")//img格式
                    {
                        cRaster.out_rasterdataset = textBox2.Text + @"\" + strLayeName;
                    }
                    else if (rdIn.Format == "TIFF")
                    {
                        cRaster.out_rasterdataset = textBox2.Text + @"\" + strLayeName;
                    }
                    else
                    {
                        cRaster.out_rasterdataset = textBox2.Text + @"\" + strLayeName;
                    }

                    gp.Execute(cRaster, null);
                    // Counted only after Execute returns, so a failure inside the copy leaves the
                    // item uncounted.
                    iSucCount = iSucCount + 1;
                    writeLog(fmlog, encoder, "图层 " + strName + " 转换完成！" + Environment.NewLine);
                }

            }
            catch
            {
                // strName still holds the last layer attempted, which is the one reported as
                // failed.
                stopwatch.Stop();
                // The finally block runs after this catch as well, so it also attempts its own
                // summary write.
                writeLog(fmlog, encoder, "处理完成！总数：" + iTotalCount + " 成功：" + iSucCount + " 失败：" + (iTotalCount - iSucCount) + Environment.NewLine);
                writeLog(fmlog, encoder, "图层 " + strName + " 转换错误！" + Environment.NewLine);
                writeLog(fmlog, encoder, "***********************" + Environment.NewLine);
                fmlog.Close();
                MessageBox.Show("图层 " + strName + "转换错误！");
            }
            finally
            {
                writeLog(fmlog, encoder, "处理完成！总数：" + iTotalCount + " 成功：" + iSucCount + " 失败：" + (iTotalCount - iSucCount) + Environment.NewLine);
                writeLog(fmlog, encoder, "***********************" + Environment.NewLine);
                fmlog.Close();

                stopwatch.Stop();
                TSTips.Text = "转换完毕！";
                TSProgress.Text = "";
                MessageBox.Show("处理结束！共耗时：" + stopwatch.Elapsed.TotalSeconds.ToString() + "秒");
            }
        }

        #endregion

        #region 清除文件列表
        private void btnClear_Click(object sender, EventArgs e)
        {
            lstView.Items.Clear();
        }
        #endregion 
        
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs the whole batch synchronously inside the click handler.
            startTransform();
        }

        private void rdoPrj54_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked radio's handler changes anything; the unchecked one's handler
            // does nothing.
            if (rdoPrj54.Checked == true)
            {
                comboCenLine.Enabled = true;
                chkAddNum.Enabled = true;
            }
        }

        private void rdoProj80_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoProj80.Checked == true)
            {
                comboCenLine.Enabled = true;
                chkAddNum.Enabled = true;
            }
        }

        private void rdoGeo_CheckedChanged(object sender, EventArgs e)
        {
            // Geographic output does not use a central meridian, so the meridian controls are
            // disabled.
            if (rdoGeo.Checked == true)
            {
                comboCenLine.Enabled = false;
                chkAddNum.Enabled = false;
            }
        }

        #region 初始化注册
        private bool InitializeApplication()
        {
            bool isValid = true;
            // Constructing AoInitializeClass binds to the installed ArcGIS runtime.
            m_pAoInitialize = new AoInitializeClass();
            if (m_pAoInitialize == null)
            {
                MessageBox.Show("Unable to initialize ArcGIS. This application cannot run! Please check that ArcGIS (Desktop, Engine or Server) is installed.");
                isValid = false;
            }
            esriLicenseStatus licenseStatus = esriLicenseStatus.esriLicenseUnavailable;
            // Only the Advanced product code is tried; there is no fallback to another level.
            licenseStatus = CheckOutLicenses(esriLicenseProductCode.esriLicenseProductCodeAdvanced);
            if (licenseStatus != esriLicenseStatus.esriLicenseCheckedOut)
            {
                MessageBox.Show(this.LicenseMessage(ref licenseStatus));
                isValid = false;
            }
            return isValid;
        }
        private esriLicenseStatus CheckOutLicenses(esriLicenseProductCode productCode)
        {
            // Initialize is called only when the product is reported available. Otherwise the
            // availability status is returned unchanged, e.g. NotLicensed, and LicenseMessage
            // turns it into text.
            esriLicenseStatus licenseStatus = m_pAoInitialize.IsProductCodeAvailable(productCode);
            if (licenseStatus == esriLicenseStatus.esriLicenseAvailable)
            {
                licenseStatus = m_pAoInitialize.Initialize(productCode);
            }
            return licenseStatus;
        }
        private string LicenseMessage(ref esriLicenseStatus licenseStatus)
        {
            // Maps the four failure statuses to messages; any other status yields "Else".
            if (licenseStatus == esriLicenseStatus.esriLicenseNotLicensed)
            {
                return "You are not licensed to run this product!";
            }
            else if (licenseStatus == esriLicenseStatus.esriLicenseUnavailable)
            {
                return "There are insuffient licenses to run!";
            }
            else if (licenseStatus == esriLicenseStatus.esriLicenseFailure)
            {
                return "Unexpected license failure! Please contact your administrator.";
            }
            else if (licenseStatus == esriLicenseStatus.esriLicenseAlreadyInitialized)
            {
                return "The license has already been initialized! Please check your implementation.";
            }
            else
                return "Else";
        }
        #endregion 

        #region  图层读取
        //read Shape files
        public static IFeatureClass getShpLayer(string inputPath)
        {
            //open shape file
            string file_path = Path.GetDirectoryName(inputPath);
            // The parent folder becomes the shapefile workspace, and the file name is the feature
            // class name.
            string layer_name = Path.GetFileName(inputPath);
            IWorkspaceFactory Factory = new ShapefileWorkspaceFactory();
            IFeatureWorkspace featureWorkspace = (IFeatureWorkspace)Factory.OpenFromFile(file_path, 0);
            IFeatureClass pIFeatureClass = featureWorkspace.OpenFeatureClass(layer_name);
            return pIFeatureClass;
        }
        //read image layer
        public static IRasterDataset getRasterLayer(string inputPath)
        {
            // Splits the path into folder and file name. For example, "dir\scene.tif" opens
            // workspace "dir" and dataset "scene.tif".
            string file_path = Path.GetDirectoryName(inputPath);
            string layer_name = Path.GetFileName(inputPath);
            IWorkspaceFactory Factory = new RasterWorkspaceFactoryClass();
            IRasterWorkspace pFeatureWorkspace = Factory.OpenFromFile(file_path, 0) as IRasterWorkspace;
            IRasterDataset pIRasterDataset = pFeatureWorkspace.OpenRasterDataset(layer_name);
            return pIRasterDataset;
        }
        #endregion 

        #region 递归读取子目录下指定格式文件
        /// <summary>
        /// 查找子目录中包含制定格式的文件,类似于Dos命令窗体的Ls指令
        /// </summary>
        public void FindFile(string dirPath)
        {
            //定义一个DirectoryInfo对象
            DirectoryInfo thisOne = new DirectoryInfo(dirPath);
            // Depth-first: subfolders are scanned before the current folder's files, so deeper
            // files are listed first. Within a folder, all .img files come before all .tif files.
            try
            {
                DirectoryInfo[] subDir = thisOne.GetDirectories();

                //遍历文件夹
                DirectoryInfo diNext;
                for (int i = 0; i < subDir.Length; i++)
                {
                    diNext = subDir[i];
                    // Paths are built from the DirectoryInfo's text plus the child name, so list
                    // entries keep the form of the folder string the user picked.
                    FindFile(thisOne + @"\" + diNext.Name);
                }

                //查找文件
                FileInfo[] fileSubDir = thisOne.GetFiles("*.img");
                FileInfo fileInfo;
                for (int j = 0; j < fileSubDir.Length; j++)
                {
                    fileInfo = fileSubDir[j];
                    lstView.Items.Add(thisOne + @"\" + fileInfo.Name);
                }
                fileSubDir = thisOne.GetFiles("*.tif");
                for (int j = 0; j < fileSubDir.Length; j++)
                {
                    fileInfo = fileSubDir[j];
                    lstView.Items.Add(thisOne + @"\" + fileInfo.Name);
                }
            }
            catch (Exception ex)
            {
                // An error such as denied access ends the scan of this folder only. The caller's
                // own loop continues with its next subfolder.
                MessageBox.Show(ex.Message);
            }

        }

        #endregion 

        private void btnInputFolder_Click(object sender, EventArgs e)
        {
            // The folder browser starts from the computer root.
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                SELFOLDER = folderDlg.SelectedPath;
                this.textBox1.Text = folderDlg.SelectedPath;
                string[] file = System.IO.Directory.GetFiles(SELFOLDER, "*.shp");//存储格式为shp的文件数组
                // Clearing first makes a folder pick replace any earlier file or folder selection
                // rather than add to it.
                lstView.Items.Clear();
                FindFile(SELFOLDER);
            }
            else
            {
                return;
            }
        }

        private void btnOutput_Click(object sender, EventArgs e)
        {
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                OUTFOLDER = folderDlg.SelectedPath;
                // textBox2 is what startTransform checks and uses as the output folder.
                this.textBox2.Text = folderDlg.SelectedPath;
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// 输入文件
        /// </summary>
        private void btnInputFile_Click(object sender, EventArgs e)
        {
            // Multiple .img or .tif files can be chosen, and they replace the current list.
            openDlg.Multiselect = true;
            openDlg.Filter = "IMAGE文件(*.img)|*.img|TIFF文件(*.tif)|*.tif";
            openDlg.RestoreDirectory = true;
            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                SELFILE = openDlg.FileNames;
                lstView.Items.Clear();
                for (int i = 0; i < SELFILE.Length; i++)
                {
                    lstView.Items.Add(SELFILE[i]);
                }
            }
            else
            {
                return;
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when it exists, then the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components = null;

        /// <summary>
        /// Designer layout. Defaults are the Xian80 projected radio and a central meridian of
        /// "114", so an untouched run uses type 1 and center 114. One blank list item is added here
        /// and cleared by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRasterOffset));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.TSTips = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnOutput = new System.Windows.Forms.Button();
            this.btnInputFolder = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoGeo = new System.Windows.Forms.RadioButton();
            this.rdoPrj54 = new System.Windows.Forms.RadioButton();
            this.rdoProj80 = new System.Windows.Forms.RadioButton();
            this.FileStatus = new System.Windows.Forms.ColumnHeader();
            this.folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.btnInputFile = new System.Windows.Forms.Button();
            this.FileDate = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CBPrj = new System.Windows.Forms.CheckBox();
            this.comboCenLine = new System.Windows.Forms.ComboBox();
            this.btnSelGeoCoor = new System.Windows.Forms.Button();
            this.txtGeoCorSys = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkAddNum = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.openDlg = new System.Windows.Forms.OpenFileDialog();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnViewLog = new System.Windows.Forms.Button();
            this.lstView = new System.Windows.Forms.ListView();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();

            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.TSTips,this.TSProgress});
            this.statusStrip1.Location = new System.Drawing.Point(0, 400);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(614, 22);
            this.statusStrip1.TabIndex = 42;
            this.statusStrip1.Text = "statusStrip1";
            this.TSTips.Name = "TSTips";
            this.TSTips.Size = new System.Drawing.Size(0, 17);
            this.TSProgress.Name = "TSProgress";
            this.TSProgress.Size = new System.Drawing.Size(0, 17);
            this.textBox2.Location = new System.Drawing.Point(100, 361);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(492, 21);
            this.textBox2.TabIndex = 41;
            this.textBox1.Location = new System.Drawing.Point(100, 327);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(492, 21);
            this.textBox1.TabIndex = 40;
            this.btnOK.Location = new System.Drawing.Point(520, 293);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 38;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOutput.Location = new System.Drawing.Point(8, 357);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(86, 26);
            this.btnOutput.TabIndex = 33;
            this.btnOutput.Text = "输出目录";
            this.btnOutput.UseVisualStyleBackColor = true;
            this.btnInputFolder.Location = new System.Drawing.Point(8, 322);
            this.btnInputFolder.Name = "btnInputFolder";
            this.btnInputFolder.Size = new System.Drawing.Size(86, 29);
            this.btnInputFolder.TabIndex = 34;
            this.btnInputFolder.Text = "输入目录";
            this.btnInputFolder.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.rdoGeo);
            this.groupBox1.Controls.Add(this.rdoPrj54);
            this.groupBox1.Controls.Add(this.rdoProj80);
            this.groupBox1.Location = new System.Drawing.Point(7, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 100);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "坐标系统";
            this.rdoGeo.AutoSize = true;
            this.rdoGeo.Location = new System.Drawing.Point(36, 66);
            this.rdoGeo.Name = "rdoGeo";
            this.rdoGeo.Size = new System.Drawing.Size(119, 16);
            this.rdoGeo.TabIndex = 1;
            this.rdoGeo.Text = "西安80经纬度坐标";
            this.rdoGeo.UseVisualStyleBackColor = true;
            this.rdoPrj54.AutoSize = true;
            this.rdoPrj54.Location = new System.Drawing.Point(35, 42);
            this.rdoPrj54.Name = "rdoPrj54";
            this.rdoPrj54.Size = new System.Drawing.Size(107, 16);
            this.rdoPrj54.TabIndex = 0;
            this.rdoPrj54.Text = "北京54平面坐标";
            this.rdoPrj54.UseVisualStyleBackColor = true;
            this.rdoProj80.AutoSize = true;
            this.rdoProj80.Checked = true;
            this.rdoProj80.Location = new System.Drawing.Point(36, 20);
            this.rdoProj80.Name = "rdoProj80";
            this.rdoProj80.Size = new System.Drawing.Size(107, 16);
            this.rdoProj80.TabIndex = 0;
            this.rdoProj80.TabStop = true;
            this.rdoProj80.Text = "西安80平面坐标";
            this.rdoProj80.UseVisualStyleBackColor = true;
            this.FileStatus.Text = "状态";
            this.FileStatus.Width = 64;
            this.btnInputFile.Location = new System.Drawing.Point(520, 108);
            this.btnInputFile.Name = "btnInputFile";
            this.btnInputFile.Size = new System.Drawing.Size(75, 26);
            this.btnInputFile.TabIndex = 35;
            this.btnInputFile.Text = "输入文件";
            this.btnInputFile.UseVisualStyleBackColor = true;
            this.FileDate.Text = "日期";
            this.FileDate.Width = 213;
            this.groupBox2.Controls.Add(this.CBPrj);
            this.groupBox2.Controls.Add(this.comboCenLine);
            this.groupBox2.Controls.Add(this.btnSelGeoCoor);
            this.groupBox2.Controls.Add(this.txtGeoCorSys);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.chkAddNum);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(240, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(366, 100);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "参数设置";
            this.comboCenLine.FormattingEnabled = true;
            this.comboCenLine.Items.AddRange(new object[] {"111", "114", "117"});
            this.comboCenLine.Location = new System.Drawing.Point(83, 20);
            this.comboCenLine.Name = "comboCenLine";
            this.comboCenLine.Size = new System.Drawing.Size(79, 20);
            this.comboCenLine.TabIndex = 7;
            this.comboCenLine.Text = "114";
            this.btnSelGeoCoor.Image = ((System.Drawing.Image)(resources.GetObject("btnSelGeoCoor.Image")));
            this.btnSelGeoCoor.Location = new System.Drawing.Point(304, 53);
            this.btnSelGeoCoor.Name = "btnSelGeoCoor";
            this.btnSelGeoCoor.Size = new System.Drawing.Size(32, 23);
            this.btnSelGeoCoor.TabIndex = 6;
            this.btnSelGeoCoor.UseVisualStyleBackColor = true;
            this.txtGeoCorSys.Enabled = false;
            this.txtGeoCorSys.Location = new System.Drawing.Point(104, 54);
            this.txtGeoCorSys.Name = "txtGeoCorSys";
            this.txtGeoCorSys.Size = new System.Drawing.Size(177, 21);
            this.txtGeoCorSys.TabIndex = 5;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "基准椭球系统:";
            this.chkAddNum.AutoSize = true;
            this.chkAddNum.Enabled = false;
            this.chkAddNum.Location = new System.Drawing.Point(292, 22);
            this.chkAddNum.Name = "chkAddNum";
            this.chkAddNum.Size = new System.Drawing.Size(60, 16);
            this.chkAddNum.TabIndex = 3;
            this.chkAddNum.Text = "加带号";
            this.chkAddNum.UseVisualStyleBackColor = true;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(176, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "度";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "中央经线:";
            this.FileName.Text = "文件名";
            this.FileName.Width = 212;
            this.openDlg.FileName = "OpenFile";
            this.btnClear.Location = new System.Drawing.Point(520, 173);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 37;
            this.btnClear.Text = "清除选择";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnViewLog.Location = new System.Drawing.Point(520, 237);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new System.Drawing.Size(75, 23);
            this.btnViewLog.TabIndex = 39;
            this.btnViewLog.Text = "查看日志";
            this.btnViewLog.UseVisualStyleBackColor = true;
            this.lstView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.FileName,this.FileDate,this.FileStatus});
            this.lstView.GridLines = true;
            this.lstView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {listViewItem1});
            this.lstView.Location = new System.Drawing.Point(8, 108);
            this.lstView.Name = "lstView";
            this.lstView.Size = new System.Drawing.Size(498, 208);
            this.lstView.TabIndex = 36;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;

            this.CBPrj.AutoSize = true;
            this.CBPrj.Location = new System.Drawing.Point(207, 22);
            this.CBPrj.Name = "CBPrj";
            this.CBPrj.Size = new System.Drawing.Size(60, 16);
            this.CBPrj.TabIndex = 43;
            this.CBPrj.Text = "重投影";
            this.CBPrj.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 422);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnOutput);
            this.Controls.Add(this.btnInputFolder);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnInputFile);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnViewLog);
            this.Controls.Add(this.lstView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmRasterOffset";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "影像转换设置";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
