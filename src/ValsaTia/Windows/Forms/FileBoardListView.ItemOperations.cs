/*
 * Adds, removes, moves and renames file items on the board, and also handles the clipboard,
 * selection, grid clean-up and column reset. Public entry points (the dialog, paste, drop, undo
 * and redo) funnel into the protected AddFiles, RemoveItems, MoveItems and RenameItems. These
 * change Items, raise the item events and record an ActionInfo in ActionCollection. The shared
 * m_undoing and m_redoing flags, set by Undo and Redo around PerformAction, decide whether a
 * record is saved as a new action or through the after-undo or after-redo save. Each record keeps
 * the state needed to replay it: a path, an ID, a previous position or an old name.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace ValsaTia.Windows.Forms
{
	public partial class FileBoardListView : ListView
	{
		/// <summary>
		/// Adds each path not already on the board at the position with the same index in
		/// positions, so positions must have at least as many entries as filePaths. It selects only
		/// the new items and records one Add action listing their paths and IDs. A path that
		/// matches an existing item is skipped without a message. A path repeated inside filePaths
		/// is also skipped, because the first copy is already in Items when the second is checked.
		/// </summary>
		protected void AddFiles(Array filePaths, Array positions)
		{
			// Clears the earlier selection, so afterwards the selection is just the items added by
			// this call.
			DeselectAll();
			ArrayList actionItems = new ArrayList(filePaths.Length);
			int count = filePaths.Length;
			for (int i = 0; i < count; i++)
			{
				string text = (string)filePaths.GetValue(i);
				bool exists = false;
				foreach (FileBoardListViewItem existingItem in Items)
				{
					if (text == existingItem.Path)
					{
						exists = true;
						break;
					}
				}
				if (exists)
				{
					continue;
				}
				FileBoardListViewItem fileBoardListViewItem = new FileBoardListViewItem(text);
				// IDs count up from LastFileID. The constructor seeds LastFileID with
				// uint.MaxValue, so the first item gets 0, and the counter restarts at 0 whenever
				// it stands at MaxValue.
				if (LastFileID != uint.MaxValue)
				{
					uint id = LastFileID + 1;
					LastFileID = id;
					fileBoardListViewItem.ID = id;
				}
				else
				{
					fileBoardListViewItem.ID = 0u;
					LastFileID = 0u;
				}
				// Items.Add returns the item it stored, and the following settings are applied to
				// that instance.
				fileBoardListViewItem = (FileBoardListViewItem)Items.Add(fileBoardListViewItem);
				fileBoardListViewItem.Font = ItemFont;
				fileBoardListViewItem.ForeColor = ItemForeColor;
				fileBoardListViewItem.IconSize = new Size(IconSize, IconSize);
				fileBoardListViewItem.ListViewSize = this.ClientSize;
				fileBoardListViewItem.ShowPreview = ShowIconPreview;
				fileBoardListViewItem.Selected = true;
				fileBoardListViewItem.RefreshIcon();
				// Position is set only after the item is in the list and its icon size and client
				// size are known.
				fileBoardListViewItem.Position = (Point)positions.GetValue(i);
				// Hooks in-place renames so that OnItemTextChangedInternally records them as
				// Rename actions. RemoveItems unhooks the handler again.
				fileBoardListViewItem.TextChangedInternally += OnItemTextChangedInternally;
				raise_ItemAdded(this, new ItemEventArgs(fileBoardListViewItem.Index));
				// Only the path and ID are kept, with no old name and an empty position. That is
				// enough for FindItemForAction to locate the item later.
				ValsaTia.FileBoard.ActionItemInfo item = new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, fileBoardListViewItem.ID, null, Point.Empty);
				actionItems.Add(item);
			}
			// Positions are re-applied to every item on the board, not only the new ones, once all
			// additions are done.
			foreach (FileBoardListViewItem addedItem in Items)
			{
				addedItem.RefreshPosition();
			}
			raise_ItemsFinishedAdding(this, new EventArgs());
			// When every path was a duplicate, nothing is recorded, although ItemsFinishedAdding
			// has already been raised.
			if (actionItems.Count == 0)
			{
				return;
			}
			ValsaTia.FileBoard.ActionInfo actionInfo = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Add, actionItems);
			// In normal use a new action is pushed. During Undo or Redo the record goes through
			// the after-undo or after-redo save instead. RemoveItems, MoveItems, CleanUp and the
			// rename handler use the same three-way routing.
			if (!m_undoing && !m_redoing)
			{
				ActionCollection.SaveAction(actionInfo);
			}
			else if (m_undoing)
			{
				ActionCollection.SaveActionAfterUndoing(actionInfo);
			}
			else
			{
				ActionCollection.SaveActionAfterRedoing(actionInfo);
			}
		}

		/// <summary>
		/// Entry point for drops and pastes. It enforces the trial limit, sets duplicates aside and
		/// shifts the group of positions so that the centre of their bounding box lands on the
		/// mouse, or on the control's centre when atCenter is set. It then keeps the group inside
		/// the client area and passes the new paths to the two-argument overload. Duplicates are
		/// reported in a single message after the add.
		/// </summary>
		protected void AddFiles(Array filePaths, Array positions, bool atCenter)
		{
			if (filePaths.Length == 0)
			{
				return;
			}
			// When IsLimited is set, the board may hold at most five items. The whole batch is
			// refused if it would pass that limit, and duplicates count too, because this check
			// runs before they are filtered out.
			if (IsLimited && Items.Count + filePaths.Length > 5)
			{
				MessageBox.Show("試用中は追加可能ファイル数が５つになっております。\n\nライセンスの認証を行うと、この制限は解除されます。", "追加", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			Point clientMouseLocation;
			if (atCenter)
			{
				clientMouseLocation = new Point(this.Size.Width / 2, this.Size.Height / 2);
			}
			else
			{
				clientMouseLocation = this.PointToClient(Control.MousePosition);
			}
			Point point;
			Point topLeft;
			Point bottomRight;
			Point center = default(Point);
			int count = filePaths.Length;
			ArrayList newPaths = new ArrayList(count);
			ArrayList duplicatePaths = new ArrayList(count);
			ArrayList newPositions = new ArrayList(count);
			// The bounding box is seeded from the first position whether or not that first path
			// turns out to be new.
			point = (Point)positions.GetValue(0);
			topLeft = point;
			bottomRight = point;
			FileBoardListViewItem firstDuplicateItem = null;
			for (int i = 0; i < count; i++)
			{
				string text = (string)filePaths.GetValue(i);
				FileBoardListViewItem existingItem = null;
				foreach (FileBoardListViewItem item in Items)
				{
					if (text == item.Path)
					{
						existingItem = item;
						break;
					}
				}
				// Only the first duplicate item is remembered; its Text names the file when
				// exactly one duplicate was found.
				if (existingItem != null)
				{
					duplicatePaths.Add(text);
					if (firstDuplicateItem == null)
					{
						firstDuplicateItem = existingItem;
					}
					continue;
				}
				point = (Point)positions.GetValue(i);
				newPaths.Add(text);
				newPositions.Add(point);
				if (point.X < topLeft.X)
				{
					topLeft.X = point.X;
				}
				if (point.Y < topLeft.Y)
				{
					topLeft.Y = point.Y;
				}
				if (point.X > bottomRight.X)
				{
					bottomRight.X = point.X;
				}
				if (point.Y > bottomRight.Y)
				{
					bottomRight.Y = point.Y;
				}
			}
			// Example: new positions (0,0) and (40,20) give topLeft (0,0), bottomRight (40,20) and
			// center (20,10).
			center.X = (bottomRight.X + topLeft.X) / 2;
			center.Y = (bottomRight.Y + topLeft.Y) / 2;
			// If centring on the mouse would push the left edge below 0, the target is moved so
			// that topLeft lands on x = 0. Example: center.X 20, topLeft.X 0 and mouse X 5 give a
			// shift of -15, so the target X becomes 20.
			int shiftX = clientMouseLocation.X - center.X;
			if (topLeft.X + shiftX < 0)
			{
				clientMouseLocation.X = center.X - topLeft.X;
			}
			int shiftY = clientMouseLocation.Y - center.Y;
			if (topLeft.Y + shiftY < 0)
			{
				clientMouseLocation.Y = center.Y - topLeft.Y;
			}
			Size clientSize = this.ClientSize;
			Size spread = default(Size);
			spread.Width = bottomRight.X - topLeft.X;
			spread.Height = bottomRight.Y - topLeft.Y;
			// A group wider than the client area is centred horizontally. Otherwise, if its right
			// edge would pass the client width, roomRight works out to clientSize.Width -
			// bottomRight.X, and the target then puts bottomRight exactly on the right edge.
			if (spread.Width > clientSize.Width)
			{
				clientMouseLocation.X = clientSize.Width / 2;
			}
			else if (clientMouseLocation.X - center.X + bottomRight.X > clientSize.Width)
			{
				int roomRight = clientMouseLocation.X - clientMouseLocation.X - bottomRight.X + clientSize.Width;
				clientMouseLocation.X = center.X + roomRight;
			}
			// The same rule is applied vertically against the client height.
			if (spread.Height > clientSize.Height)
			{
				clientMouseLocation.Y = clientSize.Height / 2;
			}
			else if (clientMouseLocation.Y - center.Y + bottomRight.Y > clientSize.Height)
			{
				int roomBelow = clientMouseLocation.Y - clientMouseLocation.Y - bottomRight.Y + clientSize.Height;
				clientMouseLocation.Y = center.Y + roomBelow;
			}
			// Every position is translated by the same offset, then moved up and left by half an
			// icon, because the target point is the icon's centre. It is then clamped so that at
			// most half an icon lies outside the client area on any side.
			for (int j = 0; j < newPositions.Count; j++)
			{
				Point position = (Point)newPositions[j];
				int fromCenterX = position.X - center.X;
				position.X = clientMouseLocation.X + fromCenterX;
				int fromCenterY = position.Y - center.Y;
				position.Y = clientMouseLocation.Y + fromCenterY;
				position.X -= IconSize / 2;
				position.Y -= IconSize / 2;
				// Example: with IconSize 32 and a client width of 500, X is kept within -16..484.
				position.X = (position.X > IconSize / -2) ? position.X : (IconSize / -2);
				position.X = (position.X < clientSize.Width - IconSize / 2) ? position.X : (clientSize.Width - IconSize / 2);
				position.Y = (position.Y > IconSize / -2) ? position.Y : (IconSize / -2);
				position.Y = (position.Y < clientSize.Height - IconSize / 2) ? position.Y : (clientSize.Height - IconSize / 2);
				newPositions[j] = position;
			}
			// The lists are copied into typed arrays for the Array-typed overload.
			if (newPaths.Count != 0)
			{
				Point[] positionArray = new Point[newPaths.Count];
				string[] pathArray = new string[newPaths.Count];
				newPaths.CopyTo(pathArray, 0);
				newPositions.CopyTo(positionArray, 0);
				AddFiles(pathArray, positionArray);
			}
			if (duplicatePaths.Count != 0)
			{
				// More than one duplicate gives a general message. A single duplicate is named by
				// the existing item's Text, or by the file name of the path when no item was
				// remembered.
				string message = ((duplicatePaths.Count != 1) ? "いくつかのファイルは既に存在します。\n\n同じファイルを複数登録することはできません。" : ((firstDuplicateItem == null) ? string.Format("'{0}' は既に存在します。\n\n同じファイルを複数登録することはできません。", System.IO.Path.GetFileName((string)duplicatePaths[0])) : string.Format("'{0}' は既に存在します。\n\n同じファイルを複数登録することはできません。", firstDuplicateItem.Text)));
				MessageBox.Show(message, "追加", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Used when no stored positions exist. The files are laid along a diagonal from (0,0) in
		/// steps of (shorter client side / 3) / count pixels, and the three-argument overload then
		/// centres the group. Example: a 600×450 client and 3 files give a spread of 150 and a step
		/// of 50, so the positions are (0,0), (50,50) and (100,100). With more files than spread
		/// pixels the step is 0 and all of them share one point.
		/// </summary>
		protected void AddFiles(Array filePaths, bool atCenter)
		{
			if (filePaths.Length == 0)
			{
				return;
			}
			int count = filePaths.Length;
			int spread = Math.Min(this.ClientSize.Width, this.ClientSize.Height) / 3;
			Point[] positions = new Point[count];
			int i = 0;
			if (0 < count)
			{
				int offset = 0;
				int step = spread / count;
				do
				{
					positions[i] = new Point(offset, offset);
					i++;
					offset += step;
				}
				while (i < count);
			}
			AddFiles(filePaths, positions, atCenter);
		}

		// Mono の ListView は表示順の表で項目を描き、クリックを判定する。詳細表示を経由させて表を項目の順に作り直させる
		// (BeginUpdate と EndUpdate の間では作り直されない。.NET では何もしない)
		private void RebuildMonoDisplayOrder()
		{
			if (Type.GetType("Mono.Runtime") != null)
			{
				System.Windows.Forms.View view = base.View;
				// Uses base.View, so the View property's own column, scroll and font handling is
				// not run, and the original view is restored right after.
				base.View = System.Windows.Forms.View.Details;
				base.View = view;
			}
		}

		// Mono の ListView は EndUpdate のたびに項目の順に並べ直すが、動かしたアイコンの表示順の表は一部しか直さない
		private new void EndUpdate()
		{
			// Inside this class every EndUpdate() call resolves to this method, so each
			// BeginUpdate/EndUpdate pair here also rebuilds Mono's display order.
			base.EndUpdate();
			RebuildMonoDisplayOrder();
		}

		/// <summary>
		/// Removes the given items and raises ItemRemoving for each one and ItemsFinishedRemoving
		/// once. It then records a Delete action holding each item's path and current Position.
		/// </summary>
		protected void RemoveItems(Array items)
		{
			if (items.Length == 0)
			{
				return;
			}
			ArrayList actionItems = new ArrayList(items.Length);
			// Mono の ListView は項目を削除しても表示順の表を作り直さず、後の Position の設定で例外になる
			RebuildMonoDisplayOrder();
			foreach (FileBoardListViewItem fileBoardListViewItem in items)
			{
				Point position = fileBoardListViewItem.Position;
				// The recorded ID is uint.MaxValue rather than the item's ID. Replaying the record
				// through PerformAction's Add case uses only the path and this position.
				ValsaTia.FileBoard.ActionItemInfo item = new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, uint.MaxValue, null, position);
				actionItems.Add(item);
				// Unhooked before removal so the removed item no longer feeds renames into the
				// history.
				fileBoardListViewItem.TextChangedInternally -= OnItemTextChangedInternally;
				// Raised before Items.Remove, while Index still refers to the item's place in the
				// list.
				raise_ItemRemoving(this, new ItemEventArgs(fileBoardListViewItem.Index));
				Items.Remove(fileBoardListViewItem);
			}
			raise_ItemsFinishedRemoving(this, new EventArgs());
			if (actionItems.Count != 0)
			{
				ValsaTia.FileBoard.ActionInfo actionInfo = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Delete, actionItems);
				if (!m_undoing && !m_redoing)
				{
					ActionCollection.SaveAction(actionInfo);
				}
				else if (m_undoing)
				{
					ActionCollection.SaveActionAfterUndoing(actionInfo);
				}
				else
				{
					ActionCollection.SaveActionAfterRedoing(actionInfo);
				}
			}
		}

		/// <summary>
		/// Moves each item to the position with the same index in positions, which needs at least
		/// as many entries as items. Each target is clamped so at most half an icon sticks out of
		/// the client area. Only the moved items end up selected, and one Move action records each
		/// item's previous position.
		/// </summary>
		protected void MoveItems(Array items, Array positions)
		{
			if (items.Length == 0)
			{
				return;
			}
			DeselectAll();
			Size iconSize = new Size(IconSize, IconSize);
			Size clientSize = this.ClientSize;
			ArrayList actionItems = new ArrayList(items.Length);
			Point point = default(Point);
			IEnumerator itemEnumerator = items.GetEnumerator();
			IEnumerator positionEnumerator = positions.GetEnumerator();
			while (itemEnumerator.MoveNext())
			{
				positionEnumerator.MoveNext();
				FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)itemEnumerator.Current;
				// In LargeIcon view the live Position is saved. In other views IconViewPosition is
				// saved, which is also the value changed below, so the record matches what is
				// overwritten.
				ValsaTia.FileBoard.ActionItemInfo item = ((base.View != System.Windows.Forms.View.LargeIcon) ? new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, fileBoardListViewItem.ID, null, fileBoardListViewItem.IconViewPosition) : new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, fileBoardListViewItem.ID, null, fileBoardListViewItem.Position));
				actionItems.Add(item);
				point = (Point)positionEnumerator.Current;
				point.X = (point.X > iconSize.Width / -2) ? point.X : (iconSize.Width / -2);
				point.X = (point.X < clientSize.Width - iconSize.Width / 2) ? point.X : (clientSize.Width - iconSize.Width / 2);
				point.Y = (point.Y > iconSize.Height / -2) ? point.Y : (iconSize.Height / -2);
				point.Y = (point.Y < clientSize.Height - iconSize.Height / 2) ? point.Y : (clientSize.Height - iconSize.Height / 2);
				if (base.View == System.Windows.Forms.View.LargeIcon)
				{
					fileBoardListViewItem.Position = point;
				}
				else
				{
					fileBoardListViewItem.IconViewPosition = point;
				}
				fileBoardListViewItem.Selected = true;
				raise_ItemPropertyChanged(this, new ItemEventArgs(fileBoardListViewItem.Index));
			}
			if (actionItems.Count == 0)
			{
				return;
			}
			ValsaTia.FileBoard.ActionInfo actionInfo = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Move, actionItems);
			if (!m_undoing && !m_redoing)
			{
				ActionCollection.SaveAction(actionInfo);
			}
			else if (m_undoing)
			{
				ActionCollection.SaveActionAfterUndoing(actionInfo);
			}
			else
			{
				ActionCollection.SaveActionAfterRedoing(actionInfo);
			}
		}

		/// <summary>
		/// Turns a drag offset into absolute targets: each item's current Position plus vector.
		/// Example: (100,40) moved by (15,-10) becomes (115,30). The positional overload then
		/// clamps the targets and records the move.
		/// </summary>
		protected void MoveItems(Array items, Point vector)
		{
			if (items.Length != 0)
			{
				ArrayList positions = new ArrayList(items.Length);
				Point position = default(Point);
				foreach (FileBoardListViewItem fileBoardListViewItem in items)
				{
					position = fileBoardListViewItem.Position;
					position.X += vector.X;
					position.Y += vector.Y;
					positions.Add(position);
				}
				// The ValueType array holds boxed Points, which the positional overload unboxes
				// through its enumerator.
				ValueType[] positionArray = new ValueType[positions.Count];
				positions.CopyTo(positionArray);
				MoveItems(items, positionArray);
			}
		}

		/// <summary>
		/// Applies the names in newNames, in the same order as items, through SetFileName and
		/// selects the renamed items. Nothing is recorded directly here.
		/// </summary>
		protected void RenameItems(Array items, Array newNames)
		{
			if (items.Length == 0)
			{
				return;
			}
			DeselectAll();
			IEnumerator itemEnumerator = items.GetEnumerator();
			IEnumerator nameEnumerator = newNames.GetEnumerator();
			while (itemEnumerator.MoveNext())
			{
				nameEnumerator.MoveNext();
				((FileBoardListViewItem)itemEnumerator.Current).SetFileName((string)nameEnumerator.Current);
				((FileBoardListViewItem)itemEnumerator.Current).Selected = true;
			}
		}

		/// <summary>
		/// Replays an undo or redo entry by switching on its ReversionType and calling the normal
		/// operation methods, which save their own records through the after-undo or after-redo
		/// path. Items that can no longer be found are skipped. If none remain, nothing runs and
		/// nothing is recorded.
		/// </summary>
		protected void PerformAction(ValsaTia.FileBoard.ActionInfo info)
		{
			switch (info.ReversionType)
			{
			case ValsaTia.FileBoard.ActionType.Add:
			{
				ArrayList filePaths = new ArrayList(info.ActionItems.Count);
				ArrayList positions = new ArrayList(info.ActionItems.Count);
				// Recorded paths and positions are passed straight to the two-argument AddFiles,
				// with no centring or clamping; paths already on the board are dropped there.
				foreach (ValsaTia.FileBoard.ActionItemInfo actionItem in info.ActionItems)
				{
					filePaths.Add(actionItem.FilePath);
					positions.Add(actionItem.FilePosition);
				}
				if (filePaths.Count != 0)
				{
					string[] pathArray = new string[filePaths.Count];
					ValueType[] positionArray = new ValueType[positions.Count];
					filePaths.CopyTo(pathArray);
					positions.CopyTo(positionArray);
					AddFiles(pathArray, positionArray);
				}
				break;
			}
			case ValsaTia.FileBoard.ActionType.Delete:
			{
				ArrayList items = new ArrayList(info.ActionItems.Count);
				foreach (ValsaTia.FileBoard.ActionItemInfo actionItem in info.ActionItems)
				{
					FileBoardListViewItem found = FindItemForAction(actionItem);
					if (found != null)
					{
						items.Add(found);
					}
				}
				if (items.Count != 0)
				{
					FileBoardListViewItem[] itemArray = new FileBoardListViewItem[items.Count];
					items.CopyTo(itemArray);
					RemoveItems(itemArray);
				}
				break;
			}
			case ValsaTia.FileBoard.ActionType.Move:
			{
				ArrayList items = new ArrayList(info.ActionItems.Count);
				ArrayList positions = new ArrayList(info.ActionItems.Count);
				foreach (ValsaTia.FileBoard.ActionItemInfo actionItem in info.ActionItems)
				{
					FileBoardListViewItem found = FindItemForAction(actionItem);
					if (found != null)
					{
						items.Add(found);
						positions.Add(actionItem.FilePosition);
					}
				}
				if (items.Count != 0)
				{
					FileBoardListViewItem[] itemArray = new FileBoardListViewItem[items.Count];
					ValueType[] positionArray = new ValueType[positions.Count];
					items.CopyTo(itemArray);
					positions.CopyTo(positionArray);
					MoveItems(itemArray, positionArray);
				}
				break;
			}
			case ValsaTia.FileBoard.ActionType.Rename:
			{
				ArrayList items = new ArrayList(info.ActionItems.Count);
				ArrayList newNames = new ArrayList(info.ActionItems.Count);
				foreach (ValsaTia.FileBoard.ActionItemInfo actionItem in info.ActionItems)
				{
					FileBoardListViewItem found = FindItemForAction(actionItem);
					if (found != null)
					{
						items.Add(found);
						// The recorded OldFileName becomes the new name, restoring the text from
						// before the rename.
						newNames.Add(actionItem.OldFileName);
					}
				}
				if (items.Count != 0)
				{
					FileBoardListViewItem[] itemArray = new FileBoardListViewItem[items.Count];
					string[] nameArray = new string[newNames.Count];
					items.CopyTo(itemArray);
					newNames.CopyTo(nameArray);
					RenameItems(itemArray, nameArray);
				}
				break;
			}
			}
		}

		/// <summary>
		/// The whole list is searched by ID before any path is compared, so an ID match wins over a
		/// path match on a different item. Returns null when neither matches.
		/// </summary>
		private FileBoardListViewItem FindItemForAction(ValsaTia.FileBoard.ActionItemInfo actionItem)
		{
			foreach (FileBoardListViewItem item in Items)
			{
				if (actionItem.FileID == item.ID)
				{
					return item;
				}
			}
			foreach (FileBoardListViewItem item in Items)
			{
				if (actionItem.FilePath == item.Path)
				{
					return item;
				}
			}
			return null;
		}

		public void AddFilesUsingDialog()
		{
			// This check refuses only a board that is already full. A multi-file pick is checked
			// again in AddFiles with the real count.
			if (IsLimited && Items.Count >= 5)
			{
				MessageBox.Show("試用中は追加可能ファイル数が５つになっております。\n\nライセンスの認証を行うと、この制限は解除されます。", "追加", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "ファイルを追加";
			openFileDialog.Filter = "すべてのファイル|*.*";
			openFileDialog.Multiselect = true;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				AddFiles(openFileDialog.FileNames, true);
			}
		}

		public void RemoveSelectedItems()
		{
			if (SelectedItems.Count == 0)
			{
				return;
			}
			// Copied to an array because removing items changes SelectedItems while RemoveItems
			// walks the list.
			FileBoardListViewItem[] items = new FileBoardListViewItem[SelectedItems.Count];
			SelectedItems.CopyTo(items, 0);
			int count = items.Length;
			if (count == 0)
			{
				return;
			}
			string message = ((count != 1) ? string.Format("これらの {0} 個の項目をボードから取り除いてもよろしいですか?", count) : string.Format("'{0}' をボードから取り除いてもよろしいですか?", items[0].Text));
			// Any answer other than No removes the items.
			if (MessageBox.Show(message, "取り除きの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				RemoveItems(items);
			}
		}

		public void OpenSelectedItems()
		{
			if (SelectedItems.Count == 0 || FindForm() == null)
			{
				return;
			}
			// Items whose file no longer exists are skipped. Each other path is handed to
			// Process.Start, which opens it with its associated program.
			foreach (FileBoardListViewItem fileBoardListViewItem in SelectedItems)
			{
				if (fileBoardListViewItem.Exists)
				{
					System.Diagnostics.Process.Start(fileBoardListViewItem.Path);
				}
			}
		}

		/// <summary>
		/// Places the paths of selected items that exist, or are available volumes, on the
		/// clipboard as a file drop list, together with their IconViewPositions under the private
		/// format so that a paste can rebuild the layout. The positions array has room for every
		/// selected item, so slots for skipped items stay at (0,0) at the end.
		/// </summary>
		public void CopySelectedItemsToClipBoard()
		{
			if (SelectedItems.Count == 0)
			{
				return;
			}
			DataObject dataObject = new DataObject();
			int count = 0;
			StringCollection stringCollection = new StringCollection();
			Point[] positions = new Point[SelectedItems.Count];
			foreach (FileBoardListViewItem fileBoardListViewItem in SelectedItems)
			{
				if (fileBoardListViewItem.Exists || fileBoardListViewItem.IsAvailableVolume)
				{
					stringCollection.Add(fileBoardListViewItem.Path);
					positions[count] = fileBoardListViewItem.IconViewPosition;
					count++;
				}
			}
			if (stringCollection.Count == 0)
			{
				return;
			}
			dataObject.SetFileDropList(stringCollection);
			dataObject.SetData(FileBoardListViewDraggedItemPositions, positions);
			Clipboard.SetDataObject(dataObject);
		}

		public void PasteFilesFromClipBoard()
		{
			StringCollection fileDropList = Clipboard.GetFileDropList();
			if (fileDropList == null)
			{
				return;
			}
			string[] files = new string[fileDropList.Count];
			fileDropList.CopyTo(files, 0);
			if (files.Length == 0)
			{
				return;
			}
			Point[] positions = null;
			// Stored positions are used only in LargeIcon view and only when the clipboard carries
			// them. Otherwise the default diagonal is used; in both cases the group is centred in
			// the control.
			if (base.View == System.Windows.Forms.View.LargeIcon)
			{
				positions = (Point[])Clipboard.GetData(FileBoardListViewDraggedItemPositions);
			}
			if (positions == null)
			{
				AddFiles(files, true);
			}
			else
			{
				AddFiles(files, positions, true);
			}
		}

		public void ShowFocusedItemInExplore()
		{
			FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)FocusedItem;
			// Requires the focused item to be selected and the control to be on a form. Explorer
			// is started with /select and the quoted path.
			if (fileBoardListViewItem != null && fileBoardListViewItem.Selected && FindForm() != null)
			{
				System.Diagnostics.Process.Start("explorer.exe", string.Format("/select,\"{0}\"", fileBoardListViewItem.Path));
			}
		}

		public void ImportBoardData()
		{
		}

		public void ExportBoardData()
		{
		}

		public void Add()
		{
			AddFilesUsingDialog();
		}

		public void Remove()
		{
			RemoveSelectedItems();
		}

		public void Rename()
		{
			FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)FocusedItem;
			if (fileBoardListViewItem != null && fileBoardListViewItem.Selected)
			{
				fileBoardListViewItem.BeginEdit();
			}
		}

		public void ShowInExplore()
		{
			ShowFocusedItemInExplore();
		}

		public void Undo()
		{
			// The flag is set before PerformAction so that the operation it triggers saves its
			// record as after-undo. It is cleared again even when nothing could be undone.
			m_undoing = true;
			if (ActionCollection.CanUndo)
			{
				ValsaTia.FileBoard.ActionInfo info = ActionCollection.GetActionInfoToUndo();
				PerformAction(info);
			}
			m_undoing = false;
		}

		public void Redo()
		{
			// Mirrors Undo, with records saved through the after-redo path.
			m_redoing = true;
			if (ActionCollection.CanRedo)
			{
				ValsaTia.FileBoard.ActionInfo info = ActionCollection.GetActionInfoToRedo();
				PerformAction(info);
			}
			m_redoing = false;
		}

		public void Cut()
		{
		}

		public void Copy()
		{
			CopySelectedItemsToClipBoard();
		}

		public void Paste()
		{
			PasteFilesFromClipBoard();
		}

		public void SelectAll()
		{
			foreach (FileBoardListViewItem fileBoardListViewItem in Items)
			{
				fileBoardListViewItem.Selected = true;
			}
		}

		public void DeselectAll()
		{
			foreach (FileBoardListViewItem fileBoardListViewItem in Items)
			{
				fileBoardListViewItem.Selected = false;
			}
		}

		/// <summary>
		/// Works only in LargeIcon view. It snaps every item to a grid, whose cell size comes from
		/// IconCleaningUpGridSize: 8, 16 or 32 pixels, or an icon-sized cell based on the tallest
		/// label. Each item is bucketed by its icon centre into rows × columns, and every item in a
		/// bucket is moved to that cell's anchor, so items sharing a cell end up stacked. Only
		/// items whose Position really changed are recorded, all in one Move action.
		/// </summary>
		public void CleanUp()
		{
			if (base.View != System.Windows.Forms.View.LargeIcon || Items.Count == 0)
			{
				return;
			}
			int labelHeight = 0;
			Size size;
			switch (IconCleaningUpGridSize)
			{
			case IconCleaningUpGridSize.SmallGridSize:
				size = new Size(8, 8);
				break;
			case IconCleaningUpGridSize.MediumGridSize:
				size = new Size(16, 16);
				break;
			case IconCleaningUpGridSize.LargeGridSize:
				size = new Size(32, 32);
				break;
			default:
			{
				int count = Items.Count;
				ListViewItem focusedItem = FocusedItem;
				// Focus is removed while the label rectangles are measured and restored
				// afterwards.
				if (focusedItem != null)
				{
					focusedItem.Focused = false;
				}
				for (int i = 0; i < count; i++)
				{
					Rectangle itemRect = GetItemRect(i, ItemBoundsPortion.Label);
					labelHeight = Math.Max(labelHeight, itemRect.Height);
				}
				if (focusedItem != null)
				{
					focusedItem.Focused = true;
				}
				size = new Size(IconSize, IconSize);
				// The icon-grid cell is the system icon spacing widened by however much IconSize
				// exceeds the system icon size. Its height is icon + tallest label + 4, and 2
				// pixels are added each way. Example: IconSize 48, system icon 32, spacing 75 and
				// label 30 give a 93×84 cell.
				int extraWidth = size.Width - SystemInformation.IconSize.Width;
				size.Width = SystemInformation.IconHorizontalSpacing + extraWidth;
				size.Height = labelHeight + size.Height + 4;
				size.Width += 2;
				size.Height += 2;
				break;
			}
			}
			bool autoGrid = IconCleaningUpGridSize == IconCleaningUpGridSize.IconGridSize;
			Rectangle clientRectangle = ClientRectangle;
			int rows = clientRectangle.Size.Height / size.Height;
			int columns = clientRectangle.Size.Width / size.Width;
			Size gridSize = default(Size);
			// For the values from SmallGridSize to LargeGridSize in enum order, the cell is the
			// fixed size. Otherwise the client area is split evenly into the whole number of
			// cells. Example: a width of 500 with 93-pixel cells gives 5 columns of 100 pixels.
			if (IconCleaningUpGridSize >= IconCleaningUpGridSize.SmallGridSize && IconCleaningUpGridSize <= IconCleaningUpGridSize.LargeGridSize)
			{
				gridSize = size;
			}
			else
			{
				gridSize.Width = clientRectangle.Size.Width / columns;
				gridSize.Height = clientRectangle.Size.Height / rows;
			}
			Array buckets = Array.CreateInstance(typeof(ArrayList), rows, columns);
			for (int j = 0; j < rows; j++)
			{
				for (int k = 0; k < columns; k++)
				{
					buckets.SetValue(new ArrayList(), j, k);
				}
			}
			foreach (FileBoardListViewItem fileBoardListViewItem in Items)
			{
				Point position = fileBoardListViewItem.Position;
				// Bucketing uses the icon's centre, not its top-left corner.
				position.X += IconSize / 2;
				position.Y += IconSize / 2;
				int column;
				int row;
				// On the icon grid an item goes to the cell containing its centre, capped at the
				// last row and column. On fixed grids it is rounded to the nearest grid line.
				// Example: a centre x of 50 with 32-pixel cells gives 50/32 + 0.5 = 2.06, so
				// column 2. A single column or row sends everything to 0.
				if (autoGrid)
				{
					column = (int)((double)position.X / gridSize.Width);
					row = (int)((double)position.Y / gridSize.Height);
					column = Math.Min(column, columns - 1);
					row = Math.Min(row, rows - 1);
				}
				else
				{
					column = (columns == 1) ? 0 : Math.Min((int)((double)position.X / gridSize.Width + 0.5), columns);
					row = (rows == 1) ? 0 : Math.Min((int)((double)position.Y / gridSize.Height + 0.5), rows);
				}
				// Needed for the rounded case, where Math.Min still allows an index equal to
				// columns or rows.
				if (column > columns - 1)
				{
					column = columns - 1;
				}
				if (row > rows - 1)
				{
					row = rows - 1;
				}
				((ArrayList)buckets.GetValue(row, column)).Add(fileBoardListViewItem);
			}
			ArrayList actionItems = new ArrayList(Items.Count);
			for (int row = 0; row < rows; row++)
			{
				for (int column = 0; column < columns; column++)
				{
					Point point = default(Point);
					foreach (FileBoardListViewItem fileBoardListViewItem in (ArrayList)buckets.GetValue(row, column))
					{
						// The icon-grid anchor is the horizontal centre of the cell, and
						// vertically the middle of the space left above the label. Example: cell
						// height 84 and label 30 give row top + 25.
						if (autoGrid)
						{
							double columnLeft = (double)gridSize.Width * column;
							point.X = (int)(gridSize.Width * 0.5 + columnLeft);
							double rowTop = (double)gridSize.Height * row;
							point.Y = (int)((gridSize.Height + (-4 - labelHeight)) * 0.5 + rowTop);
						}
						else
						{
							// The fixed-grid anchor is the grid line itself, where the -0.1 before
							// truncation gives column 2 of a 32-pixel grid the value 63. With a
							// single column or row the anchor is the middle of the cell instead.
							point.X = ((columns == 1) ? ((int)(gridSize.Width * 0.5 - 0.1f)) : ((int)((double)gridSize.Width * column - 0.1f)));
							point.Y = ((rows == 1) ? ((int)(gridSize.Height * 0.5 - 0.1f)) : ((int)((double)gridSize.Height * row - 0.1f)));
						}
						// The anchor marks the icon's centre, so half an icon is subtracted to get
						// the top-left Position.
						point.X -= IconSize / 2;
						point.Y -= IconSize / 2;
						Point oldPosition = fileBoardListViewItem.Position;
						fileBoardListViewItem.Position = point;
						// Position is read back after being set, so only a real change is
						// recorded.
						if (oldPosition != fileBoardListViewItem.Position)
						{
							ValsaTia.FileBoard.ActionItemInfo item = new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, fileBoardListViewItem.ID, null, oldPosition);
							actionItems.Add(item);
							raise_ItemPropertyChanged(this, new ItemEventArgs(fileBoardListViewItem.Index));
						}
					}
				}
			}
			if (actionItems.Count != 0)
			{
				ValsaTia.FileBoard.ActionInfo info = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Move, actionItems);
				if (!m_undoing && !m_redoing)
				{
					ActionCollection.SaveAction(info);
				}
				else if (m_undoing)
				{
					ActionCollection.SaveActionAfterUndoing(info);
				}
				else
				{
					ActionCollection.SaveActionAfterRedoing(info);
				}
			}
		}

		public void ResetImageList()
		{
			// Clears both image lists and makes every item fetch its icon again, so that images of
			// the old size or kind are dropped.
			if (SmallImageList == null || LargeImageList == null)
			{
				return;
			}
			SmallImageList.Images.Clear();
			LargeImageList.Images.Clear();
			foreach (FileBoardListViewItem fileBoardListViewItem in Items)
			{
				fileBoardListViewItem.ImageIndex = -1;
				fileBoardListViewItem.RefreshIcon();
			}
		}

		public void ResetColumns()
		{
			// Tile view gets only the name, size and type columns; other views get all seven.
			if (base.View == System.Windows.Forms.View.Tile)
			{
				ResetColumnsForTile();
			}
			else
			{
				ResetColumnsForOther();
			}
		}

		public void ResetColumnsForTile()
		{
			BeginUpdate();
			Columns.Clear();
			Columns.Add(m_nameColumnHeader);
			Columns.Add(m_sizeColumnHeader);
			Columns.Add(m_typeColumnHeader);
			EndUpdate();
		}

		public void ResetColumnsForOther()
		{
			BeginUpdate();
			// Display order and widths are read before Columns.Clear and applied again by index
			// afterwards.
			ColumnAttributes[] columnsAttributes = ColumnsAttributes;
			Columns.Clear();
			Columns.Add(m_nameColumnHeader);
			Columns.Add(m_sizeColumnHeader);
			Columns.Add(m_typeColumnHeader);
			Columns.Add(m_modificationDateColumnHeader);
			Columns.Add(m_locationColumnHeader);
			Columns.Add(m_creationDateColumnHeader);
			Columns.Add(m_accessDateColumnHeader);
			ColumnsAttributes = columnsAttributes;
			EndUpdate();
		}

		public MenuStrip MenuStripForFocusedFile()
		{
			// FileContextMenu is set by this call. When it is null, the strip holds one disabled
			// notice item, or the method returns null when no focused item is selected.
			PrepareContextMenuForFocusedFile();
			MenuStrip menuStrip = new MenuStrip();
			ToolStripItem menuItem;
			if (FileContextMenu == null)
			{
				FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)FocusedItem;
				if (fileBoardListViewItem == null || !fileBoardListViewItem.Selected)
				{
					return null;
				}
				menuItem = new ToolStripMenuItem("ファイルが見つかりません");
				menuItem.Enabled = false;
				menuStrip.Items.Add(menuItem);
			}
			else
			{
				menuItem = new ToolStripMenuItem("エクスプローラに表示(&W)");
				menuItem.Click += OnShowInExploreMenuItemClicked;
				menuStrip.Items.Add(menuItem);
				menuStrip.Items.Add(menuItem);
				menuItem = new ToolStripMenuItem("名前の変更(&M)");
				menuItem.Click += OnRenameMenuItemClicked;
				menuStrip.Items.Add(menuItem);
			}
			return menuStrip;
		}

		public void OnFormActivated(object sender, EventArgs e)
		{
			// Re-reads the file attributes of every item each time the host form is activated,
			// then repaints.
			foreach (FileBoardListViewItem fileBoardListViewItem in Items)
			{
				fileBoardListViewItem.RefreshFileAttributes();
			}
			Refresh();
		}

		public void OnFormResizeBegin(object sender, EventArgs e)
		{
			// IsResizing stops OnResize from rebuilding during a drag-resize of the form. The
			// sender must be a Form.
			IsResizing = true;
			m_previousSize = ((Form)sender).Size;
		}

		public void OnFormResizeEnd(object sender, EventArgs e)
		{
			IsResizing = false;
			// Bounds and background are rebuilt once, and only if the form's size really changed.
			if (((Form)sender).Size != m_previousSize)
			{
				BeginUpdate();
				AdjustBounds();
				SizeBackgroundToFit();
				EndUpdate();
			}
		}

		protected void raise_ItemAdded(object sender, ItemEventArgs e)
		{
			// The delegate is copied to a local before the null check, so a handler removed
			// between the check and the call cannot cause a null invocation. The other raise_
			// methods follow the same pattern.
			ItemEventHandler itemAddedEvent = ItemAdded;
			if (itemAddedEvent != null)
			{
				itemAddedEvent(sender, e);
			}
		}

		protected void raise_ItemsFinishedAdding(object sender, EventArgs e)
		{
			EventHandler itemsFinishedAddingEvent = ItemsFinishedAdding;
			if (itemsFinishedAddingEvent != null)
			{
				itemsFinishedAddingEvent(sender, e);
			}
		}

		protected void raise_ItemPropertyChanged(object sender, ItemEventArgs e)
		{
			ItemEventHandler itemPropertyChangedEvent = ItemPropertyChanged;
			if (itemPropertyChangedEvent != null)
			{
				itemPropertyChangedEvent(sender, e);
			}
		}

		protected void raise_ItemRemoving(object sender, ItemEventArgs e)
		{
			ItemEventHandler itemRemovingEvent = ItemRemoving;
			if (itemRemovingEvent != null)
			{
				itemRemovingEvent(sender, e);
			}
		}

		protected void raise_ItemsFinishedRemoving(object sender, EventArgs e)
		{
			EventHandler itemsFinishedRemovingEvent = ItemsFinishedRemoving;
			if (itemsFinishedRemovingEvent != null)
			{
				itemsFinishedRemovingEvent(sender, e);
			}
		}

		protected void raise_ContextMenuHandleChanged(object sender, EventArgs e)
		{
			EventHandler contextMenuHandleChangedEvent = ContextMenuHandleChanged;
			if (contextMenuHandleChangedEvent != null)
			{
				contextMenuHandleChangedEvent(sender, e);
			}
		}
	}
}
