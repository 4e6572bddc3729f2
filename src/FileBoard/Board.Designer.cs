using System.Windows.Forms;
using ValsaTia.Windows.Forms;
using BackgroundImageScaling = ValsaTia.Windows.Forms.BackgroundImageScaling;

namespace FileBoard
{
	public partial class Board
	{
		private ValsaTia.Windows.Forms.FileBoardListView m_fileBoardListView;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem exportBoardDataToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem stretchToFillToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem setMagnificationToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem hideBlankSpaceToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem largeIconToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
		private System.Windows.Forms.ToolStripMenuItem cleanUpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem gridSizeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem iconGridSizeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem smallGridSizeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mediumGridSizeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem largeGridSizeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem showViewOptionsToolStripMenuItem;
		private System.Windows.Forms.Button rightBottomSetterButton;
		private System.Windows.Forms.Label countLabel;
		private System.Windows.Forms.Button coverButton;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showHelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Board));
			this.panel = new System.Windows.Forms.Panel();
			this.m_fileBoardListView = new ValsaTia.Windows.Forms.FileBoardListView();
			this.rightBottomSetterButton = new System.Windows.Forms.Button();
			this.coverButton = new System.Windows.Forms.Button();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.exportBoardDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stretchToFillToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setMagnificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.hideBlankSpaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.largeIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			this.cleanUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.iconGridSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.smallGridSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mediumGridSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.largeGridSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.showViewOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.countLabel = new System.Windows.Forms.Label();
			this.panel.SuspendLayout();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.panel.AutoScroll = true;
			this.panel.BackColor = System.Drawing.Color.Transparent;
			this.panel.Controls.Add(this.m_fileBoardListView);
			this.panel.Controls.Add(this.rightBottomSetterButton);
			this.panel.Controls.Add(this.coverButton);
			this.panel.Location = new System.Drawing.Point(12, 36);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(478, 345);
			this.panel.TabIndex = 1;
			// 
			// m_fileBoardListView
			// 
			this.m_fileBoardListView.AllowColumnReorder = true;
			this.m_fileBoardListView.AllowDrop = true;
			this.m_fileBoardListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_fileBoardListView.AutoArrange = false;
			this.m_fileBoardListView.BackgroundImageMagnification = ((uint)(100u));
			this.m_fileBoardListView.BackgroundImageOpacity = ((uint)(100u));
			this.m_fileBoardListView.BackgroundImageScaling = ( BackgroundImageScaling.FitScaling);
			this.m_fileBoardListView.CurrentSortingColumn = 0;
			this.m_fileBoardListView.CurrentSortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.m_fileBoardListView.DefaultAdditionalContextMenu = null;
			this.m_fileBoardListView.Font = System.Drawing.SystemFonts.IconTitleFont;
			this.m_fileBoardListView.HideBlankSpace = true;
			this.m_fileBoardListView.HideSelection = false;
			this.m_fileBoardListView.IconCleaningUpGridSize = ( IconCleaningUpGridSize.LargeGridSize);
			this.m_fileBoardListView.IconSize = 48;
			this.m_fileBoardListView.IsParentInitializing = true;
			this.m_fileBoardListView.ItemForeColor = System.Drawing.SystemColors.ControlText;
			this.m_fileBoardListView.LabelEdit = true;
			this.m_fileBoardListView.LastFileID = ((uint)(0xffffffff));
			this.m_fileBoardListView.Location = new System.Drawing.Point(0, 0);
			this.m_fileBoardListView.Name = "m_fileBoardListView";
			this.m_fileBoardListView.PlainBackgroundImage = null;
			this.m_fileBoardListView.Scrollable = false;
			this.m_fileBoardListView.ShowIconPreview = false;
			this.m_fileBoardListView.Size = new System.Drawing.Size(478, 348);
			this.m_fileBoardListView.TabIndex = 0;
			this.m_fileBoardListView.UseCompatibleStateImageBehavior = false;
			// 
			// rightBottomSetterButton
			// 
			this.rightBottomSetterButton.Location = new System.Drawing.Point(267, 217);
			this.rightBottomSetterButton.Name = "rightBottomSetterButton";
			this.rightBottomSetterButton.Size = new System.Drawing.Size(1, 1);
			this.rightBottomSetterButton.TabIndex = 1;
			// 
			// coverButton
			// 
			this.coverButton.FlatAppearance.BorderSize = 0;
			this.coverButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.coverButton.Location = new System.Drawing.Point(20, 19);
			this.coverButton.Name = "coverButton";
			this.coverButton.Size = new System.Drawing.Size(75, 23);
			this.coverButton.TabIndex = 2;
			this.coverButton.UseVisualStyleBackColor = true;
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuStrip.Size = new System.Drawing.Size(502, 24);
			this.menuStrip.TabIndex = 2;
			this.menuStrip.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem,
            this.toolStripMenuItem3,
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.fileToolStripMenuItem.Text = "FILE";
			this.fileToolStripMenuItem.DropDownClosed += new System.EventHandler(this.fileToolStripMenuItem_DropDownClosed);
			this.fileToolStripMenuItem.DropDownOpened += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpened);
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.closeToolStripMenuItem.Text = "CLOSE";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(190, 6);
			// 
			// exportBoardDataToolStripMenuItem
			// 
			this.exportBoardDataToolStripMenuItem.Name = "exportBoardDataToolStripMenuItem";
			this.exportBoardDataToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.exportBoardDataToolStripMenuItem.Text = "EXPORT_BOARD_DATA";
			this.exportBoardDataToolStripMenuItem.Click += new System.EventHandler(this.exportBoardDataToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(190, 6);
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.addToolStripMenuItem.Text = "ADD...";
			this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
			// 
			// removeToolStripMenuItem
			// 
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			this.removeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.removeToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.removeToolStripMenuItem.Text = "REMOVE";
			this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripMenuItem1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem2,
            this.selectAllToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(42, 20);
			this.editToolStripMenuItem.Text = "EDIT";
			this.editToolStripMenuItem.DropDownClosed += new System.EventHandler(this.editToolStripMenuItem_DropDownClosed);
			this.editToolStripMenuItem.DropDownOpened += new System.EventHandler(this.editToolStripMenuItem_DropDownOpened);
			// 
			// undoToolStripMenuItem
			// 
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.undoToolStripMenuItem.Text = "UNDO";
			this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			// 
			// redoToolStripMenuItem
			// 
			this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
			this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.redoToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.redoToolStripMenuItem.Text = "REDO";
			this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(171, 6);
			// 
			// cutToolStripMenuItem
			// 
			this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
			this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.cutToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.cutToolStripMenuItem.Text = "CUT";
			this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.copyToolStripMenuItem.Text = "COPY";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// pasteToolStripMenuItem
			// 
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.pasteToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.pasteToolStripMenuItem.Text = "PASTE";
			this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(171, 6);
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.selectAllToolStripMenuItem.Text = "SELECT_ALL";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fitToolStripMenuItem,
            this.stretchToFillToolStripMenuItem,
            this.setMagnificationToolStripMenuItem,
            this.toolStripMenuItem6,
            this.hideBlankSpaceToolStripMenuItem,
            this.toolStripMenuItem7,
            this.largeIconToolStripMenuItem,
            this.tileToolStripMenuItem,
            this.listToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.toolStripMenuItem9,
            this.cleanUpToolStripMenuItem,
            this.gridSizeToolStripMenuItem,
            this.toolStripMenuItem5,
            this.showViewOptionsToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.viewToolStripMenuItem.Text = "VIEW";
			this.viewToolStripMenuItem.DropDownClosed += new System.EventHandler(this.viewToolStripMenuItem_DropDownClosed);
			this.viewToolStripMenuItem.DropDownOpened += new System.EventHandler(this.viewToolStripMenuItem_DropDownOpened);
			// 
			// fitToolStripMenuItem
			// 
			this.fitToolStripMenuItem.Name = "fitToolStripMenuItem";
			this.fitToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.fitToolStripMenuItem.Text = "FIT";
			this.fitToolStripMenuItem.Click += new System.EventHandler(this.fitToolStripMenuItem_Click);
			// 
			// stretchToFillToolStripMenuItem
			// 
			this.stretchToFillToolStripMenuItem.Name = "stretchToFillToolStripMenuItem";
			this.stretchToFillToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.stretchToFillToolStripMenuItem.Text = "STRETCH_TO_FILL";
			this.stretchToFillToolStripMenuItem.Click += new System.EventHandler(this.stretchToFillToolStripMenuItem_Click);
			// 
			// setMagnificationToolStripMenuItem
			// 
			this.setMagnificationToolStripMenuItem.Name = "setMagnificationToolStripMenuItem";
			this.setMagnificationToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.setMagnificationToolStripMenuItem.Text = "SET_MAGNIFICATION";
			this.setMagnificationToolStripMenuItem.Click += new System.EventHandler(this.setMagnificationToolStripMenuItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(182, 6);
			// 
			// hideBlankSpaceToolStripMenuItem
			// 
			this.hideBlankSpaceToolStripMenuItem.Name = "hideBlankSpaceToolStripMenuItem";
			this.hideBlankSpaceToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.hideBlankSpaceToolStripMenuItem.Text = "HIDE_BLANK_SPACE";
			this.hideBlankSpaceToolStripMenuItem.Click += new System.EventHandler(this.hideBlankSpaceToolStripMenuItem_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(182, 6);
			// 
			// largeIconToolStripMenuItem
			// 
			this.largeIconToolStripMenuItem.Name = "largeIconToolStripMenuItem";
			this.largeIconToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.largeIconToolStripMenuItem.Text = "LARGE_ICON";
			this.largeIconToolStripMenuItem.Click += new System.EventHandler(this.largeIconToolStripMenuItem_Click);
			// 
			// tileToolStripMenuItem
			// 
			this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
			this.tileToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.tileToolStripMenuItem.Text = "TILE";
			this.tileToolStripMenuItem.Click += new System.EventHandler(this.tileToolStripMenuItem_Click);
			// 
			// listToolStripMenuItem
			// 
			this.listToolStripMenuItem.Name = "listToolStripMenuItem";
			this.listToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.listToolStripMenuItem.Text = "LIST";
			this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
			// 
			// detailsToolStripMenuItem
			// 
			this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
			this.detailsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.detailsToolStripMenuItem.Text = "DETAILS";
			this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(182, 6);
			// 
			// cleanUpToolStripMenuItem
			// 
			this.cleanUpToolStripMenuItem.Name = "cleanUpToolStripMenuItem";
			this.cleanUpToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.cleanUpToolStripMenuItem.Text = "CLEAN_UP";
			this.cleanUpToolStripMenuItem.Click += new System.EventHandler(this.cleanUpToolStripMenuItem_Click);
			// 
			// gridSizeToolStripMenuItem
			// 
			this.gridSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iconGridSizeToolStripMenuItem,
            this.toolStripMenuItem8,
            this.smallGridSizeToolStripMenuItem,
            this.mediumGridSizeToolStripMenuItem,
            this.largeGridSizeToolStripMenuItem});
			this.gridSizeToolStripMenuItem.Name = "gridSizeToolStripMenuItem";
			this.gridSizeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.gridSizeToolStripMenuItem.Text = "GRID_SIZE";
			// 
			// iconGridSizeToolStripMenuItem
			// 
			this.iconGridSizeToolStripMenuItem.Name = "iconGridSizeToolStripMenuItem";
			this.iconGridSizeToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.iconGridSizeToolStripMenuItem.Text = "ICON";
			this.iconGridSizeToolStripMenuItem.Click += new System.EventHandler(this.iconGridSizeToolStripMenuItem_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(111, 6);
			// 
			// smallGridSizeToolStripMenuItem
			// 
			this.smallGridSizeToolStripMenuItem.Name = "smallGridSizeToolStripMenuItem";
			this.smallGridSizeToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.smallGridSizeToolStripMenuItem.Text = "SMALL";
			this.smallGridSizeToolStripMenuItem.Click += new System.EventHandler(this.smallGridSizeToolStripMenuItem_Click);
			// 
			// mediumGridSizeToolStripMenuItem
			// 
			this.mediumGridSizeToolStripMenuItem.Name = "mediumGridSizeToolStripMenuItem";
			this.mediumGridSizeToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.mediumGridSizeToolStripMenuItem.Text = "MEDIUM";
			this.mediumGridSizeToolStripMenuItem.Click += new System.EventHandler(this.mediumGridSizeToolStripMenuItem_Click);
			// 
			// largeGridSizeToolStripMenuItem
			// 
			this.largeGridSizeToolStripMenuItem.Name = "largeGridSizeToolStripMenuItem";
			this.largeGridSizeToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.largeGridSizeToolStripMenuItem.Text = "LARGE";
			this.largeGridSizeToolStripMenuItem.Click += new System.EventHandler(this.largeGridSizeToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(182, 6);
			// 
			// showViewOptionsToolStripMenuItem
			// 
			this.showViewOptionsToolStripMenuItem.Name = "showViewOptionsToolStripMenuItem";
			this.showViewOptionsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.showViewOptionsToolStripMenuItem.Text = "SHOW_VIEW_OPTIONS";
			this.showViewOptionsToolStripMenuItem.Click += new System.EventHandler(this.showViewOptionsToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showHelpToolStripMenuItem,
            this.toolStripMenuItem10,
            this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
			this.helpToolStripMenuItem.Text = "HELP";
			// 
			// showHelpToolStripMenuItem
			// 
			this.showHelpToolStripMenuItem.Name = "showHelpToolStripMenuItem";
			this.showHelpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.showHelpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.showHelpToolStripMenuItem.Text = "SHOW";
			this.showHelpToolStripMenuItem.Click += new System.EventHandler(this.showHelpToolStripMenuItem_Click);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(149, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.aboutToolStripMenuItem.Text = "ABOUT";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// countLabel
			// 
			this.countLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.countLabel.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.countLabel.Location = new System.Drawing.Point(12, 384);
			this.countLabel.Name = "countLabel";
			this.countLabel.Size = new System.Drawing.Size(478, 12);
			this.countLabel.TabIndex = 3;
			this.countLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Board
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(502, 396);
			this.Controls.Add(this.countLabel);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip;
			this.Name = "Board";
			this.Text = "Board";
			this.panel.ResumeLayout(false);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		}

		#endregion

		private void fileToolStripMenuItem_DropDownOpened(object sender, System.EventArgs e)
		{
			if (m_fileBoardListView.SelectedItems.Count != 0)
			{
				this.removeToolStripMenuItem.Enabled = true;
			}
			else
			{
				this.removeToolStripMenuItem.Enabled = false;
			}

			MenuStrip strip;

			strip = m_fileBoardListView.MenuStripForFocusedFile();
			if (strip != null)
			{
				ToolStripItem[] fileMenus;

				ToolStripItem separator = new ToolStripSeparator();
				((ToolStripMenuItem) sender).DropDownItems.Add(separator);
				fileMenus = new ToolStripItem[strip.Items.Count];
				this.AppendedFileMenuItems = new ToolStripItem[strip.Items.Count + 1];
				strip.Items.CopyTo(fileMenus, 0);
				this.AppendedFileMenuItems[0] = separator;
				strip.Items.CopyTo(this.AppendedFileMenuItems, 1);
				((ToolStripMenuItem) sender).DropDownItems.AddRange(fileMenus);
			}
		}

		private void fileToolStripMenuItem_DropDownClosed(object sender, System.EventArgs e)
		{
			removeToolStripMenuItem.Enabled = true;

			if (AppendedFileMenuItems != null)
			{
				foreach (ToolStripItem item in AppendedFileMenuItems)
				{
					((ToolStripMenuItem) sender).DropDownItems.Remove(item);
				}
			}
		}

		private void editToolStripMenuItem_DropDownOpened(object sender, System.EventArgs e)
		{
			if (m_fileBoardListView.IsEditing)
			{
				this.redoToolStripMenuItem.Enabled = false;
				this.undoToolStripMenuItem.Enabled = false;
				this.cutToolStripMenuItem.Enabled = false;
				this.copyToolStripMenuItem.Enabled = false;
				this.pasteToolStripMenuItem.Enabled = false;
			}
			else
			{
				this.undoToolStripMenuItem.Enabled = m_fileBoardListView.CanUndo;
				this.redoToolStripMenuItem.Enabled = m_fileBoardListView.CanRedo;
				this.cutToolStripMenuItem.Enabled = false;
				if (m_fileBoardListView.SelectedItems.Count != 0)
				{
					this.copyToolStripMenuItem.Enabled = true;
				}
				else
				{
					this.copyToolStripMenuItem.Enabled = false;
				}
				if (Clipboard.ContainsFileDropList())
				{
					this.pasteToolStripMenuItem.Enabled = true;
				}
				else
				{
					this.pasteToolStripMenuItem.Enabled = false;
				}
			}
		}

		private void editToolStripMenuItem_DropDownClosed(object sender, System.EventArgs e)
		{
			this.redoToolStripMenuItem.Enabled = true;
			this.undoToolStripMenuItem.Enabled = true;
			this.cutToolStripMenuItem.Enabled = true;
			this.copyToolStripMenuItem.Enabled = true;
			this.pasteToolStripMenuItem.Enabled = true;
		}

		private void viewToolStripMenuItem_DropDownOpened(object sender, System.EventArgs e)
		{
			if (ListViewBackgroundImageScaling == BackgroundImageScaling.FitScaling)
			{
				this.fitToolStripMenuItem.Checked = true;
				this.stretchToFillToolStripMenuItem.Checked = false;
				this.setMagnificationToolStripMenuItem.Checked = false;
			}
			else if (ListViewBackgroundImageScaling == BackgroundImageScaling.StretchToFillScaling)
			{
				this.fitToolStripMenuItem.Checked = false;
				this.stretchToFillToolStripMenuItem.Checked = true;
				this.setMagnificationToolStripMenuItem.Checked = false;
			}
			else
			{
				this.fitToolStripMenuItem.Checked = false;
				this.stretchToFillToolStripMenuItem.Checked = false;
				this.setMagnificationToolStripMenuItem.Checked = true;

			}
			this.hideBlankSpaceToolStripMenuItem.Checked = ListViewHideBlankSpace;
			this.hideBlankSpaceToolStripMenuItem.Enabled = ListViewBackgroundImageScaling != BackgroundImageScaling.StretchToFillScaling;
			if (ListViewBackgroundImageScaling == BackgroundImageScaling.SetMagnificationScaling &&
			    ListViewView == View.LargeIcon && ListViewBackgroundImage == null)
			{
				this.hideBlankSpaceToolStripMenuItem.Enabled = false;
			}
			
			if (ListViewView == View.LargeIcon)
			{
				this.largeIconToolStripMenuItem.Checked = true;
				this.tileToolStripMenuItem.Checked = false;
				this.listToolStripMenuItem.Checked = false;
				this.detailsToolStripMenuItem.Checked = false;
				this.cleanUpToolStripMenuItem.Enabled = true;
			}
			else if (ListViewView == View.Tile)
			{
				this.largeIconToolStripMenuItem.Checked = false;
				this.tileToolStripMenuItem.Checked = true;
				this.listToolStripMenuItem.Checked = false;
				this.detailsToolStripMenuItem.Checked = false;
				this.cleanUpToolStripMenuItem.Enabled = false;
			}
			else if (ListViewView == View.List)
			{
				this.largeIconToolStripMenuItem.Checked = false;
				this.tileToolStripMenuItem.Checked = false;
				this.listToolStripMenuItem.Checked = true;
				this.detailsToolStripMenuItem.Checked = false;
				this.cleanUpToolStripMenuItem.Enabled = false;
			}
			else
			{
				this.largeIconToolStripMenuItem.Checked = false;
				this.tileToolStripMenuItem.Checked = false;
				this.listToolStripMenuItem.Checked = false;
				this.detailsToolStripMenuItem.Checked = true;
				this.cleanUpToolStripMenuItem.Enabled = false;
			}

			if (ListViewIconCleaningUpGridSize == IconCleaningUpGridSize.IconGridSize)
			{
				this.iconGridSizeToolStripMenuItem.Checked = true;
				this.smallGridSizeToolStripMenuItem.Checked = false;
				this.mediumGridSizeToolStripMenuItem.Checked = false;
				this.largeGridSizeToolStripMenuItem.Checked = false;
			}
			else if (ListViewIconCleaningUpGridSize == IconCleaningUpGridSize.SmallGridSize)
			{
				this.iconGridSizeToolStripMenuItem.Checked = false;
				this.smallGridSizeToolStripMenuItem.Checked = true;
				this.mediumGridSizeToolStripMenuItem.Checked = false;
				this.largeGridSizeToolStripMenuItem.Checked = false;
			}
			else if (ListViewIconCleaningUpGridSize == IconCleaningUpGridSize.MediumGridSize)
			{
				this.iconGridSizeToolStripMenuItem.Checked = false;
				this.smallGridSizeToolStripMenuItem.Checked = false;
				this.mediumGridSizeToolStripMenuItem.Checked = true;
				this.largeGridSizeToolStripMenuItem.Checked = false;
			}
			else
			{
				this.iconGridSizeToolStripMenuItem.Checked = false;
				this.smallGridSizeToolStripMenuItem.Checked = false;
				this.mediumGridSizeToolStripMenuItem.Checked = false;
				this.largeGridSizeToolStripMenuItem.Checked = true;
			}
		}

		private void viewToolStripMenuItem_DropDownClosed(object sender, System.EventArgs e)
		{
			this.hideBlankSpaceToolStripMenuItem.Enabled = true;
			this.cleanUpToolStripMenuItem.Enabled = true;
		}

		private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void exportBoardDataToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.ExportBoardData();
		}

		private void addToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.Add();
		}

		private void removeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.Remove();
		}

		private void undoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.Undo();
		}

		private void redoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.Redo();
		}

		private void cutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.Cut();
		}

		private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.Copy();
		}

		private void pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.Paste();
		}

		private void selectAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.SelectAll();
		}

		private void fitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewBackgroundImageScaling = BackgroundImageScaling.FitScaling;
		}

		private void stretchToFillToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewBackgroundImageScaling = BackgroundImageScaling.StretchToFillScaling;
		}

		private void setMagnificationToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewBackgroundImageScaling = BackgroundImageScaling.SetMagnificationScaling;
		}

		private void hideBlankSpaceToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewHideBlankSpace = !ListViewHideBlankSpace;
		}

		private void largeIconToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewView = View.LargeIcon;
		}

		private void tileToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewView = View.Tile;
		}

		private void listToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewView = View.List;
		}

		private void detailsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewView = View.Details;
		}

		private void cleanUpToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_fileBoardListView.CleanUp();
		}

		private void iconGridSizeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewIconCleaningUpGridSize = IconCleaningUpGridSize.IconGridSize;
		}

		private void smallGridSizeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewIconCleaningUpGridSize = IconCleaningUpGridSize.SmallGridSize;
		}

		private void mediumGridSizeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewIconCleaningUpGridSize = IconCleaningUpGridSize.MediumGridSize;
		}

		private void largeGridSizeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ListViewIconCleaningUpGridSize = IconCleaningUpGridSize.LargeGridSize;
		}

		private void showViewOptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ShowViewOptions();
		}

		private void showHelpToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ShowAbout();
		}
	}
}
