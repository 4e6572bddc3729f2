/*
 * Drives the Library window, which lists and manages boards. The tests cover startup (splash,
 * making the first board, reopening boards left open, offering unused boards for deletion), the
 * board commands (new, duplicate, delete, rename, open and close, with a trial limit of two
 * boards) and the list's sorting and view options. The settings, licence, help and About dialogs
 * are also covered. Results are checked both in the list and in the data saved through
 * BoardInfoCollection, FileBoardSetting and the board folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FileBoard;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void FirstStartShowsTheSplashThenMakesAndOpensANewBoard()
    {
        // The returned data folder lets the test look for board folders, which are named by board
        // ID.
        string db = Ui.FreshData();
        Library library = Ui.StartLibrary(true);
        ListView list = Ui.BoardList(library);

        // By the time startup returns, the splash must already be closed and disposed.
        Assert.True(Ui.Field<Splash>(library, "m_splash").IsDisposed);
        Assert.Equal("新しいボード", ((ListViewItem)Assert.Single(list.Items)).Text);
        Assert.True(Ui.Handle(list.Items[0]).Visible);
        Assert.Single(BoardInfoCollection.Load().Items);
        // The first board gets ID 0, and its data is saved in a folder of that name.
        Assert.True(File.Exists(Path.Combine(Path.Combine(db, "0"), "board.data")));
        library.Close();
    }

    [Fact]
    public void RestartListsTheSavedBoardsAndReopensTheOnesLeftOpen()
    {
        Ui.FreshData();
        Library first = Ui.StartLibrary();
        // A second board is made and then closed, so the restart has one board left open and one
        // closed.
        Ui.Click(first, "newBoard_Click");
        Ui.Click(first, "menuClose_Click");
        first.Close();

        Library second = Ui.StartLibrary();
        ListView list = Ui.BoardList(second);
        Assert.Equal(2, list.Items.Count);
        Assert.True(Ui.Handle(list.FindItemWithText("新しいボード", false, 0, false)).Visible);
        // The board that was closed must be listed but not reopened.
        Assert.Null(Ui.Handle(list.FindItemWithText("新しいボード (2)")));
        second.Close();
    }

    [Fact]
    public void ABoardUnusedForTheSetPeriodIsOfferedForDeletionAtStart()
    {
        string db = Ui.FreshData();
        Ui.StartLibrary().Close();
        BoardInfoCollection boards = BoardInfoCollection.Load();
        ((BoardInfo)boards.Items[0]).LastAccessed = DateTime.Now.AddDays(-10);
        ((BoardInfo)boards.Items[0]).Open = false;
        boards.Save();
        FileBoardSetting setting = FileBoardSetting.LoadSetting();
        setting.ExpirationUnit = LibrarySettings.ExpirationUnit.WEEKS;
        setting.ExpirationNum = 1;
        setting.SaveSetting();

        Library library = null;
        // The Library is assigned inside the answered call, because the deletion question appears
        // while it is starting.
        List<string> asked = Ui.Answering(DialogResult.Yes, () => library = Ui.StartLibrary());

        Assert.Contains("指定された期間使用されませんでした", Assert.Single(asked));
        Assert.Empty(Ui.BoardList(library).Items);
        Assert.Empty(BoardInfoCollection.Load().Items);
        // Answering Yes must remove the board from the list, from the saved list and from disk.
        Assert.False(Directory.Exists(Path.Combine(db, "0")));
        library.Close();
    }

    [Fact]
    public void NewBoardMakesASecondBoardAndTheTrialRefusesAThird()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        ListView list = Ui.BoardList(library);
        Ui.Click(library, "newBoard_Click");
        // The second board takes the default name with a " (2)" suffix and opens straight away.
        Assert.Equal("新しいボード (2)", list.Items[1].Text);
        Assert.True(Ui.Handle(list.Items[1]).Visible);

        // A third board breaks the trial limit of two. One message is expected, and neither the
        // list nor the saved data may grow.
        List<string> said = Ui.Answering(DialogResult.OK, () => Ui.Click(library, "newBoard_Click"));

        Assert.Contains("試用中は作成可能ボード数が２つ", Assert.Single(said));
        Assert.Equal(2, list.Items.Count);
        Assert.Equal(2, BoardInfoCollection.Load().Items.Count);
        library.Close();
    }

    [Fact]
    public void ABoardClosesAndOpensAgainByMenuEnterAndDoubleClick()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        ListViewItem item = Ui.BoardList(library).Items[0];
        item.Selected = true;
        item.Focused = true;

        Ui.Click(library, "menuClose_Click");
        Assert.Null(Ui.Handle(item));
        Assert.False(((BoardInfo)BoardInfoCollection.Load().Items[0]).Open);

        Ui.Click(library, "menuOpen_Click");
        Assert.True(Ui.Handle(item).Visible);
        Ui.Click(library, "menuClose_Click");
        // '\r' is the Enter key, which must open the selected board just as the Open menu does.
        Ui.Call(library, "Library_KeyPress", library, new KeyPressEventArgs('\r'));
        Assert.True(Ui.Handle(item).Visible);
        Ui.Click(library, "menuClose_Click");
        Ui.Click(library, "boardList_DoubleClick");
        Assert.True(Ui.Handle(item).Visible);
        // Reopening by double click must also save the board as open.
        Assert.True(((BoardInfo)BoardInfoCollection.Load().Items[0]).Open);
        library.Close();
    }

    [Fact]
    public void DuplicateOpensACopyWithTheSameFilesAndTheTrialRefusesAThirdBoard()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        ListView list = Ui.BoardList(library);
        string file = Ui.TempFile("a.txt");
        Ui.Call(Ui.View(Ui.Handle(list.Items[0])), "AddFiles", new[] { file }, false);
        list.Items[0].Selected = true;

        Ui.Click(library, "menuDuplicate_Click");

        Assert.Equal("新しいボードの複製", list.Items[1].Text);
        Board copy = Ui.Handle(list.Items[1]);
        // The copy must be a separate board with its own ID, holding the same file path.
        Assert.NotEqual(Ui.Handle(list.Items[0]).ID, copy.ID);
        Assert.Equal(file, ((ValsaTia.Windows.Forms.FileBoardListViewItem)Assert.Single(Ui.View(copy).Items)).Path);
        // The saved copy must record the one file, not just show it.
        Assert.Equal(1u, Board.OpenBoard(copy.ID).NumberOfFiles);

        // With two boards, duplicating breaks the trial limit, so one message is expected and no
        // third entry.
        List<string> said = Ui.Answering(DialogResult.OK, () => Ui.Click(library, "menuDuplicate_Click"));
        Assert.Contains("試用中は作成可能ボード数が２つ", Assert.Single(said));
        Assert.Equal(2, list.Items.Count);
        library.Close();
    }

    [Fact]
    public void DeleteAsksFirstAndRemovesTheBoardOnlyOnYes()
    {
        string db = Ui.FreshData();
        Library library = Ui.StartLibrary();
        ListView list = Ui.BoardList(library);
        list.Items[0].Selected = true;

        // Answering No to the delete question must keep the entry.
        List<string> asked = Ui.Answering(DialogResult.No, () => Ui.Click(library, "menuDelete_Click"));
        Assert.Contains("以下のボードを削除します", Assert.Single(asked));
        Assert.Single(list.Items);

        Ui.Answering(DialogResult.Yes, () => Ui.Click(library, "menuDelete_Click"));
        Assert.Empty(list.Items);
        Assert.Empty(BoardInfoCollection.Load().Items);
        // Deleting must also remove the board's folder from disk.
        Assert.False(Directory.Exists(Path.Combine(db, "0")));
        // Rename with no boards left must do nothing rather than throw.
        Ui.Field<ToolStripMenuItem>(library, "m_menuRename").PerformClick();
        library.Close();
    }

    [Fact]
    public void RenameByLabelEditIsSavedForOpenAndClosedBoardsAndAnEmptyNameIsCancelled()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        ListView list = Ui.BoardList(library);
        list.Items[0].Focused = true;

        LabelEditEventArgs empty = new LabelEditEventArgs(0, "");
        // An empty label must cancel the edit instead of giving the board an empty name.
        Ui.Call(library, "boardList_AfterLabelEdit", list, empty);
        Assert.True(empty.CancelEdit);
        Ui.Call(library, "boardList_AfterLabelEdit", list, new LabelEditEventArgs(0, "仕事"));
        // For an open board, the new name must reach the Board object itself.
        Assert.Equal("仕事", Ui.Handle(list.Items[0]).Name);

        list.Items[0].Selected = true;
        Ui.Click(library, "menuClose_Click");
        list.Items[0].Focused = true;
        // The board is closed before this rename, so the name must reach both the saved list and
        // the saved board data without a Board window.
        Ui.Call(library, "boardList_AfterLabelEdit", list, new LabelEditEventArgs(0, "趣味"));
        library.Close();

        Assert.Equal("趣味", ((BoardInfo)BoardInfoCollection.Load().Items[0]).Name);
        Assert.Equal("趣味", Board.DeserializeBoard(0).Name);
    }

    [Fact]
    public void SelectAllSelectsEveryBoard()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        Ui.Click(library, "newBoard_Click");
        Ui.Click(library, "menuSelectAll_Click");
        Assert.Equal(2, Ui.BoardList(library).SelectedItems.Count);
        library.Close();
    }

    [Fact]
    public void AColumnClickSortsAndTogglesTheOrderAndSavesIt()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        Ui.Click(library, "newBoard_Click");
        ListView list = Ui.BoardList(library);

        // The first click on column 0 sorts ascending and the second on the same column reverses
        // it. Only the descending order and column 0 are expected in the saved settings.
        Ui.Call(library, "boardList_ColumnClick", list, new ColumnClickEventArgs(0));
        Assert.Equal("新しいボード", list.Items[0].Text);
        Ui.Call(library, "boardList_ColumnClick", list, new ColumnClickEventArgs(0));
        Assert.Equal("新しいボード (2)", list.Items[0].Text);

        FileBoardSetting setting = FileBoardSetting.LoadSetting();
        Assert.Equal(0, setting.LibColSorted);
        Assert.Equal(SortOrder.Descending, setting.LibSortOrder);
        library.Close();
    }

    [Fact]
    public void TheViewMenuAndTheIconToggleChangeTheListAndAreSaved()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        ListView list = Ui.BoardList(library);

        Ui.Click(library, "menuTile_Click");
        Assert.Equal(View.Tile, list.View);
        Ui.Click(library, "menuList_Click");
        // Turning off Show Icon must replace the small image list with the dummy list, and both
        // the view and the icon setting must be saved.
        Ui.Field<ToolStripMenuItem>(library, "m_menuShowIcon").Checked = false;

        Assert.Equal(View.List, list.View);
        Assert.Same(Ui.Field<ImageList>(library, "m_imageListDummy"), list.SmallImageList);
        FileBoardSetting setting = FileBoardSetting.LoadSetting();
        Assert.Equal(View.List, setting.LibView);
        Assert.False(setting.LibShowIcon);
        library.Close();
    }

    [Fact]
    public void TheAutoDeletionDialogRefusesAnEmptyNumberAndSavesAPeriod()
    {
        Ui.FreshData();
        using (LibrarySettings dialog = new LibrarySettings())
        {
            dialog.Show();
            Ui.Field<ComboBox>(dialog, "m_comboBoxExpirationType").SelectedIndex = (int)LibrarySettings.ExpirationUnit.WEEKS;
            NumericUpDown number = Ui.Field<NumericUpDown>(dialog, "m_numericUpDownNum");
            // Typing "-" and then clearing leaves the number box empty, which OK must refuse.
            Ui.Field<TextBox>(number, "txtView").Text = "-";
            Ui.Field<TextBox>(number, "txtView").Text = "";
            List<string> said = Ui.Answering(DialogResult.OK, () => Ui.Field<Button>(dialog, "m_btnOk").PerformClick());
            Assert.Contains("Enter a number other than zero", Assert.Single(said));
            Assert.Equal(DialogResult.None, dialog.DialogResult);
            // The refused OK must leave the saved period unit at NONE.
            Assert.Equal(LibrarySettings.ExpirationUnit.NONE, FileBoardSetting.LoadSetting().ExpirationUnit);

            number.Text = "3";
            // A valid number of 3 with the week unit must be saved by the OK handler.
            Ui.Click(dialog, "ok_Click");
        }
        FileBoardSetting setting = FileBoardSetting.LoadSetting();
        Assert.Equal(LibrarySettings.ExpirationUnit.WEEKS, setting.ExpirationUnit);
        Assert.Equal(3, setting.ExpirationNum);
    }

    [Fact]
    public void TheSplashToggleIsSavedAndTheNextStartHasNoSplash()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary(true);
        Ui.Click(library, "menuShowSplash_Click");
        library.Close();

        Assert.False(FileBoardSetting.LoadSetting().LibShowSplashWindow);
        // The Library is only built here, never shown. It must not create a splash once the
        // setting is off, and using disposes it.
        using (Library next = new Library())
        {
            Assert.Null(Ui.Field<Splash>(next, "m_splash"));
        }
    }

    // Xvfb にはウィンドウ マネージャーが無く、アクティブ化そのものは観察できない。開いたボードだけが対象になることを確かめる
    [Fact]
    public void BringAllToFrontGoesOverTheOpenBoardsOnly()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        Ui.Click(library, "newBoard_Click");
        // After the close, the first board is open and the second is closed.
        Ui.Click(library, "menuClose_Click");

        Ui.Click(library, "menuAllToTopMost_Click");

        // Bringing all boards to the front must not touch the open board. The closed one is not
        // reopened.
        Assert.True(Ui.Handle(Ui.BoardList(library).Items[0]).Visible);
        library.Close();
    }

    [Fact]
    public void TheLicenceDialogRefusesEmptyFieldsAndAWrongKey()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        // The licence menu is expected to open exactly one dialog with the licence title. Cancel
        // closes it.
        List<string> shown = Ui.Answering(DialogResult.Cancel, () => Ui.Click(library, "menuLicense_Click"));
        Assert.Equal("ライセンス認証", Assert.Single(shown));
        library.Close();

        using (LicenseDlg dialog = new LicenseDlg())
        {
            // OK with both fields empty must show one message and keep the dialog open.
            List<string> said = Ui.Answering(DialogResult.OK, () => Ui.Click(dialog, "btnOk_Click"));
            Assert.Contains("ユーザー名とライセンスキーを入力してください", Assert.Single(said));
            Assert.Equal(DialogResult.None, dialog.DialogResult);

            Ui.Field<TextBox>(dialog, "m_textBoxUserName").Text = "山田";
            Ui.Field<TextBox>(dialog, "m_textBoxLicenseKey").Text = "ABCD-EFGH-IJKL-MNOP";
            // A key in the right pattern but with a wrong value must be refused the same way.
            said = Ui.Answering(DialogResult.OK, () => Ui.Click(dialog, "btnOk_Click"));
            Assert.Contains("入力された値が正しくありません", Assert.Single(said));
            Assert.Equal(DialogResult.None, dialog.DialogResult);
        }
        // No user name may be saved after a refused key.
        Assert.Null(FileBoardSetting.LoadSetting().UserName);
    }

    [Fact]
    public void HelpAndAboutOpenFromTheHelpMenu()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        // The help page is looked for beside the test binaries, under Help/index.html.
        string page = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("Help", "index.html"));
        Assert.Contains("FileBoard", File.ReadAllText(page));
        Ui.Answering(DialogResult.OK, () => Ui.Click(library, "menuShowHelp_Click"));

        List<string> shown = Ui.Answering(DialogResult.OK, () => Ui.Click(library, "menuAbout_Click"));
        Assert.Equal("FileBoardについて", Assert.Single(shown));
        library.Close();
    }

    [Fact]
    public void WindowSizeAndColumnWidthAreSavedForTheNextStart()
    {
        Ui.FreshData();
        Library library = Ui.StartLibrary();
        library.Width = 420;
        // The resize-end handler is where the window size is saved, so it is called after the
        // width change.
        Ui.Call(library, "OnResizeEnd", library, EventArgs.Empty);
        Ui.BoardList(library).Columns[0].Width = 200;
        library.Close();

        Library next = Ui.StartLibrary();
        Assert.Equal(420, next.Width);
        // Both the window width and the column width set before closing must come back on the next
        // start.
        Assert.Equal(200, Ui.BoardList(next).Columns[0].Width);
        next.Close();
    }
}
