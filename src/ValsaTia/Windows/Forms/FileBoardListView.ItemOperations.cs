using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace ValsaTia.Windows.Forms
{
	public partial class FileBoardListView : ListView
	{
		protected void AddFiles(Array filePaths, Array positions)
		{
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
				fileBoardListViewItem = (FileBoardListViewItem)Items.Add(fileBoardListViewItem);
				fileBoardListViewItem.Font = ItemFont;
				fileBoardListViewItem.ForeColor = ItemForeColor;
				fileBoardListViewItem.IconSize = new Size(IconSize, IconSize);
				fileBoardListViewItem.ListViewSize = this.ClientSize;
				fileBoardListViewItem.ShowPreview = ShowIconPreview;
				fileBoardListViewItem.Selected = true;
				fileBoardListViewItem.RefreshIcon();
				fileBoardListViewItem.Position = (Point)positions.GetValue(i);
				fileBoardListViewItem.TextChangedInternally += OnItemTextChangedInternally;
				ItemEventArgs itemEventArgs = new ItemEventArgs(fileBoardListViewItem.Index);
				raise_ItemAdded(this, itemEventArgs);
				ValsaTia.FileBoard.ActionItemInfo item = new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, fileBoardListViewItem.ID, null, Point.Empty);
				actionItems.Add(item);
			}
			foreach (FileBoardListViewItem addedItem in Items)
			{
				addedItem.RefreshPosition();
			}
			raise_ItemsFinishedAdding(this, new EventArgs());
			if (actionItems.Count == 0)
			{
				return;
			}
			ValsaTia.FileBoard.ActionInfo actionInfo = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Add, actionItems);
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

		protected void AddFiles(Array filePaths, Array positions, bool atCenter)
		{
			if (filePaths.Length == 0)
			{
				return;
			}
			if (IsLimited && Items.Count + filePaths.Length > 5)
			{
				MessageBox.Show("試用中は追加可能ファイル数が５つになっております。\n\nライセンスの認証を行うと、この制限は解除されます。", "追加", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			Point clientMouseLocation;
			if (atCenter)
			{
				Size size = this.Size;
				Size size2 = this.Size;
				clientMouseLocation = new Point(size2.Width / 2, size.Height / 2);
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
			point = (Point)positions.GetValue(0);
			topLeft = point;
			bottomRight = point;
			FileBoardListViewItem fileBoardListViewItem = null;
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
				if (existingItem != null)
				{
					duplicatePaths.Add(text);
					if (fileBoardListViewItem == null)
					{
						fileBoardListViewItem = existingItem;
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
			center.X = (bottomRight.X + topLeft.X) / 2;
			center.Y = (bottomRight.Y + topLeft.Y) / 2;
			int num4 = clientMouseLocation.X - center.X;
			if (topLeft.X + num4 < 0)
			{
				clientMouseLocation.X = center.X - topLeft.X;
			}
			int num5 = clientMouseLocation.Y - center.Y;
			if (topLeft.Y + num5 < 0)
			{
				clientMouseLocation.Y = center.Y - topLeft.Y;
			}
			Size clientSize = this.ClientSize;
			Size size3 = default(Size);
			size3.Width = bottomRight.X - topLeft.X;
			size3.Height = bottomRight.Y - topLeft.Y;
			if (size3.Width > clientSize.Width)
			{
				clientMouseLocation.X = clientSize.Width / 2;
			}
			else if (clientMouseLocation.X - center.X + bottomRight.X > clientSize.Width)
			{
				int num6 = clientMouseLocation.X - clientMouseLocation.X - bottomRight.X + clientSize.Width;
				clientMouseLocation.X = center.X + num6;
			}
			if (size3.Height > clientSize.Height)
			{
				clientMouseLocation.Y = clientSize.Height / 2;
			}
			else if (clientMouseLocation.Y - center.Y + bottomRight.Y > clientSize.Height)
			{
				int num7 = clientMouseLocation.Y - clientMouseLocation.Y - bottomRight.Y + clientSize.Height;
				clientMouseLocation.Y = center.Y + num7;
			}
			for (int j = 0; j < newPositions.Count; j++)
			{
				Point point2 = (Point)newPositions[j];
				int num9 = point2.X - center.X;
				point2.X = clientMouseLocation.X + num9;
				int num10 = point2.Y - center.Y;
				point2.Y = clientMouseLocation.Y + num10;
				point2.X -= IconSize / 2;
				point2.Y -= IconSize / 2;
				point2.X = (point2.X > IconSize / -2) ? point2.X : (IconSize / -2);
				point2.X = (point2.X < clientSize.Width - IconSize / 2) ? point2.X : (clientSize.Width - IconSize / 2);
				point2.Y = (point2.Y > IconSize / -2) ? point2.Y : (IconSize / -2);
				point2.Y = (point2.Y < clientSize.Height - IconSize / 2) ? point2.Y : (clientSize.Height - IconSize / 2);
				newPositions[j] = point2;
			}
			if (newPaths.Count != 0)
			{
				Point[] array = new Point[newPaths.Count];
				string[] array2 = new string[newPaths.Count];
				newPaths.CopyTo(array2, 0);
				newPositions.CopyTo(array, 0);
				AddFiles(array2, array);
			}
			if (duplicatePaths.Count != 0)
			{
				string text2 = ((duplicatePaths.Count != 1) ? "いくつかのファイルは既に存在します。\n\n同じファイルを複数登録することはできません。" : ((fileBoardListViewItem == null) ? string.Format("'{0}' は既に存在します。\n\n同じファイルを複数登録することはできません。", System.IO.Path.GetFileName((string)duplicatePaths[0])) : string.Format("'{0}' は既に存在します。\n\n同じファイルを複数登録することはできません。", fileBoardListViewItem.Text)));
				MessageBox.Show(text2, "追加", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		protected void AddFiles(Array filePaths, bool atCenter)
		{
			if (filePaths.Length == 0)
			{
				return;
			}
			int num2 = filePaths.Length;
			int num3 = Math.Min(this.ClientSize.Width, this.ClientSize.Height) / 3;
			Point[] array = new Point[num2];
			int num4 = 0;
			if (0 < num2)
			{
				int num5 = 0;
				int num6 = num3 / num2;
				do
				{
					array[num4] = new Point(num5, num5);
					num4++;
					num5 += num6;
				}
				while (num4 < num2);
			}
			AddFiles(filePaths, array, atCenter);
		}

		// Mono の ListView は表示順の表で項目を描き、クリックを判定する。詳細表示を経由させて表を項目の順に作り直させる
		// (BeginUpdate と EndUpdate の間では作り直されない。.NET では何もしない)
		private void RebuildMonoDisplayOrder()
		{
			if (Type.GetType("Mono.Runtime") != null)
			{
				System.Windows.Forms.View view = base.View;
				base.View = System.Windows.Forms.View.Details;
				base.View = view;
			}
		}

		// Mono の ListView は EndUpdate のたびに項目の順に並べ直すが、動かしたアイコンの表示順の表は一部しか直さない
		private new void EndUpdate()
		{
			base.EndUpdate();
			RebuildMonoDisplayOrder();
		}

		protected void RemoveItems(Array items)
		{
			if (items.Length == 0)
			{
				return;
			}
			ArrayList arrayList = new ArrayList(items.Length);
			// Mono の ListView は項目を削除しても表示順の表を作り直さず、後の Position の設定で例外になる
			RebuildMonoDisplayOrder();
			foreach (FileBoardListViewItem fileBoardListViewItem in items)
			{
				Point position = fileBoardListViewItem.Position;
				ValsaTia.FileBoard.ActionItemInfo item = new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, uint.MaxValue, null, position);
				arrayList.Add(item);
				fileBoardListViewItem.TextChangedInternally -= OnItemTextChangedInternally;
				ItemEventArgs itemEventArgs = new ItemEventArgs(fileBoardListViewItem.Index);
				raise_ItemRemoving(this, itemEventArgs);
				Items.Remove(fileBoardListViewItem);
			}
			raise_ItemsFinishedRemoving(this, new EventArgs());
			if (arrayList.Count != 0)
			{
				ValsaTia.FileBoard.ActionInfo value = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Delete, arrayList);
				if (!m_undoing && !m_redoing)
				{
					ActionCollection.SaveAction(value);
				}
				else if (m_undoing)
				{
					ActionCollection.SaveActionAfterUndoing(value);
				}
				else
				{
					ActionCollection.SaveActionAfterRedoing(value);
				}
			}
		}

		protected void MoveItems(Array items, Array positions)
		{
			if (items.Length == 0)
			{
				return;
			}
			DeselectAll();
			Size iconSize = new Size(IconSize, IconSize);
			Size clientSize = this.ClientSize;
			ArrayList arrayList = new ArrayList(items.Length);
			Point point = default(Point);
			IEnumerator enumerator = items.GetEnumerator();
			IEnumerator enumerator2 = positions.GetEnumerator();
			while (enumerator.MoveNext())
			{
				enumerator2.MoveNext();
				FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)enumerator.Current;
				ValsaTia.FileBoard.ActionItemInfo item = ((base.View != System.Windows.Forms.View.LargeIcon) ? new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, fileBoardListViewItem.ID, null, fileBoardListViewItem.IconViewPosition) : new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem.Path, fileBoardListViewItem.ID, null, fileBoardListViewItem.Position));
				arrayList.Add(item);
				point = (Point)enumerator2.Current;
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
				ItemEventArgs itemEventArgs = new ItemEventArgs(fileBoardListViewItem.Index);
				raise_ItemPropertyChanged(this, itemEventArgs);
			}
			if (arrayList.Count == 0)
			{
				return;
			}
			ValsaTia.FileBoard.ActionInfo value = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Move, arrayList);
			if (!m_undoing && !m_redoing)
			{
				ActionCollection.SaveAction(value);
			}
			else if (m_undoing)
			{
				ActionCollection.SaveActionAfterUndoing(value);
			}
			else
			{
				ActionCollection.SaveActionAfterRedoing(value);
			}
		}

		protected void MoveItems(Array items, Point vector)
		{
			if (items.Length != 0)
			{
				ArrayList arrayList = new ArrayList(items.Length);
				Point position = default(Point);
				foreach (FileBoardListViewItem fileBoardListViewItem in items)
				{
					position = fileBoardListViewItem.Position;
					position.X += vector.X;
					position.Y += vector.Y;
					arrayList.Add(position);
				}
				ValueType[] array = new ValueType[arrayList.Count];
				arrayList.CopyTo(array);
				MoveItems(items, array);
			}
		}

		protected void RenameItems(Array items, Array newNames)
		{
			if (items.Length == 0)
			{
				return;
			}
			DeselectAll();
			IEnumerator enumerator = items.GetEnumerator();
			IEnumerator enumerator2 = newNames.GetEnumerator();
			while (enumerator.MoveNext())
			{
				enumerator2.MoveNext();
				((FileBoardListViewItem)enumerator.Current).SetFileName((string)enumerator2.Current);
				((FileBoardListViewItem)enumerator.Current).Selected = true;
			}
		}

		protected void PerformAction(ValsaTia.FileBoard.ActionInfo info)
		{
			switch (info.ReversionType)
			{
			case ValsaTia.FileBoard.ActionType.Add:
			{
				ArrayList filePaths = new ArrayList(info.ActionItems.Count);
				ArrayList positions = new ArrayList(info.ActionItems.Count);
				foreach (ValsaTia.FileBoard.ActionItemInfo actionItem in info.ActionItems)
				{
					filePaths.Add(actionItem.FilePath);
					Point filePosition = actionItem.FilePosition;
					positions.Add(filePosition);
				}
				if (filePaths.Count != 0)
				{
					string[] array3 = new string[filePaths.Count];
					ValueType[] array4 = new ValueType[positions.Count];
					filePaths.CopyTo(array3);
					positions.CopyTo(array4);
					AddFiles(array3, array4);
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
					FileBoardListViewItem[] array2 = new FileBoardListViewItem[items.Count];
					items.CopyTo(array2);
					RemoveItems(array2);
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
						Point filePosition = actionItem.FilePosition;
						positions.Add(filePosition);
					}
				}
				if (items.Count != 0)
				{
					FileBoardListViewItem[] array = new FileBoardListViewItem[items.Count];
					ValueType[] array2 = new ValueType[positions.Count];
					items.CopyTo(array);
					positions.CopyTo(array2);
					MoveItems(array, array2);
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
						newNames.Add(actionItem.OldFileName);
					}
				}
				if (items.Count != 0)
				{
					FileBoardListViewItem[] array = new FileBoardListViewItem[items.Count];
					string[] array2 = new string[newNames.Count];
					items.CopyTo(array);
					newNames.CopyTo(array2);
					RenameItems(array, array2);
				}
				break;
			}
			}
		}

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
			FileBoardListViewItem[] array = new FileBoardListViewItem[SelectedItems.Count];
			SelectedItems.CopyTo(array, 0);
			int num = array.Length;
			if (num == 0)
			{
				return;
			}
			string text = ((num != 1) ? string.Format("これらの {0} 個の項目をボードから取り除いてもよろしいですか?", num) : string.Format("'{0}' をボードから取り除いてもよろしいですか?", ((FileBoardListViewItem)array.GetValue(0)).Text));
			if (MessageBox.Show(text, "取り除きの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				RemoveItems(array);
			}
		}

		public void OpenSelectedItems()
		{
			if (SelectedItems.Count == 0 || FindForm() == null)
			{
				return;
			}
			foreach (FileBoardListViewItem fileBoardListViewItem in SelectedItems)
			{
				if (fileBoardListViewItem.Exists)
				{
					System.Diagnostics.Process.Start(fileBoardListViewItem.Path);
				}
			}
		}

		public void CopySelectedItemsToClipBoard()
		{
			if (SelectedItems.Count == 0)
			{
				return;
			}
			DataObject dataObject = new DataObject();
			int num = 0;
			StringCollection stringCollection = new StringCollection();
			Point[] array = new Point[SelectedItems.Count];
			foreach (FileBoardListViewItem fileBoardListViewItem in SelectedItems)
			{
				if (fileBoardListViewItem.Exists || fileBoardListViewItem.IsAvailableVolume)
				{
					stringCollection.Add(fileBoardListViewItem.Path);
					Point position = fileBoardListViewItem.IconViewPosition;
					array[num] = position;
					num++;
				}
			}
			if (stringCollection.Count == 0)
			{
				return;
			}
			dataObject.SetFileDropList(stringCollection);
			dataObject.SetData(FileBoardListViewDraggedItemPositions, array);
			Clipboard.SetDataObject(dataObject);
		}

		public void PasteFilesFromClipBoard()
		{
			StringCollection fileDropList = Clipboard.GetFileDropList();
			if (fileDropList == null)
			{
				return;
			}
			string[] array = new string[fileDropList.Count];
			fileDropList.CopyTo(array, 0);
			if (array.Length == 0)
			{
				return;
			}
			Point[] array2 = null;
			if (base.View == System.Windows.Forms.View.LargeIcon)
			{
				array2 = (Point[])Clipboard.GetData(FileBoardListViewDraggedItemPositions);
			}
			if (array2 == null)
			{
				AddFiles(array, true);
			}
			else
			{
				AddFiles(array, array2, true);
			}
		}

		public void ShowFocusedItemInExplore()
		{
			FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)FocusedItem;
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
				Size size2 = SystemInformation.IconSize;
				int num5 = size.Width - size2.Width;
				size.Width = SystemInformation.IconHorizontalSpacing + num5;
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
			if ((uint)((int)IconCleaningUpGridSize - 1) <= 2u)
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
				position.X += IconSize / 2;
				position.Y += IconSize / 2;
				int column;
				int row;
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
			ArrayList arrayList = new ArrayList(Items.Count);
			for (int row = 0; row < rows; row++)
			{
				for (int column = 0; column < columns; column++)
				{
					Point point = default(Point);
					foreach (FileBoardListViewItem fileBoardListViewItem2 in (ArrayList)buckets.GetValue(row, column))
					{
						if (autoGrid)
						{
							double num25 = (double)gridSize.Width * column;
							point.X = (int)(gridSize.Width * 0.5 + num25);
							double num26 = (double)gridSize.Height * row;
							point.Y = (int)((gridSize.Height + (-4 - labelHeight)) * 0.5 + num26);
						}
						else
						{
							point.X = ((columns == 1) ? ((int)(gridSize.Width * 0.5 - 0.1f)) : ((int)((double)gridSize.Width * column - 0.1f)));
							point.Y = ((rows == 1) ? ((int)(gridSize.Height * 0.5 - 0.1f)) : ((int)((double)gridSize.Height * row - 0.1f)));
						}
						point.X -= IconSize / 2;
						point.Y -= IconSize / 2;
						Point position2 = fileBoardListViewItem2.Position;
						fileBoardListViewItem2.Position = point;
						Point position3 = fileBoardListViewItem2.Position;
						if (position2 != position3)
						{
							ValsaTia.FileBoard.ActionItemInfo item = new ValsaTia.FileBoard.ActionItemInfo(fileBoardListViewItem2.Path, fileBoardListViewItem2.ID, null, position2);
							arrayList.Add(item);
							ItemEventArgs itemEventArgs = new ItemEventArgs(fileBoardListViewItem2.Index);
							raise_ItemPropertyChanged(this, itemEventArgs);
						}
					}
				}
			}
			if (arrayList.Count != 0)
			{
				ValsaTia.FileBoard.ActionInfo info = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Move, arrayList);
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
			PrepareContextMenuForFocusedFile();
			MenuStrip menuStrip = new MenuStrip();
			ToolStripItem value;
			if (FileContextMenu == null)
			{
				FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)FocusedItem;
				if (fileBoardListViewItem == null || !fileBoardListViewItem.Selected)
				{
					return null;
				}
				value = new ToolStripMenuItem("ファイルが見つかりません");
				value.Enabled = false;
				menuStrip.Items.Add(value);
			}
			else
			{
				value = new ToolStripMenuItem("エクスプローラに表示(&W)");
				value.Click += OnShowInExploreMenuItemClicked;
				menuStrip.Items.Add(value);
				menuStrip.Items.Add(value);
				value = new ToolStripMenuItem("名前の変更(&M)");
				value.Click += OnRenameMenuItemClicked;
				menuStrip.Items.Add(value);
			}
			return menuStrip;
		}

		public void OnFormActivated(object sender, EventArgs e)
		{
			foreach (FileBoardListViewItem fileBoardListViewItem in Items)
			{
				fileBoardListViewItem.RefreshFileAttributes();
			}
			Refresh();
		}

		public void OnFormResizeBegin(object sender, EventArgs e)
		{
			IsResizing = true;
			Size size = (m_previousSize = ((Form)sender).Size);
		}

		public void OnFormResizeEnd(object sender, EventArgs e)
		{
			IsResizing = false;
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
