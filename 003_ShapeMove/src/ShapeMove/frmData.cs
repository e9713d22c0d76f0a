/*
 * A form showing one read-only grid docked to fill it. The grid is public and nothing here loads
 * it, so whoever opens the form must fill it.
 */
using System.Windows.Forms;

namespace ShapeMove
{
    /// <summary>
    /// 属性表窗体
    /// </summary>
    public class frmData : Form
    {
        public frmData()
        {
            InitializeComponent();
        }

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.DataGridView gridData;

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
            this.gridData = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            this.SuspendLayout();
            // 
            // gridData
            // 
            this.gridData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridData.Location = new System.Drawing.Point(0, 0);
            this.gridData.Name = "gridData";
            this.gridData.ReadOnly = true;
            this.gridData.Size = new System.Drawing.Size(600, 400);
            this.gridData.TabIndex = 0;
            // 
            // frmData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.gridData);
            this.Name = "frmData";
            this.Text = "属性表";
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
