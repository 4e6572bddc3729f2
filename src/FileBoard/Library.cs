/*
 * Runs the main window that lists every saved board. The constructor reads the settings and the
 * stored board-info collection, deletes or flags boards left unused past the expiry period, fills
 * the list view and notes which boards were open at the last exit. OnShown then reopens those
 * boards, or creates a first board when the list is empty, and asks about the flagged ones. Each
 * list item's Tag is a BoardData that links the board id, its BoardInfo record and, while its
 * window is open, the Board handle; most handlers find a board by scanning the items for that id
 * or handle. Boards passed to ShowBoard report closing, background, colour and item-count changes
 * back to handlers here, which update the row and save the collection. The small, large and dummy
 * image lists are kept in step by index, and view, column, sort and window changes are written
 * back at once by loading FileBoardSetting, changing one field and saving it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;


namespace FileBoard
{
	public partial class Library : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuStrip m_Menu;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem m_menuBoard;
		private System.Windows.Forms.ToolStripMenuItem m_menuNew;
		private System.Windows.Forms.ToolStripMenuItem m_menuOpen;
		private System.Windows.Forms.ToolStripMenuItem m_menuImport;
		private System.Windows.Forms.ToolStripMenuItem m_menuExport;
		private System.Windows.Forms.ToolStripMenuItem m_menuClose;
		private System.Windows.Forms.ToolStripMenuItem m_menuQuit;
		private System.Windows.Forms.ToolStripMenuItem m_menuEdit;
		private System.Windows.Forms.ToolStripMenuItem m_menuOption;
		private System.Windows.Forms.ToolStripMenuItem m_menuSettings;
		private System.Windows.Forms.ToolStripMenuItem m_menuHelp;
		private System.Windows.Forms.ToolStripMenuItem m_menuShowHelp;
		private System.Windows.Forms.ToolStripMenuItem m_menuAbout;
		private System.Windows.Forms.ListView m_boardList;
		private System.Windows.Forms.ColumnHeader m_columnHeaderName;
		private System.Windows.Forms.ColumnHeader m_columnHeaderLastAccessed;
		private System.Windows.Forms.ColumnHeader m_columnHeaderNum;
		private System.Windows.Forms.ImageList m_smallImageList;
		private System.Windows.Forms.ImageList m_largeImageList;
		private System.Windows.Forms.Button m_btnAdd;
		private System.Windows.Forms.Button m_btnDel;
		private System.Windows.Forms.ContextMenuStrip m_contextMenu;
		private System.Windows.Forms.ToolStripMenuItem m_contextMenuNew;
		private System.Windows.Forms.ToolStripMenuItem m_contextMenuOpen;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem m_contextMenuClose;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem m_contextMenuDuplicate;
		private System.Windows.Forms.ToolStripMenuItem m_contextMenuDelete;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem m_contextMenuRename;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem m_contextMenuSelectAll;
		private System.Windows.Forms.ToolStripMenuItem m_menuShow;
		private System.Windows.Forms.ToolStripMenuItem m_menuLargeIcon;
		private System.Windows.Forms.ToolStripMenuItem m_menuTile;
		private System.Windows.Forms.ToolStripMenuItem m_menuList;
		private System.Windows.Forms.ToolStripMenuItem m_menuDetails;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem m_menuShowIcon;
		private System.Windows.Forms.ToolStripMenuItem m_menuSelectAll;
		private System.Windows.Forms.ToolStripMenuItem m_menuDuplicate;
		private System.Windows.Forms.ToolStripMenuItem m_menuDelete;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem m_menuRename;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator6;
		/// <summary>
		/// Last direction chosen by a column click. It is seeded from the saved setting and flips
		/// between Ascending and Descending on every click, whichever column was clicked.
		/// </summary>
		private System.Windows.Forms.SortOrder m_CurSortOrder;
		private System.Windows.Forms.ToolStripMenuItem m_menuLicense;
		/// <summary>
		/// Holds the uint ids (boxed in the ArrayList) of boards found expired by the constructor.
		/// DeleteExpiredBoard reads each entry and then clears the list, so an id is never handled
		/// twice.
		/// </summary>
		private readonly System.Collections.ArrayList m_lvItemIndicesToDel;
		/// <summary>
		/// BoardData entries whose BoardInfo.Open was true at load time. OnShown opens each one,
		/// and because the same object is the list item's Tag, setting its handle also updates the
		/// row.
		/// </summary>
		private readonly System.Collections.ArrayList m_aryBoardDataToOpen;
		private System.Windows.Forms.ToolStripMenuItem m_menuWindows;
		private System.Windows.Forms.ToolStripMenuItem m_menuAllToTopMost;
		private System.Windows.Forms.ToolStripMenuItem m_menuMinimizeAll;
		private System.Windows.Forms.ToolStripMenuItem m_menuAutoDel;
		private System.Windows.Forms.ToolStripMenuItem m_menuShowSplash;
		
		/// <summary>
		/// Per-row link between the list view and a board. id and boardInfo are always filled in by
		/// the callers shown here, while handle stays null until the board window is opened and
		/// goes back to null when it closes.
		/// </summary>
		protected class BoardData
		{
			/// <summary>
			/// A non-null handle means the window is open. Open paths call Activate instead of
			/// opening a second copy, and close/delete paths close or dispose it first.
			/// </summary>
			public Board         handle;		// ボードのハンドル
			public uint          id;			// このボードのＩＤ
			public BoardInfo     boardInfo;		// このボードのボード情報
			
			/// <summary>
			/// Used for boards that already have a live window (new, duplicated or first board).
			/// </summary>
			public BoardData(Board b, uint i, BoardInfo bInfo)
			{
				this.handle = b;
				this.id = i;
				this.boardInfo = bInfo;
			}
			/// <summary>
			/// Leaves both handle and boardInfo null, so a row built this way cannot be passed to
			/// Compare's date or count columns.
			/// </summary>
			public BoardData(uint i)
			{
				this.handle = null;
				this.id = i;
				this.boardInfo = null;
			}
		}
		
		// ↓ リストビューアイテムを並び換えるために使われる。
		protected class ListViewItemComparer : System.Collections.IComparer
		{
			private int                 m_col;
			private SortOrder           m_SortOrder;
			
			/// <summary>
			/// column is the list view column index (0 name, 1 last access, 2 counts) and so is the
			/// order applied by Compare.
			/// </summary>
			public ListViewItemComparer(int column, SortOrder so)
			{
				this.m_col = column;
				this.m_SortOrder = so;
			}
			
			/// <summary>
			/// Column 0 with SortOrder.None. Since Compare only tests for Ascending, None behaves
			/// like descending by name.
			/// </summary>
			public ListViewItemComparer()
			{
				this.m_col = 0;
				this.m_SortOrder = System.Windows.Forms.SortOrder.None;
			}
			
			/// <summary>
			/// Called by ListView while it sorts. Every non-ascending order reverses the arguments,
			/// so Descending and None give the same result.
			/// </summary>
			virtual public int Compare(object x, object y)
			{
				string     str1, str2;
				int        numfolder1, numfolder2;
				int        numfile1, numfile2;
				System.Windows.Forms.ListViewItem itemX, itemY;
				
				// The sub-item texts are read for every column but only the default (name) branch
				// uses them. The date and count columns compare the typed values kept in the Tag's
				// BoardInfo, because "yyyy/MM/dd H:mm" text and the folder/file string do not sort
				// numerically.
				str1 = (x as System.Windows.Forms.ListViewItem).SubItems[m_col].Text;
				str2 = (y as System.Windows.Forms.ListViewItem).SubItems[m_col].Text;
				
				switch(m_col)
				{
				  case 1:		/* 最終アクセス */
					{
						System.DateTime date1, date2;
						System.Windows.Forms.ListViewItem lvi1 = x as System.Windows.Forms.ListViewItem;
						System.Windows.Forms.ListViewItem lvi2 = y as System.Windows.Forms.ListViewItem;
						
						// Requires a BoardData Tag with a non-null boardInfo. DateTime.Compare
						// returns negative, zero or positive, and the descending branch simply
						// swaps the operands.
						date1 = ((Library.BoardData)lvi1.Tag).boardInfo.LastAccessed;
						date2 = ((Library.BoardData)lvi2.Tag).boardInfo.LastAccessed;
						
						if(m_SortOrder == System.Windows.Forms.SortOrder.Ascending)
							return System.DateTime.Compare(date1, date2);
						return System.DateTime.Compare(date2, date1);
					}
					
				  case 2:			/* 登録ファイル数 */
					itemX = x as System.Windows.Forms.ListViewItem;
					itemY = y as System.Windows.Forms.ListViewItem;
					
					// Folders are the primary key and files break ties. For example, A (2 folders,
					// 9 files) and B (2 folders, 4 files) tie on folders, so ascending gives 1 and
					// B comes first.
					numfolder1 = ((Library.BoardData)itemX.Tag).boardInfo.NumFolders;
					numfolder2 = ((Library.BoardData)itemY.Tag).boardInfo.NumFolders;
					numfile1 = ((Library.BoardData)itemX.Tag).boardInfo.NumFiles;
					numfile2 = ((Library.BoardData)itemY.Tag).boardInfo.NumFiles;
					
					if(m_SortOrder == System.Windows.Forms.SortOrder.Ascending)
					{
						if(numfolder1 < numfolder2) return -1;
						if(numfolder1 > numfolder2) return 1;
						if(numfile1 < numfile2) return -1;
						if(numfile1 > numfile2) return 1;
						return 0;
					}
					// The mirrored tests put larger counts first. A (3 folders) against B (1
					// folder) returns -1, so A precedes B.
					if(numfolder2 < numfolder1) return -1;
					if(numfolder2 > numfolder1) return 1;
					if(numfile2 < numfile1) return -1;
					if(numfile2 > numfile1) return 1;
					return 0;
				  
				  default:						/* 名前 */
					if(m_SortOrder == System.Windows.Forms.SortOrder.Ascending)
						return String.Compare(str1, str2);
					return String.Compare(str2, str1);
				}
			}
		}
		
		// 背景画像ファイルの逆シリアル化で画像以外の型を拒否する
		private class ImageSerializationBinder : System.Runtime.Serialization.SerializationBinder
		{
			/// <summary>
			/// Consulted by the formatters in GetBoardImage for every type named in the stream. It
			/// only resolves byte[] or types assignable to System.Drawing.Image and throws
			/// otherwise, which makes Deserialize fail and sends GetBoardImage to its fallback or
			/// null result.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				// An assembly-qualified lookup. A name that cannot be resolved yields null and is
				// rejected like any other type outside the allowed set.
				Type curType = Type.GetType(typeName + ", " + assemblyName);
				if(curType == null || (curType != typeof(byte[]) && !typeof(System.Drawing.Image).IsAssignableFrom(curType)))
				{
					throw new SerializationException("Unexpected type: " + typeName);
				}
				return curType;
			}
		}
		
		
		private Splash            m_splash;		// スプラッシュ画面
		private System.Windows.Forms.ImageList m_imageListDummy;	// ↑ボードリスト(サマリ一覧)のアイコン用
		/// <summary>
		/// One transparent image made from the dummy list's own size. AddBoardToList and
		/// menuDuplicate_Click append it once per board, so the dummy list always has as many
		/// entries as the real lists and every ImageIndex stays valid after a switch.
		/// </summary>
		private Image             m_imageDummy;
		/// <summary>
		/// Set from Module1.eo at start-up and in CheckLicense, and set to true after a license
		/// dialog returns OK. While false, newBoard_Click and menuDuplicate_Click refuse once two
		/// boards exist, and OnShown asks for a key when more than two are listed.
		/// </summary>
		private bool              m_authorized;	// 認証判定
		/// <summary>
		/// In-memory copy of every board's BoardInfo. Each handler that changes a record calls Save
		/// right after, so the stored collection follows the list view.
		/// </summary>
		private BoardInfoCollection m_boardInfoCollection;	// ボード情報のコレクション
		private IContainer components;
		
		public Library()
		{
			// Both lists are created before the try block, because the loop below may add to them
			// and the finally clause may dispose the form.
			this.m_lvItemIndicesToDel = new System.Collections.ArrayList();
			this.m_aryBoardDataToOpen = new System.Collections.ArrayList();
			bool initialized = false;
			try
			{
				// Base folder for board data; each board lives in a sub-folder named after its
				// numeric id. A failure to create it is swallowed here, and the later loads and
				// deletes work against the same path.
				string curDB = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "BRIRITO Factory\\FileBoard\\DB1.0");
				if(!System.IO.Directory.Exists(curDB))
				{
					try
					{
						System.IO.Directory.CreateDirectory(curDB);
					}
					catch(Exception){}
				}
				
				// Get setting
				FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
				
				// スプラッシュウィンドウを開きながらコンポーネントを初期化をする
				if(curSetting.LibShowSplashWindow == true)
				{
					// The splash is shown before InitializeComponent so it is visible during the
					// slow part of start-up. The 800 ms sleep keeps it on screen even when loading
					// is quick, and OnShown closes it.
					this.m_splash = new Splash();
					this.m_splash.Show();
					this.m_splash.Refresh();
					this.m_splash.TopMost = true;
					System.Threading.Thread.Sleep(800);
				}
				else
				{
					this.m_splash = null;
				}
				
				// Every designer control must exist before the localized texts, sizes and column
				// settings below are applied to it.
				InitializeComponent();
				
				// 認証
				this.m_authorized = Module1.eo(curSetting.UserName, curSetting.LicenseKey);
				
				// Scratch folder under the system temp path. CreateDirectory does nothing if it
				// already exists, and Dispose deletes it with its contents at shutdown.
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FileBoard_Temp"));
				// Placeholder only; it is replaced by the saved order once the collection has been
				// loaded.
				this.m_CurSortOrder = System.Windows.Forms.SortOrder.None;
				
				this.Text = "FileBoard";
				
				// These Japanese captions overwrite the placeholder English texts set by
				// InitializeComponent, so they must run after it.
				this.m_menuBoard.Text     = "ボード(&B)";
				this.m_menuNew.Text       = "新規作成(&N)";
				this.m_menuOpen.Text      = "開く(&O)";
				this.m_menuImport.Text    = "インポート(&I)...";
				this.m_menuExport.Text    = "エクスポート(&E)...";
				this.m_menuClose.Text     = "閉じる(&C)";
				this.m_menuQuit.Text      = "FileBoardの終了(&X)";
				this.m_menuEdit.Text      = "編集(&E)";
				this.m_menuDuplicate.Text = "複製(&C)";
				this.m_menuDelete.Text    = "削除(&D)";
				this.m_menuRename.Text    = "名前の変更(&M)";
				this.m_menuSelectAll.Text = "すべて選択(&A)";
				this.m_menuOption.Text    = "オプション(&O)";
				this.m_menuSettings.Text  = "ユーザー設定(&S)...";
				this.m_menuHelp.Text      = "ヘルプ(&H)";
				this.m_menuLicense.Text   = "ライセンス(&L)...";
				this.m_menuShowHelp.Text  = "ヘルプを表示(&H)";
				this.m_menuAbout.Text     = "FileBoardについて(&A)";
				
				this.m_columnHeaderName.Text         = "名前";
				this.m_columnHeaderLastAccessed.Text = "最終アクセス";
				this.m_columnHeaderNum.Text          = "登録ファイル数";
				
				this.m_contextMenuNew.Text       = "新規作成(&N)";
				this.m_contextMenuOpen.Text      = "開く(&O)";
				this.m_contextMenuClose.Text     = "閉じる(&C)";
				this.m_contextMenuDuplicate.Text = "複製(&C)";
				this.m_contextMenuDelete.Text    = "削除(&D)";
				this.m_contextMenuRename.Text    = "名前の変更(&M)";
				this.m_contextMenuSelectAll.Text = "すべて選択(&A)";
				
				this.m_menuShow.Text  = "表示(&V)";
				this.m_menuLargeIcon.Text = "アイコン(&N)";
				this.m_menuTile.Text    = "並べて表示(&S)";
				this.m_menuList.Text    = "一覧(&L)";
				this.m_menuDetails.Text = "詳細(&D)";
				this.m_menuShowIcon.Text = "ボードの背景をアイコン表示する(&I)";
				this.m_menuWindows.Text = "ウィンドウ(&W)";
				this.m_menuAllToTopMost.Text = "すべてを手前に表示する(&A)";
				this.m_menuMinimizeAll.Text = "すべてを最小化する(&N)";
				this.m_menuAutoDel.Text = "ボードの自動削除(&D)...";
				this.m_menuShowSplash.Text = "起動時にスプラッシュ画面を表示する(&S)";
				
				// 前回終了時のウィンドウの幅、高さ、位置を読み込む
				this.Height = curSetting.LibraryHeight;
				// Window geometry and state come from the last saved values written by
				// OnResizeEnd, OnMove and OnSizeChanged. StartPosition is Manual, so the Location
				// set here is honoured.
				this.Width = curSetting.LibraryWidth;
				System.Drawing.Point curLoc = curSetting.LibraryLocation;
				this.Location = curLoc;
				this.WindowState = curSetting.LibWindowState;
							
				// 前回終了時のカラムの幅を読み込む
				this.m_boardList.Columns[this.m_columnHeaderName.Index].Width = curSetting.LibColWidthName;
				// Widths are applied through each header's Index, which stays fixed even when
				// DisplayIndex is changed by column reordering.
				this.m_boardList.Columns[this.m_columnHeaderLastAccessed.Index].Width = curSetting.LibColWidthLastAccessed;
				this.m_boardList.Columns[this.m_columnHeaderNum.Index].Width = curSetting.LibColWidthNumFiles;
				// Display indices saved by boardList_ColumnReordered restore the on-screen column
				// order independently of the Index values.
				this.m_columnHeaderName.DisplayIndex = curSetting.LibColDisplayIndexName;
				this.m_columnHeaderLastAccessed.DisplayIndex = curSetting.LibColDisplayIndexLastAccessed;
				this.m_columnHeaderNum.DisplayIndex = curSetting.LibColDisplayIndexNumFiles;
				
				// The dummy list is 1 pixel wide and as tall as the small icons. Swapping it in as
				// SmallImageList hides the icons while items keep the same icon height.
				this.m_imageListDummy = new System.Windows.Forms.ImageList(this.components);
				this.m_imageListDummy.ImageSize = new System.Drawing.Size(1, this.m_smallImageList.ImageSize.Height);
				// Color.Transparent makes CreateIconImage draw both border and fill transparent,
				// so the dummy image is invisible.
				this.m_imageDummy = CreateIconImage(null, Color.Transparent, this.m_imageListDummy);
				if(curSetting.LibShowIcon == false)
				{
					this.m_boardList.SmallImageList = this.m_imageListDummy;
				}
				
				// num is the count of expiry units and dt is today's date at midnight. The tests
				// below compare each board's last access plus num units against dt.
				int num = curSetting.ExpirationNum;
				DateTime dt = DateTime.Now.Date;
				
				/* メニューフォントのサイズが非常に小さなサイズに設定されている環境がある */
				if(System.Drawing.SystemFonts.MenuFont.Name == "メイリオ")
				{
					// Only the exact font name is matched. In that case the menu keeps the face
					// but is forced to 8.25 points.
					this.m_Menu.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MenuFont.Name, 8.25f);
				}
				
				// ボード情報コレクションを読み込む
				this.m_boardInfoCollection = BoardInfoCollection.Load();
				
				// ｺﾚｸｼｮﾝﾘｽﾄを先頭から走査する
				int Count = this.m_boardInfoCollection.Items.Count;
				// Count is taken once before the loop. The loop only reads the collection, and
				// removals are left to DeleteExpiredBoard afterwards, so indices stay valid.
				for(int i = 0; i < Count; i++)
				{
					Library.BoardData boardData;
					BoardInfo curBoardInfo = (BoardInfo)this.m_boardInfoCollection.Items[i];
					
					// handle is null because no board window is opened during construction;
					// OnShown or a later open sets it.
					boardData = new Library.BoardData(null, curBoardInfo.id, curBoardInfo);
					
					DateTime preDate = curBoardInfo.LastAccessed;
					// Exactly one unit branch can match. For example, with DAYS and num 30, a
					// board last used 40 days ago gives last access + 30 days, which is earlier
					// than today, so it is expired; one used 10 days ago is not. WEEKS multiplies
					// num by 7 days, while MONTHS and YEARS use calendar arithmetic.
					if(curSetting.ExpirationUnit == LibrarySettings.ExpirationUnit.DAYS && preDate.AddDays(num) < dt
					|| curSetting.ExpirationUnit == LibrarySettings.ExpirationUnit.WEEKS && preDate.AddDays(num * 7) < dt
					|| curSetting.ExpirationUnit == LibrarySettings.ExpirationUnit.MONTHS && preDate.AddMonths(num) < dt
					|| curSetting.ExpirationUnit == LibrarySettings.ExpirationUnit.YEARS && preDate.AddYears(num) < dt)
					{
						// ↑ 最終使用日からボード自動削除日数が経過している。
						if(curSetting.ShowMessageAutoDel == false)
						{
							// メッセージを表示せずに直ちにボードを削除する。
							System.IO.Directory.Delete(System.IO.Path.Combine(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "BRIRITO Factory\\FileBoard\\DB1.0"), boardData.id.ToString()), true);
						}
						else
						{
							// When the user is to be asked, the expired board still gets a row and
							// is reopened if it was open, so the OnShown prompt can name it and
							// DeleteExpiredBoard(false) can remove the row and folder later.
							AddBoardToList(boardData, curBoardInfo, false);
							if(curBoardInfo.Open == true)
							{
								this.m_aryBoardDataToOpen.Add(boardData);
							}
						}
						// 削除対象のIDを記録する
						this.m_lvItemIndicesToDel.Add(boardData.id);
					}
					else
					{
						// ﾘｽﾄﾋﾞｭｰﾎﾞｰﾄﾞﾘｽﾄにﾎﾞｰﾄﾞを追加する
						// 最初はオープンしない
						AddBoardToList(boardData, curBoardInfo, false);
						if(curBoardInfo.Open == true)
						{
							this.m_aryBoardDataToOpen.Add(boardData);
						}
					}
				}	// 前回オープンしていたボードを再度開く時のため
				
				// In silent mode the folders were already deleted in the loop, so
				// DeleteExpiredBoard(true) only drops the BoardInfo records and saves. It also
				// empties m_lvItemIndicesToDel, which keeps OnShown from prompting.
				if(curSetting.ShowMessageAutoDel == false)
				{
					this.DeleteExpiredBoard(true);
				}
				
				System.Windows.Forms.SortOrder prevSortOrder = curSetting.LibSortOrder;
				// Assigning a comparer makes the ListView sort its current items immediately using
				// the saved column and direction. OnShown removes the comparer again so later
				// additions are not re-sorted.
				this.m_CurSortOrder = prevSortOrder;
				// 前回終了時のソートするｶﾗﾑ、ｿｰﾄｵｰﾀﾞｰ指定して並び換えをする
				this.m_boardList.ListViewItemSorter = new ListViewItemComparer(curSetting.LibColSorted, prevSortOrder);
				
				// 前回終了時の表示方法を読み込む
				System.Windows.Forms.View curView = curSetting.LibView;
				// All four view items are cleared first and then exactly one matching item is
				// checked. The icon toggle and its separator are shown only for Details and List,
				// the views whose icons come from SmallImageList.
				this.m_boardList.View = curView;
				this.m_menuDetails.Checked = false;
				this.m_menuLargeIcon.Checked = false;
				this.m_menuList.Checked = false;
				this.m_menuTile.Checked = false;
				
				this.m_toolStripSeparator11.Visible = false;
				this.m_menuShowIcon.Visible = false;
				if(curView == System.Windows.Forms.View.Details)
				{
					this.m_menuDetails.Checked = true;
					
					this.m_toolStripSeparator11.Visible = true;
					this.m_menuShowIcon.Visible = true;
				}
				else if(curView == System.Windows.Forms.View.LargeIcon)
				{
					this.m_menuLargeIcon.Checked = true;
				}
				else if(curView == System.Windows.Forms.View.List)
				{
					this.m_menuList.Checked = true;
					
					this.m_toolStripSeparator11.Visible = true;
					this.m_menuShowIcon.Visible = true;
				}
				else if(curView == System.Windows.Forms.View.Tile)
				{
					this.m_menuTile.Checked = true;
				}
				
				// If this turns the check on, menuShowIcon_CheckedChanged fires and reapplies the
				// image list and saves the same setting again.
				this.m_menuShowIcon.Checked = curSetting.LibShowIcon;
				this.m_menuShowSplash.Checked = curSetting.LibShowSplashWindow;
				
				// Starts a full garbage collection once the start-up objects are no longer needed.
				GC.Collect();
				// Reached only if no step threw. Any exception leaves this false, so the finally
				// clause disposes the half-built form while the exception still propagates to the
				// caller.
				initialized = true;
			}
			finally
			{
				// 初期化に失敗した場合はここで破棄する
				if(initialized == false)
				{
					// Calls the base Dispose directly, skipping this class's override, which would
					// walk list items and folders that may not exist yet.
					base.Dispose(true);
				}
			}
		}
		
		// Dispose() を呼びあるいは参照可能なオブジェクトが存在しなくなったとき
		// 実行環境(.NET Framework ランタイム)から呼ばれる。
		protected override void Dispose(bool disposing)
		{
			// The managed clean-up runs only on explicit disposal. The finally clause makes sure
			// the base form is disposed even if closing a board or deleting the temp folder
			// throws.
			if(disposing == true)
			{
				try
				{
					int Count;
					ListView lv = this.m_boardList;
					if(null != lv)
					{
						Count = lv.Items.Count;
						// Every row's Tag is assumed to be a BoardData. Open board windows are
						// disposed here, so they do not outlive the library window.
						for(int i = 0; i < Count; i++)
						{
							// ボードが開いていれば閉じる（強制終了時対策）
							Board board = ((Library.BoardData)this.m_boardList.Items[i].Tag).handle;
							if(null != board)
							{
								// The board is disposed but the Tag's handle is left as it is,
								// since the list itself is about to go away.
								board.Dispose();
							}
						}
						
						// Checked first because Directory.Delete throws when the folder is
						// missing. The recursive flag removes files left inside.
						if(System.IO.Directory.Exists(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FileBoard_Temp")))
						{
							System.IO.Directory.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FileBoard_Temp"), true);
						}
						
						if(components != null)
						{
							components.Dispose();
						}
					}
				}
				finally
				{
					// Runs even if the clean-up above threw.
					base.Dispose(true);
				}
			}
			else
			{
				// Finalizer path: only the base class releases its handles, and other managed
				// objects are not touched.
				base.Dispose(false);
			}
		}
		
		
		/// <summary>
		/// Subscribed in ShowBoard to each board's Closed event. It finds the row by the closing
		/// board's ID with a linear scan.
		/// </summary>
		protected void OnBoardClosed(object sender, System.EventArgs e)
		{
			// パフォーマンス悪し
			int Count = this.m_boardList.Items.Count;
			int i;
			for(i = 0; i < Count; i++)
			{
				if(((Library.BoardData)this.m_boardList.Items[i].Tag).id == ((Board)sender).ID)
				{
					break;
				}
			}
			// i equals Count only when no row matched. Otherwise the handle is cleared and Open
			// set to false, so the next open creates a new window and the next start does not
			// reopen it.
			if(i != Count)
			{
				((Library.BoardData)this.m_boardList.Items[i].Tag).handle = null;
				((Library.BoardData)this.m_boardList.Items[i].Tag).boardInfo.Open = false;
			}
			// Saves even when no row matched, which writes the unchanged collection.
			this.m_boardInfoCollection.Save();
			
			// No row matched, for example because the row was already removed by a delete.
			if(i == Count)
			{
				System.Windows.Forms.MessageBox.Show("Error: The closed board doesn't belong to the library.");
			}
			
			// 閉じたボードが占有しているメモリを解放する
			GC.Collect();
		}
		
		/// <summary>
		/// Rebuilds one row's icons after its board's background image or colour changes. The row
		/// is found by comparing the open handle rather than the id, so only a board with a live
		/// window can match.
		/// </summary>
		protected void OnBoardBackImageChanged(object sender, ListViewBackgroundImageEventArgs e)
		{
			int Count = this.m_boardList.Items.Count;
			int i;
			for(i = 0; i < Count; i++)
			{
				if(((Library.BoardData)this.m_boardList.Items[i].Tag).handle == (Board)sender)
				{
					break;
				}
			}
			if(i < Count)
			{
				// An image cannot be replaced in place without changing others' positions. Instead
				// the old icon is removed and the new one appended, and every row pointing above
				// the removed slot is shifted down by one.
				int curIconIndex = this.m_boardList.Items[i].ImageIndex;
				/* 他のアイコンインデックスを修正する */
				for(int j = 0; j < Count; j++)
				{
					// For example, with icons 0..4 and this row at 2, rows at 3 and 4 become 2 and
					// 3. After the append at index 4 the row receives 4, so every index is still
					// in range.
					if(curIconIndex < this.m_boardList.Items[j].ImageIndex)
					{
						this.m_boardList.Items[j].ImageIndex--;
					}
				}
				
				// The small and large lists are changed by the same index to keep them aligned.
				// The dummy list needs no change because all its entries are the same image and
				// its count does not change.
				this.m_smallImageList.Images.RemoveAt(curIconIndex);
				this.m_smallImageList.Images.Add(CreateIconImage((Board)sender, this.m_smallImageList));
				this.m_largeImageList.Images.RemoveAt(curIconIndex);
				this.m_largeImageList.Images.Add(CreateIconImage((Board)sender, this.m_largeImageList));
				
				// The new icon was appended last, so its index is the final slot of the small
				// list, which equals the final slot of the large list.
				this.m_boardList.Items[i].ImageIndex = this.m_smallImageList.Images.Count - 1;
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this, "Board doesn't exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Subscribed in ShowBoard. It refreshes the count column and the stored counts when a
		/// board's folder or file totals change.
		/// </summary>
		protected void OnNumberOfItemsChanged(object sender, NumberOfItemsChangedEventArgs e)
		{
			uint id = ((Board)sender).ID;
			
			int NumItems = this.m_boardList.Items.Count;
			int i;
			for(i = 0; i < NumItems; i++)
			{
				if(((Library.BoardData)this.m_boardList.Items[i].Tag).id == id)
				{
					break;
				}
			}
			if(i < NumItems)
			{
				// The sub-item is addressed by the header's Index, which is also where
				// AddBoardToList inserted it.
				this.m_boardList.Items[i].SubItems[this.m_columnHeaderNum.Index].Text = CreateNumFilesString(e.NumberOfDirectories, e.NumberOfFiles);
				Color curColor = System.Drawing.Color.DarkGray;
				this.m_boardList.Items[i].SubItems[this.m_columnHeaderNum.Index].ForeColor = curColor;
				
				((Library.BoardData)this.m_boardList.Items[i].Tag).boardInfo.NumFolders = (int)e.NumberOfDirectories;
				((Library.BoardData)this.m_boardList.Items[i].Tag).boardInfo.NumFiles = (int)e.NumberOfFiles;
				// The uint counts are cast to int for BoardInfo. Saving right away keeps the
				// stored counts in step for the next start, when closed boards are shown from
				// BoardInfo alone.
				this.m_boardInfoCollection.Save();
			}
		}
		
		/// <summary>
		/// Stores the board's new background colour in its BoardInfo, then reuses
		/// OnBoardBackImageChanged to redraw the icon with the new colour.
		/// </summary>
		protected void OnBoardBackColorChanged(object sender, ListViewBackColorEventArgs e)
		{
			// パフォーマンス悪し
			int NumItems = this.m_boardList.Items.Count;
			int i;
			for(i = 0; i < NumItems; i++)
			{
				if(((Library.BoardData)this.m_boardList.Items[i].Tag).handle == (Board)sender)
				{
					break;
				}
			}
			((Library.BoardData)this.m_boardList.Items[i].Tag).boardInfo.BackColor = (Color)e.ListViewBackColor;
			// Saved before the icon is redrawn, so the colour is kept even if drawing fails.
			this.m_boardInfoCollection.Save();
			
			// The event args are not used by the image handler, so null is passed.
			this.OnBoardBackImageChanged(sender, null);
		}
		
		/// <summary>
		/// Adds a row for a board whose window object exists. Name, access time, counts and icon
		/// are all read from the live handle, so bData.handle must not be null.
		/// </summary>
		protected void AddBoardToList(Library.BoardData bData, bool selected)
		{
			System.Windows.Forms.ListViewItem newList = new System.Windows.Forms.ListViewItem();
			newList.Text = bData.handle.Name;
			newList.Tag = bData;
			
			// One image is appended to each of the three lists so their counts stay equal. The
			// row's ImageIndex is the last small-list index, which is the same slot in the other
			// two lists.
			this.m_smallImageList.Images.Add(CreateIconImage(bData.handle, this.m_smallImageList));
			this.m_largeImageList.Images.Add(CreateIconImage(bData.handle, this.m_largeImageList));
			m_imageListDummy.Images.Add(m_imageDummy);
			
			newList.ImageIndex = this.m_smallImageList.Images.Count - 1;
			
			System.Windows.Forms.ListViewItem.ListViewSubItem curSub1 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
			curSub1.Text = CreateLastAccessedTimeString(bData.handle.LastAccessDateTime);
			Color curColor = System.Drawing.Color.DarkGray;
			curSub1.ForeColor = curColor;
			// Inserting at the header index places each value under its column. The last-access
			// column comes first, then the count column, which matches the column order in
			// InitializeComponent.
			newList.SubItems.Insert(this.m_columnHeaderLastAccessed.Index, curSub1);
			
			System.Windows.Forms.ListViewItem.ListViewSubItem curSub2 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
			curSub2.Text = CreateNumFilesString(bData.handle.NumberOfDirectories, bData.handle.NumberOfFiles);
			curColor = System.Drawing.Color.DarkGray;
			curSub2.ForeColor = curColor;
			newList.SubItems.Insert(this.m_columnHeaderNum.Index, curSub2);
			
			// ボードの一覧視で現在選択されているもの(あるとすれば1つ)からSelectedをはずす
			System.Collections.IEnumerator curEnum = this.m_boardList.SelectedItems.GetEnumerator();
			// Clears the current selection before the new row is added, so at most the new row
			// ends up selected.
			if(curEnum.MoveNext())
			{
				do
				{
					((System.Windows.Forms.ListViewItem)curEnum.Current).Selected = false;
				}
				while(curEnum.MoveNext());
			}
			
			this.m_boardList.Items.Add(newList);
			// ボードの一覧視で引数selectedに従ってSelectedをセットする
			if(selected == true)
			{
				// The row is looked up again after Add. With no sorter active it is the last item,
				// and it is selected, focused and scrolled into view.
				this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].Selected = true;
				this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].Focused = true;
				this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].EnsureVisible();
			}
		}
		
		/// <summary>
		/// Adds a row for a closed board using only its stored BoardInfo and the background image
		/// file, without opening the board.
		/// </summary>
		protected void AddBoardToList(Library.BoardData boardData, BoardInfo bInfo, bool selected)
		{
			System.Windows.Forms.ListViewItem newList = new System.Windows.Forms.ListViewItem();
			newList.Text = bInfo.Name;
			newList.Tag = boardData;	// Library.BoardData.handle はnull
			
			// A null image (no file, or unreadable) makes CreateIconImage draw the BoardInfo
			// colour instead.
			System.Drawing.Image curImage = this.GetBoardImage(bInfo.id);
			this.m_smallImageList.Images.Add(CreateIconImage(curImage, bInfo.BackColor, this.m_smallImageList));
			this.m_largeImageList.Images.Add(CreateIconImage(curImage, bInfo.BackColor, this.m_largeImageList));
			m_imageListDummy.Images.Add(m_imageDummy);
			
			newList.ImageIndex = this.m_smallImageList.Images.Count - 1;
			
			System.Windows.Forms.ListViewItem.ListViewSubItem curSub1 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
			curSub1.Text = CreateLastAccessedTimeString(bInfo.LastAccessed);
			Color curColor = System.Drawing.Color.DarkGray;
			curSub1.ForeColor = curColor;
			newList.SubItems.Insert(this.m_columnHeaderLastAccessed.Index, curSub1);
			
			System.Windows.Forms.ListViewItem.ListViewSubItem curSub2 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
			// BoardInfo stores the counts as int; they are cast back to uint to match the helper's
			// parameters.
			curSub2.Text = CreateNumFilesString((uint)bInfo.NumFolders, (uint)bInfo.NumFiles);
			curColor = System.Drawing.Color.DarkGray;
			curSub2.ForeColor = curColor;
			newList.SubItems.Insert(this.m_columnHeaderNum.Index, curSub2);
			
			// ボードの一覧視で現在選択されているもの(あるとすれば1つ)からSelectedをはずす
			System.Collections.IEnumerator curEnum = this.m_boardList.SelectedItems.GetEnumerator();
			if(curEnum.MoveNext())
			{
				do
				{
					((System.Windows.Forms.ListViewItem)curEnum.Current).Selected = false;
				}
				while(curEnum.MoveNext());
			}
			
			this.m_boardList.Items.Add(newList);
			// ボードの一覧視で引数selectedに従ってSelectedをセットする
			if(selected == true)
			{
				this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].Selected = true;
				this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].Focused = true;
				this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].EnsureVisible();
			}
		}
		
		//
		// 説明  : ファイルからBoardIDに対応する背景画像をロードし、それを返す
		// 引数  : id(BoardID)
		// 戻り値: 背景画像
		protected System.Drawing.Image GetBoardImage(uint id)
		{
			// Loads the stored background of a closed board from image.data in the board's folder.
			// It returns null when the file is missing, cannot be opened, or neither formatter can
			// read it.
			FileStream prgFile = null;
			System.Drawing.Image curImage = null;
			IFormatter curFormatter;
			
			// 背景画像ファイル[boardnum/image.data]のパスを作る
			string prgPath = System.IO.Path.Combine(Board.DocumentSaveDirectoryWithID(id), "image.data");
			
			// A board without a saved background has no file; null tells the caller to draw a
			// plain colour icon.
			if(System.IO.File.Exists(prgPath) == false)
				return null;
			
			try
			{
				// FileMode.Open fails on a locked or vanished file; that is treated the same as a
				// missing background.
				prgFile = new FileStream(prgPath, FileMode.Open);
			}
			catch(Exception)
			{
				return null;
			}
			
			try
			{
				// The binary format is tried first. Both attempts use ImageSerializationBinder, so
				// any type other than an image or byte[] throws and ends up in the catch below.
				curFormatter = new BinaryFormatter();		// ～1.4.3 : シリアライズ形式がBinary
				curFormatter.Binder = new ImageSerializationBinder();
				curImage = (System.Drawing.Image)curFormatter.Deserialize(prgFile);
			}
			catch(Exception)
			{
				// The failed attempt may have consumed part of the stream, so the stream is
				// rewound before SOAP reads it again from the start.
				curFormatter = new SoapFormatter();		// 1.5.0～ : シリアライズ形式がSoap
				curFormatter.Binder = new ImageSerializationBinder();
				prgFile.Seek(0, SeekOrigin.Begin);
				try
				{
					curImage = (System.Drawing.Image)curFormatter.Deserialize(prgFile);
				}
				catch(Exception)
				{
					curImage = null;
				}
			}
			
			// Closed on both the success and fallback paths, since every deserialization exception
			// is caught above.
			prgFile.Close();
			
			return curImage;
		}
		
		//
		// 説明  : ボードの背景画像からアイコン表示用の画像を作成する
		// 引数  : board(ボード)
		//         imgList(アイコンのイメージリスト)
		// 戻り値: アイコン表示用の画像
		protected System.Drawing.Image CreateIconImage(Board board, System.Windows.Forms.ImageList imgList)
		{
			// Builds an icon from a live board's background image, scaled to fit the list's icon
			// size with its aspect ratio kept and centred, or a bordered colour swatch when the
			// board has no background.
			System.Drawing.Bitmap newBitmap;
			System.Drawing.Image retImage;
			System.Drawing.Graphics curGraphics;
			float ratio, listRatio;
			System.Drawing.Rectangle icon;
			
			// The result always has the list's exact size, so it can be added to the ImageList
			// without rescaling.
			retImage = new System.Drawing.Bitmap(imgList.ImageSize.Width, imgList.ImageSize.Height);
			curGraphics = System.Drawing.Graphics.FromImage(retImage);
			
			// ボードの背景が無いときは単に背景色だけで埋める
			if(board.ListViewBackgroundImage == null)
			{
				// A 3-pixel black pen outlines the whole icon, then the inside from (1,1) with
				// width and height reduced by 2 is filled with the board colour. For a 32x32 icon
				// that fill covers (1,1) to (31,31), which paints over the inner half of the
				// outline.
				System.Drawing.Pen curPen = new System.Drawing.Pen(System.Drawing.Color.Black, 3);
				icon = new System.Drawing.Rectangle(0, 0, imgList.ImageSize.Width, imgList.ImageSize.Height);
				curGraphics.DrawRectangle(curPen, icon);
				System.Drawing.SolidBrush wBrush = new System.Drawing.SolidBrush(board.ListViewBackColor);
				icon = new System.Drawing.Rectangle(1, 1, imgList.ImageSize.Width - 2, imgList.ImageSize.Height - 2);
				curGraphics.FillRectangle(wBrush, icon);
				curPen.Dispose();
				wBrush.Dispose();
				curGraphics.Dispose();
				
				return retImage;
			}
			
			// Works on a copy so that disposing it below does not affect the board's own image.
			newBitmap = new System.Drawing.Bitmap(board.ListViewBackgroundImage);
			
			icon = new System.Drawing.Rectangle();
			// Comparing width/height ratios decides which side limits the scale. For example, an
			// 800x600 image in a 32x32 slot has ratio 1.33 ≥ 1, so it takes the else branch: scale
			// 32/800 = 0.04 and height 24 with Y = 4, which leaves 4-pixel bands above and below.
			listRatio = (float)imgList.ImageSize.Width / (float)imgList.ImageSize.Height;
			ratio = (float)newBitmap.Width / (float)newBitmap.Height;
			icon.Location = new System.Drawing.Point(0, 0);
			icon.Width = imgList.ImageSize.Width;
			icon.Height = imgList.ImageSize.Height;
			
			// Here the image is narrower than the slot. For example, 600x800 into 32x32 gives
			// scale 32/800 = 0.04, width 24 and X = 4, so it is centred with side margins.
			if(listRatio > ratio)			/* マージンを左右につける */
			{
				ratio = (float)imgList.ImageSize.Height / (float)newBitmap.Height;
				icon.Width = (int)((float)newBitmap.Width * ratio);
				icon.X = (imgList.ImageSize.Width - icon.Width) / 2;
			}
			else				/* マージンを上下につける */
			{
				ratio = (float)imgList.ImageSize.Width / (float)newBitmap.Width;
				icon.Height = (int)((float)newBitmap.Height * ratio);
				icon.Y = (imgList.ImageSize.Height - icon.Height) / 2;
			}
			
			// High-quality interpolation when shrinking large backgrounds down to 32 or 128
			// pixels.
			curGraphics.InterpolationMode = InterpolationMode.High;
			curGraphics.DrawImage(newBitmap, icon);
			curGraphics.Dispose();
			newBitmap.Dispose();
			
			return retImage;
		}
		
		//
		// 説明  : 指定した背景画像から指定したサイズのアイコン表示用の画像を作成する
		// 引数  : img(背景画像)
		//         backColor(どの背景画像も持っていない場合の背景色)
		//         imgList(アイコンのイメージリスト)
		// 戻り値: アイコン表示用の画像
		protected System.Drawing.Image CreateIconImage(System.Drawing.Image img, Color backColor, System.Windows.Forms.ImageList imgList)
		{
			// Same scaling as the Board overload, but it takes a loaded image and a colour so that
			// closed boards and the dummy image can be drawn without a board window.
			System.Drawing.Bitmap newBitmap;
			System.Drawing.Image retImage;
			System.Drawing.Graphics curGraphics;
			float ratio, listRatio;
			System.Drawing.Rectangle icon;
			
			retImage = new System.Drawing.Bitmap(imgList.ImageSize.Width, imgList.ImageSize.Height);
			curGraphics = System.Drawing.Graphics.FromImage(retImage);
			
			// ボードの背景が無いときは単に背景色だけで埋める
			if(img == null)
			{
				System.Drawing.Pen curPen;
				// With Color.Transparent both the border and the fill are invisible. This is how
				// m_imageDummy becomes a blank placeholder; any other colour gets a black 3-pixel
				// border.
				if(backColor == Color.Transparent)
				{
					curPen = new System.Drawing.Pen(Color.Transparent, 3);
				}
				else
				{
					curPen = new System.Drawing.Pen(Color.Black, 3);
				}
				icon = new System.Drawing.Rectangle(0, 0, imgList.ImageSize.Width, imgList.ImageSize.Height);
				curGraphics.DrawRectangle(curPen, icon);
				System.Drawing.SolidBrush wBrush = new System.Drawing.SolidBrush(backColor);
				icon = new System.Drawing.Rectangle(1, 1, imgList.ImageSize.Width - 2, imgList.ImageSize.Height - 2);
				curGraphics.FillRectangle(wBrush, icon);
				curPen.Dispose();
				wBrush.Dispose();
				curGraphics.Dispose();
				
				return retImage;
			}
			
			// The copy allows disposing the working bitmap without touching the caller's image.
			newBitmap = new System.Drawing.Bitmap(img);
			
			icon = new System.Drawing.Rectangle();
			listRatio = (float)imgList.ImageSize.Width / (float)imgList.ImageSize.Height;
			ratio = (float)newBitmap.Width / (float)newBitmap.Height;
			icon.Location = new System.Drawing.Point(0, 0);
			icon.Width = imgList.ImageSize.Width;
			icon.Height = imgList.ImageSize.Height;
			
			// listRatio > ratio means the image is relatively taller, so the height is fitted and
			// left and right margins are added. Otherwise the width is fitted and top and bottom
			// margins are added.
			if(listRatio > ratio)			/* マージンを左右につける */
			{
				ratio = (float)imgList.ImageSize.Height / (float)newBitmap.Height;
				icon.Width = (int)((float)newBitmap.Width * ratio);
				icon.X = (imgList.ImageSize.Width - icon.Width) / 2;
			}
			else				/* マージンを上下につける */
			{
				ratio = (float)imgList.ImageSize.Width / (float)newBitmap.Width;
				icon.Height = (int)((float)newBitmap.Height * ratio);
				icon.Y = (imgList.ImageSize.Height - icon.Height) / 2;
			}
			
			curGraphics.InterpolationMode = InterpolationMode.High;
			curGraphics.DrawImage(newBitmap, icon);
			curGraphics.Dispose();
			newBitmap.Dispose();
			
			return retImage;
		}
		
		/// <summary>
		/// Shows a board window and then connects its events to this form, so its closing,
		/// background, item-count and colour changes update the list. The callers here pass only
		/// newly created or newly opened boards, so handlers are not attached twice to one object.
		/// </summary>
		protected void ShowBoard(Board board)
		{
			board.Show();
			board.Closed += new System.EventHandler(this.OnBoardClosed);
			board.ListViewBackgroundImageChanged += new ListViewBackgroundImageEventHandler(this.OnBoardBackImageChanged);
			board.NumberOfItemsChanged += new NumberOfItemsChangedEventHandler(this.OnNumberOfItemsChanged);
			board.ListViewBackColorChanged += new ListViewBackColorEventHandler(this.OnBoardBackColorChanged);
		}
		
		//
		// ライセンスキーが失われたことをユーザに報告しキーの再入力を許可する
		// 戻り値: true:再入力した，false:再入力しなかった
		protected bool RestoreLicenseKey()
		{
			// Informs the user and offers one license dialog. Success sets m_authorized and
			// returns true.
			System.Windows.Forms.MessageBox.Show(this, "ライセンスキーが失われています。\n再入力して下さい。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Error);
			
			LicenseDlg licenseDlg = new LicenseDlg();
			if(licenseDlg.ShowDialog(this) == DialogResult.OK)
			{
				System.Windows.Forms.MessageBox.Show(this, "ライセンスの修復が完了致しました。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Information);
				
				this.m_authorized = true;
				
				return true;
			}
			else
			{
				// On a failed first attempt, Retry starts a loop of new dialogs. Each Cancel on
				// the follow-up box breaks out and the method returns false.
				if(System.Windows.Forms.MessageBox.Show(this, "ライセンスキーを再入力する場合は「再試行」を、\nアプリケーションを終了する場合には「キャンセル」を\n押して下さい。", "ライセンス認証", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
				{
					while(true)
					{
						// Each retry disposes the previous dialog and creates a fresh one, so no
						// earlier input is kept.
						licenseDlg.Dispose();
						licenseDlg = new LicenseDlg();
						if(licenseDlg.ShowDialog(this) == DialogResult.OK)
						{
							System.Windows.Forms.MessageBox.Show(this, "ライセンスの修復が完了致しました。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Information);
							
							m_authorized = true;
							
							return true;
						}
						if(System.Windows.Forms.MessageBox.Show(this, "ライセンスキーを再入力する場合は「再試行」を、\nアプリケーションを終了する場合には「キャンセル」を\n押して下さい。", "ライセンス認証", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) != DialogResult.Retry)
						{
							break;
						}
					}
				}
				// Reached after Cancel, either on the first follow-up box or inside the loop.
				return false;
			}
		}
		
		//
		// 説明: 設定から認証情報を読み込む
		//       認証されていなければライセンスキーの再入力を求め、
		//       再入力されなかった時はFileBoardを終了する
		// 戻り値:  true:認証完了， false:終了する
		protected bool CheckLicense()
		{
			// 認証情報を設定ファイルから読み込む
			FileBoardSetting fSetting = FileBoardSetting.LoadSetting();
			// Reloads the stored user name and key so that changes saved elsewhere are picked up.
			// The Module1.eo result replaces m_authorized.
			m_authorized = Module1.eo(fSetting.UserName, fSetting.LicenseKey);
			if(!m_authorized)
			{
				if(!RestoreLicenseKey())
				{
					// Closing the main form here ends the start-up path; false tells the caller to
					// stop.
					this.Close();
					return false;
				}				
			}
			
			return true;
		}
		
		/// <summary>
		/// Builds the count column text, for example numFolders 3 and numFiles 12 give "ﾌｫﾙﾀﾞ: 3
		/// ﾌｧｲﾙ: 12".
		/// </summary>
		private string CreateNumFilesString(uint numFolders, uint numFiles)
		{
			string retString, s;
			
			s = " ";
			retString = "ﾌｫﾙﾀﾞ:" + s + numFolders + "  " + "ﾌｧｲﾙ:" + s + numFiles;
			
			return retString;
		}
		
		private string CreateLastAccessedTimeString(ValueType lastAccessed)
		{
			// The argument is unboxed straight to DateTime, so anything other than a boxed
			// DateTime throws InvalidCastException. "H" gives a 24-hour hour without a leading
			// zero, and "/" is the current culture's date separator.
			return ((DateTime)lastAccessed).ToString("yyyy/MM/dd H:mm");
		}
		
		/// <summary>
		/// Removes every board whose id is in m_lvItemIndicesToDel. With onlyBoardInfo true it only
		/// drops the BoardInfo records, for the constructor's silent path where the folders are
		/// already gone; with false it also closes the window, removes the row and deletes the
		/// folder.
		/// </summary>
		private void DeleteExpiredBoard(bool onlyBoardInfo)
		{
			int cntDel = 0;
			for(cntDel = 0; cntDel < this.m_lvItemIndicesToDel.Count; cntDel++)
			{
				// 削除対象の情報をコレクションから削除する
				int NumItems = this.m_boardInfoCollection.Items.Count;
				// Removes at most one record per id and stops at the first match, so the indices
				// of the loop are not disturbed.
				for(int x = 0; x < NumItems; x++)
				{
					if(((BoardInfo)this.m_boardInfoCollection.Items[x]).id == (uint)m_lvItemIndicesToDel[cntDel])
					{
						this.m_boardInfoCollection.Items.RemoveAt(x);
						break;
					}
				}
				
				// The list rows and folders are handled only in the prompted path, where the
				// expired boards were added to the list by the constructor.
				if(onlyBoardInfo == false)
				{
					// 削除対象のボードをリストビューから削除する
					NumItems = this.m_boardList.Items.Count;
					for(int i = 0; i < NumItems; i++)
					{
						if(((Library.BoardData)this.m_boardList.Items[i].Tag).id == (uint)m_lvItemIndicesToDel[cntDel])
						{
							// Closing raises the board's Closed event, which reaches OnBoardClosed
							// while the row still exists, so that handler finds it.
							if(((Library.BoardData)this.m_boardList.Items[i].Tag).handle != null)
							{
								((Library.BoardData)this.m_boardList.Items[i].Tag).handle.Close();
							}
							this.m_boardList.Items.RemoveAt(i);
							break;
						}
					}
					
					// 削除対象のボードを実体からも削除する
					uint id = (uint)m_lvItemIndicesToDel[cntDel];
					// Deletes the whole board folder recursively. It throws if the folder no
					// longer exists.
					System.IO.Directory.Delete(System.IO.Path.Combine(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "BRIRITO Factory\\FileBoard\\DB1.0"), id.ToString()), true);
				}
			}	// end for(cntDel = 0; cntDel < this.m_lvItemIndicesToDel.Count; cntDel++)
			
			// One save covers all removals, then the id list is emptied, so OnShown sees no
			// pending deletions after the silent path.
			this.m_boardInfoCollection.Save();
			this.m_lvItemIndicesToDel.Clear();
		}

		/// <summary>
		/// Designer set-up: it builds the menus, list view, image lists and buttons with
		/// placeholder English captions (the constructor replaces them) and hooks every event
		/// handler in this form. It sets the small and large icon sizes to 32 and 128 pixels, which
		/// CreateIconImage uses for its output, and turns KeyPreview on so Library_KeyPress sees
		/// Enter before the list does.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Library));
			this.m_Menu = new System.Windows.Forms.MenuStrip();
			this.m_menuBoard = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuNew = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuImport = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuExport = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuDuplicate = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuRename = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuClose = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuShow = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuLargeIcon = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuTile = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuList = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuShowIcon = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuOption = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuAutoDel = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuShowSplash = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuWindows = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuAllToTopMost = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuMinimizeAll = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuLicense = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuShowHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.m_boardList = new System.Windows.Forms.ListView();
			this.m_columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeaderLastAccessed = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeaderNum = new System.Windows.Forms.ColumnHeader();
			this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_contextMenuNew = new System.Windows.Forms.ToolStripMenuItem();
			this.m_contextMenuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.m_contextMenuClose = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.m_contextMenuDuplicate = new System.Windows.Forms.ToolStripMenuItem();
			this.m_contextMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.m_contextMenuRename = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.m_contextMenuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.m_largeImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.m_btnDel = new System.Windows.Forms.Button();

			this.m_Menu.SuspendLayout();
			this.m_contextMenu.SuspendLayout();
			this.SuspendLayout();

			//
			// m_Menu
			//
			this.m_Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_menuBoard, this.m_menuEdit, this.m_menuShow, this.m_menuOption, this.m_menuWindows, this.m_menuHelp});
			this.m_Menu.Location = new System.Drawing.Point(0, 0);
			this.m_Menu.Name = "m_Menu";
			this.m_Menu.Size = new System.Drawing.Size(363, 24);
			this.m_Menu.TabIndex = 0;
			this.m_Menu.Text = "menuStrip1";
			this.m_Menu.RenderMode = ToolStripRenderMode.System;

			//
			// m_menuBoard
			//
			this.m_menuBoard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_menuNew, this.m_menuOpen, this.m_toolStripSeparator1,
				this.m_menuImport,this.m_menuExport, this.m_toolStripSeparator4,
				this.m_menuDuplicate, this.m_menuDelete, this.m_menuRename, this.m_toolStripSeparator6,
				this.m_menuSelectAll, this.m_toolStripSeparator2,
				this.m_menuClose, this.m_toolStripSeparator3, this.m_menuQuit});
			this.m_menuBoard.Name = "m_menuBoard";
			this.m_menuBoard.Size = new System.Drawing.Size(57, 20);
			this.m_menuBoard.Text = "BOARD";
			this.m_menuBoard.DropDownOpened += new System.EventHandler(this.menuBoard_Opened);

			//
			// m_menuNew
			//
			this.m_menuNew.Name = "m_menuNew";
			this.m_menuNew.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
			this.m_menuNew.Size = new System.Drawing.Size(170, 22);
			this.m_menuNew.Text = "NEW";
			this.m_menuNew.Click += new System.EventHandler(this.newBoard_Click);

			//
			// m_menuOpen
			//
			this.m_menuOpen.Name = "m_menuOpen";
			this.m_menuOpen.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
			this.m_menuOpen.Size = new System.Drawing.Size(170, 22);
			this.m_menuOpen.Text = "OPEN";
			this.m_menuOpen.ShowShortcutKeys = false;
			this.m_menuOpen.Click += new System.EventHandler(this.menuOpen_Click);

			//
			// m_toolStripSeparator1
			//
			this.m_toolStripSeparator1.Name = "m_toolStripSeparator1";
			this.m_toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
			this.m_toolStripSeparator1.Visible = false;

			//
			// m_menuImport
			//
			this.m_menuImport.Name = "m_menuImport";
			this.m_menuImport.Size = new System.Drawing.Size(170, 22);
			this.m_menuImport.Text = "IMPORT";
			this.m_menuImport.Visible = false;

			//
			// m_menuExport
			//
			this.m_menuExport.Name = "m_menuExport";
			this.m_menuExport.Size = new System.Drawing.Size(170, 22);
			this.m_menuExport.Text = "EXPORT";
			this.m_menuExport.Visible = false;

			//
			// m_toolStripSeparator4
			//
			this.m_toolStripSeparator4.Name = "m_toolStripSeparator4";
			this.m_toolStripSeparator4.Size = new System.Drawing.Size(167, 6);

			//
			// m_menuDuplicate
			//
			this.m_menuDuplicate.Name = "m_menuDuplicate";
			this.m_menuDuplicate.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D;
			this.m_menuDuplicate.Size = new System.Drawing.Size(170, 22);
			this.m_menuDuplicate.Text = "DUPLICATE";
			this.m_menuDuplicate.Click += new System.EventHandler(this.menuDuplicate_Click);

			//
			// m_menuDelete
			//
			this.m_menuDelete.Name = "m_menuDelete";
			this.m_menuDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.m_menuDelete.Size = new System.Drawing.Size(170, 22);
			this.m_menuDelete.Text = "DELETE";
			this.m_menuDelete.Click += new System.EventHandler(this.menuDelete_Click);

			//
			// m_menuRename
			//
			this.m_menuRename.Name = "m_menuRename";
			this.m_menuRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.m_menuRename.Size = new System.Drawing.Size(170, 22);
			this.m_menuRename.Text = "RENAME";
			this.m_menuRename.ShowShortcutKeys = false;
			this.m_menuRename.Click += new System.EventHandler(this.menuRename_Click);

			//
			// m_toolStripSeparator6
			//
			this.m_toolStripSeparator6.Name = "m_toolStripSeparator6";
			this.m_toolStripSeparator6.Size = new System.Drawing.Size(167, 6);

			//
			// m_menuSelectAll
			//
			this.m_menuSelectAll.Name = "m_menuSelectAll";
			this.m_menuSelectAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
			this.m_menuSelectAll.Size = new System.Drawing.Size(170, 22);
			this.m_menuSelectAll.Text = "SELECTALL";
			this.m_menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);

			//
			// m_toolStripSeparator2
			//
			this.m_toolStripSeparator2.Name = "m_toolStripSeparator2";
			this.m_toolStripSeparator2.Size = new System.Drawing.Size(167, 6);

			//
			// m_menuClose
			//
			this.m_menuClose.Name = "m_menuClose";
			this.m_menuClose.Size = new System.Drawing.Size(170, 22);
			this.m_menuClose.Text = "CLOSE";
			this.m_menuClose.Click += new System.EventHandler(this.menuClose_Click);

			//
			// m_toolStripSeparator3
			//
			this.m_toolStripSeparator3.Name = "m_toolStripSeparator3";
			this.m_toolStripSeparator3.Size = new System.Drawing.Size(167, 6);

			//
			// m_menuQuit
			//
			this.m_menuQuit.Name = "m_menuQuit";
			this.m_menuQuit.Size = new System.Drawing.Size(170, 22);
			this.m_menuQuit.Text = "QUIT";
			this.m_menuQuit.Click += new System.EventHandler(this.menuQuit_Click);

			//
			// m_menuEdit
			//
			this.m_menuEdit.Name = "m_menuEdit";
			this.m_menuEdit.Size = new System.Drawing.Size(42, 20);
			this.m_menuEdit.Text = "EDIT";
			this.m_menuEdit.Visible = false;
			this.m_menuEdit.DropDownOpened += new System.EventHandler(this.menuEdit_Opened);

			//
			// m_menuShow
			//
			this.m_menuShow.CheckOnClick = true;
			this.m_menuShow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_menuLargeIcon, this.m_menuTile, this.m_menuList, this.m_menuDetails, this.m_toolStripSeparator11, this.m_menuShowIcon});
			this.m_menuShow.Name = "m_menuShow";
			this.m_menuShow.Size = new System.Drawing.Size(49, 20);
			this.m_menuShow.Text = "SHOW";

			//
			// m_menuLargeIcon
			//
			this.m_menuLargeIcon.CheckOnClick = true;
			this.m_menuLargeIcon.Name = "m_menuLargeIcon";
			this.m_menuLargeIcon.Size = new System.Drawing.Size(138, 22);
			this.m_menuLargeIcon.Text = "LARGE_ICON";
			this.m_menuLargeIcon.Click += new System.EventHandler(this.menuLargeIcon_Click);

			//
			// m_menuTile
			//
			this.m_menuTile.CheckOnClick = true;
			this.m_menuTile.Name = "m_menuTile";
			this.m_menuTile.Size = new System.Drawing.Size(138, 22);
			this.m_menuTile.Text = "TILE";
			this.m_menuTile.Click += new System.EventHandler(this.menuTile_Click);

			//
			// m_menuList
			//
			this.m_menuList.CheckOnClick = true;
			this.m_menuList.Name = "m_menuList";
			this.m_menuList.Size = new System.Drawing.Size(138, 22);
			this.m_menuList.Text = "LIST";
			this.m_menuList.Click += new System.EventHandler(this.menuList_Click);

			//
			// m_menuDetails
			//
			this.m_menuDetails.CheckOnClick = true;
			this.m_menuDetails.Name = "m_menuDetails";
			this.m_menuDetails.Size = new System.Drawing.Size(138, 22);
			this.m_menuDetails.Text = "DETAILS";
			this.m_menuDetails.Click += new System.EventHandler(this.menuDetails_Click);

			//
			// m_toolStripSeparator11
			//
			this.m_toolStripSeparator11.Name = "m_toolStripSeparator11";
			this.m_toolStripSeparator11.Size = new System.Drawing.Size(135, 6);

			//
			// m_menuShowIcon
			//
			this.m_menuShowIcon.CheckOnClick = true;
			this.m_menuShowIcon.Name = "m_menuShowIcon";
			this.m_menuShowIcon.Size = new System.Drawing.Size(138, 22);
			this.m_menuShowIcon.Text = "SHOW_ICON";
			this.m_menuShowIcon.CheckedChanged += new System.EventHandler(this.menuShowIcon_CheckedChanged);

			//
			// m_menuOption
			//
			this.m_menuOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_menuSettings, this.m_menuAutoDel, this.m_menuShowSplash});
			this.m_menuOption.Name = "m_menuOption";
			this.m_menuOption.Size = new System.Drawing.Size(58, 20);
			this.m_menuOption.Text = "OPTION";

			//
			// m_menuSettings
			//
			this.m_menuSettings.Name = "m_menuSettings";
			this.m_menuSettings.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
			this.m_menuSettings.Size = new System.Drawing.Size(161, 22);
			this.m_menuSettings.Text = "SETTINGS";
			this.m_menuSettings.Visible = false;
			this.m_menuSettings.Click += new System.EventHandler(this.menuSettings_Click);

			//
			// m_menuAutoDel
			//
			this.m_menuAutoDel.Name = "m_menuAutoDel";
			this.m_menuAutoDel.Size = new System.Drawing.Size(161, 22);
			this.m_menuAutoDel.Text = "AUTO_DELETION";
			this.m_menuAutoDel.Click += new System.EventHandler(this.menuAutoDel_Click);

			//
			// m_menuShowSplash
			//
			this.m_menuShowSplash.Name = "m_menuShowSplash";
			this.m_menuShowSplash.Size = new System.Drawing.Size(161, 22);
			this.m_menuShowSplash.Text = "SHOW_SPLASH";
			this.m_menuShowSplash.Click += new System.EventHandler(this.menuShowSplash_Click);

			//
			// m_menuWindows
			//
			this.m_menuWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_menuAllToTopMost, this.m_menuMinimizeAll});
			this.m_menuWindows.Name = "m_menuWindows";
			this.m_menuWindows.Size = new System.Drawing.Size(69, 20);
			this.m_menuWindows.Text = "WINDOWS";

			//
			// m_menuAllToTopMost
			//
			this.m_menuAllToTopMost.Name = "m_menuAllToTopMost";
			this.m_menuAllToTopMost.Size = new System.Drawing.Size(170, 22);
			this.m_menuAllToTopMost.Text = "ALL_TO_TOP_MOST";
			this.m_menuAllToTopMost.Click += new System.EventHandler(this.menuAllToTopMost_Click);

			//
			// m_menuMinimizeAll
			//
			this.m_menuMinimizeAll.Name = "m_menuMinimizeAll";
			this.m_menuMinimizeAll.Size = new System.Drawing.Size(170, 22);
			this.m_menuMinimizeAll.Text = "MINIMIZE_ALL";
			this.m_menuMinimizeAll.Visible = false;
			this.m_menuMinimizeAll.Click += new System.EventHandler(this.menuMinimizeAll_Click);

			//
			// m_menuHelp
			//
			this.m_menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_menuLicense, this.m_menuShowHelp, this.m_toolStripSeparator5, this.m_menuAbout});
			this.m_menuHelp.Name = "m_menuHelp";
			this.m_menuHelp.Size = new System.Drawing.Size(45, 20);
			this.m_menuHelp.Text = "HELP";

			//
			// m_menuLicense
			//
			this.m_menuLicense.Name = "m_menuLicense";
			this.m_menuLicense.Size = new System.Drawing.Size(140, 22);
			this.m_menuLicense.Text = "LICENSE";
			this.m_menuLicense.Click += new System.EventHandler(this.menuLicense_Click);

			//
			// m_menuShowHelp
			//
			this.m_menuShowHelp.Name = "m_menuShowHelp";
			this.m_menuShowHelp.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H;
			this.m_menuShowHelp.Size = new System.Drawing.Size(140, 22);
			this.m_menuShowHelp.Text = "SHOW";
			this.m_menuShowHelp.Click += new System.EventHandler(this.menuShowHelp_Click);

			//
			// m_toolStripSeparator5
			//
			this.m_toolStripSeparator5.Name = "m_toolStripSeparator5";
			this.m_toolStripSeparator5.Size = new System.Drawing.Size(137, 6);

			//
			// m_menuAbout
			//
			this.m_menuAbout.Name = "m_menuAbout";
			this.m_menuAbout.Size = new System.Drawing.Size(140, 22);
			this.m_menuAbout.Text = "ABOUT";
			this.m_menuAbout.Click += new System.EventHandler(this.menuAbout_Click);

			//
			// m_boardList
			//
			this.m_boardList.AllowColumnReorder = true;
			this.m_boardList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_boardList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.m_columnHeaderName, this.m_columnHeaderLastAccessed, this.m_columnHeaderNum});
			this.m_boardList.ContextMenuStrip = this.m_contextMenu;
			this.m_boardList.GridLines = true;
			this.m_boardList.HideSelection = false;
			this.m_boardList.LabelEdit = true;
			this.m_boardList.LargeImageList = this.m_largeImageList;
			this.m_boardList.Location = new System.Drawing.Point(0, 23);
			this.m_boardList.Name = "m_boardList";
			this.m_boardList.Size = new System.Drawing.Size(363, 249);
			this.m_boardList.SmallImageList = this.m_smallImageList;
			this.m_boardList.TabIndex = 1;
			this.m_boardList.UseCompatibleStateImageBehavior = false;
			this.m_boardList.View = System.Windows.Forms.View.Details;
			this.m_boardList.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.boardList_ColumnWidthChanged);
			this.m_boardList.DoubleClick += new System.EventHandler(this.boardList_DoubleClick);
			this.m_boardList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.boardList_ColumnClick);
			this.m_boardList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.boardList_ItemSelectionChanged);
			this.m_boardList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.boardList_AfterLabelEdit);
			this.m_boardList.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.boardList_ColumnReordered);
			this.m_boardList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.boardList_BeforeLabelEdit);

			//
			// m_columnHeaderName
			//
			this.m_columnHeaderName.Text = "NAME";
			this.m_columnHeaderName.Width = 127;

			//
			// m_columnHeaderLastAccessed
			//
			this.m_columnHeaderLastAccessed.Text = "LASTACCESSED";
			this.m_columnHeaderLastAccessed.Width = 130;

			//
			// m_columnHeaderNum
			//
			this.m_columnHeaderNum.Text = "NUMFILES";
			this.m_columnHeaderNum.Width = 102;

			//
			// m_contextMenu
			//
			this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_contextMenuNew, this.m_contextMenuOpen, this.m_toolStripSeparator10,
				this.m_contextMenuClose, this.m_toolStripSeparator7,
				this.m_contextMenuDuplicate, this.m_contextMenuDelete,this.m_toolStripSeparator8, 
				this.m_contextMenuRename, this.m_toolStripSeparator9, this.m_contextMenuSelectAll});
			this.m_contextMenu.Name = "m_contextMenu";
			this.m_contextMenu.ShowImageMargin = false;
			this.m_contextMenu.Size = new System.Drawing.Size(133, 182);
			this.m_contextMenu.ShowCheckMargin = true;
			this.m_contextMenu.RenderMode = ToolStripRenderMode.System;
			this.m_contextMenu.Opened += new System.EventHandler(this.contextMenu_Opened);

			//
			// m_contextMenuNew
			//
			this.m_contextMenuNew.Name = "m_contextMenuNew";
			this.m_contextMenuNew.Size = new System.Drawing.Size(132, 22);
			this.m_contextMenuNew.Text = "New";
			this.m_contextMenuNew.Click += new System.EventHandler(this.newBoard_Click);

			//
			// m_contextMenuOpen
			//
			this.m_contextMenuOpen.Name = "m_contextMenuOpen";
			this.m_contextMenuOpen.Size = new System.Drawing.Size(132, 22);
			this.m_contextMenuOpen.Text = "OPEN";
			this.m_contextMenuOpen.Click += new System.EventHandler(this.menuOpen_Click);

			//
			// m_toolStripSeparator10
			//
			this.m_toolStripSeparator10.Name = "m_toolStripSeparator10";
			this.m_toolStripSeparator10.Size = new System.Drawing.Size(129, 6);

			//
			// m_contextMenuClose
			//
			this.m_contextMenuClose.Name = "m_contextMenuClose";
			this.m_contextMenuClose.Size = new System.Drawing.Size(132, 22);
			this.m_contextMenuClose.Text = "CLOSE";
			this.m_contextMenuClose.Click += new System.EventHandler(this.menuClose_Click);

			//
			// m_toolStripSeparator7
			//
			this.m_toolStripSeparator7.Name = "m_toolStripSeparator7";
			this.m_toolStripSeparator7.Size = new System.Drawing.Size(129, 6);

			//
			// m_contextMenuDuplicate
			//
			this.m_contextMenuDuplicate.Name = "m_contextMenuDuplicate";
			this.m_contextMenuDuplicate.Size = new System.Drawing.Size(132, 22);
			this.m_contextMenuDuplicate.Text = "DUPLICATE";
			this.m_contextMenuDuplicate.Click += new System.EventHandler(this.menuDuplicate_Click);

			//
			// m_contextMenuDelete
			//
			this.m_contextMenuDelete.Name = "m_contextMenuDelete";
			this.m_contextMenuDelete.Size = new System.Drawing.Size(132, 22);
			this.m_contextMenuDelete.Text = "DELETE";
			this.m_contextMenuDelete.Click += new System.EventHandler(this.menuDelete_Click);

			//
			// m_toolStripSeparator8
			//
			this.m_toolStripSeparator8.Name = "m_toolStripSeparator8";
			this.m_toolStripSeparator8.Size = new System.Drawing.Size(129, 6);

			//
			// m_contextMenuRename
			//
			this.m_contextMenuRename.Name = "m_contextMenuRename";
			this.m_contextMenuRename.Size = new System.Drawing.Size(132, 22);
			this.m_contextMenuRename.Text = "RENAME";
			this.m_contextMenuRename.Click += new System.EventHandler(this.menuRename_Click);

			//
			// m_toolStripSeparator9
			//
			this.m_toolStripSeparator9.Name = "m_toolStripSeparator9";
			this.m_toolStripSeparator9.Size = new System.Drawing.Size(129, 6);

			//
			// m_contextMenuSelectAll
			//
			this.m_contextMenuSelectAll.Name = "m_contextMenuSelectAll";
			this.m_contextMenuSelectAll.Size = new System.Drawing.Size(132, 22);
			this.m_contextMenuSelectAll.Text = "SELECTALL";
			this.m_contextMenuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);

			//
			// m_largeImageList
			//
			this.m_largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.m_largeImageList.ImageSize = new System.Drawing.Size(128, 128);
			this.m_largeImageList.TransparentColor = System.Drawing.Color.Transparent;

			//
			// m_smallImageList
			//
			this.m_smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.m_smallImageList.ImageSize = new System.Drawing.Size(32, 32);
			this.m_smallImageList.TransparentColor = System.Drawing.Color.Transparent;

			//
			// m_btnAdd
			//
			this.m_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnAdd.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.m_btnAdd.Location = new System.Drawing.Point(10, 277);
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Size = new System.Drawing.Size(25, 25);
			this.m_btnAdd.TabIndex = 2;
			this.m_btnAdd.Text = "+";
			this.m_btnAdd.UseVisualStyleBackColor = true;
			this.m_btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

			//
			// m_btnDel
			//
			this.m_btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnDel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.m_btnDel.Location = new System.Drawing.Point(41, 277);
			this.m_btnDel.Name = "m_btnDel";
			this.m_btnDel.Size = new System.Drawing.Size(25, 25);
			this.m_btnDel.TabIndex = 3;
			this.m_btnDel.Text = "-";
			this.m_btnDel.UseVisualStyleBackColor = true;
			this.m_btnDel.Click += new System.EventHandler(this.btnDel_Click);

			//
			// Library
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(363, 308);
			this.Controls.Add(this.m_btnDel);
			this.Controls.Add(this.m_btnAdd);
			this.Controls.Add(this.m_boardList);
			this.Controls.Add(this.m_Menu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.m_Menu;
			this.Name = "Library";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Library";
			this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
			this.Shown += new System.EventHandler(this.OnShown);
			this.Move += new System.EventHandler(this.OnMove);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Library_KeyPress);
			this.ResizeEnd += new System.EventHandler(this.OnResizeEnd);
			this.m_Menu.ResumeLayout(false);
			this.m_Menu.PerformLayout();
			this.m_contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

#region 新規Board
//
// 説明  : 新規Boardする
		private void newBoard_Click(object sender, System.EventArgs e)
		{
			// Creates a board with the first unused default name, records it in the collection,
			// adds its row and shows its window. While m_authorized is false, creation stops once
			// two boards exist.
			Board newboard;
			int i;
			int NumItems = this.m_boardList.Items.Count;
			
			// Counts all rows, including closed and expired ones, against the trial limit of two.
			if(this.m_authorized == false && NumItems >= 2)
			{
				System.Windows.Forms.MessageBox.Show(this, "試用中は作成可能ボード数が２つになっております。\n\nライセンスの認証を行うと、この制限は解除されます。\n", "FileBoard", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// 新規作成するボードの名前を決める
				string newboardname = "新しいボード";
				// Finds a free name by rescanning all rows after each rename. For example, with
				// "新しいボード" and "新しいボード (2)" already present, the first two passes hit a match and
				// the name ends as "新しいボード (3)".
				int cnt = 2;
				do
				{
					for(i = 0; i < NumItems; i++)
					{
						if(this.m_boardList.Items[i].Text == newboardname)
						{
							break;
						}
					}
					if(i < NumItems)
					{
						// Any value below NumItems would keep the do-while going; the for loop
						// restarts from 0 anyway.
						i = 0;
						newboardname = "新しいボード" + " (" + cnt + ")"; cnt++;
					}
				}
				while(i != NumItems);
				// The Board constructor provides the new ID, colour and access time copied into
				// BoardInfo below.
				newboard = new Board(newboardname);
				
				
				// ボードコレクションにボード情報を追加しライブラリのリストにそれを表示する
				BoardInfo curInfo;
				Color curColor;
				curColor = newboard.ListViewBackColor;
				// Zero folders and files, and Open true, so the board is reopened at the next
				// start if it is still open at exit.
				curInfo = new BoardInfo(newboard.ID, newboard.Name, newboard.LastAccessDateTime, 0, 0, curColor, true);
				this.m_boardInfoCollection.Items.Add(curInfo);
				// Saved before the row is added, so the record exists even if showing the window
				// fails.
				this.m_boardInfoCollection.Save();
				
				// リストにボードを追加する。
				Library.BoardData curData = new Library.BoardData(newboard, newboard.ID, curInfo);
				// Uses the handle overload because the window object already exists; the row is
				// selected and scrolled into view.
				this.AddBoardToList(curData, true);
				// ボードをオープンする
				this.ShowBoard(newboard);
			}
		}
#endregion
#region 開く
//
// 説明  : リストビューで選択されているボードを開く
		private void menuOpen_Click(object sender, System.EventArgs e)
		{
			// Opens every selected board that has no window yet and brings the already-open ones
			// to the front.
			System.Windows.Forms.ListViewItem lstVItem;
			System.Collections.IEnumerator curEnum;
			System.Windows.Forms.ListView.SelectedListViewItemCollection selItems = this.m_boardList.SelectedItems;
			
			curEnum = selItems.GetEnumerator();
			if(0 < selItems.Count)
			{
				if(curEnum.MoveNext())
				{
					do
					{
						lstVItem = (System.Windows.Forms.ListViewItem)curEnum.Current;
						// A null handle means closed. Board.OpenBoard creates the window, and the
						// row's access time and the stored BoardInfo are refreshed from the opened
						// board.
						if(((Library.BoardData)lstVItem.Tag).handle == null)
						{
							((Library.BoardData)lstVItem.Tag).handle = Board.OpenBoard(((Library.BoardData)lstVItem.Tag).id);
							this.ShowBoard(((Library.BoardData)lstVItem.Tag).handle);
							// Opening updates the board's LastAccessDateTime, which is copied into
							// both the row text and the stored date used for sorting and expiry.
							lstVItem.SubItems[this.m_columnHeaderLastAccessed.Index].Text = CreateLastAccessedTimeString(((Library.BoardData)lstVItem.Tag).handle.LastAccessDateTime);
							((Library.BoardData)lstVItem.Tag).boardInfo.Open = true;
							((Library.BoardData)lstVItem.Tag).boardInfo.LastAccessed = (DateTime)((Library.BoardData)lstVItem.Tag).handle.LastAccessDateTime;
						}
						else
						{
							((Library.BoardData)lstVItem.Tag).handle.Activate();
						}
					}
					while(curEnum.MoveNext());
				}
				// One save after all selected boards are handled, written only when something was
				// selected.
				this.m_boardInfoCollection.Save();
				
				// Forces a collection after loading possibly large boards.
				GC.Collect();
			}
		}
#endregion
#region 閉じる
//
// 説明  : リストビューで選択されているボードを閉じる
		private void menuClose_Click(object sender, System.EventArgs e)
		{
			// Closes every selected open board and marks it not open, so it is not reopened at the
			// next start.
			System.Windows.Forms.ListViewItem lstVItem;
			System.Collections.IEnumerator curEnum;
			System.Windows.Forms.ListView.SelectedListViewItemCollection selItems = this.m_boardList.SelectedItems;
			// 過去の設計と違ってリストビューで1件選択されているときに
			// CloseMenuItemがEnableであることを保証していない…
			if(selItems.Count > 0)
			{
				curEnum = selItems.GetEnumerator();
				if(curEnum.MoveNext())
				{
					do
					{
						lstVItem = (System.Windows.Forms.ListViewItem)curEnum.Current;
						// Closing raises Closed and OnBoardClosed also clears the handle and
						// saves; the fields are cleared here as well, so this loop does not depend
						// on that handler.
						if(((Library.BoardData)lstVItem.Tag).handle != null)
						{
							((Library.BoardData)lstVItem.Tag).handle.Close();
							((Library.BoardData)lstVItem.Tag).handle = null;
							((Library.BoardData)lstVItem.Tag).boardInfo.Open = false;
						}
					}
					while(curEnum.MoveNext());
				}
				// Saves the Open flags changed above.
				this.m_boardInfoCollection.Save();
			}
		}
#endregion
#region 終了
//
// 説明  : FileBoardを終了する
		private void menuQuit_Click(object sender, System.EventArgs e)
		{
			// Closing the main form leads to Dispose, which disposes any board windows still open.
			this.Close();
		}
#endregion
#region ボード編集
//
// 説明  : ボードメニューが開かれた時に項目のEnabledを設定する
		private void menuBoard_Opened(object sender, System.EventArgs e)
		{
			// Items that act on a selection are disabled when nothing is selected. Because
			// disabled items do not respond to their shortcut keys, this also blocks Ctrl+D,
			// Delete and F2 without a selection.
			if(this.m_boardList.SelectedItems.Count <= 0)
			{
				this.m_menuOpen.Enabled = false;
				this.m_menuImport.Enabled = false;
				this.m_menuExport.Enabled = false;
				this.m_menuClose.Enabled = false;
				this.m_menuDuplicate.Enabled = false;
				this.m_menuDelete.Enabled = false;
				this.m_menuRename.Enabled = false;
			}
			else
			{
				this.m_menuOpen.Enabled = true;
				this.m_menuClose.Enabled = true;
				this.m_menuDuplicate.Enabled = true;
				this.m_menuDelete.Enabled = true;
				this.m_menuRename.Enabled = true;
			}
		}

//
// 説明  : 編集メニューが開かれた時に項目のEnabledを設定する
		private void menuEdit_Opened(object sender, System.EventArgs e)
		{
			// Same rule as the board menu, limited to the editing items.
			if(this.m_boardList.SelectedItems.Count <= 0)
			{
				this.m_menuDuplicate.Enabled = false;
				this.m_menuDelete.Enabled = false;
				this.m_menuRename.Enabled = false;
			}
			else
			{
				this.m_menuDuplicate.Enabled = true;
				this.m_menuDelete.Enabled = true;
				this.m_menuRename.Enabled = true;
			}
		}
//
// 説明  : リストビューで選択されているボードの編集を開始する
		private void menuRename_Click(object sender, System.EventArgs e)
		{
			// Renames only the focused row; BeginEdit works because LabelEdit is enabled on the
			// list, and the result is handled in boardList_AfterLabelEdit.
			if(this.m_boardList.FocusedItem != null)
			{
				this.m_boardList.FocusedItem.BeginEdit();
			}
		}
//
// 説明  : すべてのボードを選択する
		private void menuSelectAll_Click(object sender, System.EventArgs e)
		{
			// Selects each row one at a time; each change raises ItemSelectionChanged, which
			// refreshes the menu state.
			int NumItems = this.m_boardList.Items.Count;
			for(int i = 0; i < NumItems; i++)
			{
				this.m_boardList.Items[i].Selected = true;
			}
		}
//
// 説明  : リストビューで選択されているボードを複製する
		private void menuDuplicate_Click(object sender, System.EventArgs e)
		{
			// Copies each selected board under a name "<original>の複製" made unique in the same way
			// as newBoard_Click. It adds and selects a row for each copy, records its BoardInfo
			// and opens it. The trial limit of two boards applies here as well.
			Board             newBoard;
			System.Windows.Forms.ListViewItem    newList;
			int               i;
			System.Windows.Forms.ListViewItem.ListViewSubItem curSub2;
			string            nextName;
			int               nameCnt;
			uint              numSelectedItems;
			System.Collections.IEnumerator    curEnum;
			BoardInfo         newInfo;
			int               NumItems;
			
			NumItems = this.m_boardList.Items.Count;
			// The limit is checked once against the current row count, before any copy is made.
			if(this.m_authorized == false && NumItems >= 2)
			{
				System.Windows.Forms.MessageBox.Show(this, "試用中は作成可能ボード数が２つになっております。\n\nライセンスの認証を行うと、この制限は解除されます。\n", "FileBoard", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// The enumerator and the count are taken before the current selection is cleared,
				// so the loop below is meant to walk the rows that were selected when the command
				// was issued.
				System.Windows.Forms.ListView.SelectedListViewItemCollection curSelectedItems = this.m_boardList.SelectedItems;
				curEnum = curSelectedItems.GetEnumerator();
				NumItems = curSelectedItems.Count;
				
				// 現在選択されているリストビューアイテムをすべて非選択にする
				System.Collections.IEnumerator lvEnum = this.m_boardList.SelectedItems.GetEnumerator();
				if(lvEnum.MoveNext())
				{
					do
					{
						((System.Windows.Forms.ListViewItem)lvEnum.Current).Selected = false;
					}
					while(lvEnum.MoveNext());
				}
				// The do-while runs numSelectedItems times. A failed copy continues straight to
				// the decrement, so the count still falls by one per original.
				if(0 < NumItems)
				{
					numSelectedItems = (uint)NumItems;
					do
					{
						curEnum.MoveNext();
						System.Windows.Forms.ListViewItem curItem = (System.Windows.Forms.ListViewItem)curEnum.Current;
						// このボードの複製のボードから複製を行う
						string initname = curItem.Text + "の複製";
						
						newList = new System.Windows.Forms.ListViewItem();
						
						// 名前を決める
						nameCnt = 2;
						// For example, with "A" selected and "Aの複製" already present, the first
						// pass matches and the name becomes "Aの複製 (2)", then "(3)" and so on until
						// no row has that text.
						nextName = initname;
						do
						{
							for(i = 0; i < this.m_boardList.Items.Count; i++)
							{
								if(this.m_boardList.Items[i].Text == nextName)
								{
									break;
								}
							}
							if(i < this.m_boardList.Items.Count)
							{
								i = 0;
								nextName = initname + " (" + nameCnt + ")"; nameCnt++;
							}
						}
						while(i != this.m_boardList.Items.Count);
						
						// Board.DuplicateBoard returns null on failure. That original is skipped
						// and no row, image or record is added for it.
						newBoard = Board.DuplicateBoard(((Library.BoardData)curItem.Tag).id, nextName);
						if(newBoard == null)
						{
							continue;
						}
						
						newList.Text = newBoard.Name;
						
						curSub2 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
						Color curColor = System.Drawing.Color.DarkGray;
						curSub2.ForeColor = curColor;
						newList.SubItems.Insert(this.m_columnHeaderLastAccessed.Index, curSub2);
						
						
						System.Windows.Forms.ListViewItem.ListViewSubItem curSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
						curSub.Text = CreateNumFilesString(newBoard.NumberOfDirectories, newBoard.NumberOfFiles);
						curColor = System.Drawing.Color.DarkGray;
						curSub.ForeColor = curColor;
						newList.SubItems.Insert(this.m_columnHeaderNum.Index, curSub);
						
						
						// Appends one icon to each of the three lists, as AddBoardToList does, so
						// the new row's ImageIndex is the last shared index.
						this.m_smallImageList.Images.Add(CreateIconImage(newBoard, this.m_smallImageList));
						this.m_largeImageList.Images.Add(CreateIconImage(newBoard, this.m_largeImageList));
						m_imageListDummy.Images.Add(m_imageDummy);
						
						newList.ImageIndex = this.m_smallImageList.Images.Count - 1;
						
						// The row is added before its Tag is set, which relies on no sorter being
						// active (boardList_ColumnClick and OnShown clear it) so that Compare
						// never sees a row without a BoardData.
						this.m_boardList.Items.Add(newList);
						this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].Selected = true;
						this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].Focused = true;
						this.m_boardList.Items[this.m_boardList.Items.IndexOf(newList)].EnsureVisible();
						
						
						// 最終使用日時を現在の時刻に変更する
						newBoard.LastAccessDateTime = System.DateTime.Now;
						// The copy's access time is set to now so it does not carry the original's
						// date into expiry checks, and the row shows that time.
						newList.SubItems[this.m_columnHeaderLastAccessed.Index].Text = CreateLastAccessedTimeString(newBoard.LastAccessDateTime);
						
						
						//ボードコレクションにボード情報を追加する。
						//リストビューに表示したことでﾌｧｲﾙは新たに作成され情報も書き込まれているはず
						curColor = newBoard.ListViewBackColor;
						// The counts come from the copied board and Open is true, so the copy is
						// reopened at the next start if it is still open at exit.
						newInfo = new BoardInfo(newBoard.ID, newBoard.Name, newBoard.LastAccessDateTime, (int)newBoard.NumberOfDirectories, (int)newBoard.NumberOfFiles, curColor, true);
						this.m_boardInfoCollection.Items.Add(newInfo);
						this.m_boardInfoCollection.Save();
						
						// ボードデータのインスタンスにボード情報のインスタンスを登録する。
						Library.BoardData curData;
						curData = new Library.BoardData(newBoard, newBoard.ID, newInfo);
						// The Tag is set only now, after the BoardInfo exists, so both the handle
						// and the record are available to later handlers.
						newList.Tag = curData;
						
						// ボードをオープンする
						this.ShowBoard(newBoard);
						// The board is saved once it is shown, so its changed access time and
						// state are kept on disk.
						newBoard.SaveBoard();
					}
					while((--numSelectedItems) > 0);
				}
			}
		}

//
// 説明  : この設定メソッドでは、設定によって影響を受けるすべての項目を処理する
		private void menuSettings_Click(object sender, System.EventArgs e)
		{
			// After the dialog returns OK, settings are read back and the icon list, view and name
			// column width are applied to the list.
			LibrarySettings dlg = new LibrarySettings();
			
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				// 動作設定
				FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
				
				// The dummy list hides icons while keeping item height; the real small list shows
				// them.
				if(curSetting.LibShowIcon == true)
				{
					this.m_boardList.SmallImageList = m_smallImageList;
				}
				else
				{
					this.m_boardList.SmallImageList = m_imageListDummy;
				}
				// Only the list view changes here; the check marks in the view menu are left as
				// they were.
				this.m_boardList.View = curSetting.LibView;
				this.m_boardList.Columns[this.m_columnHeaderName.Index].Width = curSetting.LibColWidthName;
			}
			dlg.Dispose();
		}
#endregion
//-------------------------------------
#region 削除
//
// 説明  : 選択リストビューで選択されているボードを削除する
		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			// 確認メッセージを表示する
			string message = null;
			// Asks once for all selected boards, listing their names. After confirmation, each one
			// loses its window, its record, its folder and then its row.
			System.Collections.IEnumerator lvEnum;
			System.Collections.IEnumerator curEnum;
			int i;
			
			System.Windows.Forms.ListView.SelectedListViewItemCollection selItems = this.m_boardList.SelectedItems;
			
			// With nothing selected, no prompt is shown and nothing is deleted.
			if(selItems.Count > 0)
			{
				// メッセージを作る
				lvEnum = selItems.GetEnumerator();
				// Two enumerators over the same selection: one builds the message and the other
				// drives the deletion after the answer.
				curEnum = selItems.GetEnumerator();
				if(curEnum.MoveNext())
				{
					do
					{
						System.Windows.Forms.ListViewItem lstVItem = (System.Windows.Forms.ListViewItem)curEnum.Current;
						// An open board's current name comes from its handle; a closed one uses
						// the row text.
						if(((Library.BoardData)lstVItem.Tag).handle != null)
						{
							message = message + "          " + ((Library.BoardData)lstVItem.Tag).handle.Name + "\n";
						}
						else
						{
							message = message + "          " + lstVItem.Text + "\n";
						}
					}
					while(curEnum.MoveNext());
				}
				// The list of names is indented by ten spaces and follows the question.
				message = "以下のボードを削除します。よろしいですか？" + "\n\n" + message;
				
				// Any answer other than No, which is only Yes in a Yes/No box, proceeds with
				// deletion.
				if(System.Windows.Forms.MessageBox.Show(this, message, "ボード削除の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
				{
					// メッセージで「削除する」を選択した時の処理
					if(lvEnum.MoveNext())
					{
						do
						{
							// The window is disposed rather than closed; its Closed handler, if it
							// runs, finds the row still present.
							System.Windows.Forms.ListViewItem delItem = (System.Windows.Forms.ListViewItem)lvEnum.Current;
							
							// ボードのインスタンスを解放する
							if(((Library.BoardData)delItem.Tag).handle != null)
							{
								((Library.BoardData)delItem.Tag).handle.Dispose();
							}
							
							
							// ボード情報をコレクションから削除する
							int NumItems = this.m_boardInfoCollection.Items.Count;
							for(i = 0; i < NumItems; i++)
							{
								// Records are matched by reference, so only the exact BoardInfo
								// object in this row's Tag is removed.
								if(((Library.BoardData)delItem.Tag).boardInfo == (BoardInfo)this.m_boardInfoCollection.Items[i])
								{
									this.m_boardInfoCollection.Items.RemoveAt(i);
									break;
								}
							}
							this.m_boardInfoCollection.Save();
							
							// ボード本体削除
							uint curID = ((Library.BoardData)delItem.Tag).id;
							// Deletes the board's whole folder recursively; a missing folder makes
							// Directory.Delete throw.
							System.IO.Directory.Delete(System.IO.Path.Combine(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "BRIRITO Factory\\FileBoard\\DB1.0"), curID.ToString()), true);
							
							// Removed last, so the Tag is still reachable during the earlier
							// steps.
							this.m_boardList.Items.Remove(delItem);
						}
						while(lvEnum.MoveNext());
					}
				}
			}
		}
		
#endregion
#region 表示設定
//
// 説明  : リストの見え方：アイコン
		private void menuLargeIcon_Click(object sender, System.EventArgs e)
		{
			// The four view items act as a radio group: each handler checks its own item and
			// clears the other three, even though CheckOnClick is set on them.
			this.m_menuLargeIcon.Checked = true;
			this.m_menuTile.Checked = false;
			this.m_menuList.Checked = false;
			this.m_menuDetails.Checked = false;
			
			// The icon toggle is hidden in LargeIcon and Tile views because those views draw from
			// LargeImageList, which the toggle never changes.
			this.m_toolStripSeparator11.Visible = false;
			this.m_menuShowIcon.Visible = false;
			
			m_boardList.View = System.Windows.Forms.View.LargeIcon;
			// Reloading the settings before changing one field keeps values that other handlers
			// have saved; the view is written at once.
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			curSetting.LibView = m_boardList.View;
			curSetting.SaveSetting();
		}
//
// 説明  : リストの見え方：並べて表示
		private void menuTile_Click(object sender, System.EventArgs e)
		{
			// Tile view also uses the large icons, so the icon toggle is hidden as in LargeIcon.
			this.m_menuLargeIcon.Checked = false;
			this.m_menuTile.Checked = true;
			this.m_menuList.Checked = false;
			this.m_menuDetails.Checked = false;
			
			this.m_toolStripSeparator11.Visible = false;
			this.m_menuShowIcon.Visible = false;
			
			this.m_boardList.View = System.Windows.Forms.View.Tile;
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			curSetting.LibView = m_boardList.View;
			curSetting.SaveSetting();
		}
//
// 説明  : リストの見え方：一覧
		private void menuList_Click(object sender, System.EventArgs e)
		{
			// List view draws small icons, so the toggle and its separator become visible.
			this.m_menuLargeIcon.Checked = false;
			this.m_menuTile.Checked = false;
			this.m_menuList.Checked = true;
			this.m_menuDetails.Checked = false;
			
			this.m_toolStripSeparator11.Visible = true;
			this.m_menuShowIcon.Visible = true;
			
			this.m_boardList.View = System.Windows.Forms.View.List;
			// 「名前」カラムの長さセットする、丁度これで良い
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			// Reapplies the saved name column width after switching to List.
			m_boardList.Columns[this.m_columnHeaderName.Index].Width = curSetting.LibColWidthName;
			curSetting.LibView = m_boardList.View;
			curSetting.SaveSetting();
		}
//
// 説明  : リストの見え方：詳細
		private void menuDetails_Click(object sender, System.EventArgs e)
		{
			// Details view shows the three columns with small icons, so the icon toggle is shown.
			this.m_menuLargeIcon.Checked = false;
			this.m_menuTile.Checked = false;
			this.m_menuList.Checked = false;
			this.m_menuDetails.Checked = true;
			
			this.m_toolStripSeparator11.Visible = true;
			this.m_menuShowIcon.Visible = true;
			
			this.m_boardList.View = System.Windows.Forms.View.Details;
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			curSetting.LibView = m_boardList.View;
			curSetting.SaveSetting();
		}
//
// 説明  : ボードのアイコンを表示する/しない
		private void menuShowIcon_CheckedChanged(object sender, System.EventArgs e)
		{
			// Raised by the user's click (CheckOnClick) and also when the constructor sets
			// Checked. It swaps between the real and the dummy small image lists and stores the
			// choice.
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			if(this.m_menuShowIcon.Checked == true)
			{
				this.m_boardList.SmallImageList = m_smallImageList;
				curSetting.LibShowIcon = true;
			}
			else
			{
				this.m_boardList.SmallImageList = m_imageListDummy;
				curSetting.LibShowIcon = false;
			}
			// 「名前」カラムの長さセットする
			// なんかLargeIconはNGな模様…
			m_boardList.Columns[this.m_columnHeaderName.Index].Width = curSetting.LibColWidthName;
			
			// Saves LibShowIcon so that the constructor applies the same image list at the next
			// start.
			curSetting.SaveSetting();
		}

#endregion
#region ライセンス表示
//
// 説明  : ライセンスの認証状態を表示し、未認証なら認証ダイアログを開く
		private void menuLicense_Click(object sender, System.EventArgs e)
		{
			// 認証情報の読み込み
			FileBoardSetting fSetting = FileBoardSetting.LoadSetting();
			// Checks the stored name and key through Module1.eo. On true it only shows a notice;
			// otherwise it opens the license dialog.
			if(Module1.eo(fSetting.UserName, fSetting.LicenseKey))
			{
				// ライセンス認証済み
				System.Windows.Forms.MessageBox.Show(this, "ライセンスは登録済みです。全ての機能をご利用頂けます。\n\nご購入ありがとうございました。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// The using block disposes the dialog whatever it returns; only OK sets
				// m_authorized, which lifts the two-board limit for this session.
				using(LicenseDlg dlg = new LicenseDlg())
				{
					if(dlg.ShowDialog(this) == DialogResult.OK)
					{
						this.m_authorized = true;
						System.Windows.Forms.MessageBox.Show(this, "ライセンスの登録が完了致しました。全ての機能をご利用頂けます。\n\nご購入ありがとうございました。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}
#endregion
#region ユーザー情報表示
//
// 説明: バージョン情報ダイアログを表示する
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			// Modal; the using block disposes the dialog after it closes.
			using(About dlg = new About())
			{
				dlg.ShowDialog(this);
			}
		}
#endregion

#region リストビューイベント

#region ダブルクリック
//
// 説明  : リストビューのアイテムがダブルクリックされた時の処理
		private void boardList_DoubleClick(object sender, System.EventArgs e)
		{
			// Acts on the focused row. An unopened board is opened and its access time is
			// recorded, while an open one is activated.
			System.Windows.Forms.ListViewItem curItem = this.m_boardList.FocusedItem;
			
			// FocusedItem is read without a null check, so this relies on a row having focus when
			// the list is double-clicked.
			if(((Library.BoardData)curItem.Tag).handle == null)
			{
				((Library.BoardData)curItem.Tag).handle = Board.OpenBoard(((Library.BoardData)curItem.Tag).id);
				this.ShowBoard(((Library.BoardData)curItem.Tag).handle);
				curItem.SubItems[this.m_columnHeaderLastAccessed.Index].Text = CreateLastAccessedTimeString(((Library.BoardData)curItem.Tag).handle.LastAccessDateTime);
				
				((Library.BoardData)curItem.Tag).boardInfo.Open = true;
				((Library.BoardData)curItem.Tag).boardInfo.LastAccessed = (DateTime)((Library.BoardData)curItem.Tag).handle.LastAccessDateTime;
				this.m_boardInfoCollection.Save();
			}
			else
			{
				((Library.BoardData)curItem.Tag).handle.Activate();
			}
			
			// Forces a collection after a board may have been loaded.
			GC.Collect();
		}
#endregion

#region 並び換え
//
// 説明  : リストビューのカラムヘッダがクリックされた時の処理
		private void boardList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The direction flips on every header click, whichever column it is. For example,
			// clicking Name (Ascending) and then Last access sorts that column Descending.
			if(this.m_CurSortOrder != System.Windows.Forms.SortOrder.Ascending)
				this.m_CurSortOrder = System.Windows.Forms.SortOrder.Ascending;
			else
				this.m_CurSortOrder = System.Windows.Forms.SortOrder.Descending;
			
			// Assigning a comparer makes the ListView sort right away. Clearing it afterwards
			// keeps that order but stops later Items.Add calls from re-sorting, so new rows are
			// appended at the end and rows added before their Tag is set are never compared.
			this.m_boardList.ListViewItemSorter = new ListViewItemComparer(e.Column, this.m_CurSortOrder);
			if(this.m_boardList.ListViewItemSorter is IDisposable)
			{
				((IDisposable)(this.m_boardList.ListViewItemSorter)).Dispose();
			}
			this.m_boardList.ListViewItemSorter = null;
			
			// The column and direction are saved so the constructor can repeat this sort at the
			// next start.
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			curSetting.LibSortOrder = this.m_CurSortOrder;
			curSetting.LibColSorted = e.Column;
			curSetting.SaveSetting();
		}
#endregion

#region 列の幅の変更
//
// 説明  : 変更された列の幅を設定に保存する
		private void boardList_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
			// Stores only the width of the column that changed, identified by comparing against
			// each header's fixed Index.
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			
			if(e.ColumnIndex == this.m_columnHeaderName.Index)
			{
				curSetting.LibColWidthName = this.m_boardList.Columns[this.m_columnHeaderName.Index].Width;
			}
			else if(e.ColumnIndex == this.m_columnHeaderLastAccessed.Index)
			{
				curSetting.LibColWidthLastAccessed = this.m_boardList.Columns[this.m_columnHeaderLastAccessed.Index].Width;
			}
			else if(e.ColumnIndex == this.m_columnHeaderNum.Index)
			{
				curSetting.LibColWidthNumFiles = this.m_boardList.Columns[this.m_columnHeaderNum.Index].Width;
			}
			curSetting.SaveSetting();
		}
#endregion

#region エディット
//
// 説明  : 編集開始時に選択されているアイテムをすべて非選択にする
		private void boardList_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			{
				// Clears every selection when editing starts; boardList_AfterLabelEdit selects the
				// edited row again.
				System.Collections.IEnumerator curEntum = this.m_boardList.SelectedItems.GetEnumerator();
				if(curEntum.MoveNext())
				{
					do
					{
						((System.Windows.Forms.ListViewItem)curEntum.Current).Selected = false;
					}
					while(curEntum.MoveNext());
				}
			}
		}

//
// 説明  : e.Label == null   編集が取り消された
//         e.Label == ""     長さが 0 の文字列
//         その他の場合      ボードの名前を変更する
		private void boardList_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// A null label means the edit was cancelled; the row is selected again and nothing is
			// saved.
			if(e.Label == null)
			{
				this.m_boardList.Items[e.Item].Selected = true;
				return;
			}
			// The rename target is the focused row, which is expected to be the row being edited.
			System.Windows.Forms.ListViewItem curItem = this.m_boardList.FocusedItem;
			
			if(e.Label == "")
			{
				// An empty name is rejected and the label keeps its previous text.
				e.CancelEdit = true;
			}
			else
			{
				// An open board is renamed through its window and saved. A closed board is loaded
				// from disk, renamed and written back, so the stored board and the collection both
				// carry the new name.
				if(((Library.BoardData)curItem.Tag).handle != null)
				{
					((Library.BoardData)curItem.Tag).handle.Name = e.Label;
					((Library.BoardData)curItem.Tag).handle.SaveBoard();
				}
				else
				{
					// Board.DeserializeBoard gives a board object without showing a window;
					// SerializeBoard writes the new name back to its file.
					Board board = Board.DeserializeBoard(((Library.BoardData)curItem.Tag).id);
					board.Name = e.Label;
					board.SerializeBoard();
				}
				((Library.BoardData)curItem.Tag).boardInfo.Name = e.Label;
				this.m_boardInfoCollection.Save();
			}
			// Selects the edited row again after a successful rename or a rejected empty name.
			this.m_boardList.Items[e.Item].Selected = true;
		}
#endregion

#region 列の移動
//
// 説明  : 
//        移動後の各カラムのDisplayIndexを求めて
//        FileBoardSetting.LibColDisplayIndexX に格納してシリアライズする。
		private void boardList_ColumnReordered(object sender, System.Windows.Forms.ColumnReorderedEventArgs e)
		{
			// 移動するカラムを除く移動する方向にあるカラムを現在の位置から1つ動かす
			int i;
			// ColumnReordered is raised before the ListView applies the new order, so the display
			// index of every column after the move is worked out here and saved for the
			// constructor to restore.
			int colNum;
			int oldIdx, newIdx;
			
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			int display;
			// 各カラムの移動後のDisplayIndex値を格納する配列
			colNum = this.m_boardList.Columns.Count;
			// resultIdx is indexed by each column's fixed Index and holds its new DisplayIndex.
			int[] resultIdx = new int [colNum];
			
			oldIdx = e.OldDisplayIndex;
			newIdx = e.NewDisplayIndex;
			// Columns between the old and new positions shift by one toward the gap, and the moved
			// column takes newIdx. For example, with three columns at display 0,1,2 and a drag
			// from 2 to 0, the columns at 0 and 1 move to 1 and 2 and the dragged one goes to 0.
			for(i = 0; i < colNum; i++)
			{
				display = this.m_boardList.Columns[i].DisplayIndex;
				// This branch covers moves to the left (newIdx < oldIdx); the next one covers
				// moves to the right.
				if(newIdx <= display && display < oldIdx)
				{
					resultIdx.SetValue(this.m_boardList.Columns[i].DisplayIndex + 1, i);
				}
				else if(oldIdx < display && display <= newIdx)
				{
					resultIdx.SetValue(this.m_boardList.Columns[i].DisplayIndex - 1, i);
				}
				else if(display == oldIdx)
				{
					resultIdx.SetValue(newIdx, i);
				}
				else
				{
					resultIdx.SetValue(display, i);
				}
			}
			// Each header's Index selects its own result, so the saved values follow the columns
			// and not their on-screen positions.
			curSetting.LibColDisplayIndexName    = (int)resultIdx.GetValue(this.m_columnHeaderName.Index);
			curSetting.LibColDisplayIndexLastAccessed = (int)resultIdx.GetValue(this.m_columnHeaderLastAccessed.Index);
			curSetting.LibColDisplayIndexNumFiles  = (int)resultIdx.GetValue(this.m_columnHeaderNum.Index);
			
			curSetting.SaveSetting();
			
		}
#endregion

#region アイテム選択状態の変化
//
// 説明  : リストビューの選択状態が変化した時にボードメニューの項目のenabledを変更する
		private void boardList_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
		{
			// Reuses the board-menu rule so that the shortcut keys' enabled state follows the
			// selection even while the menu is closed.
			menuBoard_Opened(sender, e);
		}
#endregion
#endregion

#region 右クリックのポップアップ
//
// 説明  : コンテキストメニューが開かれた時に項目のEnabledを設定する
		private void contextMenu_Opened(object sender, System.EventArgs e)
		{
			// Same rule as the board menu: items acting on a selection are disabled when nothing
			// is selected, while New and Select All stay enabled.
			if(this.m_boardList.SelectedItems.Count <= 0)
			{
				this.m_contextMenuOpen.Enabled = false;
				this.m_contextMenuClose.Enabled = false;
				this.m_contextMenuDuplicate.Enabled = false;
				this.m_contextMenuDelete.Enabled = false;
				this.m_contextMenuRename.Enabled = false;
			}
			else
			{
				this.m_contextMenuOpen.Enabled = true;
				this.m_contextMenuClose.Enabled = true;
				this.m_contextMenuDuplicate.Enabled = true;
				this.m_contextMenuDelete.Enabled = true;
				this.m_contextMenuRename.Enabled = true;
			}
		}
#endregion

#region ボタン

#region アドボタン
//
// 説明  : 追加ボタンがクリックされた時の処理
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Moves focus to the list first, so the new row is selected and focused there, then
			// creates the board.
			this.m_boardList.Focus();
			this.newBoard_Click(sender, e);
		}
#endregion

#region 削除ボタン
//
// 説明  : 削除ボタンがクリックされた時の処理
		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// Shares the confirmation and deletion path of the Delete menu item.
			this.menuDelete_Click(sender, e);
		}
#endregion
#endregion

#region OnDestroy
//
// 説明  : ウィンドウのサイズと位置を設定に保存する
		private void OnResizeEnd(object sender, System.EventArgs e)
		{
			// Saves the size only when a resize drag ends, rather than on every intermediate size.
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			curSetting.LibraryHeight = ((Library)sender).Height;
			curSetting.LibraryWidth = ((Library)sender).Width;
			curSetting.SaveSetting();
		}
		
		private void OnMove(object sender, System.EventArgs e)
		{
			// Saves the location on every move event; OnSizeChanged replaces it with RestoreBounds
			// while the window is minimized or maximized.
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			System.Drawing.Point curLoc = ((Library)sender).Location;
			curSetting.LibraryLocation = curLoc;
			curSetting.SaveSetting();
		}
#endregion
//
// 説明  : Library(アプリケーション)の初期化が完了した時に行う処理
		private void OnShown(object sender, System.EventArgs e)
		{
			// スプラッシュ画面が存在するなら消す
			if(this.m_splash != null)
			{
				// The splash was shown from the constructor; closing it and repainting the form
				// keeps it from covering the library window.
				this.m_splash.Close();
				this.Refresh();
			}
			
			// 並び換え用の比較オブジェクトを解除する
			if(this.m_boardList.ListViewItemSorter is IDisposable)
			{
				((IDisposable)(this.m_boardList.ListViewItemSorter)).Dispose();
			}
			// The saved sort was applied in the constructor. Clearing the comparer keeps that
			// order and stops rows added later from being re-sorted.
			this.m_boardList.ListViewItemSorter = null;
			
			// ボードが１つも登録されていない時は「新しいボード」を生成する
			if(this.m_boardList.Items.Count == 0)
			{
				// When no boards exist, one default board is created, centred, recorded as open
				// and shown, so the user always starts with at least one board.
				Board curBoard = new Board("新しいボード");
				curBoard.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				
				BoardInfo curBoardInfo;
				Color curColor;
				curColor = curBoard.ListViewBackColor;
				// Zero counts and Open true, as in newBoard_Click.
				curBoardInfo = new BoardInfo(curBoard.ID, curBoard.Name, curBoard.LastAccessDateTime, 0, 0, curColor, true);
				this.m_boardInfoCollection.Items.Add(curBoardInfo);
				this.m_boardInfoCollection.Save();
				
				Library.BoardData bData = new Library.BoardData(curBoard, curBoard.ID, curBoardInfo);
				
				// The handle overload is used because the window object already exists; the row is
				// not selected.
				this.AddBoardToList(bData, false);
				
				this.ShowBoard(bData.handle);
			}
			else
			{
				// 前回起動時にオープンしていたボードを開く
				int cnt = this.m_aryBoardDataToOpen.Count;
				// Reopens each board noted as open by the constructor, including expired boards
				// kept for the prompt below. Opening updates the access time, which is copied into
				// the row and the record.
				int NumItems = this.m_boardList.Items.Count;
				for(int i = 0; i < cnt; i++)
				{
					// cur is the same object as the row's Tag, so setting cur.handle marks the row
					// as open for every other handler.
					Library.BoardData cur = (Library.BoardData)this.m_aryBoardDataToOpen[i];
					this.Refresh();
					Board b = Board.OpenBoard(cur.id);
					cur.handle = b;
					ShowBoard(b);
					
					int j;
					// The row is found by reference to the BoardData. No match simply skips the
					// date update.
					for(j = 0; j < NumItems; j++)
					{
						if((Library.BoardData)this.m_boardList.Items[j].Tag == cur)
						{
							break;
						}
					}
					if(j < NumItems)
					{
						((Library.BoardData)this.m_boardList.Items[j].Tag).boardInfo.LastAccessed = (DateTime)cur.handle.LastAccessDateTime;
						this.m_boardList.Items[j].SubItems[this.m_columnHeaderLastAccessed.Index].Text = CreateLastAccessedTimeString(cur.handle.LastAccessDateTime);
					}
				}
			}
			// Saves the new board or the refreshed access dates in one write.
			this.m_boardInfoCollection.Save();
			
			if(m_authorized == false)
			{
				// Without a valid license and with more than two boards listed, the user must
				// enter a key or the application closes.
				if(2 < this.m_boardList.Items.Count && !RestoreLicenseKey())
				{
					Close();
					return;
				}
			}
			
			// 有効期間を過ぎてしまったボードをボード削除ダイアログを表示して
			// ユーザーの確認を取った上で削除する
			if(this.m_lvItemIndicesToDel.Count <= 0)
			{
				// No expired boards are pending (or they were already removed silently): the form
				// is brought to the front and a collection is forced.
				this.Activate();
				GC.Collect();
			}
			else
			{
				int cntDel;
				// The setting is read again here. When the prompt is enabled, the names of the
				// pending boards are collected from their rows for the confirmation box.
				if(FileBoardSetting.LoadSetting().ShowMessageAutoDel == true)
				{
					string message = null;
					cntDel = 0;
					if(0 < this.m_lvItemIndicesToDel.Count)
					{
						do
						{					
							int NumItems = this.m_boardList.Items.Count;
							for(int j = 0; j < NumItems; j++)
							{
								// A pending id without a row adds no line to the message but is
								// still processed by DeleteExpiredBoard.
								if(((Library.BoardData)this.m_boardList.Items[j].Tag).id == (uint)m_lvItemIndicesToDel[cntDel])
								{
									message = message + "          " + this.m_boardList.Items[j].Text + "\n";
									break;
								}
							}
							cntDel++;
						}
						while(cntDel < this.m_lvItemIndicesToDel.Count);
					}
					message = "以下のボードは指定された期間使用されませんでした。\n削除しますか？" + "\n\n" + message;
					// Choosing No returns without deleting or clearing the pending ids, so these
					// boards stay listed for this session and are flagged again at the next start.
					if(System.Windows.Forms.MessageBox.Show(this, message, "ボード削除の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
				}
				// メッセージで「はい」を選択した、または
				// ShowMessageAutoDel==false ならボードデータを削除する
				this.DeleteExpiredBoard(false);
				
				// Activated after the deletions, since closing board windows may have moved focus.
				this.Activate();
				GC.Collect();
			}
		}
#region キーボード
//
// 説明  : ウィンドウの状態を設定に保存する
		private void OnSizeChanged(object sender, System.EventArgs e)
		{
			// Stores the window state so the constructor can restore it. Minimized is saved as
			// Normal, so the next start does not begin minimized.
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			
			// In the normal state only the state itself is stored; location and size come from
			// OnMove and OnResizeEnd.
			if(WindowState != System.Windows.Forms.FormWindowState.Maximized && WindowState != System.Windows.Forms.FormWindowState.Minimized)
			{
				curSetting.LibWindowState = WindowState;
			}
			else
			{
				// While maximized or minimized, the Location reported by OnMove is not the normal
				// position, so the RestoreBounds corner is stored instead.
				curSetting.LibraryLocation = new System.Drawing.Point(RestoreBounds.X, RestoreBounds.Y);
				// For example, minimizing saves Normal plus the restore corner, while maximizing
				// saves Maximized plus that corner.
				if(WindowState == System.Windows.Forms.FormWindowState.Minimized)
				{
					curSetting.LibWindowState = System.Windows.Forms.FormWindowState.Normal;
				}
				else
				{
					curSetting.LibWindowState = WindowState;
				}
			}
			
			curSetting.SaveSetting();
		}

//
// 説明  : Enterキーで選択されているボードを開く
		private void Library_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Because KeyPreview is on, the form receives Enter (CR) before the list view and
			// opens the selected boards; the handler ignores its arguments, so null is passed.
			if(e.KeyChar == 0xD)		// 0x0D = “CR”
				menuOpen_Click(null, null);
		}
#endregion

		/// <summary>
		/// Activates each open board window in list order, which brings every one to the front; the
		/// last one in the list ends on top.
		/// </summary>
		private void menuAllToTopMost_Click(object sender, System.EventArgs e)
		{
			// パフォーマンス悪し
			int NumItems = this.m_boardList.Items.Count;
			for(int i = 0; i < NumItems; i++)
			{
				// Rows with a null handle are closed boards and are skipped.
				if(((Library.BoardData)this.m_boardList.Items[i].Tag).handle != null)
				{
					((Library.BoardData)this.m_boardList.Items[i].Tag).handle.Activate();
				}
			}
		}

		/// <summary>
		/// Minimizes every open board window that is not minimized already; closed boards are
		/// skipped.
		/// </summary>
		private void menuMinimizeAll_Click(object sender, System.EventArgs e)
		{
			int NumItems = this.m_boardList.Items.Count;
			for(int i = 0; i < NumItems; i++)
			{
				if(((Library.BoardData)this.m_boardList.Items[i].Tag).handle != null)
				{
					if(((Library.BoardData)this.m_boardList.Items[i].Tag).handle.WindowState != System.Windows.Forms.FormWindowState.Minimized)
					{
						((Library.BoardData)this.m_boardList.Items[i].Tag).handle.WindowState = System.Windows.Forms.FormWindowState.Minimized;
					}
				}
			}
		}
		
		/// <summary>
		/// Opens the same settings dialog as menuSettings_Click but applies nothing afterwards. The
		/// expiry values it saves are read by the constructor at the next start.
		/// </summary>
		private void menuAutoDel_Click(object sender, System.EventArgs e)
		{
			LibrarySettings dlg = new LibrarySettings();
			dlg.ShowDialog(this);
			dlg.Dispose();
		}

		/// <summary>
		/// This item has no CheckOnClick, so the check is toggled by hand before it is saved. It
		/// takes effect at the next start, when the constructor reads LibShowSplashWindow.
		/// </summary>
		private void menuShowSplash_Click(object sender, System.EventArgs e)
		{
			// The new check state is the value that is saved.
			this.m_menuShowSplash.Checked = !this.m_menuShowSplash.Checked;
			
			FileBoardSetting curSetting = FileBoardSetting.LoadSetting();
			curSetting.LibShowSplashWindow = this.m_menuShowSplash.Checked;
			curSetting.SaveSetting();
		}
		
		/// <summary>
		/// Opens the help page under the application folder with the default program for that file.
		/// </summary>
		private void menuShowHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any failure from Process.Start, such as a missing file or no associated program,
				// is caught and reported as a message box.
				System.Diagnostics.Process.Start(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Help\\index.html"));
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show(this, "ヘルプの表示に失敗しました。\nヘルプファイルが失われている可能性があります。", "FileBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
