namespace BRAMEDEX
{
    partial class ResultsView
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsView));
            this.chkLoadAgainstTimeResults = new System.Windows.Forms.CheckBox();
            this.listViewDataset = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.listViewTestSummary = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.zedGraphHistory = new ZedGraph.ZedGraphControl();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.treeViewTests = new System.Windows.Forms.TreeView();
            this.btnDeleteFile = new System.Windows.Forms.Button();
            this.btnRefreshDirs = new System.Windows.Forms.Button();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnSaveFile = new System.Windows.Forms.Button();
            this.contextMenuStripResults = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripResults_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripResults_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripResults_SaveToDisk = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripResults_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.btnBrowseResultsPath = new System.Windows.Forms.Button();
            this.btnBrowseResultFile = new System.Windows.Forms.Button();
            this.printTimer = new System.Windows.Forms.Timer(this.components);
            this.btnPrintFile = new System.Windows.Forms.Button();
            this.contextMenuStripResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkLoadAgainstTimeResults
            // 
            this.chkLoadAgainstTimeResults.AutoSize = true;
            this.chkLoadAgainstTimeResults.Enabled = false;
            this.chkLoadAgainstTimeResults.Location = new System.Drawing.Point(806, 391);
            this.chkLoadAgainstTimeResults.Name = "chkLoadAgainstTimeResults";
            this.chkLoadAgainstTimeResults.Size = new System.Drawing.Size(142, 17);
            this.chkLoadAgainstTimeResults.TabIndex = 25;
            this.chkLoadAgainstTimeResults.Text = "Display load against time";
            this.chkLoadAgainstTimeResults.UseVisualStyleBackColor = true;
            this.chkLoadAgainstTimeResults.CheckedChanged += new System.EventHandler(this.chkLoadAgainstTimeResults_CheckedChanged);
            // 
            // listViewDataset
            // 
            this.listViewDataset.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listViewDataset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDataset.FullRowSelect = true;
            this.listViewDataset.GridLines = true;
            this.listViewDataset.Location = new System.Drawing.Point(626, 416);
            this.listViewDataset.MultiSelect = false;
            this.listViewDataset.Name = "listViewDataset";
            this.listViewDataset.ShowItemToolTips = true;
            this.listViewDataset.Size = new System.Drawing.Size(363, 184);
            this.listViewDataset.TabIndex = 23;
            this.listViewDataset.UseCompatibleStateImageBehavior = false;
            this.listViewDataset.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Control";
            this.columnHeader3.Width = 102;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Displacement (mm)";
            this.columnHeader4.Width = 129;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Load (kN)";
            this.columnHeader5.Width = 114;
            // 
            // listViewTestSummary
            // 
            this.listViewTestSummary.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewTestSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewTestSummary.FullRowSelect = true;
            this.listViewTestSummary.GridLines = true;
            this.listViewTestSummary.Location = new System.Drawing.Point(254, 416);
            this.listViewTestSummary.MultiSelect = false;
            this.listViewTestSummary.Name = "listViewTestSummary";
            this.listViewTestSummary.ShowItemToolTips = true;
            this.listViewTestSummary.Size = new System.Drawing.Size(350, 184);
            this.listViewTestSummary.TabIndex = 24;
            this.listViewTestSummary.UseCompatibleStateImageBehavior = false;
            this.listViewTestSummary.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Item";
            this.columnHeader1.Width = 106;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 190;
            // 
            // zedGraphHistory
            // 
            this.zedGraphHistory.Location = new System.Drawing.Point(254, 22);
            this.zedGraphHistory.Name = "zedGraphHistory";
            this.zedGraphHistory.ScrollGrace = 0D;
            this.zedGraphHistory.ScrollMaxX = 0D;
            this.zedGraphHistory.ScrollMaxY = 0D;
            this.zedGraphHistory.ScrollMaxY2 = 0D;
            this.zedGraphHistory.ScrollMinX = 0D;
            this.zedGraphHistory.ScrollMinY = 0D;
            this.zedGraphHistory.ScrollMinY2 = 0D;
            this.zedGraphHistory.Size = new System.Drawing.Size(736, 361);
            this.zedGraphHistory.TabIndex = 22;
            this.zedGraphHistory.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.zedGraphHistory_ContextMenuBuilder);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(623, 399);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Data values:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(251, 399);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Settings:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Select test:";
            // 
            // treeViewTests
            // 
            this.treeViewTests.HideSelection = false;
            this.treeViewTests.Location = new System.Drawing.Point(14, 22);
            this.treeViewTests.Name = "treeViewTests";
            this.treeViewTests.Size = new System.Drawing.Size(225, 540);
            this.treeViewTests.TabIndex = 14;
            this.treeViewTests.ContextMenuStrip = this.contextMenuStripResults;
            this.treeViewTests.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewTests_BeforeExpand);
            this.treeViewTests.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTests_AfterExpand);
            this.treeViewTests.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewTests_NodeMouseClick);
            this.treeViewTests.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewTests_NodeMouseDoubleClick);
            // 
            // btnDeleteFile
            // 
            this.btnDeleteFile.Enabled = false;
            this.btnDeleteFile.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteFile.Image")));
            this.btnDeleteFile.Location = new System.Drawing.Point(107, 574);
            this.btnDeleteFile.Name = "btnDeleteFile";
            this.btnDeleteFile.Size = new System.Drawing.Size(28, 28);
            this.btnDeleteFile.TabIndex = 15;
            this.btnDeleteFile.UseVisualStyleBackColor = true;
            this.btnDeleteFile.Click += new System.EventHandler(this.btnDeleteFile_Click);
            // 
            // btnRefreshDirs
            // 
            this.btnRefreshDirs.Enabled = false;
            this.btnRefreshDirs.Image = ((System.Drawing.Image)(resources.GetObject("btnRefreshDirs.Image")));
            this.btnRefreshDirs.Location = new System.Drawing.Point(13, 574);
            this.btnRefreshDirs.Name = "btnRefreshDirs";
            this.btnRefreshDirs.Size = new System.Drawing.Size(28, 28);
            this.btnRefreshDirs.TabIndex = 16;
            this.btnRefreshDirs.UseVisualStyleBackColor = true;
            this.btnRefreshDirs.Click += new System.EventHandler(this.btnRefreshDirs_Click);
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Enabled = false;
            this.btnOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.Image")));
            this.btnOpenFile.Location = new System.Drawing.Point(45, 574);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(28, 28);
            this.btnOpenFile.TabIndex = 17;
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnSaveFile
            // 
            this.btnSaveFile.Enabled = false;
            this.btnSaveFile.Image = global::BRAMEDEX.Properties.Resources.save;
            this.btnSaveFile.Location = new System.Drawing.Point(76, 574);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new System.Drawing.Size(28, 28);
            this.btnSaveFile.TabIndex = 18;
            this.btnSaveFile.UseVisualStyleBackColor = true;
            this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
            // 
            // contextMenuStripResults
            // 
            this.contextMenuStripResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuStripResults_Refresh,
            this.contextMenuStripResults_Open,
            this.contextMenuStripResults_SaveToDisk,
            this.contextMenuStripResults_Delete});
            this.contextMenuStripResults.Name = "contextMenuStripResults";
            this.contextMenuStripResults.Size = new System.Drawing.Size(147, 92);
            this.contextMenuStripResults.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripResults_Opening);
            // 
            // contextMenuStripResults_Refresh
            // 
            this.contextMenuStripResults_Refresh.Name = "contextMenuStripResults_Refresh";
            this.contextMenuStripResults_Refresh.Size = new System.Drawing.Size(146, 22);
            this.contextMenuStripResults_Refresh.Text = "Refresh";
            this.contextMenuStripResults_Refresh.Click += new System.EventHandler(this.contextMenuStripResults_Refresh_Click);
            // 
            // contextMenuStripResults_Open
            // 
            this.contextMenuStripResults_Open.Name = "contextMenuStripResults_Open";
            this.contextMenuStripResults_Open.Size = new System.Drawing.Size(146, 22);
            this.contextMenuStripResults_Open.Text = "Open";
            this.contextMenuStripResults_Open.Click += new System.EventHandler(this.contextMenuStripResults_Open_Click);
            // 
            // contextMenuStripResults_SaveToDisk
            // 
            this.contextMenuStripResults_SaveToDisk.Name = "contextMenuStripResults_SaveToDisk";
            this.contextMenuStripResults_SaveToDisk.Size = new System.Drawing.Size(146, 22);
            this.contextMenuStripResults_SaveToDisk.Text = "Save to Disk...";
            this.contextMenuStripResults_SaveToDisk.Click += new System.EventHandler(this.contextMenuStripResults_SaveToDisk_Click);
            // 
            // contextMenuStripResults_Delete
            // 
            this.contextMenuStripResults_Delete.Name = "contextMenuStripResults_Delete";
            this.contextMenuStripResults_Delete.Size = new System.Drawing.Size(146, 22);
            this.contextMenuStripResults_Delete.Text = "Delete";
            this.contextMenuStripResults_Delete.Click += new System.EventHandler(this.contextMenuStripResults_Delete_Click);
            // 
            // btnBrowseResultsPath
            // 
            this.btnBrowseResultsPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseResultsPath.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseResultsPath.Image")));
            this.btnBrowseResultsPath.Location = new System.Drawing.Point(179, 574);
            this.btnBrowseResultsPath.Name = "btnBrowseResultsPath";
            this.btnBrowseResultsPath.Size = new System.Drawing.Size(28, 28);
            this.btnBrowseResultsPath.TabIndex = 26;
            this.btnBrowseResultsPath.UseVisualStyleBackColor = true;
            this.btnBrowseResultsPath.Click += new System.EventHandler(this.btnBrowseResultsPath_Click);
            // 
            // btnBrowseResultFile
            // 
            this.btnBrowseResultFile.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseResultFile.Image")));
            this.btnBrowseResultFile.Location = new System.Drawing.Point(211, 574);
            this.btnBrowseResultFile.Name = "btnBrowseResultFile";
            this.btnBrowseResultFile.Size = new System.Drawing.Size(28, 28);
            this.btnBrowseResultFile.TabIndex = 17;
            this.btnBrowseResultFile.UseVisualStyleBackColor = true;
            this.btnBrowseResultFile.Click += new System.EventHandler(this.btnBrowseResultFile_Click);
            // 
            // printTimer
            // 
            this.printTimer.Tick += new System.EventHandler(this.printTimer_Tick);
            // 
            // btnPrintFile
            // 
            this.btnPrintFile.Enabled = false;
            this.btnPrintFile.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintFile.Image")));
            this.btnPrintFile.Location = new System.Drawing.Point(141, 575);
            this.btnPrintFile.Name = "btnPrintFile";
            this.btnPrintFile.Size = new System.Drawing.Size(28, 28);
            this.btnPrintFile.TabIndex = 27;
            this.btnPrintFile.UseVisualStyleBackColor = true;
            this.btnPrintFile.Click += new System.EventHandler(this.btnPrintFile_Click);
            // 
            // ResultsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnPrintFile);
            this.Controls.Add(this.btnBrowseResultsPath);
            this.Controls.Add(this.chkLoadAgainstTimeResults);
            this.Controls.Add(this.listViewDataset);
            this.Controls.Add(this.listViewTestSummary);
            this.Controls.Add(this.zedGraphHistory);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.treeViewTests);
            this.Controls.Add(this.btnDeleteFile);
            this.Controls.Add(this.btnRefreshDirs);
            this.Controls.Add(this.btnBrowseResultFile);
            this.Controls.Add(this.btnOpenFile);
            this.Controls.Add(this.btnSaveFile);
            this.Name = "ResultsView";
            this.Size = new System.Drawing.Size(1010, 617);
            this.Load += new System.EventHandler(this.ResultsView_Load);
            this.contextMenuStripResults.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox chkLoadAgainstTimeResults;
        private System.Windows.Forms.ListView listViewDataset;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ListView listViewTestSummary;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private ZedGraph.ZedGraphControl zedGraphHistory;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TreeView treeViewTests;
        private System.Windows.Forms.Button btnDeleteFile;
        private System.Windows.Forms.Button btnRefreshDirs;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Button btnSaveFile;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripResults;
        private System.Windows.Forms.ToolStripMenuItem contextMenuStripResults_Refresh;
        private System.Windows.Forms.ToolStripMenuItem contextMenuStripResults_Open;
        private System.Windows.Forms.ToolStripMenuItem contextMenuStripResults_SaveToDisk;
        private System.Windows.Forms.ToolStripMenuItem contextMenuStripResults_Delete;
        private System.Windows.Forms.Button btnBrowseResultsPath;
        private System.Windows.Forms.Button btnBrowseResultFile;
        private System.Windows.Forms.Timer printTimer;
        private System.Windows.Forms.Button btnPrintFile;
    }
}
