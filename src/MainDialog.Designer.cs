namespace CodeDiag
{
    partial class MainDialog
    {
        /// <summary>
        /// 設計器で使用される必須のデザイン変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;
    
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected unsafe override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Terminate();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private unsafe void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainDialog));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.mRootFolderBox = new System.Windows.Forms.TextBox();
            this.mRootFolderBrowseBtn = new System.Windows.Forms.Button();
            this.mTabControl = new System.Windows.Forms.TabControl();
            this.mCounters_Page = new System.Windows.Forms.TabPage();
            this.mCounters_DisplayBtn = new System.Windows.Forms.Button();
            this.mInfo = new System.Windows.Forms.TreeView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mOpenFolderBtn = new System.Windows.Forms.Button();
            this.mFolders = new System.Windows.Forms.TreeView();
            this.mOpenFileBtn = new System.Windows.Forms.Button();
            this.mFiles = new System.Windows.Forms.ListBox();
            this.mSearch_Page = new System.Windows.Forms.TabPage();
            this.mSearch_OpenSelectedFolderBtn = new System.Windows.Forms.Button();
            this.mSearch_OpenSelectedFileBtn = new System.Windows.Forms.Button();
            this.mSearch_UnselectAllFileTypeBtn = new System.Windows.Forms.Button();
            this.mSearch_SelectAllFileTypeBtn = new System.Windows.Forms.Button();
            this.mSearch_InStringCheck = new System.Windows.Forms.CheckBox();
            this.mSearch_InDirectiveCheck = new System.Windows.Forms.CheckBox();
            this.mSearch_InCommentCheck = new System.Windows.Forms.CheckBox();
            this.mSearch_InCodeCheck = new System.Windows.Forms.CheckBox();
            this.mSearch_FileTypeList = new System.Windows.Forms.CheckedListBox();
            this.mSearch_CaseSensitiveCheck = new System.Windows.Forms.CheckBox();
            this.mSearch_Btn = new System.Windows.Forms.Button();
            this.mSearch_TextBox = new System.Windows.Forms.TextBox();
            this.mSearch_ResultTree = new System.Windows.Forms.TreeView();
            this.mTabControl.SuspendLayout();
            this.mCounters_Page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.mSearch_Page.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(993, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 570);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(993, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // mRootFolderBox
            // 
            this.mRootFolderBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mRootFolderBox.Location = new System.Drawing.Point(3, 28);
            this.mRootFolderBox.Name = "mRootFolderBox";
            this.mRootFolderBox.ReadOnly = true;
            this.mRootFolderBox.Size = new System.Drawing.Size(924, 20);
            this.mRootFolderBox.TabIndex = 2;
            // 
            // mRootFolderBrowseBtn
            // 
            this.mRootFolderBrowseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mRootFolderBrowseBtn.Location = new System.Drawing.Point(933, 26);
            this.mRootFolderBrowseBtn.Name = "mRootFolderBrowseBtn";
            this.mRootFolderBrowseBtn.Size = new System.Drawing.Size(52, 23);
            this.mRootFolderBrowseBtn.TabIndex = 3;
            this.mRootFolderBrowseBtn.Text = "Browse";
            this.mRootFolderBrowseBtn.UseVisualStyleBackColor = true;
            this.mRootFolderBrowseBtn.Click += new System.EventHandler(this.mRootFolderBrowseBtn_Click);
            // 
            // mTabControl
            // 
            this.mTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTabControl.Controls.Add(this.mCounters_Page);
            this.mTabControl.Controls.Add(this.mSearch_Page);
            this.mTabControl.Location = new System.Drawing.Point(3, 54);
            this.mTabControl.Name = "mTabControl";
            this.mTabControl.SelectedIndex = 0;
            this.mTabControl.Size = new System.Drawing.Size(984, 513);
            this.mTabControl.TabIndex = 4;
            // 
            // mCounters_Page
            // 
            this.mCounters_Page.Controls.Add(this.mCounters_DisplayBtn);
            this.mCounters_Page.Controls.Add(this.mInfo);
            this.mCounters_Page.Controls.Add(this.splitContainer1);
            this.mCounters_Page.Location = new System.Drawing.Point(4, 22);
            this.mCounters_Page.Name = "mCounters_Page";
            this.mCounters_Page.Padding = new System.Windows.Forms.Padding(3);
            this.mCounters_Page.Size = new System.Drawing.Size(976, 487);
            this.mCounters_Page.TabIndex = 0;
            this.mCounters_Page.Text = "Counters";
            this.mCounters_Page.UseVisualStyleBackColor = true;
            // 
            // mCounters_DisplayBtn
            // 
            this.mCounters_DisplayBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mCounters_DisplayBtn.Enabled = false;
            this.mCounters_DisplayBtn.Location = new System.Drawing.Point(582, 6);
            this.mCounters_DisplayBtn.Name = "mCounters_DisplayBtn";
            this.mCounters_DisplayBtn.Size = new System.Drawing.Size(54, 23);
            this.mCounters_DisplayBtn.TabIndex = 4;
            this.mCounters_DisplayBtn.Text = "Display";
            this.mCounters_DisplayBtn.UseVisualStyleBackColor = true;
            this.mCounters_DisplayBtn.Click += new System.EventHandler(this.mCounters_DisplayBtn_Click);
            // 
            // mInfo
            // 
            this.mInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mInfo.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mInfo.Location = new System.Drawing.Point(582, 34);
            this.mInfo.Name = "mInfo";
            this.mInfo.Size = new System.Drawing.Size(389, 444);
            this.mInfo.TabIndex = 3;
            this.mInfo.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mInfo_AfterSelect);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mOpenFolderBtn);
            this.splitContainer1.Panel1.Controls.Add(this.mFolders);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.mOpenFileBtn);
            this.splitContainer1.Panel2.Controls.Add(this.mFiles);
            this.splitContainer1.Size = new System.Drawing.Size(572, 483);
            this.splitContainer1.SplitterDistance = 269;
            this.splitContainer1.TabIndex = 1;
            // 
            // mOpenFolderBtn
            // 
            this.mOpenFolderBtn.Enabled = false;
            this.mOpenFolderBtn.Location = new System.Drawing.Point(4, 4);
            this.mOpenFolderBtn.Name = "mOpenFolderBtn";
            this.mOpenFolderBtn.Size = new System.Drawing.Size(116, 23);
            this.mOpenFolderBtn.TabIndex = 1;
            this.mOpenFolderBtn.Text = "Open selected folder";
            this.mOpenFolderBtn.UseVisualStyleBackColor = true;
            this.mOpenFolderBtn.Click += new System.EventHandler(this.mOpenFolderBtn_Click);
            // 
            // mFolders
            // 
            this.mFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mFolders.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFolders.Location = new System.Drawing.Point(3, 31);
            this.mFolders.Name = "mFolders";
            this.mFolders.Size = new System.Drawing.Size(263, 444);
            this.mFolders.TabIndex = 0;
            this.mFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mFolders_AfterSelect);
            // 
            // mOpenFileBtn
            // 
            this.mOpenFileBtn.Enabled = false;
            this.mOpenFileBtn.Location = new System.Drawing.Point(4, 3);
            this.mOpenFileBtn.Name = "mOpenFileBtn";
            this.mOpenFileBtn.Size = new System.Drawing.Size(103, 23);
            this.mOpenFileBtn.TabIndex = 1;
            this.mOpenFileBtn.Text = "Open selected file";
            this.mOpenFileBtn.UseVisualStyleBackColor = true;
            this.mOpenFileBtn.Click += new System.EventHandler(this.mOpenFileBtn_Click);
            // 
            // mFiles
            // 
            this.mFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mFiles.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFiles.FormattingEnabled = true;
            this.mFiles.ItemHeight = 15;
            this.mFiles.Location = new System.Drawing.Point(3, 31);
            this.mFiles.Name = "mFiles";
            this.mFiles.Size = new System.Drawing.Size(293, 424);
            this.mFiles.TabIndex = 0;
            this.mFiles.SelectedIndexChanged += new System.EventHandler(this.mFiles_SelectedIndexChanged);
            // 
            // mSearch_Page
            // 
            this.mSearch_Page.Controls.Add(this.mSearch_OpenSelectedFolderBtn);
            this.mSearch_Page.Controls.Add(this.mSearch_OpenSelectedFileBtn);
            this.mSearch_Page.Controls.Add(this.mSearch_UnselectAllFileTypeBtn);
            this.mSearch_Page.Controls.Add(this.mSearch_SelectAllFileTypeBtn);
            this.mSearch_Page.Controls.Add(this.mSearch_InStringCheck);
            this.mSearch_Page.Controls.Add(this.mSearch_InDirectiveCheck);
            this.mSearch_Page.Controls.Add(this.mSearch_InCommentCheck);
            this.mSearch_Page.Controls.Add(this.mSearch_InCodeCheck);
            this.mSearch_Page.Controls.Add(this.mSearch_FileTypeList);
            this.mSearch_Page.Controls.Add(this.mSearch_CaseSensitiveCheck);
            this.mSearch_Page.Controls.Add(this.mSearch_Btn);
            this.mSearch_Page.Controls.Add(this.mSearch_TextBox);
            this.mSearch_Page.Controls.Add(this.mSearch_ResultTree);
            this.mSearch_Page.Location = new System.Drawing.Point(4, 22);
            this.mSearch_Page.Name = "mSearch_Page";
            this.mSearch_Page.Size = new System.Drawing.Size(976, 487);
            this.mSearch_Page.TabIndex = 2;
            this.mSearch_Page.Text = "Search";
            this.mSearch_Page.UseVisualStyleBackColor = true;
            // 
            // mSearch_OpenSelectedFolderBtn
            // 
            this.mSearch_OpenSelectedFolderBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_OpenSelectedFolderBtn.Enabled = false;
            this.mSearch_OpenSelectedFolderBtn.Location = new System.Drawing.Point(728, 111);
            this.mSearch_OpenSelectedFolderBtn.Name = "mSearch_OpenSelectedFolderBtn";
            this.mSearch_OpenSelectedFolderBtn.Size = new System.Drawing.Size(125, 23);
            this.mSearch_OpenSelectedFolderBtn.TabIndex = 12;
            this.mSearch_OpenSelectedFolderBtn.Text = "Open selected folder";
            this.mSearch_OpenSelectedFolderBtn.UseVisualStyleBackColor = true;
            this.mSearch_OpenSelectedFolderBtn.Click += new System.EventHandler(this.mSearch_OpenSelectedFolderBtn_Click);
            // 
            // mSearch_OpenSelectedFileBtn
            // 
            this.mSearch_OpenSelectedFileBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_OpenSelectedFileBtn.Enabled = false;
            this.mSearch_OpenSelectedFileBtn.Location = new System.Drawing.Point(859, 111);
            this.mSearch_OpenSelectedFileBtn.Name = "mSearch_OpenSelectedFileBtn";
            this.mSearch_OpenSelectedFileBtn.Size = new System.Drawing.Size(113, 23);
            this.mSearch_OpenSelectedFileBtn.TabIndex = 11;
            this.mSearch_OpenSelectedFileBtn.Text = "Open selected file";
            this.mSearch_OpenSelectedFileBtn.UseVisualStyleBackColor = true;
            this.mSearch_OpenSelectedFileBtn.Click += new System.EventHandler(this.mSearch_OpenSelectedFileBtn_Click);
            // 
            // mSearch_UnselectAllFileTypeBtn
            // 
            this.mSearch_UnselectAllFileTypeBtn.Location = new System.Drawing.Point(132, 104);
            this.mSearch_UnselectAllFileTypeBtn.Name = "mSearch_UnselectAllFileTypeBtn";
            this.mSearch_UnselectAllFileTypeBtn.Size = new System.Drawing.Size(75, 23);
            this.mSearch_UnselectAllFileTypeBtn.TabIndex = 10;
            this.mSearch_UnselectAllFileTypeBtn.Text = "Unselect All";
            this.mSearch_UnselectAllFileTypeBtn.UseVisualStyleBackColor = true;
            this.mSearch_UnselectAllFileTypeBtn.Click += new System.EventHandler(this.mSearch_UnselectAllFileTypeBtn_Click);
            // 
            // mSearch_SelectAllFileTypeBtn
            // 
            this.mSearch_SelectAllFileTypeBtn.Location = new System.Drawing.Point(132, 75);
            this.mSearch_SelectAllFileTypeBtn.Name = "mSearch_SelectAllFileTypeBtn";
            this.mSearch_SelectAllFileTypeBtn.Size = new System.Drawing.Size(75, 23);
            this.mSearch_SelectAllFileTypeBtn.TabIndex = 9;
            this.mSearch_SelectAllFileTypeBtn.Text = "Select All";
            this.mSearch_SelectAllFileTypeBtn.UseVisualStyleBackColor = true;
            this.mSearch_SelectAllFileTypeBtn.Click += new System.EventHandler(this.mSearch_SelectAllFileTypeBtn_Click);
            // 
            // mSearch_InStringCheck
            // 
            this.mSearch_InStringCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_InStringCheck.AutoSize = true;
            this.mSearch_InStringCheck.Checked = true;
            this.mSearch_InStringCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mSearch_InStringCheck.Location = new System.Drawing.Point(595, 99);
            this.mSearch_InStringCheck.Name = "mSearch_InStringCheck";
            this.mSearch_InStringCheck.Size = new System.Drawing.Size(99, 17);
            this.mSearch_InStringCheck.TabIndex = 8;
            this.mSearch_InStringCheck.Text = "Search in string";
            this.mSearch_InStringCheck.UseVisualStyleBackColor = true;
            // 
            // mSearch_InDirectiveCheck
            // 
            this.mSearch_InDirectiveCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_InDirectiveCheck.AutoSize = true;
            this.mSearch_InDirectiveCheck.Checked = true;
            this.mSearch_InDirectiveCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mSearch_InDirectiveCheck.Location = new System.Drawing.Point(594, 76);
            this.mSearch_InDirectiveCheck.Name = "mSearch_InDirectiveCheck";
            this.mSearch_InDirectiveCheck.Size = new System.Drawing.Size(114, 17);
            this.mSearch_InDirectiveCheck.TabIndex = 7;
            this.mSearch_InDirectiveCheck.Text = "Search in directive";
            this.mSearch_InDirectiveCheck.UseVisualStyleBackColor = true;
            // 
            // mSearch_InCommentCheck
            // 
            this.mSearch_InCommentCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_InCommentCheck.AutoSize = true;
            this.mSearch_InCommentCheck.Checked = true;
            this.mSearch_InCommentCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mSearch_InCommentCheck.Location = new System.Drawing.Point(596, 53);
            this.mSearch_InCommentCheck.Name = "mSearch_InCommentCheck";
            this.mSearch_InCommentCheck.Size = new System.Drawing.Size(117, 17);
            this.mSearch_InCommentCheck.TabIndex = 6;
            this.mSearch_InCommentCheck.Text = "Search in comment";
            this.mSearch_InCommentCheck.UseVisualStyleBackColor = true;
            // 
            // mSearch_InCodeCheck
            // 
            this.mSearch_InCodeCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_InCodeCheck.AutoSize = true;
            this.mSearch_InCodeCheck.Checked = true;
            this.mSearch_InCodeCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mSearch_InCodeCheck.Location = new System.Drawing.Point(593, 30);
            this.mSearch_InCodeCheck.Name = "mSearch_InCodeCheck";
            this.mSearch_InCodeCheck.Size = new System.Drawing.Size(98, 17);
            this.mSearch_InCodeCheck.TabIndex = 5;
            this.mSearch_InCodeCheck.Text = "Search in code";
            this.mSearch_InCodeCheck.UseVisualStyleBackColor = true;
            // 
            // mSearch_FileTypeList
            // 
            this.mSearch_FileTypeList.CheckOnClick = true;
            this.mSearch_FileTypeList.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSearch_FileTypeList.FormattingEnabled = true;
            this.mSearch_FileTypeList.Location = new System.Drawing.Point(6, 3);
            this.mSearch_FileTypeList.Name = "mSearch_FileTypeList";
            this.mSearch_FileTypeList.Size = new System.Drawing.Size(120, 124);
            this.mSearch_FileTypeList.TabIndex = 4;
            // 
            // mSearch_CaseSensitiveCheck
            // 
            this.mSearch_CaseSensitiveCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_CaseSensitiveCheck.AutoSize = true;
            this.mSearch_CaseSensitiveCheck.Checked = true;
            this.mSearch_CaseSensitiveCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mSearch_CaseSensitiveCheck.Location = new System.Drawing.Point(798, 29);
            this.mSearch_CaseSensitiveCheck.Name = "mSearch_CaseSensitiveCheck";
            this.mSearch_CaseSensitiveCheck.Size = new System.Drawing.Size(94, 17);
            this.mSearch_CaseSensitiveCheck.TabIndex = 3;
            this.mSearch_CaseSensitiveCheck.Text = "Case sensitive";
            this.mSearch_CaseSensitiveCheck.UseVisualStyleBackColor = true;
            // 
            // mSearch_Btn
            // 
            this.mSearch_Btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_Btn.Enabled = false;
            this.mSearch_Btn.Location = new System.Drawing.Point(898, 3);
            this.mSearch_Btn.Name = "mSearch_Btn";
            this.mSearch_Btn.Size = new System.Drawing.Size(75, 23);
            this.mSearch_Btn.TabIndex = 2;
            this.mSearch_Btn.Text = "Search";
            this.mSearch_Btn.UseVisualStyleBackColor = true;
            this.mSearch_Btn.Click += new System.EventHandler(this.mSearch_Btn_Click);
            // 
            // mSearch_TextBox
            // 
            this.mSearch_TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_TextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSearch_TextBox.Location = new System.Drawing.Point(378, 3);
            this.mSearch_TextBox.Name = "mSearch_TextBox";
            this.mSearch_TextBox.Size = new System.Drawing.Size(514, 20);
            this.mSearch_TextBox.TabIndex = 1;
            // 
            // mSearch_ResultTree
            // 
            this.mSearch_ResultTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSearch_ResultTree.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSearch_ResultTree.Location = new System.Drawing.Point(6, 140);
            this.mSearch_ResultTree.Name = "mSearch_ResultTree";
            this.mSearch_ResultTree.Size = new System.Drawing.Size(967, 344);
            this.mSearch_ResultTree.TabIndex = 0;
            this.mSearch_ResultTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mSearch_ResultTree_AfterSelect);
            // 
            // MainDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(993, 592);
            this.Controls.Add(this.mTabControl);
            this.Controls.Add(this.mRootFolderBrowseBtn);
            this.Controls.Add(this.mRootFolderBox);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainDialog";
            this.Text = "CodeDiag";
            this.Load += new System.EventHandler(this.MainDialog_Load);
            this.mTabControl.ResumeLayout(false);
            this.mCounters_Page.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.mSearch_Page.ResumeLayout(false);
            this.mSearch_Page.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button mCounters_DisplayBtn;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TextBox mRootFolderBox;
        private System.Windows.Forms.Button mRootFolderBrowseBtn;
        private System.Windows.Forms.TabControl mTabControl;
        private System.Windows.Forms.TabPage mCounters_Page;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView mFolders;
        private System.Windows.Forms.ListBox mFiles;
        private System.Windows.Forms.TreeView mInfo;
        private System.Windows.Forms.TabPage mSearch_Page;
        private System.Windows.Forms.Button mOpenFolderBtn;
        private System.Windows.Forms.Button mOpenFileBtn;
        private System.Windows.Forms.CheckedListBox mSearch_FileTypeList;
        private System.Windows.Forms.CheckBox mSearch_CaseSensitiveCheck;
        private System.Windows.Forms.Button mSearch_Btn;
        private System.Windows.Forms.TextBox mSearch_TextBox;
        private System.Windows.Forms.TreeView mSearch_ResultTree;
        private System.Windows.Forms.Button mSearch_UnselectAllFileTypeBtn;
        private System.Windows.Forms.Button mSearch_SelectAllFileTypeBtn;
        private System.Windows.Forms.CheckBox mSearch_InStringCheck;
        private System.Windows.Forms.CheckBox mSearch_InDirectiveCheck;
        private System.Windows.Forms.CheckBox mSearch_InCommentCheck;
        private System.Windows.Forms.CheckBox mSearch_InCodeCheck;
        private System.Windows.Forms.Button mSearch_OpenSelectedFolderBtn;
        private System.Windows.Forms.Button mSearch_OpenSelectedFileBtn;
    }
}
