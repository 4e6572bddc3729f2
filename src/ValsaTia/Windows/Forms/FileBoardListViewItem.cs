/*
 * Represents one file, folder or drive root as an item of a WinForms ListView that can be placed
 * freely on a board, and keeps its place as a relative position that survives serialization and
 * resizing. The path drives everything: the constructor derives the label, RefreshFileAttributes
 * fills the detail columns and notices when the item appears or disappears, and RefreshIcon builds
 * preview or shell-icon bitmaps and writes them into the owner's small and large image lists at
 * the item's shared ImageIndex. A rename runs PrepareEdit before the label edit and ConcludeEdit
 * after it; ConcludeEdit checks the name, asks for confirmation and calls SetFileName to move the
 * file or relabel the drive. Positions flow from RelativePosition through UpdatePosition into the
 * pixel Position, and back through UpdateRelativePosition when the pixel Position is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Threading;
using System.Security;
using System.Collections;

namespace ValsaTia.Windows.Forms
{
	[Serializable()]
    public partial class FileBoardListViewItem : ListViewItem
    {
        /// <summary>
        /// Serialization constructor: Deserialize restores the fields and uses defaults for missing
        /// keys, and readiness to edit is never carried over.
        /// </summary>
        public FileBoardListViewItem(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);

            m_readyToEdit = false;
        }

        /// <summary>
        /// Builds an item for a file, folder or drive root. ListView is not set yet, so a
        /// RefreshIcon triggered by RefreshFileAttributes returns early, and the icon only appears
        /// after a later RefreshIcon once the item is in a list.
        /// </summary>
        public FileBoardListViewItem(string path)
        {
            m_iconSize = new Size(32, 32);
            // m_listViewSize is the reference area that relative positions are scaled against; it
            // is not read from the ListView.
            m_listViewSize = new Size(268, 242);
            m_relativePosition = new PointF(0.0f, 0.0f);

            this.ID = uint.MaxValue;
            this.Path = path;
            this.ShowPreview = false;

            m_readyToEdit = false;

            // Starts as existing, so RefreshFileAttributes calls RefreshIcon only if the path
            // turns out to be missing.
            m_exists = true;
            // A drive root shows its label and letter, e.g. "Data (D:)", instead of the empty name
            // GetFileName gives for "D:\".
            if (!this.IsVolume)
                base.Text = System.IO.Path.GetFileName(this.Path);
            else
                base.Text = this.VolumeDisplayName;

            RefreshFileAttributes();
        }

        /// <summary>
        /// Leaves Path null and sets no text or columns, for callers that fill the item in
        /// afterwards.
        /// </summary>
        public FileBoardListViewItem()
        {
            m_iconSize = new Size(32, 32);
            m_listViewSize = new Size(268, 242);
            m_relativePosition = new PointF(0.0f, 0.0f);

            this.ID = uint.MaxValue;
            this.Path = null;
            this.ShowPreview = false;

            m_readyToEdit = false;
            m_exists = true;
        }

        /// <summary>
        /// Renames the item on disk, or relabels the drive for a volume, then updates Path and the
        /// displayed text. Empty names and missing items are ignored. Exceptions from the move or
        /// the label change reach the caller, and ConcludeEdit catches them.
        /// </summary>
        public void SetFileName(string name)
        {
            if (!string.IsNullOrEmpty(name)){
                if (this.Exists)
                {
                    if (!this.IsVolume)
                    {
                        bool directory = this.IsDirectory;
                        bool ext = false;

                        if (!directory)
                        {
                            // A new extension can change the associated icon, so it is noted here
                            // and the bitmaps are rebuilt afterwards; folders never need this.
                            if (System.IO.Path.GetExtension(this.Path) != System.IO.Path.GetExtension(name))
                                ext = true;
                        }


                        // The new name stays in the same parent folder, so this renames the item
                        // and does not move it elsewhere.
                        string dstPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.Path), name);

                        if (!directory)
                            System.IO.File.Move(this.Path, dstPath);
                        else
                            System.IO.Directory.Move(this.Path, dstPath);

                        // Path changes only after the move succeeds, so a failed move leaves the
                        // item pointing at the old file.
                        this.Path = dstPath;
                        // Assigning through the Text property raises TextChangedInternally.
                        this.Text = name;

                        if (ext)
                        {
                            this.RefreshIcon();
                            this.Redraw();
                        }
                    }
                    else
                    {
                        // Only the drive letter is passed to DriveInfo, e.g. "C" from "C:\".
                        DriveInfo di = new DriveInfo(this.Path.Substring(0, 1));
                        di.VolumeLabel = name;

                        // Rebuilt from the new label so the display keeps the "label (C:)" form.
                        this.Text = this.VolumeDisplayName;
                    }
                }
            }
        }

        public void RefreshPosition()
        {
            this.UpdatePosition();
        }

        /// <summary>
        /// Rebuilds the small and large bitmaps and stores them in the owner's image lists at
        /// ImageIndex, or appends them when the item has no slot yet. One ImageIndex serves both
        /// lists, so the two lists must stay aligned. Nothing happens while the item is outside a
        /// ListView.
        /// </summary>
        public void RefreshIcon()
        {
            Bitmap largeBitmap = null, smallBitmap = null;

            if (this.ListView == null)
            {
                return;
            }
            // Previews are tried only for files; a path that is not a loadable image gives null
            // and falls back to its icon. The static m_showSmallPreview starts false, so the small
            // slot gets the icon.
            if (this.ShowPreview && !this.IsDirectory){
                if (m_showSmallPreview){
                    smallBitmap = this.PreviewBitmapWithSize(this.ListView.SmallImageList.ImageSize);
                }
                largeBitmap = this.PreviewBitmapWithSize(this.IconSize);
            }

            if (smallBitmap == null || largeBitmap == null)
            {
                // The shell icon of the path is tried first, and the generic application icon
                // below covers missing items and any extraction failure.
                if (this.Exists || this.IsAvailableVolume)
                {
                    if (smallBitmap == null)
                        smallBitmap = this.IconBitmapWithSize(this.ListView.SmallImageList.ImageSize, false);

                    if (largeBitmap == null)
                        largeBitmap = this.IconBitmapWithSize(this.IconSize, false);
                }

                if (smallBitmap == null)
                    smallBitmap = this.IconBitmapWithSize(this.ListView.SmallImageList.ImageSize, true);

                if (largeBitmap == null)
                    largeBitmap = this.IconBitmapWithSize(this.IconSize, true);

                // Missing items get the lost mark drawn over the fallback icon. The mark is loaded
                // once into a static field that all items share.
                if (!this.Exists && !this.IsAvailableVolume)
                {
                    if (m_lostBitmap == null)
                    {
                        System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                        m_lostBitmap = (Bitmap)(new System.Resources.ResourceManager("TorviLix.MyManagedResource", asm)).GetObject("LostMark");
                    }

                    Rectangle rect = new Rectangle();

                    // The mark is a centred square whose side is the shorter edge, e.g. a 48×32
                    // bitmap gets a 32×32 mark at X 8, Y 0.
                    int smallMarkSize = Math.Min(smallBitmap.Width, smallBitmap.Height);
                    rect.X = (smallBitmap.Width - smallMarkSize) / 2;
                    rect.Y = (smallBitmap.Height - smallMarkSize) / 2;
                    rect.Size = new Size(smallMarkSize, smallMarkSize);
                    Graphics smallG = Graphics.FromImage(smallBitmap);
                    smallG.CompositingQuality = CompositingQuality.GammaCorrected;
                    smallG.DrawImage(m_lostBitmap, rect);
                    smallG.Dispose();

                    int largeMarkSize = Math.Min(largeBitmap.Width, largeBitmap.Height);
                    rect.X = (largeBitmap.Width - largeMarkSize) / 2;
                    rect.Y = (largeBitmap.Height - largeMarkSize) / 2;
                    rect.Size = new Size(largeMarkSize, largeMarkSize);
                    Graphics largeG = Graphics.FromImage(largeBitmap);
                    largeG.CompositingQuality = CompositingQuality.GammaCorrected;
                    largeG.DrawImage(m_lostBitmap, rect);
                    largeG.Dispose();
                }
            }

            int index = -1;

            ImageList.ImageCollection smallIcons = this.ListView.SmallImageList.Images;
            // An existing slot is overwritten in place. Otherwise the bitmap is appended and its
            // index is assigned only after both lists are updated, so the large list sees the same
            // ImageIndex.
            if (this.ImageIndex != -1 && this.ImageIndex != smallIcons.Count)
            {
                if (smallBitmap != null)
                    smallIcons[this.ImageIndex] = smallBitmap;
                else
                    smallIcons[this.ImageIndex] = largeBitmap;
            }
            else
            {
                if (smallBitmap != null)
                    smallIcons.Add(smallBitmap);
                else
                    smallIcons.Add(largeBitmap);

                index = smallIcons.Count - 1;
            }

            // The large list gets the same choice between replacing and appending as the small
            // list.
            ImageList.ImageCollection largeIcons = this.ListView.LargeImageList.Images;
            if (this.ImageIndex != -1 && this.ImageIndex != largeIcons.Count)
            {
                if (largeBitmap != null)
                    largeIcons[this.ImageIndex] = largeBitmap;
                else
                    largeIcons[this.ImageIndex] = smallBitmap;
            }
            else
            {
                if (largeBitmap != null)
                    largeIcons.Add(largeBitmap);
                else
                    largeIcons.Add(smallBitmap);
            }

            if (index != -1)
                this.ImageIndex = index;

            // Ends by reapplying the stored relative position through UpdatePosition.
            this.RefreshPosition();
        }

        /// <summary>
        /// Fills the detail columns from the file system and rebuilds the icon when existence
        /// changed. Size and dates stay empty for missing items and drive roots.
        /// </summary>
        public void RefreshFileAttributes()
        {
            string size = "";
            string modificationDate = "";
            string creationDate = "";
            string accessDate = "";
            // Here existence includes available drive roots, the same test RefreshIcon uses before
            // adding the lost mark.
            bool exists = this.Exists || this.IsAvailableVolume;

            if (this.Exists && !this.IsVolume)
            {
                FileSystemInfo info;
                if (this.IsDirectory)
                {
                    info = new DirectoryInfo(this.Path);
                }
                else
                {
                    info = new FileInfo(this.Path);
                    // Length in kilobytes before Module1.RoundUp, e.g. 1536 bytes gives 1.5.
                    size = string.Format("{0} KB", Module1.RoundUp((float)((FileInfo)info).Length / 1024.0f));
                }
                modificationDate = info.LastWriteTime.ToString("yyyy/MM/dd H:mm");
                creationDate = info.CreationTime.ToString("yyyy/MM/dd H:mm");
                accessDate = info.LastAccessTime.ToString("yyyy/MM/dd H:mm");
            }

            // 列の順序: 名前, サイズ, 種類, 更新日時, 場所, 作成日時, アクセス日時
            string[] values = new string[] { size, this.TypeName, modificationDate, this.Location, creationDate, accessDate };
            // Sub-item 0 is the name, so six values need seven entries. Missing entries are added
            // empty, and later refreshes reuse the existing ones.
            while (this.SubItems.Count < values.Length + 1)
            {
                this.SubItems.Add("");
            }
            for (int i = 0; i < values.Length; i++)
            {
                this.SubItems[i + 1].Text = values[i];
            }
            // The keys let the Font and ForeColor setters find these two columns by name; before
            // the first refresh those lookups find nothing.
            this.SubItems[1].Name = "サイズ";
            this.SubItems[2].Name = "種類";

            // Comparing with the cached m_exists avoids rebuilding bitmaps on every refresh, so
            // the icon changes only when the item vanishes or reappears.
            if (exists != m_exists)
            {
                m_exists = exists;
                this.RefreshIcon();
            }
        }

        /// <summary>
        /// Returns a shell context menu for the path, or null when the file is missing and the path
        /// is not an available drive.
        /// </summary>
        public IContextMenu2 ContextMenu()
        {
            if (!this.Exists && !this.IsAvailableVolume)
            {
                return null;
            }

            return new ShellContextMenu(this.Path);
        }

        /// <summary>
        /// Called before a label edit starts. For drive roots the shown text is replaced by the raw
        /// volume label and saved in m_restoreText, so ConcludeEdit can put "label (C:)" back. A
        /// drive that is not ready stays not ready to edit.
        /// </summary>
        public void PrepareEdit()
        {
            if (!this.IsVolume)
            {
                m_readyToEdit = true;
            }
            else
            {
                DriveInfo di = new DriveInfo(this.Path.Substring(0, 1));
                if (!di.IsReady)
                {
                    m_readyToEdit = false;
                }
                else
                {
                    m_restoreText = base.Text;
                    base.Text = di.VolumeLabel;

                    m_readyToEdit = true;
                }
            }
        }
     
        /// <summary>
        /// Ends a label edit: checks the new name, asks for confirmation, renames through
        /// SetFileName, and sets e.CancelEdit whenever the ListView must not apply e.Label itself.
        /// m_readyToEdit ends false on every exit.
        /// </summary>
        public void ConcludeEdit(LabelEditEventArgs e)
        {
            // Mono の編集ボックスは Enter で終えた名前の末尾に改行を残す (.NET の名前に改行は入らない)
            string label = e.Label == null ? null : e.Label.TrimEnd('\r', '\n');

            if (this.IsVolume)
            {
                // For drives the label is compared with the raw volume label that PrepareEdit put
                // in place.
                if (!string.IsNullOrEmpty(label) && !base.Text.Equals(label))
                {
                    try
                    {
                        this.SetFileName(label);
                        // SetFileName already set the text to its display form, so the ListView is
                        // stopped from overwriting it with the bare label.
                        e.CancelEdit = true;
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;

                        MessageBox.Show(
                            message,
                            "名前の変更エラー",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        e.CancelEdit = true;
                        // The display form saved by PrepareEdit comes back after a failure or an
                        // unchanged label.
                        base.Text = m_restoreText;
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    base.Text = m_restoreText;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(label) && !base.Text.Equals(label))
                {
                    // Any invalid file-name character rejects the name, and the edit reopens so
                    // the user can correct it.
                    if (label.LastIndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
                    {
                        string message = "ファイル名には次の文字は使えません。\n\n\\ / : * ? \" < > |";

                        MessageBox.Show(
                            message,
                            "名前の変更エラー",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error
                            );

                        e.CancelEdit = true;
                        m_readyToEdit = false;

                        // beginedit in timer
                        TimerCallback callBeginEditDelegate = new TimerCallback(this.CallBeginEdit);
                        // One-shot timer, due at 0 with no period. It fires on a thread-pool
                        // thread, which is why CallBeginEdit marshals back to the ListView's
                        // thread.
                        new System.Threading.Timer(callBeginEditDelegate, null, 0, Timeout.Infinite);

                        return;
                    }
                    else
                    {
                        string message = string.Format(
                            "'{0}' のファイル名が '{1}' に変更されますがよろしいですか?\n\n'{0}' はフォルダ '{2}' 内にあります。",
                            System.IO.Path.GetFileName(this.Path),
                            label,
                            System.IO.Path.GetDirectoryName(this.Path)
                            );

                        // Declining the rename cancels the edit without reopening it.
                        if (MessageBox.Show(
                            message,
                            "名前の変更確認",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question
                            ) == DialogResult.No)
                        {
                            e.CancelEdit = true;
                            m_readyToEdit = false;
                            return;
                        }
                    }

                    bool directory = this.IsDirectory;

                    if (!directory)
                    {
                        // Declining an extension change reopens the edit rather than ending it.
                        if (System.IO.Path.GetExtension(this.Path) != System.IO.Path.GetExtension(label))
                        {
                            if (MessageBox.Show(
                                "拡張子を変更すると、ファイルが使えなくなる可能性があります。\n\n変更しますか?",
                                "名前の変更確認",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question
                                ) == DialogResult.No)
                            {
                                e.CancelEdit = true;
                                m_readyToEdit = false;

                                // beginedit in timer
                                TimerCallback callBeginEditDelegate = new TimerCallback(this.CallBeginEdit);
                                new System.Threading.Timer(callBeginEditDelegate, null, 0, Timeout.Infinite);

                                return;
                            }
                        }
                    }

                    try
                    {
                        this.SetFileName(label);
                        // 表示名は SetFileName が変えた。Mono では改行の残る e.Label で上書きさせない
                        e.CancelEdit = label != e.Label;
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;

                        MessageBox.Show(
                            message,
                            "名前の変更エラー",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        // After a failed rename the old name stays on screen.
                        e.CancelEdit = true;
                    }
                }
                else
                {
                    e.CancelEdit = true;
                }
            }
            m_readyToEdit = false;
        }

        #region Good Stuff

        /// <summary>
        /// Timer callback whose state argument is ignored. Invoke blocks the timer thread until
        /// BeginEditAfterEndEdit has run on the UI thread.
        /// </summary>
        protected void CallBeginEdit(object dummy)
        {
            this.ListView.Invoke(new BeginEditDelegate(this.BeginEditAfterEndEdit));
        }

        // Mono の ListView は取り消した編集を EndEdit の中の Application.DoEvents で終えるため、そこで始めた編集は
        // その EndEdit に打ち切られる。Mono では DoEvents が起こさない Idle まで待って編集を始める (.NET ではすぐ始める)
        internal void BeginEditAfterEndEdit()
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                this.BeginEdit();
                return;
            }
            // Declared before it is assigned so the handler can remove itself, which makes it run
            // on the first Idle only.
            EventHandler idle = null;
            idle = delegate
            {
                Application.Idle -= idle;
                this.BeginEdit();
            };
            Application.Idle += idle;
        }

        /// <summary>
        /// Turns RelativePosition into a pixel Position. Each axis maps -1..1 onto 0..ListViewSize,
        /// is clamped to that range, and is shifted by half the icon so the value marks the icon
        /// centre; X 0 with width 268 and a 32-pixel icon gives 134 − 16 = 118. Acts only on items
        /// in a ListView with AutoArrange off.
        /// </summary>
        protected void UpdatePosition()
        {
            // Index is -1 outside a ListView, which also keeps the ListView from being
            // dereferenced.
            if (this.Index != -1 && !this.ListView.AutoArrange){
                Point position = new Point();

                position.X = (int)((float)this.ListViewSize.Width * 
                    (this.RelativePosition.X + 1.0) * 0.5);
                position.Y = (int)((float)this.ListViewSize.Height * 
                    (this.RelativePosition.Y + 1.0) * 0.5);

                position.X = (position.X > 0) ? position.X : 0;
                position.X = (position.X < this.ListViewSize.Width) ? position.X : this.ListViewSize.Width;
                position.Y = (position.Y > 0) ? position.Y : 0;
                position.Y = (position.Y < this.ListViewSize.Height) ? position.Y : this.ListViewSize.Height;

                position.X = position.X - this.IconSize.Width / 2;
                position.Y = position.Y - this.IconSize.Height / 2;

                // Only the LargeIcon view is moved; in other views the relative value is kept but
                // the item does not move.
                if (this.ListView.View == System.Windows.Forms.View.LargeIcon)
                {
                    // OS? can't set well
                    base.Position = position;

                    // Gives up after ten attempts and leaves whatever position the ListView
                    // accepted.
                    int timeout = 0;
                    while (this.Position.Equals(position) == false){
                        base.Position = position;

                        if (++timeout == 10) 
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of UpdatePosition: the icon centre divided by ListViewSize, scaled to -1..1 and
        /// clamped. X 118 with a 32-pixel icon and width 268 gives 134/268·2 − 1 = 0.
        /// </summary>
        protected void UpdateRelativePosition(Point position)
        {
            m_relativePosition.X = (float)((double)(position.X + this.IconSize.Width / 2) / (float)m_listViewSize.Width * 2 - 1);
            m_relativePosition.Y = (float)((double)(position.Y + this.IconSize.Height / 2) / (float)m_listViewSize.Height * 2 - 1);

            m_relativePosition.X = (m_relativePosition.X > -1.0f) ? m_relativePosition.X : -1.0f;
            m_relativePosition.X = (m_relativePosition.X < 1.0f) ? m_relativePosition.X : 1.0f;
            m_relativePosition.Y = (m_relativePosition.Y > -1.0f) ? m_relativePosition.Y : -1.0f;
            m_relativePosition.Y = (m_relativePosition.Y < 1.0f) ? m_relativePosition.Y : 1.0f;
        }

        protected void Redraw()
        {
            if (this.ListView != null)
            {
                // The true argument makes RedrawItems only invalidate this item's row instead of
                // repainting at once.
                this.ListView.RedrawItems(this.Index, this.Index, true);
            }
        }

        /// <summary>
        /// Loads the file itself as an image and fits it to size; any load failure, such as a file
        /// that is not an image, returns null.
        /// </summary>
        protected Bitmap PreviewBitmapWithSize(Size size)
        {
            Bitmap bitmap = null;

            try
            {
                Bitmap ib = new Bitmap(this.Path);
                if (ib != null){
                    bitmap = FittingBitmapWithBitmap(ib, size);
                    // FittingBitmapWithBitmap returns its input when the sizes already match, so a
                    // copy is made before the loaded image is disposed.
                    if (bitmap == ib)
                        bitmap = new Bitmap(ib);
                    ib.Dispose();
                }
            }
            catch (Exception)
            {
                bitmap = null;
            }

            return bitmap;
        }

        /// <summary>
        /// Returns the icon associated with the path, or the generic application icon when generic
        /// is true, fitted to size; extraction errors give null.
        /// </summary>
        protected Bitmap IconBitmapWithSize(Size size, bool generic)
        {
            Bitmap bitmap = null;

            try
            {
                if (generic)
                    bitmap = SystemIcons.Application.ToBitmap();
                else
                    using (Icon icon = Icon.ExtractAssociatedIcon(this.Path))
                        bitmap = icon.ToBitmap();
            }
            catch (Exception)
            {
                return null;
            }

            return FittingBitmapWithBitmap(bitmap, size);
        }

        /// <summary>
        /// Replaces the image at ImageIndex and keeps every later image at its index: later entries
        /// are copied aside, the tail from ImageIndex on is removed, the new image is added and the
        /// copies are re-added. With 5 images and ImageIndex 2, entries 3 and 4 are saved, three
        /// are removed, and the list ends at 5 again. With no ImageIndex the image is just
        /// appended.
        /// </summary>
        protected void ReplaceIconInImageList(object icon, ImageList imageList)
        {
            ImageList.ImageCollection ic = imageList.Images;

            // リストから挿入位置以降の項目の配列を作る
            object[] shadows = null;
            int shadowsLength = 0;

            if (this.ImageIndex != -1)
            {
                int pos = 0;
                int count = ic.Count;

                shadowsLength = count - this.ImageIndex - 1;
                if (shadowsLength != 0)
                {
                    shadows = new object[shadowsLength];
                    IEnumerator ien = ic.GetEnumerator();
                    while (ien.MoveNext())
                    {
                        if (pos > this.ImageIndex)
                            shadows[pos - this.ImageIndex - 1] = ien.Current;

                        ++pos;
                    }
                }

                // remove items
                int insertionIndex = this.ImageIndex;
                if (insertionIndex < count)
                {
                    uint removeCount = (uint)(count - insertionIndex);
                    while (removeCount > 0u)
                    {
                        ic.RemoveAt(this.ImageIndex);
                        --removeCount;
                    }
                }
            }

            // add
            if (icon.GetType() == typeof(Icon))
                ic.Add((Icon)icon);
            else
                ic.Add((Bitmap)icon);

            for (int index = 0; index < shadowsLength; index++)
            {
                // Each entry is re-added with its own type, because the collection has separate
                // Add overloads for Icon and Bitmap.
                if (shadows[index].GetType() == typeof(Icon))
                {
                    ic.Add((Icon)shadows[index]);
                }
                else
                {
                    ic.Add((Bitmap)shadows[index]);
                }
            }
        }

        /// <summary>
        /// Scales a bitmap into size with its aspect ratio kept, centred with empty margins on the
        /// short axis; a 64×32 bitmap fitted to 32×32 is drawn 32×16 at Y 8. Returns the same
        /// instance when the sizes match, so callers cannot treat the result as a separate copy.
        /// </summary>
        protected static Bitmap FittingBitmapWithBitmap(Bitmap bitmap, Size size)
        {
            if (size.Equals(bitmap.Size))
                return bitmap;

            Bitmap newIconBitmap = new Bitmap(size.Width, size.Height);

            Rectangle rect = new Rectangle();
            rect.Location = new Point(0, 0);
            rect.Size = size;

            // A target wider than the source scales by height and centres horizontally; otherwise
            // it scales by width and centres vertically.
            if ((float)size.Width / (float)size.Height > (float)bitmap.Width / (float)bitmap.Height){
                float factor = (float)size.Height / (float)bitmap.Height;
                rect.Width = (int)((float)bitmap.Width * factor);
                rect.X = (size.Width - rect.Width) / 2;
            }
            else{
                float factor = (float)size.Width / (float)bitmap.Width;
                rect.Height = (int)((float)bitmap.Height * factor);
                rect.Y = (size.Height - rect.Height) / 2;
            }

            Graphics g = Graphics.FromImage(newIconBitmap);
            // Enlarging in both directions uses nearest-neighbour, which keeps pixel edges sharp;
            // every other case uses high-quality interpolation.
            if (size.Width > bitmap.Width && size.Height > bitmap.Height)
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            else
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

            g.DrawImage(bitmap, rect);

            return newIconBitmap;
        }

        /// <summary>
        /// Reports whether the icon has nonzero content outside its top-left 72×72 pixels. It
        /// redraws the icon through a threshold of 0 with that corner clipped out, shrinks the
        /// result to 2×2, and returns true unless the channels of all four sampled pixels sum to
        /// zero.
        /// </summary>
        protected static bool IsIconJumbo(Icon icon)
        {
            Bitmap bitmap = icon.ToBitmap();
            Bitmap newBitmap = new Bitmap(bitmap.Width, bitmap.Height);
            Graphics g = Graphics.FromImage(newBitmap);
            ImageAttributes ia = new ImageAttributes();
            ia.SetThreshold(0.0f);
            g.ExcludeClip(new Rectangle(0, 0, 72, 72));
            g.DrawImage(bitmap, new Rectangle() { Width = bitmap.Width, Height = bitmap.Height }, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, ia);
            Bitmap newBitmapNot = new Bitmap(2, 2);
            Graphics gg = Graphics.FromImage(newBitmapNot);
            gg.DrawImage(newBitmap, new Rectangle() { Width = 2, Height = 2 }, new Rectangle() { Width = newBitmap.Width, Height = newBitmap.Height }, GraphicsUnit.Pixel);
            Color pix = newBitmapNot.GetPixel(0, 0);
            int ret = (pix.A + pix.R + pix.G + pix.B);
            pix = newBitmapNot.GetPixel(1, 0);
            ret += (pix.A + pix.R + pix.G + pix.B);
            pix = newBitmapNot.GetPixel(0, 1);
            ret += (pix.A + pix.R + pix.G + pix.B);
            pix = newBitmapNot.GetPixel(1, 1);
            ret += (pix.A + pix.R + pix.G + pix.B);
            return ret != 0;
        }

        #region Serializable

        /// <summary>
        /// Starts from the same defaults as the constructors, then reads each key in its own try,
        /// so a missing or mistyped value keeps its default and does not fail the whole item.
        /// </summary>
        protected override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            base.Deserialize(info, context);

            m_iconSize = new Size(32, 32);
            m_listViewSize = new Size(268, 242);
            m_relativePosition = new PointF(0.0f, 0.0f);

            this.ID = uint.MaxValue;
            this.Path = null;
            this.ShowPreview = false;

            m_readyToEdit = false;
            m_exists = true;

            try
            {
                m_iconSize = (Size)(info.GetValue("IconSize", typeof(Size)));
            }
            catch (Exception) { }

            try
            {
                m_listViewSize = (Size)(info.GetValue("ListViewSize", typeof(Size)));
            }
            catch (Exception) { }

            try
            {
                // Goes through the property, which calls UpdatePosition; outside a ListView Index
                // is -1, so nothing moves.
                this.RelativePosition = (PointF)(info.GetValue("RelativePosition", typeof(PointF)));
            }
            catch (Exception) { }

            try
            {
                this.ID = info.GetUInt32("ID");
            }
            catch (Exception) { }

            try
            {
                this.Path = (string)(info.GetValue("Path", typeof(string)));
            }
            catch (Exception) { }

            try
            {
                this.ShowPreview = info.GetBoolean("ShowPreview");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes the same six keys that Deserialize reads, so the key names must match on both
        /// sides.
        /// </summary>
        protected override void Serialize(SerializationInfo info, StreamingContext context)
        {
            base.Serialize(info, context);

            info.AddValue("IconSize", this.IconSize);
            info.AddValue("ListViewSize", this.ListViewSize);
            info.AddValue("RelativePosition", this.RelativePosition);
            
            info.AddValue("ID", this.ID);
            info.AddValue("Path", this.Path);
            info.AddValue("ShowPreview", this.ShowPreview);
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Icon sizes and preview switches shared by all items; small previews start off, so small
        /// image slots get icons.
        /// </summary>
        static FileBoardListViewItem()
        {
            m_smallIconSize = new Size(16, 16);
            m_largeIconSize = new Size(32, 32);
            m_extraLargeIconSize = new Size(48, 48);

            m_showSmallPreview = false;
            m_fixSmallIconSize = true;
        }

        /// <summary>
        /// Hides ListViewItem.Position. A new pixel position is converted to RelativePosition and
        /// then reapplied through UpdatePosition, so the stored relative value wins and rounding
        /// can shift the item slightly.
        /// </summary>
        public new Point Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                Point oldPosition = this.Position;

                if (oldPosition.Equals(value) == false)
                {
                    base.Position = value;
                    this.UpdateRelativePosition(value);
                    this.UpdatePosition();
                }
            }
        }

        /// <summary>
        /// Set to uint.MaxValue by every constructor and by Deserialize unless a stored value
        /// exists.
        /// </summary>
        public uint ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        public string Path
        {
            get
            {
                return m_path;
            }
            set
            {
                m_path = value;
            }
        }

        /// <summary>
        /// Pixel position computed from RelativePosition the same way UpdatePosition does, without
        /// touching the ListView. The setter stores a new relative position but does not call
        /// UpdatePosition, so the item moves only at a later refresh.
        /// </summary>
        public Point IconViewPosition
        {
            get
            {
                Point position = new Point();
                position.X = (int)((float)this.ListViewSize.Width * 
                    (this.RelativePosition.X + 1.0) * 0.5);
                position.Y = (int)((float)this.ListViewSize.Height * 
                    (this.RelativePosition.Y + 1.0) * 0.5);

                position.X = (position.X > 0) ? position.X : 0;
                position.X = (position.X < this.ListViewSize.Width) ? position.X : this.ListViewSize.Width;
                position.Y = (position.Y > 0) ? position.Y : 0;
                position.Y = (position.Y < this.ListViewSize.Height) ? position.Y : this.ListViewSize.Height;

                position.X = position.X - this.IconSize.Width / 2;
                position.Y = position.Y - this.IconSize.Height / 2;

                return position;
            }
            set
            {
                PointF oldRelativePosition = this.RelativePosition;

                if (oldRelativePosition.Equals(value) == false)
                {
                    PointF newRelativePosition = new PointF();
                    newRelativePosition.X = (float)((double)(value.X + this.IconSize.Width / 2) / (float)m_listViewSize.Width * 2 - 1);
                    newRelativePosition.Y = (float)((double)(value.Y + this.IconSize.Height / 2) / (float)m_listViewSize.Height * 2 - 1);

                    newRelativePosition.X = (newRelativePosition.X > -1.0f) ? newRelativePosition.X : -1.0f;
                    newRelativePosition.X = (newRelativePosition.X < 1.0f) ? newRelativePosition.X : 1.0f;
                    newRelativePosition.Y = (newRelativePosition.Y > -1.0f) ? newRelativePosition.Y : -1.0f;
                    newRelativePosition.Y = (newRelativePosition.Y < 1.0f) ? newRelativePosition.Y : 1.0f;

                    m_relativePosition = newRelativePosition;
                }
            }
        }

        /// <summary>
        /// A new icon size re-runs UpdatePosition, because the pixel position is offset by half the
        /// icon.
        /// </summary>
        public Size IconSize
        {
            get
            {
                return m_iconSize;
            }
            set
            {
                Size oldIconSize = this.IconSize;

                if (oldIconSize.Equals(value) == false)
                {
                    m_iconSize = value;
                    this.UpdatePosition();
                }
            }
        }

        /// <summary>
        /// A new reference area re-runs UpdatePosition so the item keeps its relative place;
        /// relative X 0.5 on width 400 gives a centre at pixel 300.
        /// </summary>
        public Size ListViewSize
        {
            get
            {
                return m_listViewSize;
            }
            set
            {
                Size oldListViewSize = this.ListViewSize;

                if (oldListViewSize.Equals(value) == false)
                {
                    m_listViewSize = value;
                    this.UpdatePosition();
                }
            }
        }

        public bool ShowPreview
        {
            get
            {
                return m_showPreview;
            }
            set
            {
                m_showPreview = value;
            }
        }

        /// <summary>
        /// Parent folder for files and folders; for a drive root, its first two characters, e.g.
        /// "C:".
        /// </summary>
        public string Location
        {
            get
            {
                if (!this.IsVolume)
                    return System.IO.Path.GetDirectoryName(this.Path);
                else
                    return this.Path.Substring(0, 2);
            }
        }

        /// <summary>
        /// Fixed names for drives, folders and files without an extension; otherwise the extension
        /// without its dot in upper case, e.g. ".txt" gives "TXT" before the suffix.
        /// </summary>
        public string TypeName
        {
            get
            {
                if (this.IsVolume)
                    return "ローカル ディスク";

                if (this.IsDirectory)
                    return "ファイル フォルダー";

                string extension = System.IO.Path.GetExtension(this.Path);
                if (string.IsNullOrEmpty(extension))
                    return "ファイル";

                return string.Format("{0} ファイル", extension.Substring(1).ToUpper());
            }
        }

        /// <summary>
        /// Drive label with its letter, e.g. "Data (C:)". A drive that is not ready, or has an
        /// empty label, falls back to the type name; anything that is not a drive root gives null.
        /// </summary>
        public string VolumeDisplayName
        {
            get
            {
                string volume = null;

                if (!this.IsVolume)
                    return null;

                DriveInfo di = new DriveInfo(this.Path.Substring(0, 1));
                if (di.IsReady) 
                    volume = di.VolumeLabel;

                if (!string.IsNullOrEmpty(volume))
                    return string.Format("{0} ({1})", volume, this.Path.Substring(0, 2));

                string typeName = this.TypeName;
                if (!string.IsNullOrEmpty(typeName))
                    return string.Format("{0} ({1})", typeName, this.Path.Substring(0, 2));

                return null;
            }
        }

        /// <summary>
        /// True when the path exists and, for drives, when DriveInfo also reports the drive ready.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                if (!this.Exists)
                    return false;

                if (this.IsVolume && !new DriveInfo(this.Path.Substring(0, 1)).IsReady)
                    return false;

                return true;
            }
        }

        public bool IsReadyToEdit
        {
            get
            {
                return m_readyToEdit;
            }
        }

        /// <summary>
        /// Checked against the disk on every read, with IsDirectory choosing between File.Exists
        /// and Directory.Exists.
        /// </summary>
        public bool Exists
        {
            get
            {
                if (!this.IsDirectory)
                {
                    return System.IO.File.Exists(this.Path);
                }
                else
                {
                    return System.IO.Directory.Exists(this.Path);
                }
            }
        }

        /// <summary>
        /// Reads the attributes on every call; a missing path or any error counts as not a
        /// directory.
        /// </summary>
        public bool IsDirectory
        {
            get
            {
                try
                {
                    return (File.GetAttributes(this.Path) & FileAttributes.Directory) != 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True when the path equals its own root, e.g. "C:\" but not "C:\Users".
        /// </summary>
        public bool IsVolume
        {
            get
            {
                return this.Path == System.IO.Path.GetPathRoot(this.Path);
            }
        }

        /// <summary>
        /// Matches Path exactly against the logical drive strings, so the root must be written in
        /// that form, e.g. "C:\".
        /// </summary>
        public bool IsAvailableVolume
        {
            get
            {
                if (this.IsVolume)
                {
                    return Array.IndexOf(Directory.GetLogicalDrives(), this.Path) != -1;
                }

                return false;
            }
        }

        /// <summary>
        /// Write-only; sets the font on the item and on the size and type columns, found through
        /// the keys RefreshFileAttributes assigns.
        /// </summary>
        public new Font Font
        {
            set
            {
                base.Font = value;

                ListViewItem.ListViewSubItem subItem = this.SubItems["サイズ"];
                if (subItem != null)
                    subItem.Font = value;

                subItem = this.SubItems["種類"];
                if (subItem != null)
                    subItem.Font = value;
            }
        }

        /// <summary>
        /// Same pattern as Font, for the text colour.
        /// </summary>
        public new Color ForeColor
        {
            set
            {
                base.ForeColor = value;

                ListViewItem.ListViewSubItem subItem = this.SubItems["サイズ"];
                if (subItem != null)
                    subItem.ForeColor = value;

                subItem = this.SubItems["種類"];
                if (subItem != null)
                    subItem.ForeColor = value;
            }
        }

        /// <summary>
        /// Hides ListViewItem.Text so that assignments through it raise TextChangedInternally with
        /// the new and previous text, even when the value is unchanged; direct base.Text writes in
        /// this class raise nothing.
        /// </summary>
        public new string Text {

            get {
                return base.Text;
            }

            set {
                // The previous text is captured before base.Text is overwritten.
                TextChangedEventArgs e = new TextChangedEventArgs(value, base.Text);

                base.Text = value;

                raise_TextChangedInternally(this, e);
            }
        }

        #endregion

        #region Fields

        private TextChangedEventHandler m_textChangedInternally;

        private uint m_ID;
        private string m_path;
        private string m_restoreText;
        private bool m_readyToEdit;

        private Size m_iconSize;
        private Size m_listViewSize;
        private bool m_showPreview;

        /// <summary>
        /// Last known existence, which RefreshFileAttributes compares against to detect a file
        /// vanishing or reappearing.
        /// </summary>
        private bool m_exists;
        private bool m_volume;

        /// <summary>
        /// Lost mark, loaded on first need and shared by every item.
        /// </summary>
        private static Bitmap m_lostBitmap = null;

        /// <summary>
        /// Icon centre relative to ListViewSize, each axis running from -1 (left or top) through 0
        /// (middle) to 1 (right or bottom).
        /// </summary>
        private PointF m_relativePosition;

        private static Size m_smallIconSize;
        private static Size m_largeIconSize;
        private static Size m_extraLargeIconSize;

        private static bool m_showSmallPreview;
        private static bool m_fixSmallIconSize;

        /// <summary>
        /// The setter moves the item through UpdatePosition only when the value actually changes.
        /// </summary>
        private PointF RelativePosition
        {
            get
            {
                return m_relativePosition;
            }
            set
            {
                PointF oldRelativePosition = this.RelativePosition;

                if (oldRelativePosition.Equals(value) == false)
                {
                    m_relativePosition = value;
                    this.UpdatePosition();
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Handlers are combined and removed under the instance lock that the Synchronized
        /// attribute takes.
        /// </summary>
        public event TextChangedEventHandler TextChangedInternally
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {

                m_textChangedInternally = (TextChangedEventHandler)System.Delegate.Combine(m_textChangedInternally, value);

            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {

                m_textChangedInternally = (TextChangedEventHandler)System.Delegate.Remove(m_textChangedInternally, value);

            }
        }
        /// <summary>
        /// Signature used with Invoke to run BeginEditAfterEndEdit on the UI thread.
        /// </summary>
        protected delegate void BeginEditDelegate();

        protected void raise_TextChangedInternally(object sender, TextChangedEventArgs e)
        {

            // The delegate is copied first, so a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            TextChangedEventHandler handler = m_textChangedInternally;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion
    }
}
