/*
 * A fixed tool window whose two buttons pass their clicks to handlers on the frmOffset instance
 * given to the constructor; it keeps no state of its own.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace dlgOffset
{
    /// <summary>
    /// 批量导入：输入目录和输出目录，由矢量转换窗体处理
    /// </summary>
    public class frmBatch : Form
    {
        private Button btnInputFolder;
        private Button btnOutput;

        public frmBatch(frmOffset offsetForm)
        {
            // InitializeComponent has to run first, because it creates the buttons; subscribing
            // before it would dereference null fields.
            InitializeComponent();
            //bind event
            btnInputFolder.Click += new EventHandler(offsetForm.btnInputFolder_Click);
            btnOutput.Click += new EventHandler(offsetForm.btnOutput_Click);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components = null;

        private void InitializeComponent()
        {
            this.btnInputFolder = new System.Windows.Forms.Button();
            this.btnOutput = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.btnInputFolder.Location = new System.Drawing.Point(12, 12);
            this.btnInputFolder.Name = "btnInputFolder";
            this.btnInputFolder.Size = new System.Drawing.Size(86, 29);
            this.btnInputFolder.TabIndex = 0;
            this.btnInputFolder.Text = "输入目录";
            this.btnInputFolder.UseVisualStyleBackColor = true;
            this.btnOutput.Location = new System.Drawing.Point(12, 47);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(86, 26);
            this.btnOutput.TabIndex = 1;
            this.btnOutput.Text = "输出目录";
            this.btnOutput.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(110, 85);
            this.Controls.Add(this.btnInputFolder);
            this.Controls.Add(this.btnOutput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmBatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量导入";
            this.ResumeLayout(false);
        }
    }
}
