/*
 * Keeps one board window in step with its files on disk. Each board has a numeric ID that picks
 * its own folder under the local application data folder. That folder holds board.data (the values
 * written by GetObjectData), image.data (the background image) and a content subfolder with one
 * .data file per list item, named by the item's ID. The constructors build the form and then
 * either pick a fresh ID and save, or restore the saved values from SerializationInfo; OpenBoard
 * then reads the item files and the image. The ListView* property setters push each value into the
 * embedded list view and save at once, and list view events write or delete the per-item files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using ValsaTia.Windows.Forms;
using BackgroundImageScaling = ValsaTia.Windows.Forms.BackgroundImageScaling;

namespace FileBoard {
[Serializable()]
public partial class Board : Form, ISerializable {
    /// <summary>
    /// Chooses where BeginUpdateListView puts the cover button: when true it covers the whole panel
    /// from the form itself, otherwise it sits inside the panel over the list view only. Being
    /// static, the choice is shared by every board.
    /// </summary>
    private static bool m_coverPanel = true;

    private uint m_ID;
    private String m_Name;
    /// <summary>
    /// Holds a boxed DateTime. InitializeBoard sets it, the deserialization constructor restores
    /// it, and SerializeBoard refreshes it while the board is open.
    /// </summary>
    private ValueType m_lastAccessDateTime;
    /// <summary>
    /// Cached counts. The NumberOfFiles and NumberOfDirectories getters refresh them from the list
    /// view only after LoadContent has run; until then they return the values restored from
    /// board.data.
    /// </summary>
    private uint m_numberOfFiles;
    private uint m_numberOfDirectories;

    /// <summary>
    /// Window size captured in OnResizeBegin. OnResizeEnd compares against it so that a drag ending
    /// at the same size skips rewriting every item file.
    /// </summary>
    private Size m_previousSize;
    /// <summary>
    /// True only inside the deserialization constructor. While it is set, SerializeBoard returns at
    /// once, so the setters called during the restore do not overwrite board.data with a
    /// half-restored state.
    /// </summary>
    private bool m_deserializing;
    /// <summary>
    /// Set true by InitializeBoard and cleared only by the deserialization constructor. Show reads
    /// it to decide whether the restored Bounds should be kept.
    /// </summary>
    private bool m_created;
    private bool m_initializing;
    private bool m_opening;
    /// <summary>
    /// Set by LoadContent once the item files have been read; it switches the count getters over to
    /// live values.
    /// </summary>
    private bool m_loadedContent;
    /// <summary>
    /// True between OnResizeBegin and OnResizeEnd. OnResize skips saving for each intermediate size
    /// during a drag, and OnResizeEnd saves once at the end.
    /// </summary>
    private bool m_resizing;
    /// <summary>
    /// The separator and the copied items that the File drop-down's opened handler appends for the
    /// focused file; the closed handler removes exactly these items again.
    /// </summary>
    private ToolStripItem[] m_appendedFileMenuItems;

    #region コンストラクタ
    /// <summary>
    /// Creates a new, empty board with the given name. The order matters: InitializeBoard resets ID
    /// to UInt32.MaxValue, so the real ID must be assigned after it and before SaveBoard, because
    /// every save path is derived from ID.
    /// </summary>
    public Board(String name)
        : base() {
        // If any step throws, the finally block disposes the half-built form, and the exception
        // still reaches the caller.
        bool succeeded = false;
        try {
            // 初期化中
            IsInitializing = true;
            m_deserializing = false;

            // コンポーネント初期化
            InitializeComponent();

            // 背景画像をセット
            m_fileBoardListView.SetDefaultBackgroundImage();

            // ボードを初期化
            InitializeBoard();

            uint id;

            // IDを決定
            FileBoardSetting setting = FileBoardSetting.LoadSetting();
            // UInt32.MaxValue in LastBoardID means no board has been numbered yet, so numbering
            // starts at 0; otherwise the next number is tried. Example: LastBoardID 4 gives 5.
            uint lastboardid = setting.LastBoardID;
            if (lastboardid != UInt32.MaxValue) {
                id = lastboardid + 1;
            } else {
                id = 0;
            }
            // Skips every ID whose folder already exists, so a new board never shares another
            // board's files. Example: if folders 5 and 6 exist, id ends at 7.
            if (Directory.Exists(DocumentSaveDirectoryWithID(id))) {	// IDの配列時はこの辺処理
                do {
                    id++;
                } while (Directory.Exists(DocumentSaveDirectoryWithID(id)));
            }

            // The chosen ID is stored in the shared setting before saving, so the next new board
            // starts after it.
            setting.LastBoardID = id;
            setting.SaveSetting();

            ID = id;
            Name = name;

            // Writes board.data, writes one file per item (there are none yet), and writes or
            // deletes image.data depending on whether there is a background image.
            SaveBoard();

            // Cleared only after the first save, so item-added events raised during construction
            // do not write item files.
            IsInitializing = false;
            m_fileBoardListView.IsParentInitializing = false;

            ResetListViewLimit();
            succeeded = true;
        } finally {
            //例外が発生している場合にDisposeを呼ぶ
            if (!succeeded)
                base.Dispose(true);
        }
    }

    /// <summary>
    /// Runs the same steps as the named constructor, except that no Name is assigned and the limit
    /// flag is not reset here.
    /// </summary>
    public Board()
        : base() {
        bool succeeded = false;
        try {
            // 初期化中
            IsInitializing = true;
            m_deserializing = false;

            // コンポーネント初期化
            InitializeComponent();

            // 背景画像をセット
            m_fileBoardListView.SetDefaultBackgroundImage();

            // ボードを初期化
            InitializeBoard();

            uint id;

            // IDを決定
            FileBoardSetting setting = FileBoardSetting.LoadSetting();
            uint lastboardid = setting.LastBoardID;
            if (lastboardid != UInt32.MaxValue) {
                id = lastboardid + 1;
            } else {
                id = 0;
            }
            if (Directory.Exists(DocumentSaveDirectoryWithID(id))) {	// IDの配列時はこの辺処理
                do {
                    id++;
                } while (Directory.Exists(DocumentSaveDirectoryWithID(id)));
            }

            setting.LastBoardID = id;
            setting.SaveSetting();

            ID = id;

            SaveBoard();

            IsInitializing = false;
            m_fileBoardListView.IsParentInitializing = false;
            succeeded = true;
        } finally {
            //例外が発生している場合にDisposeを呼ぶ
            if (!succeeded)
                base.Dispose(true);
        }
    }

    // 逆シリアル化用コンストラクタ
    protected Board(SerializationInfo info, StreamingContext context)
        : base() {
        bool succeeded = false;
        try {
            // 初期化中
            IsInitializing = true;
            // Set before any property is restored. Each setter that saves calls SerializeBoard,
            // and this flag makes those calls return without writing.
            m_deserializing = true;

            // コンポーネント初期化
            InitializeComponent();

            // 背景画像をセット
            m_fileBoardListView.SetDefaultBackgroundImage();

            // ボードを初期化
            InitializeBoard();

            // GetObjectData で書き込んだ値を復元
            Bounds = (Rectangle) info.GetValue("Bounds", typeof(Rectangle));
            // Each key must match the name used in GetObjectData. SerializationInfo throws when a
            // key is missing, and the finally block then disposes the form.
            ID = info.GetUInt32("ID");
            Name = info.GetString("Name");
            LastAccessDateTime = info.GetDateTime("LastAccessDateTime");
            NumberOfFiles = info.GetUInt32("NumberOfFiles");
            NumberOfDirectories = info.GetUInt32("NumberOfDirectories");
            LastFileID = info.GetUInt32("LastFileID");
            // Restoring a different back color still redraws the icon and raises
            // ListViewBackColorChanged; only the file write is suppressed.
            ListViewBackColor = (Color) info.GetValue("BackColor", typeof(Color));
            ListViewBackgroundImageMagnification = info.GetUInt32("BackgroundImageMagnification");
            ListViewBackgroundImageOpaque = info.GetUInt32("BackgroundImageOpaque");
            // The scaling, hide-blank, icon size, font and view setters pass through
            // BeginUpdateListView. Because IsInitializing is true, no snapshot is taken and the
            // cover shows only the back color.
            ListViewBackgroundImageScaling = (BackgroundImageScaling) info.GetValue("BackgroundImageScaling", typeof(BackgroundImageScaling));
            ListViewHideBlankSpace = info.GetBoolean("HideBlankSpace");
            ListViewIconSize = info.GetInt32("IconSize");
            ListViewShowIconPreview = info.GetBoolean("ShowIconPreview");
            ListViewItemFont = (Font) info.GetValue("ItemFont", typeof(Font));
            ListViewItemForeColor = (Color) info.GetValue("ItemForeColor", typeof(Color));
            ListViewIconCleaningUpGridSize = (IconCleaningUpGridSize) info.GetValue("IconCleaningUpGridSize", typeof(IconCleaningUpGridSize));
            m_fileBoardListView.CurrentSortingColumn = info.GetInt32("CurrentSortingColumn");
            m_fileBoardListView.CurrentSortOrder = (SortOrder) info.GetValue("CurrentSortOrder", typeof(SortOrder));
            m_fileBoardListView.ColumnsAttributes = (ColumnAttributes[]) info.GetValue("ColumnsAttributes", typeof(ColumnAttributes[]));
            ListViewView = (View) info.GetValue("View", typeof(View));
            IsOpening = info.GetBoolean("IsOpening");
            // Bounds were saved from RestoreBounds when the window was maximized, so maximizing
            // here still keeps the normal size for when the user restores the window.
            if (info.GetBoolean("IsMaximized")) {
                WindowState = FormWindowState.Maximized;
            }

            // 保存された位置で表示する
            m_created = false;

            // From here on, property changes write board.data again.
            m_deserializing = false;
            IsInitializing = false;
            m_fileBoardListView.IsParentInitializing = false;
            succeeded = true;
        } finally {
            //例外が発生している場合にDisposeを呼ぶ
            if (!succeeded)
                base.Dispose(true);
        }
    }
    #endregion

    #region ボード用メソッド
    /// <summary>
    /// Loads a board by ID: deserializes board.data, then reads every item file and the background
    /// image. Returns null when board.data is missing or cannot be read. The initializing flags
    /// stop item-added events from rewriting each item file while it is being loaded.
    /// </summary>
    public static Board OpenBoard(uint ID) {
        Board board = Board.DeserializeBoard(ID);
        if (board == null)
            return null;

        // 初期化中
        board.IsInitializing = true;
        board.m_fileBoardListView.IsParentInitializing = true;

        board.LoadContent();
        // DeserializeBoard already loaded an image. Image compares by reference, so this freshly
        // read copy counts as a change: the icon is redrawn and image.data is written again.
        board.LoadBackgroundImage();

        // 初期化完了
        board.IsInitializing = false;
        board.m_fileBoardListView.IsParentInitializing = false;

        // The limit flag is reset only after loading, with the initializing flags already cleared.
        board.ResetListViewLimit();

        return board;
    }

    /// <summary>
    /// Opens an existing board and gives the in-memory copy a new ID and name, chosen the same way
    /// as in the constructors. This method writes nothing under the new ID; the files appear when
    /// the caller or a property setter later saves.
    /// </summary>
    public static Board DuplicateBoard(uint ID, String name) {
        Board board = OpenBoard(ID);
        if (board == null)
            return null;

        uint id;

        // IDを決定
        FileBoardSetting setting = FileBoardSetting.LoadSetting();
        uint lastboardid = setting.LastBoardID;
        if (lastboardid != UInt32.MaxValue) {
            id = lastboardid + 1;
        } else {
            id = 0;
        }
        if (Directory.Exists(DocumentSaveDirectoryWithID(id))) {
            // IDの配列時はこの辺処理
            do {
                id++;
            } while (Directory.Exists(DocumentSaveDirectoryWithID(id)));
        }
        setting.LastBoardID = id;
        setting.SaveSetting();

        // Changing ID redirects DocumentSaveDirectory to the new folder, while the loaded items
        // still came from the old folder.
        board.ID = id;
        board.Name = name;

        return board;
    }

    /// <summary>
    /// Writes the three parts of the board in this order: settings, item files, background image.
    /// Each part creates its folder when needed and silently skips the write if the folder cannot
    /// be made.
    /// </summary>
    public void SaveBoard() {
        SerializeBoard();
        SaveContent();
        SaveBackgroundImage();
    }

    /// <summary>
    /// Reads board.data for the given ID. It tries BinaryFormatter first; if that throws, it
    /// rewinds and tries SoapFormatter, so files in either format load. Every failure returns null
    /// instead of throwing. The returned board has its settings and background image but no items;
    /// OpenBoard adds those.
    /// </summary>
    public static Board DeserializeBoard(uint ID) {
        Board board = null;
        FileStream fileStream = null;

        String path;

        path = Path.Combine(DocumentSaveDirectoryWithID(ID), "board.data");
        if (!File.Exists(path)) {
            return null;
        }

        try {
            // A file that exists but cannot be opened, for example because it is locked, is
            // treated like a missing file.
            fileStream = new FileStream(path, FileMode.Open);
        } catch (System.Exception) {
            return null;
        }

        IFormatter formatter;

        formatter = new BinaryFormatter();

        try {
            // A failed cast to Board throws inside this try as well, so it also falls through to
            // the SOAP attempt.
            board = (Board) formatter.Deserialize(fileStream);
        } catch (System.Exception) {
            formatter = new SoapFormatter();
            fileStream.Seek(0, System.IO.SeekOrigin.Begin);
            try {
                board = (Board) formatter.Deserialize(fileStream);
            } catch (System.Exception) {
                board = null;
            }
        }

        // Reached on every path once the file was opened, including when both formatters failed.
        fileStream.Close();

        if (board != null) {
            board.m_fileBoardListView.IsParentInitializing = true;
            board.LoadBackgroundImage();
            board.m_fileBoardListView.IsParentInitializing = false;
        }

        return board;
    }

    /// <summary>
    /// Writes this form's GetObjectData values to board.data. Nothing is written during
    /// deserialization or when the board folder cannot be created.
    /// </summary>
    public void SerializeBoard() {
        if (m_deserializing) {
            return;
        }

        if (PrepareDocumentSaveDirectory() == false) {
            return;
        }

        // Only an open board stamps the access time, so saving a closed board keeps the time of
        // its last use.
        if (IsOpening) {
            LastAccessDateTime = DateTime.Now;
        }

        FileStream fs = new FileStream(Path.Combine(DocumentSaveDirectory, "board.data"), FileMode.OpenOrCreate);
        BinaryFormatter bf = new BinaryFormatter();

        // OpenOrCreate does not truncate an existing file, so the length is cut to zero first.
        // Without this, a shorter payload would leave stale bytes from the previous save at the
        // end of the file.
        fs.SetLength(0);
        bf.Serialize(fs, this);
        fs.Close();
    }

    /// <summary>
    /// Replaces the list view's items with those read from every file in the content folder, in the
    /// order Directory.GetFiles returns them. A missing folder leaves the items as they are and
    /// m_loadedContent false, so the count getters keep returning the saved counts.
    /// </summary>
    public void LoadContent() {
        String[] paths;

        if (Directory.Exists(ContentSaveDirectory) == false) {
            return;
        }

        paths = Directory.GetFiles(ContentSaveDirectory);
        this.m_fileBoardListView.Items.Clear();
        foreach ( String path in paths) {
            LoadItem(path);
        }
        // The image list is reset once, after all items have been added, rather than once per
        // item.
        m_fileBoardListView.ResetImageList();

        m_loadedContent = true;
    }

    /// <summary>
    /// Rewrites the file of every item by index. Each file is named by the item's ID, so the item
    /// order in the list does not affect which file is written.
    /// </summary>
    public void SaveContent() {
        uint i;
        uint items;

        items = (uint) m_fileBoardListView.Items.Count;
        for (i = 0 ; i < items ; i++) {
            SaveItem(i);
        }
    }

    /// <summary>
    /// Reads image.data with the same binary-then-SOAP fallback as board.data. If both formatters
    /// fail, the image becomes null; if the list view had an image, the setter's save then deletes
    /// image.data.
    /// </summary>
    public void LoadBackgroundImage() {
        FileStream fs = null;
        Image image = null;

        String path;

        path = Path.Combine(DocumentSaveDirectory, "image.data");
        // When there is no image file, the current image is left unchanged.
        if (!File.Exists(path)) {
            return;
        }

        try {
            fs = new FileStream(path, FileMode.Open);
        } catch (System.Exception) {
            return;
        }

        IFormatter formatter;

        formatter = new BinaryFormatter();

        try {
            image = (Image) formatter.Deserialize(fs);
        } catch (System.Exception) {
            formatter = new SoapFormatter();
            fs.Seek(0, System.IO.SeekOrigin.Begin);
            try {
                image = (Image) formatter.Deserialize(fs);
            } catch (System.Exception) {
                image = null;
            }
        }

        fs.Close();

        ListViewBackgroundImage = image;
    }

    /// <summary>
    /// Keeps image.data in step with the current image: the file is deleted when there is no image
    /// and rewritten otherwise. File.Delete does nothing when the file is already absent.
    /// </summary>
    public void SaveBackgroundImage() {
        String path;

        if (PrepareDocumentSaveDirectory() == false) {
            return;
        }

        path = Path.Combine(DocumentSaveDirectory, "image.data");
        if (ListViewBackgroundImage == null) {
            File.Delete(path);
        } else {
            FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
            BinaryFormatter bf = new BinaryFormatter();

            // Truncated before writing for the same reason as board.data.
            fs.SetLength(0);
            bf.Serialize(fs, ListViewBackgroundImage);
            fs.Close();
        }
    }

    // シリアライズメソッド
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
        // When the window is minimized or maximized, Bounds holds the minimized or full-screen
        // rectangle, so RestoreBounds supplies the normal window rectangle instead. Whether the
        // window was maximized is stored separately under IsMaximized.
        if (WindowState != FormWindowState.Normal) {
            info.AddValue("Bounds", this.RestoreBounds);
        } else {
            info.AddValue("Bounds", this.Bounds);
        }
        // Every key written here is read back by name in the deserialization constructor, so
        // adding or renaming a key needs the same change there.
        info.AddValue("ID", ID);
        info.AddValue("Name", Name);
        info.AddValue("LastAccessDateTime", LastAccessDateTime);
        info.AddValue("NumberOfFiles", NumberOfFiles);
        info.AddValue("NumberOfDirectories", NumberOfDirectories);
        info.AddValue("LastFileID", LastFileID);
        info.AddValue("BackColor", ListViewBackColor);
        info.AddValue("BackgroundImageMagnification", ListViewBackgroundImageMagnification);
        info.AddValue("BackgroundImageOpaque", ListViewBackgroundImageOpaque);
        info.AddValue("BackgroundImageScaling", ListViewBackgroundImageScaling);
        info.AddValue("HideBlankSpace", ListViewHideBlankSpace);
        info.AddValue("IconSize", ListViewIconSize);
        info.AddValue("ShowIconPreview", ListViewShowIconPreview);
        info.AddValue("ItemFont", ListViewItemFont);
        info.AddValue("ItemForeColor", ListViewItemForeColor);
        info.AddValue("IconCleaningUpGridSize", ListViewIconCleaningUpGridSize);
        info.AddValue("CurrentSortingColumn", m_fileBoardListView.CurrentSortingColumn);
        info.AddValue("CurrentSortOrder", m_fileBoardListView.CurrentSortOrder);
        info.AddValue("ColumnsAttributes", m_fileBoardListView.ColumnsAttributes);
        info.AddValue("View", ListViewView);
        info.AddValue("IsOpening", IsOpening);
        info.AddValue("IsMaximized", WindowState == FormWindowState.Maximized);
    }

    /// <summary>
    /// Hides Form.Show, so it runs only when called through a Board reference. It marks the board
    /// open, shows the form, then saves so that IsOpening and the access time are recorded.
    /// </summary>
    public new void Show() {
        IsOpening = true;

        if (!m_created) {
            // For a deserialized board, a Manual start position makes the form keep the Bounds
            // restored from board.data instead of taking a default location.
            StartPosition = FormStartPosition.Manual;
        }

        base.Show();

        SerializeBoard();
    }

    /// <summary>
    /// Each board's folder is its decimal ID under a fixed subpath of the local application data
    /// folder; for example, ID 7 gives a folder named 7. The path does not depend on an instance,
    /// so the static code can probe for free IDs.
    /// </summary>
    public static String DocumentSaveDirectoryWithID(uint ID) {
        String boardid;

        boardid = ID.ToString();

        return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRIRITO Factory\\FileBoard\\DB1.0"), boardid);
    }

    #endregion

    /// <summary>
    /// Raised by the ListViewBackColor setter, and only when the color really changes.
    /// </summary>
    public event ListViewBackColorEventHandler ListViewBackColorChanged;

    protected void raise_ListViewBackColorChanged(object sender, ListViewBackColorEventArgs e) {
        // The delegate is copied to a local first, so a handler removed between the null check and
        // the call cannot cause a call through null.
        ListViewBackColorEventHandler handler = this.ListViewBackColorChanged;
        if (handler != null) {
            handler.Invoke(sender, e);
        }
    }

    public event ListViewBackgroundImageEventHandler ListViewBackgroundImageChanged;

    protected void raise_ListViewBackgroundImageChanged(object sender, ListViewBackgroundImageEventArgs e) {
        ListViewBackgroundImageEventHandler handler = this.ListViewBackgroundImageChanged;
        if (handler != null) {
            handler.Invoke(sender, e);
        }
    }

    /// <summary>
    /// Raised after a batch of items has been added or removed, carrying the refreshed file and
    /// directory counts.
    /// </summary>
    public event NumberOfItemsChangedEventHandler NumberOfItemsChanged;

    protected void raise_NumberOfItemsChanged(object sender, NumberOfItemsChangedEventArgs e) {
        NumberOfItemsChangedEventHandler handler = this.NumberOfItemsChanged;
        if (handler != null) {
            handler.Invoke(sender, e);
        }
    }

    /// <summary>
    /// Setup shared by all three constructors. It replaces the menu captions, forwards the form's
    /// Activated, ResizeBegin and ResizeEnd events to the list view, wires the list view's events
    /// to this form's handlers, resets the identity and state fields, and gives the list view an
    /// extra context menu.
    /// </summary>
    private void InitializeBoard() {
        InitializeMenuItems();

        this.Activated += new EventHandler(m_fileBoardListView.OnFormActivated);
        this.ResizeBegin += new EventHandler(m_fileBoardListView.OnFormResizeBegin);
        this.ResizeEnd += new EventHandler(m_fileBoardListView.OnFormResizeEnd);
        this.m_fileBoardListView.ItemAdded += new ItemEventHandler(OnFileBoardListViewItemAdded);
        this.m_fileBoardListView.ItemsFinishedAdding += new EventHandler(OnFileBoardListViewItemsFinishedAdding);
        this.m_fileBoardListView.ItemPropertyChanged += new ItemEventHandler(OnFileBoardListViewItemPropertyChanged);
        this.m_fileBoardListView.ItemRemoving += new ItemEventHandler(OnFileBoardListViewItemRemoving);
        this.m_fileBoardListView.ItemsFinishedRemoving += new EventHandler(OnFileBoardListViewItemsFinishedRemoving);
        this.m_fileBoardListView.SelectedIndexChanged += new EventHandler(OnFileBoardListViewSelectedIndexChanged);
        this.m_fileBoardListView.SizeChanged += new EventHandler(OnFileBoardListViewSizeChanged);
        this.m_fileBoardListView.BeforeLabelEdit += new LabelEditEventHandler(OnFileBoardListViewBeforeLabelEdit);
        this.m_fileBoardListView.AfterLabelEdit += new LabelEditEventHandler(OnFileBoardListViewAfterLabelEdit);
        this.m_fileBoardListView.ColumnClick += new ColumnClickEventHandler(OnFileBoardListViewColumnClick);
        this.m_fileBoardListView.ColumnReordered += new ColumnReorderedEventHandler(OnFileBoardListViewColumnReordered);
        this.m_fileBoardListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(OnFileBoardListViewColumnWidthChanged);
        this.m_fileBoardListView.DragDrop += new DragEventHandler(OnFileBoardListViewDragDrop);

        // UInt32.MaxValue marks a board with no ID yet; every constructor overwrites it
        // afterwards.
        ID = UInt32.MaxValue;
        LastAccessDateTime = DateTime.Now;
        m_numberOfFiles = 0;
        m_numberOfDirectories = 0;
        m_previousSize = Size.Empty;
        // True for a newly built board; only the deserialization constructor clears it.
        m_created = true;
        IsOpening = false;
        IsResizing = false;
        m_loadedContent = false;
        AppendedFileMenuItems = null;

        // When the system menu font is that Japanese font, the menu and the count label use it
        // too. The label is moved to sit just under the panel and made 2 pixels taller. Example:
        // the panel at Y 36 with height 345 puts the label at Y 381, 14 pixels high.
        if (SystemFonts.MenuFont.Name == "メイリオ") {
            // MS UI Gothicだと小さすぎて嫌なので、メイリオにしなければならなくなった時
            menuStrip.Font = new Font(SystemFonts.MenuFont.Name, 8.25f);
            this.countLabel.Font = new Font(SystemFonts.MenuFont.Name, countLabel.Font.Size);
            this.countLabel.Location = new System.Drawing.Point(countLabel.Location.X, panel.Size.Height + panel.Location.Y);
            this.countLabel.Size = new System.Drawing.Size(countLabel.Size.Width, countLabel.Size.Height + 2);
        }

        // This context menu item opens the same dialog as the View menu command by reusing its
        // click handler.
        ContextMenu defCMenu = new ContextMenu();
        defCMenu.Name = "a";
        MenuItem defCMenuItem = new MenuItem("表示オプション(&O)...");
        defCMenuItem.Click += new EventHandler(showViewOptionsToolStripMenuItem_Click);
        defCMenu.MenuItems.Add(defCMenuItem);
        m_fileBoardListView.DefaultAdditionalContextMenu = defCMenu;

        // Both are drawn from the state at this point; the list view is still empty, so the label
        // shows 0 objects.
        UpdateIcon();
        UpdateCountLabel();
    }

    /// <summary>
    /// Replaces the designer's placeholder captions with Japanese text; the character after &amp;
    /// becomes the access key.
    /// </summary>
    private void InitializeMenuItems() {
        fileToolStripMenuItem.Text = "ファイル(&F)";
        closeToolStripMenuItem.Text = "閉じる(&C)";
        exportBoardDataToolStripMenuItem.Text = "エクスポート(&E)...";
        addToolStripMenuItem.Text = "追加(&A)...";
        removeToolStripMenuItem.Text = "取り除く(&R)";
        editToolStripMenuItem.Text = "編集(&E)";
        undoToolStripMenuItem.Text = "元に戻す(&U)";
        redoToolStripMenuItem.Text = "やり直し(&R)";
        cutToolStripMenuItem.Text = "切り取り(&T)";
        copyToolStripMenuItem.Text = "コピー(&C)";
        pasteToolStripMenuItem.Text = "貼り付け(&P)";
        selectAllToolStripMenuItem.Text = "すべて選択(&A)";
        viewToolStripMenuItem.Text = "表示(&V)";
        fitToolStripMenuItem.Text = "ウィンドウ内に収める(&F)";
        stretchToFillToolStripMenuItem.Text = "ウィンドウ全体に伸縮させる(&T)";
        setMagnificationToolStripMenuItem.Text = "倍率を指定する(&M)";
        hideBlankSpaceToolStripMenuItem.Text = "余白を隠す(&B)";
        largeIconToolStripMenuItem.Text = "アイコン(&N)";
        tileToolStripMenuItem.Text = "並べて表示(&S)";
        listToolStripMenuItem.Text = "一覧(&L)";
        detailsToolStripMenuItem.Text = "詳細(&D)";
        cleanUpToolStripMenuItem.Text = "アイコンの整列(&C)";
        gridSizeToolStripMenuItem.Text = "グリッドの大きさ(&G)";
        iconGridSizeToolStripMenuItem.Text = "アイコン(&I)";
        smallGridSizeToolStripMenuItem.Text = "小(&S)";
        mediumGridSizeToolStripMenuItem.Text = "中(&M)";
        largeGridSizeToolStripMenuItem.Text = "大(&L)";
        showViewOptionsToolStripMenuItem.Text = "表示オプション(&O)...";
        helpToolStripMenuItem.Text = "ヘルプ(&H)";
        showHelpToolStripMenuItem.Text = "ヘルプを表示(&H)";
        aboutToolStripMenuItem.Text = "FileBoardについて(&A)";
    }

    /// <summary>
    /// Reads one item file with the same binary-then-SOAP fallback. A file that cannot be opened or
    /// read is skipped silently. AddItem's return value is used for the position refresh, not the
    /// deserialized object.
    /// </summary>
    private void LoadItem(String path) {
        FileBoardListViewItem item = null;
        FileStream fileStream = null;

        if (File.Exists(path)) {
            try {
                fileStream = new FileStream(path, FileMode.Open);
            } catch (System.Exception) {
                return;
            }

            IFormatter formatter;

            formatter = new BinaryFormatter();

            try {
                item = (FileBoardListViewItem) formatter.Deserialize(fileStream);
            } catch (System.Exception) {
                formatter = new SoapFormatter();
                fileStream.Seek(0, System.IO.SeekOrigin.Begin);
                try {
                    item = (FileBoardListViewItem) formatter.Deserialize(fileStream);
                } catch (System.Exception) {
                    item = null;
                }
            }

            fileStream.Close();

            if (item != null) {
                item = m_fileBoardListView.AddItem(item);
                item.RefreshPosition();
            }
        }
    }

    /// <summary>
    /// 特定のファイルをシリアライズします。ただし、index引数をfileBoardListView.Items[index]ののindex番目だとする。
    /// </summary>
    /// <param name="index"></param>
    private void SaveItem(uint index) {
        // Ignores an index out of range. Example: with 3 items, index 3 gives 3 < 4 and returns.
        if (m_fileBoardListView.Items.Count < index + 1) {
            return;
        }

        if (PrepareContentSaveDirectory() == false) {
            return;
        }

        FileBoardListViewItem saveObj = (FileBoardListViewItem) m_fileBoardListView.Items[(int) index];
        // The file name is the item's ID with a .data extension; for example, ID 12 gives 12.data.
        // Saving an item therefore always replaces its own earlier file.
        FileStream fs = new FileStream(Path.Combine(ContentSaveDirectory, Path.ChangeExtension(saveObj.ID.ToString(), "data")), FileMode.OpenOrCreate);
        BinaryFormatter bf = new BinaryFormatter();

        fs.SetLength(0);
        bf.Serialize(fs, saveObj);
        fs.Close();
    }

    /// <summary>
    /// 特定のファイルの内容を削除します。ただし、index引数をfileBoardListView.Items[index]ののindex番目だとする。
    /// </summary>
    /// <param name="index"></param>
    private void DeleteItemFile(uint index) {
        // Called from ItemRemoving while the item is still in Items, so the index still finds the
        // item's ID.
        if (m_fileBoardListView.Items.Count < index + 1) {
            return;
        }

        if (PrepareContentSaveDirectory() == false) {
            return;
        }

        String path;

        path = ((FileBoardListViewItem) m_fileBoardListView.Items[(int) index]).ID.ToString() + ".data";
        File.Delete(Path.Combine(ContentSaveDirectory, path));
    }

    /// <summary>
    /// 特定のファイルに該当するImageListのItemを削除します。ただし、index引数をfileBoardListView.Items[index]ののindex番目だとする。
    /// </summary>
    /// <param name="index"></param>
    private void DeleteImageListItem(uint index) {
        if (m_fileBoardListView.Items.Count < index + 1) {
            return;
        }

        // Removing one image shifts every later image down one slot, so items above the removed
        // index are decremented first to keep showing the same picture. Example: removing image 2
        // out of 0 to 4 turns indexes 3 and 4 into 2 and 3. Both image lists are changed alike, so
        // their indexes stay aligned. Every item file is rewritten afterwards.
        int imageIndex = m_fileBoardListView.Items[(int) index].ImageIndex;
        foreach (ListViewItem item in m_fileBoardListView.Items) {
            if (item.ImageIndex > imageIndex) {
                --item.ImageIndex;
            }
        }
        m_fileBoardListView.SmallImageList.Images.RemoveAt(imageIndex);
        m_fileBoardListView.LargeImageList.Images.RemoveAt(imageIndex);

        SaveContent();
    }

    /// <summary>
    /// Creates the board folder and then its content subfolder. It returns false if either cannot
    /// be created, and callers then skip their write.
    /// </summary>
    private bool PrepareContentSaveDirectory() {
        String path;

        if (PrepareDocumentSaveDirectory() == false) {
            return false;
        }

        path = ContentSaveDirectory;
        if (!Directory.Exists(path)) {
            try {
                Directory.CreateDirectory(path);
            } catch (System.Exception) {
                return false;
            }
        }

        return true;
    }

    private bool PrepareDocumentSaveDirectory() {
        String path;

        path = DocumentSaveDirectory;
        if (!Directory.Exists(path)) {
            try {
                Directory.CreateDirectory(path);
            } catch (System.Exception) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Copies the dialog's settings back only when the user presses OK. Each assignment goes
    /// through its property setter, so board.data is written once per setting, and the icon and
    /// image.data change only if the image or back color really differs.
    /// </summary>
    private void ShowViewOptions() {
        BoardSettings boardSettings = new BoardSettings(this);

        if (boardSettings.ShowDialog() == DialogResult.OK) {
            Color backColor;

            backColor = boardSettings.BackgroundColor;
            ListViewBackColor = backColor;
            ListViewBackgroundImage = boardSettings.BackImage;
            ListViewBackgroundImageMagnification = boardSettings.BackImageMagnification;
            ListViewBackgroundImageOpaque = boardSettings.ImageOpacity;
            ListViewBackgroundImageScaling = boardSettings.BackImageScale;
            ListViewHideBlankSpace = boardSettings.HideBlank;
            ListViewIconSize = (int) boardSettings.IconSize;
            ListViewShowIconPreview = boardSettings.ShowPreviewAsIcon;
            ListViewItemFont = boardSettings.BoardItemFont;

            Color itemForeColor;

            itemForeColor = boardSettings.BoardItemFontColor;
            ListViewItemForeColor = itemForeColor;
            ListViewView = boardSettings.BoardView;
        }
    }

    private void ShowHelp() {
        try {
            // Opens the bundled help page with the shell's default handler. Any failure to start
            // it is shown in a message box instead of propagating.
            Process.Start(Path.Combine(Application.StartupPath, "Help\\index.html"));
        } catch (System.Exception) {
            MessageBox.Show(this, "ヘルプの表示に失敗しました。\nヘルプファイルが失われている可能性があります。", "FileBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void ShowAbout() {
        // The dialog is modal and owned by this board; it is disposed as soon as it closes.
        using (About aboutForm = new About()) {
            aboutForm.ShowDialog(this);
        }
    }

    /// <summary>
    /// Builds the window icon at the current icon's size. With no background image it is a solid
    /// fill of the back color; otherwise the image is scaled to fit while keeping its aspect ratio
    /// and centered. Example: a 32x32 icon and a 200x100 image give magnification 0.5 and a
    /// rectangle at X 0, Y 8, 32 by 16.
    /// </summary>
    private void UpdateIcon() {
        Image image;

        Size iconSize;

        iconSize = Icon.Size;
        image = new Bitmap(iconSize.Width, iconSize.Height);
        using (Graphics imageGraphics = Graphics.FromImage(image)) {
            if (m_fileBoardListView.PlainBackgroundImage == null) {
                Brush brush;
                Rectangle rect;

                brush = new SolidBrush(ListViewBackColor);
                rect = new Rectangle(0, 0, iconSize.Width, iconSize.Height);
                imageGraphics.FillRectangle(brush, rect);
                brush.Dispose();
            } else {
                float magnification;
                Rectangle rect;

                rect = new Rectangle();
                // The longer side decides which dimension fills the icon. A square image takes the
                // else branch with magnification 1 and fills the whole icon.
                if (m_fileBoardListView.PlainBackgroundImage.Width > m_fileBoardListView.PlainBackgroundImage.Height) {
                    magnification = (float) m_fileBoardListView.PlainBackgroundImage.Height / (float) m_fileBoardListView.PlainBackgroundImage.Width;
                    rect.X = 0;
                    rect.Y = (int) (((double) iconSize.Height - (double) iconSize.Height * magnification) * 0.5);
                    rect.Width = iconSize.Width;
                    rect.Height = (int) ((double) iconSize.Height * magnification);
                } else {
                    magnification = (float) m_fileBoardListView.PlainBackgroundImage.Width / (float) m_fileBoardListView.PlainBackgroundImage.Height;
                    rect.X = (int) (((double) iconSize.Width - (double) iconSize.Width * magnification) * 0.5);
                    rect.Y = 0;
                    rect.Width = (int) ((double) iconSize.Width * magnification);
                    rect.Height = iconSize.Height;
                }
                imageGraphics.DrawImage(m_fileBoardListView.PlainBackgroundImage, rect);
            }
        }
        Icon = Icon.FromHandle(((Bitmap) image).GetHicon());
        image.Dispose();
    }

    private void UpdateCountLabel() {
        String labelContent;
        int selectedItems;

        // Shows the total when nothing is selected and the selection count otherwise. Example: 10
        // items with 3 selected shows 3.
        selectedItems = m_fileBoardListView.SelectedItems.Count;
        if (selectedItems == 0) {
            labelContent = String.Format("{0}個のオブジェクト", m_fileBoardListView.Items.Count);
        } else {
            labelContent = String.Format("{0}個のオブジェクトを選択", selectedItems);
        }

        this.countLabel.Text = labelContent;
    }

    /// <summary>
    /// Loads the shared setting again on each call and sets IsLimited to true exactly when
    /// Module1.eo returns false for the stored user name and license key. It runs on open, on every
    /// activation and after each drop.
    /// </summary>
    private void ResetListViewLimit() {
        FileBoardSetting setting = FileBoardSetting.LoadSetting();
        m_fileBoardListView.IsLimited = Module1.eo(setting.UserName, setting.LicenseKey) == false ? true : false;
    }

    /// <summary>
    /// Hides the list view behind a snapshot of itself while a layout-changing property is applied,
    /// so the user sees the old picture instead of intermediate redraws; EndUpdateListView hides
    /// the cover again. On first use the cover button is reparented and moved to the front of the
    /// z-order.
    /// </summary>
    private void BeginUpdateListView() {
        Bitmap image = null;

        if (m_coverPanel) {
            // まず、表示しているListViewのスクリーンショットを撮る
            if (!IsInitializing) {
                try {
                    image = new Bitmap(panel.Size.Width, panel.Size.Height);
                    m_fileBoardListView.DrawToBitmap(image, this.m_fileBoardListView.Bounds);
                } catch {
                    image = null;
                }
            }

            // 撮ったスクリーンショットをcoverButtonに表示して、表示しているListViewを隠す
            this.coverButton.Bounds = panel.Bounds;
            this.coverButton.BackColor = panel.BackColor;
            this.coverButton.BackgroundImage = image;
            if (this.coverButton.Parent != this) {
                this.Controls.Add(this.coverButton);
                // Index 0 puts the cover above the other controls in the same parent.
                this.Controls.SetChildIndex(this.coverButton, 0);
            }
            this.coverButton.Visible = true;
        } else {
            // まず、表示しているListViewのスクリーンショットを撮る
            if (!IsInitializing) {
                try {
                    image = new Bitmap(this.m_fileBoardListView.Size.Width, this.m_fileBoardListView.Size.Height);
                    this.m_fileBoardListView.DrawToBitmap(image, this.m_fileBoardListView.Bounds);
                } catch {
                    image = null;
                }
            }

            // 撮ったスクリーンショットをcoverButtonに表示して、表示しているListViewを隠す
            this.coverButton.Bounds = this.m_fileBoardListView.Bounds;
            this.coverButton.BackColor = this.m_fileBoardListView.BackColor;
            this.coverButton.BackgroundImage = image;
            if (this.coverButton.Parent != panel) {
                panel.Controls.Add(this.coverButton);
                panel.Controls.SetChildIndex(this.coverButton, 0);
            }
            this.coverButton.Visible = true;
        }
    }

    private void EndUpdateListView() {
        this.coverButton.Visible = false;
        this.coverButton.BackgroundImage = null;
    }

    #region 各種イベントハンドラ
    private void OnFileBoardListViewItemAdded(Object sender, ItemEventArgs e) {
        // e.Item is used as the item's index in Items. The new item's file is written only outside
        // initialization, because OpenBoard and LoadContent are at that moment reading items from
        // those same files.
        if (IsInitializing == false) {
            SaveItem((uint) e.Item);
        }
        UpdateCountLabel();
    }
    /// <summary>
    /// Runs once after a batch of adds: refreshes the counts, saves board.data and notifies
    /// listeners with the new counts. All of this is skipped during initialization, but the label
    /// is still updated.
    /// </summary>
    private void OnFileBoardListViewItemsFinishedAdding(Object sender, EventArgs e) {
        if (IsInitializing == false) {
            NumberOfFiles = m_fileBoardListView.NumberOfFiles;
            NumberOfDirectories = m_fileBoardListView.NumberOfDirectories;
            SerializeBoard();
            NumberOfItemsChangedEventArgs args;
            args = new NumberOfItemsChangedEventArgs(NumberOfFiles, NumberOfDirectories);
            raise_NumberOfItemsChanged(this, args);
        }
        UpdateCountLabel();
    }
    private void OnFileBoardListViewItemPropertyChanged(Object sender, ItemEventArgs e) {
        // Any property change on an item rewrites that item's file at once.
        SaveItem((uint) e.Item);
    }
    private void OnFileBoardListViewItemRemoving(Object sender, ItemEventArgs e) {
        // The order matters. DeleteImageListItem ends by rewriting every item file, including the
        // one being removed, so the file must be deleted after it or it would be recreated.
        DeleteImageListItem((uint) e.Item);
        DeleteItemFile((uint) e.Item);
    }
    /// <summary>
    /// Unlike the adding path, this runs even during initialization.
    /// </summary>
    private void OnFileBoardListViewItemsFinishedRemoving(Object sender, EventArgs e) {
        NumberOfFiles = m_fileBoardListView.NumberOfFiles;
        NumberOfDirectories = m_fileBoardListView.NumberOfDirectories;
        SerializeBoard();
        NumberOfItemsChangedEventArgs args;
        args = new NumberOfItemsChangedEventArgs(NumberOfFiles, NumberOfDirectories);
        raise_NumberOfItemsChanged(this, args);

        UpdateCountLabel();
    }
    private void OnFileBoardListViewSizeChanged(Object sender, EventArgs e) {
        // RightBottomSetterButtonの位置を調整
        this.rightBottomSetterButton.Location = new Point(this.m_fileBoardListView.Right - 1, this.m_fileBoardListView.Bottom - 1);
    }
    private void OnFileBoardListViewSelectedIndexChanged(Object sender, EventArgs e) {
        UpdateCountLabel();
    }
    private void OnFileBoardListViewBeforeLabelEdit(Object sender, LabelEditEventArgs e) {
        // Menu shortcuts are handled before the edit box sees the keys. They are cleared while a
        // label is edited so that Delete, Ctrl+Z, Ctrl+C and the others act on the text instead of
        // on the board.
        this.removeToolStripMenuItem.ShortcutKeys = Keys.None;
        this.redoToolStripMenuItem.ShortcutKeys = Keys.None;
        this.undoToolStripMenuItem.ShortcutKeys = Keys.None;
        this.cutToolStripMenuItem.ShortcutKeys = Keys.None;
        this.copyToolStripMenuItem.ShortcutKeys = Keys.None;
        this.pasteToolStripMenuItem.ShortcutKeys = Keys.None;
        this.selectAllToolStripMenuItem.ShortcutKeys = Keys.None;
    }
    private void OnFileBoardListViewAfterLabelEdit(Object sender, LabelEditEventArgs e) {
        // Restores the same keys that InitializeComponent assigns; the two places must stay in
        // sync.
        this.removeToolStripMenuItem.ShortcutKeys = Keys.Delete;
        this.redoToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.Y);
        this.undoToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.Z);
        this.cutToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.X);
        this.copyToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.C);
        this.pasteToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.V);
        this.selectAllToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.A);
    }
    private void OnFileBoardListViewColumnClick(Object sender, EventArgs e) {
        // Sorting, column order and column widths are among the values GetObjectData writes, so
        // each change saves board.data.
        SerializeBoard();
    }
    private void OnFileBoardListViewColumnReordered(Object sender, EventArgs e) {
        SerializeBoard();
    }
    private void OnFileBoardListViewColumnWidthChanged(Object sender, EventArgs e) {
        SerializeBoard();
    }
    private void OnFileBoardListViewDragDrop(Object sender, DragEventArgs e) {
        // A drop can add items, so the limit flag is reset afterwards.
        this.ResetListViewLimit();
    }
    #endregion

    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region プロパティ
    public uint ID {
        get {
            return m_ID;
        } set {
            m_ID = value;
        }
    }
    /// <summary>
    /// Setting it also sets the window title; for example, the name Work gives "Work - FileBoard".
    /// It hides the Name inherited from Control.
    /// </summary>
    public String Name {
        get {
            return m_Name;
        } set {
            m_Name = value;
            Text = value + " - " + "FileBoard";
        }
    }
    public ValueType LastAccessDateTime {
        get {
            return m_lastAccessDateTime;
        } set {
            m_lastAccessDateTime = value;
        }
    }
    /// <summary>
    /// Once content has been loaded, reading the value refreshes the cache from the list view.
    /// Before that it returns the value restored from board.data, so a board's counts can be read
    /// without loading its items.
    /// </summary>
    public uint NumberOfFiles {
        get {
            if (m_loadedContent) {
                m_numberOfFiles = this.m_fileBoardListView.NumberOfFiles;
            }
            return m_numberOfFiles;
        } private set {
            if (m_numberOfFiles != value) {
                m_numberOfFiles = value;
            }
        }
    }
    public uint NumberOfDirectories {
        get {
            if (m_loadedContent) {
                m_numberOfDirectories = this.m_fileBoardListView.NumberOfDirectories;
            }
            return m_numberOfDirectories;
        } private set {
            if (m_numberOfDirectories != value) {
                m_numberOfDirectories = value;
            }
        }
    }
    /// <summary>
    /// The value lives on the list view and is kept in board.data, so it survives reopening the
    /// board.
    /// </summary>
    public uint LastFileID {
        get {
            return this.m_fileBoardListView.LastFileID;
        } set {
            this.m_fileBoardListView.LastFileID = value;
        }
    }
    public Color ListViewBackColor {
        get {
            return m_fileBoardListView.BackColor;
        } set {
            // Acts only on a real change: the icon is redrawn, board.data is saved and
            // ListViewBackColorChanged is raised.
            if (m_fileBoardListView.BackColor != value) {
                m_fileBoardListView.BackColor = value;

                UpdateIcon();

                SerializeBoard();
                ListViewBackColorEventArgs args;
                args = new ListViewBackColorEventArgs(m_fileBoardListView.BackColor);
                raise_ListViewBackColorChanged(this, args);
            }
        }
    }
    public Image ListViewBackgroundImage {
        get {
            return m_fileBoardListView.PlainBackgroundImage;
        } set {
            // Image uses reference comparison, so a different Image object counts as a change even
            // when its pixels are the same. On a change the icon is redrawn, image.data is
            // rewritten (or deleted for null) and the event is raised. The image is kept in its
            // own file, not in board.data.
            if (m_fileBoardListView.PlainBackgroundImage != value) {
                m_fileBoardListView.PlainBackgroundImage = value;

                UpdateIcon();

                SaveBackgroundImage();
                ListViewBackgroundImageEventArgs args;
                args = new ListViewBackgroundImageEventArgs(m_fileBoardListView.PlainBackgroundImage);
                raise_ListViewBackgroundImageChanged(this, args);
            }
        }
    }
    public uint ListViewBackgroundImageMagnification {
        get {
            return m_fileBoardListView.BackgroundImageMagnification;
        } set {
            // Saves even when the value has not changed.
            m_fileBoardListView.BackgroundImageMagnification = value;
            SerializeBoard();
        }
    }
    public uint ListViewBackgroundImageOpaque {
        get {
            return m_fileBoardListView.BackgroundImageOpacity;
        } set {
            m_fileBoardListView.BackgroundImageOpacity = value;
            SerializeBoard();
        }
    }
    public BackgroundImageScaling ListViewBackgroundImageScaling {
        get {
            return m_fileBoardListView.BackgroundImageScaling;
        } set {
            // The list view's layout changes behind the snapshot cover. The hide-blank, icon size,
            // font and view setters below follow the same pattern.
            BeginUpdateListView();

            m_fileBoardListView.BackgroundImageScaling = value;

            SerializeBoard();

            EndUpdateListView();
        }
    }
    public bool ListViewHideBlankSpace {
        get {
            return m_fileBoardListView.HideBlankSpace;
        } set {
            BeginUpdateListView();

            m_fileBoardListView.HideBlankSpace = value;

            SerializeBoard();

            EndUpdateListView();
        }
    }
    public int ListViewIconSize {
        get {
            return m_fileBoardListView.IconSize;
        } set {
            BeginUpdateListView();

            m_fileBoardListView.IconSize = value;

            SerializeBoard();

            EndUpdateListView();
        }
    }
    public bool ListViewShowIconPreview {
        get {
            return m_fileBoardListView.ShowIconPreview;
        } set {
            m_fileBoardListView.ShowIconPreview = value;
            SerializeBoard();
        }
    }
    public Font ListViewItemFont {
        get {
            return m_fileBoardListView.ItemFont;
        } set {
            BeginUpdateListView();

            m_fileBoardListView.ItemFont = value;

            SerializeBoard();
            // Besides board.data, every item file is rewritten after the font changes.
            SaveContent();

            EndUpdateListView();
        }
    }
    public Color ListViewItemForeColor {
        get {
            return m_fileBoardListView.ItemForeColor;
        } set {
            m_fileBoardListView.ItemForeColor = value;

            SerializeBoard();
            // As with the font, every item file is rewritten along with board.data.
            SaveContent();
        }
    }
    public IconCleaningUpGridSize ListViewIconCleaningUpGridSize {
        get {
            return m_fileBoardListView.IconCleaningUpGridSize;
        } set {
            m_fileBoardListView.IconCleaningUpGridSize = value;
            SerializeBoard();
        }
    }
    public View ListViewView {
        get {
            return m_fileBoardListView.View;
        } set {
            BeginUpdateListView();

            m_fileBoardListView.View = value;

            SerializeBoard();

            EndUpdateListView();
        }
    }
    /// <summary>
    /// True from Show until OnClosed. It is stored in board.data, and while it is true each save
    /// refreshes LastAccessDateTime.
    /// </summary>
    public bool IsOpening {
        get {
            return this.m_opening;
        } private set {
            this.m_opening = value;
        }
    }
    private String ContentSaveDirectory {
        get {
            // Item files live in the content subfolder of the board's folder.
            return Path.Combine(DocumentSaveDirectory, "content");
        }
    }
    private String DocumentSaveDirectory {
        get {
            // Computed from ID on every read, so changing ID redirects all later saves and loads.
            return DocumentSaveDirectoryWithID(this.ID);
        }
    }
    private bool IsInitializing {
        get {
            return m_initializing;
        } set {
            m_initializing = value;
        }
    }
    private bool IsResizing {
        get {
            return m_resizing;
        } set {
            m_resizing = value;
        }
    }
    private ToolStripItem[] AppendedFileMenuItems {
        get {
            return m_appendedFileMenuItems;
        } set {
            m_appendedFileMenuItems = value;
        }
    }
    #endregion

    #region イベントメソッド
    protected override void OnActivated(EventArgs e) {
        // The limit flag is evaluated again each time the window is activated, before the base
        // class raises Activated.
        ResetListViewLimit();

        base.OnActivated(e);
    }

    protected override void OnResize(EventArgs e) {
        // Every size change is shown behind the snapshot cover. Saving here happens only for
        // changes made outside a drag, such as maximizing, because OnResizeEnd saves once when a
        // drag ends. Nothing is saved while initializing, for example when InitializeComponent
        // sets ClientSize or the deserialization constructor sets Bounds.
        BeginUpdateListView();

        base.OnResize(e);

        if (!IsResizing) {
            if (!this.IsInitializing) {
                this.SerializeBoard();
                this.SaveContent();
            }
        }
        EndUpdateListView();
    }

    protected override void OnResizeBegin(EventArgs e) {
        base.OnResizeBegin(e);

        IsResizing = true;
        this.m_previousSize = this.Size;
    }

    protected override void OnResizeEnd(EventArgs e) {
        BeginUpdateListView();

        base.OnResizeEnd(e);

        // board.data is saved after every drag, including plain moves, which raise the same begin
        // and end events. The item files are rewritten only when the size really changed.
        this.SerializeBoard();

        if (this.Size != this.m_previousSize) {
            this.SaveContent();
        }

        IsResizing = false;

        EndUpdateListView();
    }

    protected override void OnClosed(EventArgs e) {
        // A final save with IsOpening false records the board as closed. Because only open boards
        // stamp the time, LastAccessDateTime keeps the value from the last save made while the
        // board was open.
        IsOpening = false;

        this.SerializeBoard();

        base.OnClosed(e);
    }
    #endregion
}
}
