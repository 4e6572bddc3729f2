/*
 * Drives a Board window and its FileBoardListView end to end. Most tests create a board, call menu
 * handlers and protected view methods by passing their names as strings, answer whatever dialog
 * appears, then check the items, the files on disk, the saved settings and the undo/redo state.
 * Several tests pin the trial limit of five files per board. The last test starts from the Library
 * window instead, to check the board menus that go through it. Each test closes the boards it
 * opened so the next one starts from fresh data.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using FileBoard;
using ValsaTia.Windows.Forms;
using Xunit;

public class BoardTests
{
    // Library の「新規作成」と同じく、ボードを作って表示する (ウィンドウ マネージャーがないのでアクティブにはならない)
    private static Board NewBoard()
    {
        // Fresh data comes first so that board IDs, saved settings and trial counts do not carry
        // over from an earlier test.
        Ui.FreshData();
        Board board = new Board("ボード");
        board.Show();
        return board;
    }

    private static FileBoardListViewItem Item(FileBoardListView view, int index)
    {
        return (FileBoardListViewItem)view.Items[index];
    }

    /// <summary>
    /// Positions may be off by one pixel after scaling or rounding, so each axis accepts expected-1
    /// to expected+1.
    /// </summary>
    private static void AssertNear(Point expected, Point actual)
    {
        Assert.InRange(actual.X, expected.X - 1, expected.X + 1);
        Assert.InRange(actual.Y, expected.Y - 1, expected.Y + 1);
    }

    [Fact]
    public void AddOpensTheFileDialogAndTheTrialStopsAtFiveFilesAndAFileAlreadyThereIsRefused()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        // The only window expected is the add-file dialog. Cancelling it must leave the view
        // empty.
        List<string> shown = Ui.Answering(DialogResult.Cancel, () => Ui.Click(board, "addToolStripMenuItem_Click"));
        Assert.Equal("ファイルを追加", Assert.Single(shown));
        Assert.Empty(view.Items);

        string a = Ui.TempFile("a.txt");
        Ui.Call(view, "AddFiles", new[] { a }, true);
        // Adding a path that is already on the board must raise exactly one message naming the
        // file, and no second item.
        List<string> said = Ui.Answering(DialogResult.OK, () => Ui.Call(view, "AddFiles", new[] { a }, true));
        Assert.Contains("'a.txt' は既に存在します", Assert.Single(said));

        string[] more = { Ui.TempFile("b.txt"), Ui.TempFile("c.txt"), Ui.TempFile("d.txt"), Ui.TempFile("e.txt"), Ui.TempFile("f.txt") };
        // The board holds one file, and these five would make six, so the whole batch is refused
        // with one trial message rather than added in part.
        said = Ui.Answering(DialogResult.OK, () => Ui.Call(view, "AddFiles", more, true));
        Assert.Contains("試用中は追加可能ファイル数が５つ", Assert.Single(said));
        // Four more files bring the board to exactly five, which the trial still allows.
        Ui.Call(view, "AddFiles", new[] { more[0], more[1], more[2], more[3] }, true);
        // At five files even the Add menu is refused, before any file dialog opens.
        said = Ui.Answering(DialogResult.OK, () => Ui.Click(board, "addToolStripMenuItem_Click"));
        Assert.Contains("試用中は追加可能ファイル数が５つ", Assert.Single(said));
        Assert.Equal(5, view.Items.Count);
        // Reopening by ID reads the saved board, so this checks that the count of five was saved
        // and is not only on screen.
        Assert.Equal(5u, Board.OpenBoard(board.ID).NumberOfFiles);
        board.Close();
    }

    [Fact]
    public void DroppedFilesAreAddedAndADraggedIconMovesAndTheMoveCanBeUndone()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        DataObject drop = new DataObject();
        drop.SetFileDropList(new StringCollection { Ui.TempFile("a.txt"), Ui.TempFile("b.txt") });
        // A drop of a file list with no drag in progress is expected to add both files as new
        // items.
        Ui.Call(view, "OnDragDrop", new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        Assert.Equal(2, view.Items.Count);

        FileBoardListViewItem item = Item(view, 0);
        view.DeselectAll();
        item.Selected = true;
        Point start = item.Position;
        DataObject drag = new DataObject();
        // The data carries the grab offset within the dragged icon, here 10,10 pixels from its
        // corner.
        drag.SetData("FileBoardListViewDraggedPosition", new Point(10, 10));
        Point target = view.PointToScreen(new Point(300, 200));
        // The flag is set only around the drop, as it would be for a drag that started in this
        // view, and is cleared straight after so later calls do not see a drag in progress.
        Ui.SetField(view, "m_dragging", true);
        Ui.Call(view, "OnDragDrop", new DragEventArgs(drag, 0, target.X, target.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        Ui.SetField(view, "m_dragging", false);
        // The icon is expected to move by the drop point minus the grab offset. With a drop at
        // 300,200 and an offset of 10,10, it moves by 290,190, so a start of 20,20 ends near
        // 310,210.
        AssertNear(new Point(start.X + 290, start.Y + 190), item.IconViewPosition);

        // Mono の ListView は自由な位置を持たず、元の位置に戻す移動は表示上は変わらない。取り消しが移動を戻したことを確かめる
        Ui.Click(board, "undoToolStripMenuItem_Click");
        // Moving an icon back to where it started cannot be seen on screen, so redo becoming
        // available is the proof that the undo reversed the move.
        Assert.True(view.CanRedo);
        board.Close();
    }

    [Fact]
    public void FilesDroppedFromAnotherProgramAreAddedWhereTheyAreDropped()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        // ほかのプログラムは FileDrop を string[] で渡す
        DataObject drop = new DataObject(DataFormats.FileDrop, new[] { Ui.TempFile("a.txt"), Ui.TempFile("b.txt") });
        Point at = new Point(200, 150);
        Ui.Input(view, at, "");
        Point screen = view.PointToScreen(at);
        // The effect starts as None so that the assertion below proves OnDragEnter itself chose
        // Copy.
        DragEventArgs e = new DragEventArgs(drop, 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
        Ui.Call(view, "OnDragEnter", e);
        Assert.Equal(DragDropEffects.Copy, e.Effect);
        Ui.Call(view, "OnDragDrop", e);

        Assert.Equal(2, view.Items.Count);
        Point first = Item(view, 0).IconViewPosition, second = Item(view, 1).IconViewPosition;
        // The two icons are expected to sit around the drop point. The midpoint of the first
        // icon's left edge and the second's right edge should equal it. With IconSize 32, first.X
        // 168 and second.X 200, (168+200+32)/2 = 200, matching at.X.
        AssertNear(at, new Point((first.X + second.X + view.IconSize) / 2, (first.Y + second.Y + view.IconSize) / 2));
        board.Close();
    }

    [Fact]
    public void RemoveAsksFirstAndUndoBringsTheFileBack()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        Ui.Call(view, "AddFiles", new[] { Ui.TempFile("a.txt") }, false);
        // The board keeps its own entry for each file in this content folder, so the folder
        // contents show whether the removal and the undo reached the disk.
        string content = Path.Combine(Board.DocumentSaveDirectoryWithID(board.ID), "content");
        Item(view, 0).Selected = true;

        // Answering No to the question naming the file must leave both the item and the content
        // entry in place.
        List<string> asked = Ui.Answering(DialogResult.No, () => Ui.Click(board, "removeToolStripMenuItem_Click"));
        Assert.Contains("'a.txt' をボードから取り除いてもよろしいですか", Assert.Single(asked));
        Assert.Single(view.Items);
        Ui.Answering(DialogResult.Yes, () => Ui.Click(board, "removeToolStripMenuItem_Click"));
        Assert.Empty(view.Items);
        // Removal with Yes must also clear the board's content entry, not just the item on screen.
        Assert.Empty(Directory.GetFiles(content));

        Ui.Click(board, "undoToolStripMenuItem_Click");
        Assert.Equal("a.txt", Item(view, 0).Text);
        // Undo must bring back both the item and its content entry.
        Assert.Single(Directory.GetFiles(content));
        board.Close();
    }

    [Fact]
    public void UndoAndRedoOfAnAddOfThreeFilesTwiceKeepsAllThree()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        Ui.Call(view, "AddFiles", new[] { Ui.TempFile("a.txt"), Ui.TempFile("b.txt"), Ui.TempFile("c.txt") }, false);

        // Two rounds catch an undo or redo that works once but loses files the second time.
        for (int i = 0; i < 2; i++)
        {
            Ui.Click(board, "undoToolStripMenuItem_Click");
            Assert.Empty(view.Items);
            Ui.Click(board, "redoToolStripMenuItem_Click");
            Assert.Equal(3, view.Items.Count);
        }
        // Changing the view and the icon size after the undo/redo rounds must not drop any of the
        // three items.
        Ui.Click(board, "largeIconToolStripMenuItem_Click");
        board.ListViewIconSize = 64;
        Assert.Equal(3, view.Items.Count);
        board.Close();
    }

    [Fact]
    public void SelectAllThenCopyAndPasteAddsTheFilesToAnotherBoard()
    {
        Board first = NewBoard();
        FileBoardListView view = Ui.View(first);
        Ui.Call(view, "AddFiles", new[] { Ui.TempFile("a.txt"), Ui.TempFile("b.txt") }, false);
        view.DeselectAll();
        Ui.Click(first, "selectAllToolStripMenuItem_Click");
        Assert.Equal(2, view.SelectedItems.Count);
        Ui.Click(first, "copyToolStripMenuItem_Click");

        // The second board is built directly, not through the Library, so no board-count trial
        // check takes part in the paste.
        Board second = new Board("二つ目");
        second.Show();
        Ui.Click(second, "pasteToolStripMenuItem_Click");

        Assert.Equal(2, Ui.View(second).Items.Count);
        first.Close();
        second.Close();
    }

    [Fact]
    public void DoubleClickOpensTheSelectedFile()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        // The script writes a marker file next to itself, using $0 (its own path), so the test can
        // see that opening the item ran it.
        string script = Ui.Script("open.sh", "touch \"$0.opened\"");
        Ui.Call(view, "AddFiles", new[] { script }, false);
        Item(view, 0).Selected = true;

        Ui.Call(view, "OnDoubleClick", EventArgs.Empty);

        // The file is launched in another process, so the test polls for the marker instead of
        // checking once.
        Assert.True(Ui.WaitFor(() => File.Exists(script + ".opened")));
        board.Close();
    }

    // 項目を選択してフォーカスし、F2 で編集ボックスを開く。項目の中央 (キーやクリックを送る位置) を返す
    private static Point PressF2(FileBoardListView view, FileBoardListViewItem item)
    {
        item.Selected = true;
        item.Focused = true;
        view.Focus();
        // The centre of the item bounds is where keys and clicks are sent. For bounds at 10,20
        // with size 80×60 it is 50,50.
        Point at = new Point(item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2);
        Ui.Input(view, at, "key F2");
        // Editing starts asynchronously after the key, so the test waits for it.
        Assert.True(Ui.WaitFor(() => view.IsEditing));
        return at;
    }

    // 開いている編集ボックスに名前を打ち、Enter で編集を終える
    private static void TypeName(FileBoardListView view, Point at, string name)
    {
        Ui.Input(view, at, "type " + name);
        Ui.Input(view, at, "key Return");
        // No assertion here, because some callers expect editing to open again after a refused
        // name.
        Ui.WaitFor(() => !view.IsEditing);
    }

    [Fact]
    public void F2RenamesTheFileOnDiskAfterAskingAndUndoRenamesItBack()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        string path = Ui.TempFile("a.txt");
        Ui.Call(view, "AddFiles", new[] { path }, false);
        FileBoardListViewItem item = Item(view, 0);
        Point at = PressF2(view, item);

        // Answering Yes accepts the rename confirmation raised when Enter ends the edit.
        List<string> asked = Ui.Answering(DialogResult.Yes, () => TypeName(view, at, "b.txt"));

        Assert.Contains("'a.txt' のファイル名が 'b.txt' に変更されますがよろしいですか", Assert.Single(asked));
        string renamed = Path.Combine(Path.GetDirectoryName(path), "b.txt");
        // The folder must then hold only b.txt, which shows the file on disk was renamed, not
        // copied.
        Assert.Equal(renamed, Assert.Single(Directory.GetFiles(Path.GetDirectoryName(path))));
        // The item must follow the new path as well as show the new text.
        Assert.Equal(renamed, item.Path);
        Assert.Equal("b.txt", item.Text);

        Ui.Click(board, "undoToolStripMenuItem_Click");
        // Undo must rename the file on disk back, not just restore the label.
        Assert.True(File.Exists(path));
        Assert.Equal("a.txt", item.Text);
        board.Close();
    }

    [Fact]
    public void RenameEditsAgainAfterABadCharacterOrARefusedExtensionChangeAndAClickOnTheSelectedItemEdits()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        string path = Ui.TempFile("a.txt");
        Ui.Call(view, "AddFiles", new[] { path }, false);
        Point at = PressF2(view, Item(view, 0));

        // A name containing '/' is refused with one message, and the edit box is expected to
        // reopen so the user can correct it.
        List<string> said = Ui.Answering(DialogResult.OK, () => TypeName(view, at, "x/y.txt"));
        Assert.Contains("ファイル名には次の文字は使えません", Assert.Single(said));
        Assert.True(Ui.WaitFor(() => view.IsEditing));

        // Every question is answered Yes except one that mentions the extension, which gets No.
        // The first question (the rename confirmation) is accepted, so asked[1] is the extension
        // warning.
        List<string> asked = Ui.Answering((form, text) => text.Contains("拡張子") ? DialogResult.No : DialogResult.Yes, () => TypeName(view, at, "a.md"));
        Assert.Contains("拡張子を変更すると", asked[1]);
        Assert.True(Ui.WaitFor(() => view.IsEditing));
        // Refusing the extension change must leave the original file on disk and reopen editing.
        Assert.True(File.Exists(path));
        Ui.Input(view, at, "key Escape");
        Assert.True(Ui.WaitFor(() => !view.IsEditing));

        // 選択済みの項目をもう一度ゆっくりクリックしても編集が始まる
        Ui.Input(view, at, "mousedown 1");
        Assert.True(Ui.WaitFor(() => view.IsEditing));
        Ui.Input(view, at, "mouseup 1");
        Ui.Input(view, at, "key Escape");
        Assert.True(Ui.WaitFor(() => !view.IsEditing));
        board.Close();
    }

    [Fact]
    public void TheFileMenuOffersExplorerAndRenameForTheFocusedFileAndExplorerGetsItsPath()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        string path = Ui.TempFile("a.txt");
        Ui.Call(view, "AddFiles", new[] { path }, false);
        Item(view, 0).Focused = true;
        // The script records its own arguments into a file next to itself, so it can stand in for
        // the Explorer launch.
        string explorer = Ui.Script("explorer.exe", "echo \"$@\" > \"$0.args\"");
        // Putting the script folder first on PATH, with ':' as the Unix separator, makes the
        // launch find this script before anything else.
        Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(explorer) + ":" + Environment.GetEnvironmentVariable("PATH"));

        ToolStripMenuItem file = Ui.Field<ToolStripMenuItem>(board, "fileToolStripMenuItem");
        // Opening the File menu with a focused item is expected to append the Explorer and Rename
        // entries as its last two items.
        Ui.Call(board, "fileToolStripMenuItem_DropDownOpened", file, EventArgs.Empty);
        ToolStripItemCollection items = file.DropDownItems;
        Assert.Equal("エクスプローラに表示(&W)", items[items.Count - 2].Text);
        Assert.Equal("名前の変更(&M)", items[items.Count - 1].Text);
        items[items.Count - 2].PerformClick();

        // The launch runs in another process, so the test waits until the argument file exists and
        // is no longer empty.
        Assert.True(Ui.WaitFor(() => File.Exists(explorer + ".args") && new FileInfo(explorer + ".args").Length > 0));
        // Explorer is expected to get a single "/select," argument followed by the full file path.
        Assert.Equal("/select," + path, File.ReadAllText(explorer + ".args").Trim());
        Ui.Call(board, "fileToolStripMenuItem_DropDownClosed", file, EventArgs.Empty);
        // Closing the menu must take the two added entries away again, leaving the four fixed
        // ones.
        Assert.Equal(4, file.DropDownItems.Count);
        board.Close();
    }

    [Fact]
    public void TheViewMenuSetsScalingBlankSpaceViewAndGridSize()
    {
        Board board = NewBoard();
        Ui.Click(board, "stretchToFillToolStripMenuItem_Click");
        Assert.Equal(BackgroundImageScaling.StretchToFillScaling, board.ListViewBackgroundImageScaling);
        Ui.Click(board, "setMagnificationToolStripMenuItem_Click");
        Assert.Equal(BackgroundImageScaling.SetMagnificationScaling, board.ListViewBackgroundImageScaling);
        Ui.Click(board, "fitToolStripMenuItem_Click");
        Assert.Equal(BackgroundImageScaling.FitScaling, board.ListViewBackgroundImageScaling);
        Ui.Click(board, "hideBlankSpaceToolStripMenuItem_Click");
        // The click is expected to leave blank space shown, which implies a fresh board starts
        // with it hidden.
        Assert.False(board.ListViewHideBlankSpace);

        Ui.Click(board, "tileToolStripMenuItem_Click");
        Assert.Equal(View.Tile, board.ListViewView);
        Ui.Click(board, "listToolStripMenuItem_Click");
        Assert.Equal(View.List, board.ListViewView);
        Ui.Click(board, "detailsToolStripMenuItem_Click");
        Assert.Equal(View.Details, board.ListViewView);
        Ui.Click(board, "largeIconToolStripMenuItem_Click");
        Assert.Equal(View.LargeIcon, board.ListViewView);

        Ui.Click(board, "smallGridSizeToolStripMenuItem_Click");
        Assert.Equal(IconCleaningUpGridSize.SmallGridSize, board.ListViewIconCleaningUpGridSize);
        Ui.Click(board, "iconGridSizeToolStripMenuItem_Click");
        Assert.Equal(IconCleaningUpGridSize.IconGridSize, board.ListViewIconCleaningUpGridSize);
        // Reopening the View menu must put the check mark on the grid size chosen last.
        Ui.Click(board, "viewToolStripMenuItem_DropDownOpened");
        Assert.True(Ui.Field<ToolStripMenuItem>(board, "iconGridSizeToolStripMenuItem").Checked);
        board.Close();
    }

    [Theory]
    [InlineData("tileToolStripMenuItem_Click")]
    [InlineData("listToolStripMenuItem_Click")]
    [InlineData("stretchToFillToolStripMenuItem_Click")]
    [InlineData("reopen")]
    [InlineData("narrow")]
    public void AfterAnIconIsMovedEveryLaterUpdateShowsAndClicksEveryFile(string step)
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        Ui.Call(view, "AddFiles", new[] { Ui.TempFile("a.txt"), Ui.TempFile("b.txt"), Ui.TempFile("c.txt") }, false);
        // アイコンのドラッグのドロップと同じく、最後のアイコンを最初のアイコンの前へ動かす
        Ui.Call(view, "MoveItems", new[] { Item(view, 2) }, new ValueType[] { new Point(0, 0) });
        // 表示の切り替えや背景の設定、開き直し、枠のドラッグでの縮小の後も、アイコンに戻しても、どの項目もその場所のクリックで選択される
        foreach (string each in new[] { step, "largeIconToolStripMenuItem_Click" })
        {
            // Reopening builds a new Board and view from the saved data, so the view variable has
            // to be fetched again.
            if (each == "reopen")
            {
                uint id = board.ID;
                board.Close();
                board = Board.OpenBoard(id);
                board.Show();
                view = Ui.View(board);
            }
            else if (each == "narrow")
            {
                // Resize begin and end surround the width change, as a drag of the window frame
                // would.
                Ui.Call(board, "OnResizeBegin", EventArgs.Empty);
                board.Width = 200;
                Ui.Call(board, "OnResizeEnd", EventArgs.Empty);
            }
            else
                Ui.Click(board, each);
            foreach (FileBoardListViewItem item in view.Items)
            {
                Point at = new Point(item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2);
                // The press and release come apart with a short pause, so each counts as a plain
                // click rather than a drag or double click.
                Ui.Input(view, at, "mousedown 1 sleep 0.2 mouseup 1");
                // Every item must be the only selected one after a click on its own centre. The
                // failure message names the step and the item.
                Assert.True(Ui.WaitFor(() => view.SelectedItems.Count == 1 && item.Selected), each + " " + item.Text);
            }
        }
        board.Close();
    }

    [Fact]
    public void CleanUpPutsIconsOnTheGrid()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        Ui.Call(view, "AddFiles", new[] { Ui.TempFile("a.txt"), Ui.TempFile("b.txt") }, false);
        Ui.Click(board, "largeGridSizeToolStripMenuItem_Click");
        int half = view.IconSize / 2;
        List<Point> before = new List<Point>();
        foreach (FileBoardListViewItem item in view.Items)
            before.Add(item.Position);

        Ui.Click(board, "cleanUpToolStripMenuItem_Click");

        for (int i = 0; i < before.Count; i++)
        {
            // The expected grid cell comes from rounding the icon centre to the nearest multiple
            // of 32, which is the step assumed for the large grid. With IconSize 32 (half = 16)
            // and X 50: (50+16)/32 + 0.5 = 2.56, so column 2.
            int column = (int)((before[i].X + half) / 32.0 + 0.5);
            int row = (int)((before[i].Y + half) / 32.0 + 0.5);
            // The expected corner is the cell point minus half the icon. For column 2 that is
            // (int)(64 - 0.1) - 16 = 47, and the one-pixel tolerance also accepts 48.
            AssertNear(new Point((int)(32.0 * column - 0.1f) - half, (int)(32.0 * row - 0.1f) - half), Item(view, i).IconViewPosition);
        }
        board.Close();
    }

    [Fact]
    public void TheViewOptionsDialogRefusesAMissingEmptyOrNonImageFile()
    {
        Board board = NewBoard();
        string notImage = Ui.TempFile("note.txt", "not a picture");
        using (BoardSettings dialog = new BoardSettings(board))
        {
            Ui.Field<RadioButton>(dialog, "m_radioBtnChange").Checked = true;
            TextBox name = Ui.Field<TextBox>(dialog, "m_textBoxImgFileName");
            List<string> said = new List<string>();
            // Three bad inputs are tried in turn: whitespace only, a missing path and a text file.
            // Each must keep the dialog open with DialogResult None.
            foreach (string file in new[] { " ", notImage + ".missing", notImage })
            {
                name.Text = file;
                said.AddRange(Ui.Answering(DialogResult.OK, () => Ui.Click(dialog, "btnOk_Click")));
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
            // One message per bad input is expected, in the same order as the inputs.
            Assert.Equal(new[] { "背景画像用ファイルを指定してください。", "指定されたファイルは存在しません。", "指定されたファイルは画像ファイルでない可能性があります。\n画像ファイルを指定してください。" }, said);

            // 一時保管場所に書き込めない
            string blocker = Path.Combine(Path.Combine(Path.GetTempPath(), "FileBoard_Temp"), board.ID.ToString());
            if (Directory.Exists(blocker))
                Directory.Delete(blocker, true);
            Directory.CreateDirectory(Path.GetDirectoryName(blocker));
            // Any folder left over at that path is deleted first, so the plain file can take its
            // place.
            File.WriteAllText(blocker, "");
            try
            {
                said = Ui.Answering(DialogResult.OK, () => Ui.Click(dialog, "btnOk_Click"));
            }
            finally
            {
                // The blocking file is removed even if the click throws, so it cannot break later
                // tests.
                File.Delete(blocker);
            }
            // The failure must produce one general error message, and the dialog must stay open.
            Assert.Equal("ファイル処理中にエラーが起きました。\n恐れ入りますが、もう一度やり直してください。", Assert.Single(said));
            Assert.Equal(DialogResult.None, dialog.DialogResult);
        }
        board.Close();
    }

    [Fact]
    public void TheViewOptionsDialogAppliesPictureOpacityMagnificationColourViewIconSizePreviewAndFontColour()
    {
        Board board = NewBoard();
        string picture = Path.Combine(Path.GetDirectoryName(Ui.TempFile("x")), "back.png");
        using (Bitmap bitmap = new Bitmap(40, 20))
            bitmap.Save(picture, ImageFormat.Png);

        // The options form is filled in while it is shown and confirmed with its own OK handler,
        // so every control value passes through the dialog's apply path.
        List<string> shown = Ui.Answering((form, text) =>
        {
            Ui.Field<RadioButton>(form, "m_radioBtnChange").Checked = true;
            Ui.Field<TextBox>(form, "m_textBoxImgFileName").Text = picture;
            Ui.Field<TrackBar>(form, "m_trackBarOpacity").Value = 40;
            Ui.Field<RadioButton>(form, "m_radioBtnSetMagnification").Checked = true;
            Ui.Field<TrackBar>(form, "m_trackBarImgMagnification").Value = 60;
            Ui.Field<PictureBox>(form, "m_pictureBoxBGColor").BackColor = Color.LightBlue;
            Ui.Field<RadioButton>(form, "m_rBtnDetails").Checked = true;
            Ui.Field<TrackBar>(form, "m_trackBarIconSize").Value = 32;
            Ui.Field<CheckBox>(form, "m_checkBoxPreview").Checked = true;
            Ui.Field<PictureBox>(form, "m_pictureBoxFontColor").BackColor = Color.Red;
            Ui.Click(form, "btnOk_Click");
            return DialogResult.OK;
        }, () => Ui.Click(board, "showViewOptionsToolStripMenuItem_Click"));

        // The dialog title is the board name followed by the options suffix.
        Assert.Equal("ボード - 表示オプション", Assert.Single(shown));
        Assert.Equal(new Size(40, 20), board.ListViewBackgroundImage.Size);
        // The opacity trackbar value is stored unchanged, 40 in and 40 out.
        Assert.Equal(40u, board.ListViewBackgroundImageOpaque);
        Assert.Equal(BackgroundImageScaling.SetMagnificationScaling, board.ListViewBackgroundImageScaling);
        // The magnification trackbar and the icon size trackbar do not store their raw values: 60
        // is expected to come out as 200, and 32 as 64.
        Assert.Equal(200u, board.ListViewBackgroundImageMagnification);
        Assert.Equal(Color.LightBlue.ToArgb(), board.ListViewBackColor.ToArgb());
        Assert.Equal(View.Details, board.ListViewView);
        Assert.Equal(64, board.ListViewIconSize);
        Assert.True(board.ListViewShowIconPreview);
        Assert.Equal(Color.Red.ToArgb(), board.ListViewItemForeColor.ToArgb());
        board.Close();
    }

    [Fact]
    public void APictureMagnifiedPastTheBoardOneWayAndShortOfItTheOtherScrollsAndTheBoardStaysIdle()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        string picture = Path.Combine(Path.GetDirectoryName(Ui.TempFile("x")), "tall.png");
        using (Bitmap bitmap = new Bitmap(300, 600))
            bitmap.Save(picture, ImageFormat.Png);
        int resizes = 0;
        // The handler counts resizes of the view. At the 100th it switches scaling to Fit, so a
        // layout loop that never stops ends the test instead of hanging it.
        view.Resize += delegate
        {
            // 終わらない再配置は、ウィンドウ内に収めるに切り替えて止める
            if (++resizes == 100)
                Ui.Click(board, "fitToolStripMenuItem_Click");
        };

        Ui.Answering((form, text) =>
        {
            Ui.Field<RadioButton>(form, "m_radioBtnChange").Checked = true;
            Ui.Field<TextBox>(form, "m_textBoxImgFileName").Text = picture;
            Ui.Field<RadioButton>(form, "m_radioBtnSetMagnification").Checked = true;
            Ui.Field<TrackBar>(form, "m_trackBarImgMagnification").Value = 55;
            Ui.Field<CheckBox>(form, "m_checkBoxHideBlank").Checked = false;
            Ui.Field<RadioButton>(form, "m_rBtnLargeIcon").Checked = true;
            Ui.Click(form, "btnOk_Click");
            return DialogResult.OK;
        }, () => Ui.Click(board, "showViewOptionsToolStripMenuItem_Click"));
        // The wait lasts a full second so that any repeated re-layout has time to show up in the
        // count.
        DateTime until = DateTime.Now.AddSeconds(1);
        Ui.WaitFor(() => DateTime.Now > until);

        // Ten resizes or fewer counts as the board having settled.
        Assert.InRange(resizes, 0, 10);
        Assert.Equal(BackgroundImageScaling.SetMagnificationScaling, board.ListViewBackgroundImageScaling);
        // The view must be 900 pixels high, 1.5 times the 600-pixel picture. The picture is taller
        // than the board, so the parent panel must show a vertical scroll bar.
        Assert.Equal(900, view.Height);
        Assert.True(((Panel)view.Parent).VerticalScroll.Visible);
        board.Close();
    }

    [Fact]
    public void TheDetailsColumnsShowSizeTypeDatesAndLocationAndSortBySize()
    {
        Board board = NewBoard();
        FileBoardListView view = Ui.View(board);
        string big = Ui.TempFile("big.txt", new string('x', 3000));
        string small = Ui.TempFile("small.log", "x");
        string folder = Path.GetDirectoryName(Ui.TempFile("x"));
        Ui.Call(view, "AddFiles", new[] { big, small, folder }, false);
        Ui.Click(board, "detailsToolStripMenuItem_Click");

        ListViewItem.ListViewSubItemCollection columns = Item(view, 0).SubItems;
        // 3000 bytes is about 2.93 KB, so the expected "3 KB" shows the size column does not cut
        // the value down to 2.
        Assert.Equal("3 KB", columns[1].Text);
        Assert.Equal("TXT ファイル", columns[2].Text);
        DateTime written = File.GetLastWriteTime(big);
        // The date column shows time only to the minute, so the expected value drops the seconds
        // and smaller parts. A write at 10:15:42 is compared with 10:15:00.
        Assert.Equal(written.AddTicks(-(written.Ticks % TimeSpan.TicksPerMinute)), DateTime.Parse(columns[3].Text));
        Assert.Equal(Path.GetDirectoryName(big), columns[4].Text);
        Assert.Equal("ファイル フォルダー", Item(view, 2).SubItems[2].Text);

        Ui.Call(view, "OnColumnClick", new ColumnClickEventArgs(1));
        // Sorting by the size column puts the folder first, then the 1-byte file, then the
        // 3000-byte file.
        Assert.Equal(new[] { folder, small, big }, new[] { Item(view, 0).Path, Item(view, 1).Path, Item(view, 2).Path });
        board.Close();
    }

    [Fact]
    public void EverythingIsRestoredWhenTheBoardReopens()
    {
        Board board = NewBoard();
        Ui.Call(Ui.View(board), "AddFiles", new[] { Ui.TempFile("a.txt") }, false);
        // Every setting below is changed from its default, so each restored value after reopening
        // proves it was saved.
        board.Bounds = new Rectangle(30, 40, 600, 450);
        board.ListViewBackgroundImage = new Bitmap(30, 10);
        board.ListViewBackColor = Color.LightGreen;
        board.ListViewBackgroundImageScaling = BackgroundImageScaling.SetMagnificationScaling;
        board.ListViewBackgroundImageMagnification = 150;
        board.ListViewBackgroundImageOpaque = 70;
        board.ListViewHideBlankSpace = false;
        board.ListViewIconSize = 64;
        board.ListViewItemForeColor = Color.Blue;
        board.ListViewIconCleaningUpGridSize = IconCleaningUpGridSize.MediumGridSize;
        board.ListViewView = View.Details;
        uint id = board.ID;
        board.Close();

        Board again = Board.OpenBoard(id);
        again.Show();
        // The name given at creation must survive the close and reopen.
        Assert.Equal("ボード", again.Name);
        Assert.Equal(new Rectangle(30, 40, 600, 450), again.Bounds);
        Assert.Equal(new Size(30, 10), again.ListViewBackgroundImage.Size);
        Assert.Equal(Color.LightGreen.ToArgb(), again.ListViewBackColor.ToArgb());
        Assert.Equal(BackgroundImageScaling.SetMagnificationScaling, again.ListViewBackgroundImageScaling);
        Assert.Equal(150u, again.ListViewBackgroundImageMagnification);
        Assert.Equal(70u, again.ListViewBackgroundImageOpaque);
        Assert.False(again.ListViewHideBlankSpace);
        Assert.Equal(64, again.ListViewIconSize);
        Assert.Equal(Color.Blue.ToArgb(), again.ListViewItemForeColor.ToArgb());
        Assert.Equal(IconCleaningUpGridSize.MediumGridSize, again.ListViewIconCleaningUpGridSize);
        Assert.Equal(View.Details, again.ListViewView);
        Assert.Equal("a.txt", Item(Ui.View(again), 0).Text);
        again.Close();
    }

    [Fact]
    public void HelpAboutAndCloseFromTheBoardMenus()
    {
        // This test starts from the Library, so the board can be found through its list entry and
        // the closing can be checked there.
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        ListViewItem entry = Ui.BoardList(library).Items[0];
        Board board = Ui.Handle(entry);
        Ui.Answering(DialogResult.OK, () => Ui.Click(board, "showHelpToolStripMenuItem_Click"));
        List<string> shown = Ui.Answering(DialogResult.OK, () => Ui.Click(board, "aboutToolStripMenuItem_Click"));
        Assert.Equal("FileBoardについて", Assert.Single(shown));

        // Closing from the board menu must hide the board, clear the entry's link to it and save
        // the board as not open.
        Ui.Click(board, "closeToolStripMenuItem_Click");

        Assert.False(board.Visible);
        Assert.Null(Ui.Handle(entry));
        Assert.False(((BoardInfo)BoardInfoCollection.Load().Items[0]).Open);
        library.Close();
    }
}
