using ESRI.ArcGIS.Controls;
namespace ShapeMove
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.TSDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.新建ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.TSSave = new System.Windows.Forms.ToolStripMenuItem();
            this.TSQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.视图VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSLayerManager = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMap = new System.Windows.Forms.ToolStripMenuItem();
            this.图层管理LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSClear = new System.Windows.Forms.ToolStripMenuItem();
            this.查询QToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSAttribute = new System.Windows.Forms.ToolStripMenuItem();
            this.选择SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.保密处理NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.TSRaster = new System.Windows.Forms.ToolStripMenuItem();
            this.工具TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMLength = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMArea = new System.Windows.Forms.ToolStripMenuItem();
            this.窗口WToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.TSWait = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSLayer = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSFeature = new System.Windows.Forms.ToolStripStatusLabel();
            this.TSLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打开属性表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除图层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.axTOCControl1 = new ESRI.ArcGIS.Controls.AxTOCControl();
            this.axMapControl1 = new ESRI.ArcGIS.Controls.AxMapControl();
            this.axToolbarControl1 = new ESRI.ArcGIS.Controls.AxToolbarControl();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TSLength = new System.Windows.Forms.ToolStripMenuItem();
            this.TSArea = new System.Windows.Forms.ToolStripMenuItem();
            this.清除选择ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axTOCControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMapControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axToolbarControl1)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSDocument,
            this.视图VToolStripMenuItem,
            this.图层管理LToolStripMenuItem,
            this.查询QToolStripMenuItem,
            this.选择SToolStripMenuItem,
            this.保密处理NToolStripMenuItem,
            this.工具TToolStripMenuItem,
            this.窗口WToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(730, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // TSDocument
            // 
            this.TSDocument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新建ToolStripMenuItem,
            this.TSOpen,
            this.TSSave,
            this.TSQuit});
            this.TSDocument.Name = "TSDocument";
            this.TSDocument.Size = new System.Drawing.Size(59, 20);
            this.TSDocument.Text = "文件(&F)";
            // 
            // 新建ToolStripMenuItem
            // 
            this.新建ToolStripMenuItem.Name = "新建ToolStripMenuItem";
            this.新建ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.新建ToolStripMenuItem.Text = "新建(&N)";
            // 
            // TSOpen
            // 
            this.TSOpen.Name = "TSOpen";
            this.TSOpen.Size = new System.Drawing.Size(152, 22);
            this.TSOpen.Text = "叠加图层(&O)";
            // 
            // TSSave
            // 
            this.TSSave.Name = "TSSave";
            this.TSSave.Size = new System.Drawing.Size(112, 22);
            this.TSSave.Text = "保存(&S)";
            // 
            // TSQuit
            // 
            this.TSQuit.Name = "TSQuit";
            this.TSQuit.Size = new System.Drawing.Size(112, 22);
            this.TSQuit.Text = "退出(&X)";
            // 
            // 视图VToolStripMenuItem
            // 
            this.视图VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSLayerManager,
            this.TSMap});
            this.视图VToolStripMenuItem.Name = "视图VToolStripMenuItem";
            this.视图VToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.视图VToolStripMenuItem.Text = "视图(&V)";
            // 
            // TSLayerManager
            // 
            this.TSLayerManager.Name = "TSLayerManager";
            this.TSLayerManager.Size = new System.Drawing.Size(130, 22);
            this.TSLayerManager.Text = "图层管理器";
            // 
            // TSMap
            // 
            this.TSMap.Name = "TSMap";
            this.TSMap.Size = new System.Drawing.Size(130, 22);
            this.TSMap.Text = "地图控件";
            // 
            // 图层管理LToolStripMenuItem
            // 
            this.图层管理LToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSClear});
            this.图层管理LToolStripMenuItem.Name = "图层管理LToolStripMenuItem";
            this.图层管理LToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.图层管理LToolStripMenuItem.Text = "图层管理(&L)";
            // 
            // TSClear
            // 
            this.TSClear.Name = "TSClear";
            this.TSClear.Size = new System.Drawing.Size(118, 22);
            this.TSClear.Text = "清空图层";
            // 
            // 查询QToolStripMenuItem
            // 
            this.查询QToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSAttribute});
            this.查询QToolStripMenuItem.Name = "查询QToolStripMenuItem";
            this.查询QToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.查询QToolStripMenuItem.Text = "查询(&Q)";
            // 
            // TSAttribute
            // 
            this.TSAttribute.Name = "TSAttribute";
            this.TSAttribute.Size = new System.Drawing.Size(130, 22);
            this.TSAttribute.Text = "打开属性表";
            // 
            // 选择SToolStripMenuItem
            // 
            this.选择SToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSSelect});
            this.选择SToolStripMenuItem.Name = "选择SToolStripMenuItem";
            this.选择SToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.选择SToolStripMenuItem.Text = "选择(&S)";
            // 
            // TSSelect
            // 
            this.TSSelect.Name = "TSSelect";
            this.TSSelect.Size = new System.Drawing.Size(118, 22);
            this.TSSelect.Text = "选择要素";
            // 
            // 保密处理NToolStripMenuItem
            // 
            this.保密处理NToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSTrans,
            this.TSRaster});
            this.保密处理NToolStripMenuItem.Name = "保密处理NToolStripMenuItem";
            this.保密处理NToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.保密处理NToolStripMenuItem.Text = "转换处理(&N)";
            // 
            // TSTrans
            // 
            this.TSTrans.Name = "TSTrans";
            this.TSTrans.Size = new System.Drawing.Size(118, 22);
            this.TSTrans.Text = "矢量转换";
            // 
            // TSRaster
            // 
            this.TSRaster.Name = "TSRaster";
            this.TSRaster.Size = new System.Drawing.Size(118, 22);
            this.TSRaster.Text = "影像转换";
            // 
            // 工具TToolStripMenuItem
            // 
            this.工具TToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMLength,
            this.TSMArea});
            this.工具TToolStripMenuItem.Name = "工具TToolStripMenuItem";
            this.工具TToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.工具TToolStripMenuItem.Text = "工具(&T)";
            // 
            // TSMLength
            // 
            this.TSMLength.Name = "TSMLength";
            this.TSMLength.Size = new System.Drawing.Size(106, 22);
            this.TSMLength.Text = "测长度";
            // 
            // TSMArea
            // 
            this.TSMArea.Name = "TSMArea";
            this.TSMArea.Size = new System.Drawing.Size(106, 22);
            this.TSMArea.Text = "侧面积";
            // 
            // 窗口WToolStripMenuItem
            // 
            this.窗口WToolStripMenuItem.Name = "窗口WToolStripMenuItem";
            this.窗口WToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.窗口WToolStripMenuItem.Text = "窗口(&W)";
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.帮助ToolStripMenuItem.Text = "帮助(&H)";
            // 
            // statusStrip1
            // 
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSWait,
            this.TSLayer,
            this.TSFeature,
            this.TSLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 531);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(730, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // TSWait
            // 
            this.TSWait.Name = "TSWait";
            this.TSWait.Size = new System.Drawing.Size(0, 17);
            // 
            // TSLayer
            // 
            this.TSLayer.Name = "TSLayer";
            this.TSLayer.Size = new System.Drawing.Size(0, 17);
            // 
            // TSFeature
            // 
            this.TSFeature.Name = "TSFeature";
            this.TSFeature.Size = new System.Drawing.Size(0, 17);
            // 
            // TSLabel
            // 
            this.TSLabel.Name = "TSLabel";
            this.TSLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开属性表ToolStripMenuItem,
            this.删除图层ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(131, 48);
            // 
            // 打开属性表ToolStripMenuItem
            // 
            this.打开属性表ToolStripMenuItem.Name = "打开属性表ToolStripMenuItem";
            this.打开属性表ToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.打开属性表ToolStripMenuItem.Text = "打开属性表";
            this.打开属性表ToolStripMenuItem.Click += new System.EventHandler(this.打开属性表ToolStripMenuItem_Click);
            // 
            // 删除图层ToolStripMenuItem
            // 
            this.删除图层ToolStripMenuItem.Name = "删除图层ToolStripMenuItem";
            this.删除图层ToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.删除图层ToolStripMenuItem.Text = "删除图层";
            this.删除图层ToolStripMenuItem.Click += new System.EventHandler(this.删除图层ToolStripMenuItem_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.axToolbarControl1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(730, 482);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(730, 507);
            this.toolStripContainer1.TabIndex = 5;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 28);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.axTOCControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.axMapControl1);
            this.splitContainer1.Size = new System.Drawing.Size(730, 454);
            this.splitContainer1.SplitterDistance = 126;
            this.splitContainer1.TabIndex = 1;
            // 
            // axTOCControl1
            // 
            this.axTOCControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axTOCControl1.Location = new System.Drawing.Point(0, 0);
            this.axTOCControl1.Name = "axTOCControl1";
            this.axTOCControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axTOCControl1.OcxState")));
            this.axTOCControl1.Size = new System.Drawing.Size(126, 454);
            this.axTOCControl1.TabIndex = 0;
            // 
            // axMapControl1
            // 
            this.axMapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMapControl1.Location = new System.Drawing.Point(0, 0);
            this.axMapControl1.Name = "axMapControl1";
            this.axMapControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMapControl1.OcxState")));
            this.axMapControl1.Size = new System.Drawing.Size(600, 454);
            this.axMapControl1.TabIndex = 0;
            // 
            // axToolbarControl1
            // 
            this.axToolbarControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.axToolbarControl1.Location = new System.Drawing.Point(0, 0);
            this.axToolbarControl1.Name = "axToolbarControl1";
            this.axToolbarControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axToolbarControl1.OcxState")));
            this.axToolbarControl1.Size = new System.Drawing.Size(730, 28);
            this.axToolbarControl1.TabIndex = 0;
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSLength,
            this.TSArea,
            this.清除选择ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(119, 70);
            // 
            // TSLength
            // 
            this.TSLength.Name = "TSLength";
            this.TSLength.Size = new System.Drawing.Size(152, 22);
            this.TSLength.Text = "计算长度";
            this.TSLength.Click += new System.EventHandler(this.TSLength_Click);
            // 
            // TSArea
            // 
            this.TSArea.Name = "TSArea";
            this.TSArea.Size = new System.Drawing.Size(152, 22);
            this.TSArea.Text = "计算面积";
            this.TSArea.Click += new System.EventHandler(this.TSArea_Click);
            // 
            // 清除选择ToolStripMenuItem
            // 
            this.清除选择ToolStripMenuItem.Name = "清除选择ToolStripMenuItem";
            this.清除选择ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.清除选择ToolStripMenuItem.Text = "清除选择";
            this.清除选择ToolStripMenuItem.Click += new System.EventHandler(this.清除选择ToolStripMenuItem_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 553);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "要素移动";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axTOCControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axMapControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axToolbarControl1)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem TSDocument;
        private System.Windows.Forms.ToolStripMenuItem 新建ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TSOpen;
        private System.Windows.Forms.ToolStripMenuItem TSSave;
        private System.Windows.Forms.ToolStripMenuItem TSQuit;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel TSLabel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 打开属性表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel TSWait;
        private System.Windows.Forms.ToolStripStatusLabel TSLayer;
        private System.Windows.Forms.ToolStripStatusLabel TSFeature;
        private System.Windows.Forms.ToolStripMenuItem 视图VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 图层管理LToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查询QToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 选择SToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保密处理NToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 工具TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 窗口WToolStripMenuItem;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private ESRI.ArcGIS.Controls.AxTOCControl axTOCControl1;
        private ESRI.ArcGIS.Controls.AxMapControl axMapControl1;
        private ESRI.ArcGIS.Controls.AxToolbarControl axToolbarControl1;
        private System.Windows.Forms.ToolStripMenuItem TSLayerManager;
        private System.Windows.Forms.ToolStripMenuItem TSMap;
        private System.Windows.Forms.ToolStripMenuItem TSClear;
        private System.Windows.Forms.ToolStripMenuItem TSAttribute;
        private System.Windows.Forms.ToolStripMenuItem TSSelect;
        private System.Windows.Forms.ToolStripMenuItem TSTrans;
        private System.Windows.Forms.ToolStripMenuItem TSMLength;
        private System.Windows.Forms.ToolStripMenuItem TSMArea;
        private System.Windows.Forms.ToolStripMenuItem 删除图层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TSRaster;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem TSLength;
        private System.Windows.Forms.ToolStripMenuItem TSArea;
        private System.Windows.Forms.ToolStripMenuItem 清除选择ToolStripMenuItem;
    }
}
