/*
 * Checks FileBoard's sorting, undo and redo, view options, item placement, saved data and
 * missing-file rules against its internal types. Most of these types are not public, so they are
 * built or called through reflection, either directly or through the Ui helpers. Tests that save
 * settings or boards call Ui.FreshData first so that each one starts from an empty data folder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FileBoard;
using ValsaTia.FileBoard;
using ValsaTia.Windows.Forms;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Creates the non-public file comparer from the assembly that holds FileBoardListView, passing
    /// the column and order to its constructor.
    /// </summary>
    private static IComparer ItemComparer(int column, SortOrder order)
    {
        Type type = typeof(FileBoardListView).Assembly.GetType("ValsaTia.Windows.Forms.FileBoardListViewItemComparer");
        return (IComparer)Activator.CreateInstance(type, column, order);
    }

    /// <summary>
    /// Builds a Library row whose Tag is the non-public BoardData wrapping a BoardInfo. Only the
    /// name column has text, so the date and count orders asserted below can only come from that
    /// BoardInfo.
    /// </summary>
    private static ListViewItem BoardEntry(string name, DateTime lastAccessed, int folders, int files)
    {
        Type data = typeof(Library).GetNestedType("BoardData", BindingFlags.NonPublic);
        ListViewItem item = new ListViewItem(new[] { name, "", "" });
        item.Tag = Activator.CreateInstance(data, null, 1u, new BoardInfo(1, name, lastAccessed, folders, files, Color.White, false));
        return item;
    }

    [Fact]
    public void BoardFilesSortByKindBeforeNameBySizeInKilobytesAndByDate()
    {
        // The small file is 9 * 1024 bytes and named z, and the big file is 10 * 1024 bytes and
        // named a. This makes the name order and the size order disagree.
        string small = Ui.TempFile("z.txt", new string('x', 9 * 1024));
        string big = Ui.TempFile("a.txt", new string('x', 10 * 1024));
        // The small file is given the newer date, so the date order also disagrees with the size
        // order.
        File.SetLastWriteTime(small, new DateTime(2020, 5, 1, 9, 0, 0));
        File.SetLastWriteTime(big, new DateTime(2019, 5, 1, 9, 0, 0));
        FileBoardListViewItem smallItem = new FileBoardListViewItem(small);
        FileBoardListViewItem bigItem = new FileBoardListViewItem(big);
        // The folder entry is the file's own temporary directory, so it is sure to exist.
        FileBoardListViewItem folder = new FileBoardListViewItem(Path.GetDirectoryName(small));

        // In column 0, a.txt sorts before z.txt by name.
        Assert.True(ItemComparer(0, SortOrder.Ascending).Compare(bigItem, smallItem) < 0);
        // The folder sorts after a file in ascending order and before it in descending order, so
        // the ascending result is not simply turned around.
        Assert.True(ItemComparer(0, SortOrder.Ascending).Compare(folder, bigItem) > 0);
        Assert.True(ItemComparer(0, SortOrder.Descending).Compare(folder, bigItem) < 0);
        // 9216 bytes are shown as "9 KB".
        Assert.Equal("9 KB", smallItem.SubItems[1].Text);
        Assert.True(ItemComparer(1, SortOrder.Ascending).Compare(smallItem, bigItem) < 0);
        // In the size column the folder comes before any file.
        Assert.True(ItemComparer(1, SortOrder.Ascending).Compare(folder, smallItem) < 0);
        // In column 3, the 2020 file sorts after the 2019 file in ascending order.
        Assert.True(ItemComparer(3, SortOrder.Ascending).Compare(smallItem, bigItem) > 0);
        Assert.True(ItemComparer(3, SortOrder.Descending).Compare(smallItem, bigItem) < 0);
    }

    [Fact]
    public void LibraryBoardsSortByLastAccessByFoldersThenFilesAndByName()
    {
        Type type = typeof(Library).GetNestedType("ListViewItemComparer", BindingFlags.NonPublic);
        // The older board has 1 folder and 9 files, and the newer one has 2 folders and 0 files.
        // The count order therefore shows that folders are compared before files: 1 < 2 wins even
        // though 9 > 0.
        ListViewItem older = BoardEntry("b", new DateTime(2020, 1, 1), 1, 9);
        ListViewItem newer = BoardEntry("a", new DateTime(2021, 1, 1), 2, 0);

        IComparer byDate = (IComparer)Activator.CreateInstance(type, 1, SortOrder.Ascending);
        IComparer byCount = (IComparer)Activator.CreateInstance(type, 2, SortOrder.Ascending);
        IComparer byCountDown = (IComparer)Activator.CreateInstance(type, 2, SortOrder.Descending);
        IComparer byName = (IComparer)Activator.CreateInstance(type, 0, SortOrder.Ascending);
        Assert.True(byDate.Compare(older, newer) < 0);
        Assert.True(byCount.Compare(older, newer) < 0);
        Assert.True(byCountDown.Compare(older, newer) > 0);
        // By name, "b" sorts after "a".
        Assert.True(byName.Compare(older, newer) > 0);
    }

    [Fact]
    public void AnActionIsRevertedByItsOppositeAndMovesBetweenTheUndoAndRedoStacks()
    {
        // Add and Delete revert each other, while Move and Rename revert with their own type.
        Assert.Equal(ActionType.Delete, new ActionInfo(ActionType.Add, new ArrayList()).ReversionType);
        Assert.Equal(ActionType.Add, new ActionInfo(ActionType.Delete, new ArrayList()).ReversionType);
        Assert.Equal(ActionType.Move, new ActionInfo(ActionType.Move, new ArrayList()).ReversionType);
        Assert.Equal(ActionType.Rename, new ActionInfo(ActionType.Rename, new ArrayList()).ReversionType);

        // The constructor receives true.
        object actions = Activator.CreateInstance(typeof(FileBoardListView).Assembly.GetType("ValsaTia.FileBoard.ActionCollection"), true);
        ActionInfo first = new ActionInfo(ActionType.Add, new ArrayList());
        ActionInfo second = new ActionInfo(ActionType.Move, new ArrayList());
        Ui.Call(actions, "SaveAction", first);
        Ui.Call(actions, "SaveAction", second);
        Assert.Same(second, Ui.Call(actions, "GetActionInfoToUndo"));
        // Once the undone action is saved here, it moves from the undo side to the redo side.
        Ui.Call(actions, "SaveActionAfterUndoing", second);
        Assert.Same(first, Ui.Call(actions, "GetActionInfoToUndo"));
        Assert.Same(second, Ui.Call(actions, "GetActionInfoToRedo"));
        // Saving a new action empties what can be redone.
        Ui.Call(actions, "SaveAction", new ActionInfo(ActionType.Rename, new ArrayList()));
        Assert.Null(Ui.Call(actions, "GetActionInfoToRedo"));
    }

    [Theory]
    [InlineData(15u, 24)]
    [InlineData(60u, 64)]
    [InlineData(200u, 192)]
    [InlineData(400u, 32)]
    public void TheViewOptionsTrackBarsGiveBackTheBoardsMagnificationAndIconSize(uint magnification, int iconSize)
    {
        // Uses a fresh data folder so that creating a board does not touch earlier test data.
        Ui.FreshData();
        Board board = new Board("b");
        board.ListViewBackgroundImageMagnification = magnification;
        board.ListViewIconSize = iconSize;
        // The dialog must report the same magnification and icon size that the board holds.
        using (BoardSettings dialog = new BoardSettings(board))
        {
            Assert.Equal(magnification, dialog.BackImageMagnification);
            Assert.Equal((uint)iconSize, dialog.IconSize);
        }
        // The board is disposed only after the dialog that reads it has been disposed.
        board.Dispose();
    }

    [Fact]
    public void AnItemKeepsItsRelativePlaceWhenTheViewIsResized()
    {
        FileBoardListViewItem item = new FileBoardListViewItem(Ui.TempFile("a.txt"));
        item.ListViewSize = new Size(200, 100);
        item.IconViewPosition = new Point(34, 59);

        // Scaling the corner in proportion would give (68, 177). The expected point instead
        // matches keeping (x + 16, y + 16) at the same fraction of the view: 50/200 = 0.25 and
        // 75/100 = 0.75, so 0.25 * 400 - 16 = 84 and 0.75 * 300 - 16 = 209.
        item.ListViewSize = new Size(400, 300);

        Assert.Equal(new Point(84, 209), item.IconViewPosition);
    }

    [Fact]
    public void TheBoardListRefusesATypeItDoesNotExpect()
    {
        Ui.FreshData();
        BoardInfoCollection saved = new BoardInfoCollection();
        saved.Items.Add(new BoardInfo(3, "b", DateTime.Now, 0, 0, Color.White, true));
        saved.Save();
        Assert.Equal("b", ((BoardInfo)Assert.Single(BoardInfoCollection.Load().Items)).Name);

        // Adding an object that is not a BoardInfo makes the next load come back empty. This drops
        // the valid "b" entry as well.
        saved.Items.Add(new Version(1, 0));
        saved.Save();
        Assert.Empty(BoardInfoCollection.Load().Items);
    }

    [Fact]
    public void SettingsAreReadBackAndAnUnreadableFileGivesTheDefaults()
    {
        // The returned DB1.0 path is needed later to corrupt setting.xml.
        string db = Ui.FreshData();
        FileBoardSetting setting = FileBoardSetting.LoadSetting();
        // With no saved settings, LastBoardID starts at uint.MaxValue.
        Assert.Equal(uint.MaxValue, setting.LastBoardID);
        setting.LastBoardID = 7;
        setting.LibView = View.Tile;
        setting.LibraryLocation = new Point(5, 6);
        setting.SaveSetting();

        FileBoardSetting read = FileBoardSetting.LoadSetting();
        Assert.Equal(7u, read.LastBoardID);
        Assert.Equal(View.Tile, read.LibView);
        Assert.Equal(new Point(5, 6), read.LibraryLocation);

        // Text that is not valid XML must make LoadSetting fall back to the defaults rather than
        // throw.
        File.WriteAllText(Path.Combine(db, "setting.xml"), "broken");
        Assert.Equal(uint.MaxValue, FileBoardSetting.LoadSetting().LastBoardID);
    }

    [Fact]
    public void AMissingFileGetsTheLostMarkAndTheFileMenuSaysItIsNotFound()
    {
        Ui.FreshData();
        Board board = new Board("b");
        board.Show();
        FileBoardListView view = Ui.View(board);
        string path = Ui.TempFile("a.txt");
        // AddFiles is non-public and takes the paths plus a bool.
        Ui.Call(view, "AddFiles", new[] { path }, false);
        FileBoardListViewItem item = (FileBoardListViewItem)view.Items[0];
        // The item is focused so that MenuStripForFocusedFile builds its menu for this file.
        item.Focused = true;
        File.Delete(path);

        // Activating the form makes the view notice that the file has been deleted.
        view.OnFormActivated(board, EventArgs.Empty);

        Assert.False(Ui.Field<bool>(item, "m_exists"));
        Assert.NotNull(Ui.Field<Bitmap>(item, "m_lostBitmap"));
        // A missing file shows an empty size column.
        Assert.Equal("", item.SubItems[1].Text);
        // The menu for a lost file holds exactly one entry, and that entry is disabled.
        ToolStripItem entry = (ToolStripItem)Assert.Single(view.MenuStripForFocusedFile().Items);
        Assert.Equal("ファイルが見つかりません", entry.Text);
        Assert.False(entry.Enabled);
        board.Close();
    }
}
