/*
 * Collects shapefile paths into a list, maps the chosen coordinate mode and central meridian to
 * parameters, and converts each listed layer in turn. The constructor wires the control handlers
 * and then checks out an ArcGIS Advanced license, closing the form if that fails. startTransform
 * opens each listed path with getShpLayer and passes the feature class to GDOffset.ToGdlayer. It
 * then copies the result into OUTFOLDER with the CopyFeatures geoprocessing tool. Progress goes to
 * the status strip and to a text log under the working directory's Log folder, which writeLog
 * appends to.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics; 
using System.Windows.Forms;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessor;

 
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using System.Collections.Generic;
using libOffset;

namespace dlgOffset
{
    /// <summary>
    /// The list of layers to convert exists only as item text in lstView. SELFILE and SELFOLDER
    /// keep the last dialog selections, and OUTFOLDER, set only by btnOutput_Click, prefixes every
    /// output path.
    /// </summary>
    public class frmOffset : Form
    {
        #region private members
        /// <summary>
        /// 保存处理的文件名数组，由打开文件对话框获取
        /// </summary>
        private string[] SELFILE = null;
        /// <summary>
        /// 转换后的输出文件夹，由文件夹对话框获取
        /// </summary>
        private string OUTFOLDER = "";
        /// <summary>
        /// 批量转换时的选择的文件夹，由文件夹对话框获取
        /// </summary>
        private string SELFOLDER = "";
        /// <summary>
        /// Created in InitializeApplication and then queried by CheckOutLicenses, so it must exist
        /// before any license check runs.
        /// </summary>
        private IAoInitialize m_pAoInitialize;
        private int CS = 0;
        private double Med = 0;
        /// <summary>
        /// One instance is created in the constructor and reused for every layer in each conversion
        /// run.
        /// </summary>
        private GDOffset offset=null;
        #endregion

        /// <summary>
        /// Resolved once, when the form is constructed, so a later change of the current directory
        /// does not move the log.
        /// </summary>
        private string logPath = Environment.CurrentDirectory + "\\Log\\log.txt";
        public frmOffset()
        {
            InitializeComponent();
            // The designer adds one empty ListViewItem to lstView; clearing it here keeps that
            // blank entry from being treated as a path by startTransform.
            lstView.Items.Clear();
            offset = new GDOffset();
            btnInputFile.Click += new System.EventHandler(btnInputFile_Click);
            btnClear.Click += new System.EventHandler(btnClear_Click);
            btnBatch.Click += new System.EventHandler(btnBatch_Click);
            btnViewLog.Click += new System.EventHandler(btnViewLog_Click);
            btnOK.Click += new System.EventHandler(btnOK_Click);
            rdoGeo.CheckedChanged+=new System.EventHandler(rdoGeo_CheckedChanged);
            rdoProj80.CheckedChanged+=new System.EventHandler(rdoProj80_CheckedChanged);
            rdoPrj54.CheckedChanged+=new System.EventHandler(rdoPrj54_CheckedChanged);

            // The license check runs after the handlers are wired. If it fails, Close is called
            // from inside the constructor.
            if (!InitializeApplication())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Creates the Log folder and an empty log file when they are missing, so the file exists
        /// before the shell opens it with its associated program. Any exception only shows a
        /// warning.
        /// </summary>
        private void btnViewLog_Click(object sender, EventArgs e)
        {
            FileInfo dir = new FileInfo(logPath);
            string fileLogDir = Path.GetDirectoryName(logPath);
            try
            {

                bool isExist = Directory.Exists(fileLogDir);
                if (!isExist)
                    Directory.CreateDirectory(fileLogDir);
                if (dir.Exists)
                {

                    System.Diagnostics.Process.Start(logPath);
                }
                else
                {
                    FileStream fs = File.Create(logPath);
                    fs.Close();
                    System.Diagnostics.Process.Start(logPath);
                }
            }
            catch { MessageBox.Show("日志文件打开错误！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        /// <summary>
        /// Seeks to the end before every write, so successive calls append even though the stream
        /// is opened without append mode. Write errors are printed to the console and not rethrown.
        /// </summary>
        private void writeLog(FileStream fs, Encoding encoder, string words)
        {
            byte[] words_sread = encoder.GetBytes(words);
            try
            {
                fs.Position = fs.Length;
                fs.Write(words_sread, 0, words_sread.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine("文件打开失败{0}", ex.ToString());
            }
        }

        #region "tool methods..."
        /// <summary>
        /// 开始转换，获取相关参数，将控件所选的相关参数传入转换方法中。
        /// </summary>

        #endregion
        public void startTransform()
        {

            // WhichToGeo is the mode code passed to ToGdlayer: -1 for the Xian 80 geographic
            // radio, 0 for Beijing 54 projected, 1 for Xian 80 projected. In geographic mode
            // inLongitude stays 0.
            int WhichToGeo = 0, flag = 0;
            double inLongitude = 0;
            // 当前处理的矢量图层名
            string strLayerName = null;
            int nSuccessCount = 0;
            // Captured before the loop, so the summary counts every listed path, including those
            // never reached after a failure.
            int nFeatureCount = lstView.Items.Count;

            #region
            if (rdoGeo.Checked == true)
            {
                WhichToGeo = -1;

            }
            else
            {
                // The combo text is compared as an exact string against the three listed
                // meridians. With the default state (rdoProj80 checked, text "114") the result is
                // WhichToGeo = 1 and inLongitude = 114. Any other text, such as a typed "115",
                // falls to the final else branch and aborts before the log is touched.
                if (rdoPrj54.Checked == true && comboCenLine.Text == "111")
                {
                    WhichToGeo = 0;
                    inLongitude = 111;
                }
                else if (rdoPrj54.Checked == true && comboCenLine.Text == "114")
                {
                    WhichToGeo = 0;
                    inLongitude = 114;
                }
                else if (rdoPrj54.Checked == true && comboCenLine.Text == "117")
                {
                    WhichToGeo = 0;
                    inLongitude = 117;
                }
                else if (rdoProj80.Checked == true && comboCenLine.Text == "114")
                {
                    WhichToGeo = 1;
                    inLongitude = 114;
                }
                else if (rdoProj80.Checked == true && comboCenLine.Text == "111")
                {
                    WhichToGeo = 1;
                    inLongitude = 111;
                }
                else if(rdoProj80.Checked == true && comboCenLine.Text == "117"){
                    WhichToGeo = 1;
                    inLongitude = 117;
                }
                else
                {
                    MessageBox.Show("请选择坐标系统参数！或参数填写有误！");
                    return;
                }

            }
            #endregion
            //写日志
            FileInfo dir = new FileInfo(logPath);
            string fileDir = Path.GetDirectoryName(logPath);
            bool isExist = Directory.Exists(fileDir);
            if (!isExist)
                Directory.CreateDirectory(fileDir);
            if (!dir.Exists)
            {

                FileStream fs = File.Create(logPath);
                fs.Close();
            }
            FileStream FS = null;
            string m_TxtPath = logPath;            
            Encoding encoder;
            encoder = Encoding.Default;
            // File.OpenWrite does not truncate an existing file and starts at position 0.
            // writeLog's seek to the end is what keeps earlier runs' entries.
            FS = File.OpenWrite(m_TxtPath);

            writeLog(FS, encoder, "******" + DateTime.Now.ToShortDateString() + "  " + DateTime.Now.ToShortTimeString() + "******" + Environment.NewLine);

            Stopwatch stopwatch = new Stopwatch(); 
            try
            {
                // This return still passes through the finally block, so an empty list also
                // produces a summary line and the elapsed-time message.
                if (lstView.Items.Count == 0)
                {
                    MessageBox.Show("未指定输出路径！");
                    return;
                }

                Geoprocessor gp = new Geoprocessor();
                CopyFeatures cp = new CopyFeatures(); 
                IFeatureClass inFeatureClass = null, outFeatureClass = null;
                //开始计时
                stopwatch.Start(); 
                for (int i = 0; i < lstView.Items.Count; i++)
                {
                    // The list item text is a full path. getShpLayer throws if it cannot be opened
                    // as a shapefile, and that is handled the same way as a failed conversion.
                    inFeatureClass = getShpLayer(lstView.Items[i].Text);
                    string name = (inFeatureClass as IDataset).Name;
                    strLayerName = name;
                    // DoEvents lets the status strip repaint between layers, because the whole
                    // loop runs on the UI thread.
                    Application.DoEvents();
                    TSTips.Text = "正在转换图层：" + name + "，请稍后。。。     ";
                    TSProgress.Text = "进度：" + Convert.ToString(i+1)+"/"+lstView.Items.Count;
                    Application.DoEvents();
                    // outFeatureClass receives the converted class through the ref argument. A
                    // return value of 0 is treated as failure, and the throw routes control to the
                    // catch block, which reports strLayerName.
                    flag = offset.ToGdlayer(inFeatureClass, WhichToGeo, 0, inLongitude,ref outFeatureClass);
                    if (flag == 0)
                        throw new Exception();
                    
                    // OverwriteOutput lets a rerun replace a same-named feature class in the
                    // output folder instead of failing.
                    gp.OverwriteOutput = true;
                    cp.in_features = outFeatureClass;
                    // The output keeps the input dataset's name, so two inputs with the same name
                    // from different folders write to the same target.
                    cp.out_feature_class = OUTFOLDER + "\\" + name;
                    gp.Execute(cp, null);
                    // Counted only after the copy succeeds. A layer that converts but fails to
                    // copy counts as failed.
                    nSuccessCount++;
                    writeLog(FS, encoder, "图层 " + name + " 转换完成！" + Environment.NewLine);
                }

            }
            
            catch
            {
                stopwatch.Stop();
                // The loop stops at the first failure, so every remaining layer counts as failed.
                // For example, with 5 items and an error on the third, the summary reads total 5,
                // success 2, fail 3.
                writeLog(FS, encoder, "处理完成！总数：" + nFeatureCount + " 成功：" + nSuccessCount + " 失败：" + (nFeatureCount - nSuccessCount) + Environment.NewLine);
                writeLog(FS, encoder, "图层 " + strLayerName + " 转换错误！" + Environment.NewLine);
                writeLog(FS, encoder, "***********************" + Environment.NewLine);
                FS.Close();
                MessageBox.Show("图层 " + strLayerName + "转换错误！");
            }
            finally
            {
                // Runs after both normal completion and the catch block. It resets the status
                // strip and reports the stopwatch time for the loop.
                writeLog(FS, encoder, "处理完成！总数：" + nFeatureCount + " 成功：" + nSuccessCount + " 失败：" + (nFeatureCount - nSuccessCount) + Environment.NewLine);
                writeLog(FS, encoder,"***********************"+Environment.NewLine);
                FS.Close();
                stopwatch.Stop(); //  停止监测
                TSTips.Text = "转换完毕！";
                TSProgress.Text = "";
                MessageBox.Show("处理结束！共耗时："+stopwatch.Elapsed.TotalSeconds+"秒");
            }
        }

        /// <summary>
        /// 清除选项列表
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            this.lstView.Items.Clear();
        }

        /// <summary>
        /// 弹出批量导入窗口
        /// </summary>
        private void btnBatch_Click(object sender, System.EventArgs e)
        {
            // The batch window receives this form and is shown modally, so this form waits until
            // it closes.
            frmBatch frmbatch = new frmBatch(this);
            frmbatch.ShowDialog();
        }

        
        /// <summary>
        /// Starts the whole conversion synchronously on the UI thread.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            startTransform();
          
        }

        /// <summary>
        /// Only the radio that becomes checked acts. The handlers for the two projected radios
        /// re-enable the meridian controls that rdoGeo_CheckedChanged disables.
        /// </summary>
        private void rdoPrj54_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoPrj54.Checked)
            {
                comboCenLine.Enabled = true;
                chkAddNum.Enabled = true;
            }
        }
        private void rdoProj80_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoProj80.Checked)
            {
                comboCenLine.Enabled = true;
                chkAddNum.Enabled = true;
            }
        }
        /// <summary>
        /// Geographic output takes no central meridian, so the combo and checkbox are disabled.
        /// startTransform ignores them in this mode anyway.
        /// </summary>
        private void rdoGeo_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoGeo.Checked)
            {
                comboCenLine.Enabled = false;
                chkAddNum.Enabled = false;
            }
        }
        /// <summary>
        /// Returns false if the Advanced product code cannot be checked out, and shows the mapped
        /// license message first.
        /// </summary>
        private bool InitializeApplication()
        {
            bool bReturn = true;
            m_pAoInitialize = new AoInitializeClass();
            if (m_pAoInitialize == null)
            {
                MessageBox.Show(@"Unable to initialize ArcGIS. This application cannot run! " +
                    "Please check that ArcGIS (Desktop, Engine or Server) is installed.");
                bReturn = false;
            }

            esriLicenseStatus licensestatus = esriLicenseStatus.esriLicenseUnavailable;


            licensestatus = CheckOutLicenses(esriLicenseProductCode.esriLicenseProductCodeAdvanced);

            if (licensestatus != esriLicenseStatus.esriLicenseCheckedOut)
            {
                MessageBox.Show(LicenseMessage(ref licensestatus));
                bReturn = false;
            }
            return bReturn;
        }
        /// <summary>
        /// Initialize is called only when the product code reports as available. Otherwise the
        /// availability status is returned unchanged, so callers see, for example, NotLicensed
        /// rather than a failed initialize.
        /// </summary>
        private esriLicenseStatus CheckOutLicenses(esriLicenseProductCode productCode)
        {

            esriLicenseStatus status = m_pAoInitialize.IsProductCodeAvailable(productCode);

            if (status == esriLicenseStatus.esriLicenseAvailable)
            {
                status = m_pAoInitialize.Initialize(productCode);
            }
            return status;
        }
        /// <summary>
        /// Maps only four statuses to text. Any other status, including a successful checkout,
        /// yields "Else".
        /// </summary>
        private string LicenseMessage(ref esriLicenseStatus licenseStatus)
        {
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
            {
                return "Else";
            }

        }

        /// <summary>
        /// 打开shp文件图层为shp的ifeatureclass类
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        public static IFeatureClass getShpLayer(string inputPath)
        {
            // The shapefile workspace is the containing directory, and the feature class is opened
            // by its file name within that directory.
            string dirPath = System.IO.Path.GetDirectoryName(inputPath);
            string name = System.IO.Path.GetFileName(inputPath);
            IWorkspaceFactory workspaceFactory = new ShapefileWorkspaceFactoryClass();
            IFeatureWorkspace pWorkspaces = (IFeatureWorkspace)
            workspaceFactory.OpenFromFile(dirPath, 0);
            IFeatureClass featureClass = pWorkspaces.OpenFeatureClass(name);
            return featureClass;
        }

       
        /// <summary>
        /// 遍历文件夹，将符合条件的shp文件添加到lstView中
        /// </summary>
        public  void FindFile(string dirPath)
        {
            // Recurses into subfolders before listing this folder's own .shp files, so files in
            // deeper folders are added ahead of files higher up. Paths are built from the
            // DirectoryInfo text plus a backslash.
            DirectoryInfo folder = new DirectoryInfo(dirPath);
            try
            {
                
                DirectoryInfo[] dirInfo = folder.GetDirectories();
                for (int i = 0; i < dirInfo.Length; i++)
                {
                    DirectoryInfo dir = dirInfo[i];
                    FindFile(folder + "\\" + dir.Name);
                }
                FileInfo[] fileInfo = folder.GetFiles("*" + ".shp");
                for (int j = 0; j < fileInfo.Length; j++)
                {
                    FileInfo fil = fileInfo[j];
                    
                    lstView.Items.Add(folder + "\\" + fil.Name);
                }
            }
            catch (Exception ex)
            {

                // The exception is caught inside each recursive call, so an unreadable subfolder
                // skips only that folder and the parent scan continues.
                MessageBox.Show(ex.Message);
            }
        }
        #region 界面事件
        /// <summary>
        /// 获取批量导入输入文件夹
        /// </summary>
        internal void btnInputFolder_Click(object sender, System.EventArgs e)
        {

            // Not attached to any control by the constructor; it is internal so other types in the
            // assembly can call it. It replaces the list contents with a recursive search of the
            // chosen folder.
            this.folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;
            if (this.folderDlg.ShowDialog() == DialogResult.OK)
            {
                SELFOLDER = folderDlg.SelectedPath;
                string[] selfileNames = Directory.GetFiles(SELFOLDER, "*.shp");
                this.lstView.Items.Clear();
                FindFile(SELFOLDER);

            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// 获取转换输出文件夹路径
        /// </summary>
        internal void btnOutput_Click(object sender, System.EventArgs e)
        {
            if (this.folderDlg.ShowDialog() == DialogResult.OK)
            {
                OUTFOLDER = folderDlg.SelectedPath;

            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// 获取输入的矢量文件，多个文件一并处理
        /// </summary>
        private void btnInputFile_Click(object sender, System.EventArgs e)
        {
            // Multi-select picks replace the current list rather than adding to it. Cancelling
            // leaves the list as it was.
            this.openDlg.Multiselect = true;
            this.openDlg.Filter = "shp文件(*.shp)|*.shp|shp文件(*.shp)|*.SHP";
            this.openDlg.RestoreDirectory = true;
            if (this.openDlg.ShowDialog() == DialogResult.OK)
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
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txtGeoCorSys;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.OpenFileDialog openDlg;
        private System.Windows.Forms.Button btnSelGeoCoor;
        private System.Windows.Forms.CheckBox chkAddNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdoGeo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdoPrj54;
        private System.Windows.Forms.RadioButton rdoProj80;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnViewLog;
        /// <summary>
        /// Each item's text is the full path of one input shapefile, and startTransform reads it
        /// directly.
        /// </summary>
        private System.Windows.Forms.ListView lstView;
        private System.Windows.Forms.ColumnHeader FileName;
        private System.Windows.Forms.ColumnHeader FileDate;
        private System.Windows.Forms.ColumnHeader FileStatus;
        private System.Windows.Forms.FolderBrowserDialog folderDlg;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnInputFile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel TSTips;
        private System.Windows.Forms.ToolStripStatusLabel TSProgress;
        /// <summary>
        /// The designer loads the three meridian values and sets the default text to "114", which
        /// startTransform must match exactly.
        /// </summary>
        private System.Windows.Forms.ComboBox comboCenLine;
        private System.Windows.Forms.Button btnBatch;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, then lets the base form
            // dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOffset));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            this.txtGeoCorSys = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.openDlg = new System.Windows.Forms.OpenFileDialog();
            this.btnSelGeoCoor = new System.Windows.Forms.Button();
            this.chkAddNum = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rdoGeo = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rdoPrj54 = new System.Windows.Forms.RadioButton();
            this.rdoProj80 = new System.Windows.Forms.RadioButton();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnViewLog = new System.Windows.Forms.Button();
            this.lstView = new System.Windows.Forms.ListView();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.FileDate = new System.Windows.Forms.ColumnHeader();
            this.FileStatus = new System.Windows.Forms.ColumnHeader();
            this.folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnInputFile = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboCenLine = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.TSTips = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnBatch = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtGeoCorSys
            // 
            this.txtGeoCorSys.Enabled = false;
            this.txtGeoCorSys.Location = new System.Drawing.Point(104, 54);
            this.txtGeoCorSys.Name = "txtGeoCorSys";
            this.txtGeoCorSys.Size = new System.Drawing.Size(177, 21);
            this.txtGeoCorSys.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "基准椭球系统:";
            // 
            // openDlg
            // 
            this.openDlg.FileName = "OpenFile";
            // 
            // btnSelGeoCoor
            // 
            this.btnSelGeoCoor.Image = ((System.Drawing.Image)(resources.GetObject("btnSelGeoCoor.Image")));
            this.btnSelGeoCoor.Location = new System.Drawing.Point(304, 53);
            this.btnSelGeoCoor.Name = "btnSelGeoCoor";
            this.btnSelGeoCoor.Size = new System.Drawing.Size(32, 23);
            this.btnSelGeoCoor.TabIndex = 6;
            this.btnSelGeoCoor.UseVisualStyleBackColor = true;
            // 
            // chkAddNum
            // 
            this.chkAddNum.AutoSize = true;
            this.chkAddNum.Enabled = false;
            this.chkAddNum.Location = new System.Drawing.Point(218, 23);
            this.chkAddNum.Name = "chkAddNum";
            this.chkAddNum.Size = new System.Drawing.Size(60, 16);
            this.chkAddNum.TabIndex = 3;
            this.chkAddNum.Text = "加带号";
            this.chkAddNum.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(176, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "度";
            // 
            // rdoGeo
            // 
            this.rdoGeo.AutoSize = true;
            this.rdoGeo.Location = new System.Drawing.Point(35, 66);
            this.rdoGeo.Name = "rdoGeo";
            this.rdoGeo.Size = new System.Drawing.Size(119, 16);
            this.rdoGeo.TabIndex = 1;
            this.rdoGeo.Text = "西安80经纬度坐标";
            this.rdoGeo.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "中央经线:";
            // 
            // rdoPrj54
            // 
            this.rdoPrj54.AutoSize = true;
            this.rdoPrj54.Location = new System.Drawing.Point(35, 43);
            this.rdoPrj54.Name = "rdoPrj54";
            this.rdoPrj54.Size = new System.Drawing.Size(107, 16);
            this.rdoPrj54.TabIndex = 0;
            this.rdoPrj54.Text = "北京54平面坐标";
            this.rdoPrj54.UseVisualStyleBackColor = true;
            // 
            // rdoProj80
            // 
            this.rdoProj80.AutoSize = true;
            this.rdoProj80.Checked = true;
            this.rdoProj80.Location = new System.Drawing.Point(35, 20);
            this.rdoProj80.Name = "rdoProj80";
            this.rdoProj80.Size = new System.Drawing.Size(107, 16);
            this.rdoProj80.TabIndex = 0;
            this.rdoProj80.TabStop = true;
            this.rdoProj80.Text = "西安80平面坐标";
            this.rdoProj80.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(520, 214);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 24;
            this.btnClear.Text = "清除选择";
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // btnViewLog
            // 
            this.btnViewLog.Location = new System.Drawing.Point(520, 260);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new System.Drawing.Size(75, 23);
            this.btnViewLog.TabIndex = 27;
            this.btnViewLog.Text = "查看日志";
            this.btnViewLog.UseVisualStyleBackColor = true;
            // 
            // lstView
            // 
            this.lstView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileName,
            this.FileDate,
            this.FileStatus});
            this.lstView.GridLines = true;
            this.lstView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lstView.Location = new System.Drawing.Point(8, 120);
            this.lstView.Name = "lstView";
            this.lstView.Size = new System.Drawing.Size(498, 208);
            this.lstView.TabIndex = 23;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // FileName
            // 
            this.FileName.Text = "文件名";
            this.FileName.Width = 212;
            // 
            // FileDate
            // 
            this.FileDate.Text = "日期";
            this.FileDate.Width = 213;
            // 
            // FileStatus
            // 
            this.FileStatus.Text = "状态";
            this.FileStatus.Width = 64;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(520, 305);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 26;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoGeo);
            this.groupBox1.Controls.Add(this.rdoPrj54);
            this.groupBox1.Controls.Add(this.rdoProj80);
            this.groupBox1.Location = new System.Drawing.Point(7, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 100);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "坐标系统";
            // 
            // btnInputFile
            // 
            this.btnInputFile.Location = new System.Drawing.Point(520, 120);
            this.btnInputFile.Name = "btnInputFile";
            this.btnInputFile.Size = new System.Drawing.Size(75, 26);
            this.btnInputFile.TabIndex = 22;
            this.btnInputFile.Text = "输入文件";
            this.btnInputFile.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboCenLine);
            this.groupBox2.Controls.Add(this.btnSelGeoCoor);
            this.groupBox2.Controls.Add(this.txtGeoCorSys);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.chkAddNum);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(240, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(366, 100);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "参数设置";
            // 
            // comboCenLine
            // 
            this.comboCenLine.FormattingEnabled = true;
            this.comboCenLine.Items.AddRange(new object[] {
            "111",
            "114",
            "117"});
            this.comboCenLine.Location = new System.Drawing.Point(83, 20);
            this.comboCenLine.Name = "comboCenLine";
            this.comboCenLine.Size = new System.Drawing.Size(79, 20);
            this.comboCenLine.TabIndex = 7;
            this.comboCenLine.Text = "114";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSTips,
            this.TSProgress});
            this.statusStrip1.Location = new System.Drawing.Point(0, 334);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(604, 22);
            this.statusStrip1.TabIndex = 30;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // TSTips
            // 
            this.TSTips.Name = "TSTips";
            this.TSTips.Size = new System.Drawing.Size(0, 17);
            // 
            // TSProgress
            // 
            this.TSProgress.Name = "TSProgress";
            this.TSProgress.Size = new System.Drawing.Size(0, 17);
            // 
            // btnBatch
            // 
            this.btnBatch.Location = new System.Drawing.Point(520, 168);
            this.btnBatch.Name = "btnBatch";
            this.btnBatch.Size = new System.Drawing.Size(75, 23);
            this.btnBatch.TabIndex = 31;
            this.btnBatch.Text = "批量导入";
            this.btnBatch.UseVisualStyleBackColor = true;
            // 
            // frmOffset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 356);
            this.Controls.Add(this.btnBatch);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnViewLog);
            this.Controls.Add(this.lstView);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnInputFile);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmOffset";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "矢量转换设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
