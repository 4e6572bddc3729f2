/*
 * A ListView that places file items freely on a picture background and keeps an undo history of
 * its item operations. The constructor builds the columns, image lists and action collection and
 * sets defaults through the property setters. m_initializing keeps the layout methods idle until
 * that is done. Appearance setters rebuild the control through AdjustBounds, which sizes it inside
 * its parent, and SizeBackgroundToFit, which renders the composite BackgroundImage. Mouse,
 * drag-and-drop and label-edit overrides lead into the item operations, which record undoable
 * actions.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValsaTia.Windows.Forms
{
	public partial class FileBoardListView : ListView
	{
		protected delegate void BeginEditItemDelegate();

		/// <summary>
		/// Names of private data formats. One holds the press point of a drag that starts here; the
		/// other holds the IconViewPositions of dragged or copied items.
		/// </summary>
		private static readonly string FileBoardListViewDraggedPosition = "FileBoardListViewDraggedPosition";

		private static readonly string FileBoardListViewDraggedItemPositions = "FileBoardListViewDraggedItemPositions";

		/// <summary>
		/// Being false, it keeps the half-opacity cap in SizeBackgroundToFit from ever applying.
		/// </summary>
		private static readonly bool m_halfTransparentBackground = false;

		/// <summary>
		/// The last ID handed out by AddFiles; it starts at uint.MaxValue so the first ID is 0.
		/// </summary>
		private uint m_lastFileID;

		private ColumnHeader m_nameColumnHeader;

		private ColumnHeader m_sizeColumnHeader;

		private ColumnHeader m_typeColumnHeader;

		private ColumnHeader m_modificationDateColumnHeader;

		private ColumnHeader m_locationColumnHeader;

		private ColumnHeader m_creationDateColumnHeader;

		private ColumnHeader m_accessDateColumnHeader;

		/// <summary>
		/// The caller's source picture. SizeBackgroundToFit draws it into a new BackgroundImage,
		/// and Dispose disposes it together with the control.
		/// </summary>
		private Image m_plainBackgroundImage;

		/// <summary>
		/// Percent, kept within 10..1000 by the setter.
		/// </summary>
		private uint m_backgroundImageMagnification;

		/// <summary>
		/// Percent, kept within 0..100 and used as the alpha factor of the colour matrix.
		/// </summary>
		private uint m_backgroundImageOpacity;

		private uint m_iconSize;

		private BackgroundImageScaling m_backgroundImageScaling;

		private bool m_hideBlankSpace;

		private bool m_showIconPreview;

		private Font m_itemFont;

		private Color m_itemForeColor;

		private IconCleaningUpGridSize m_iconCleaningUpGridSize;

		private Point m_mouseDownPosition;

		private ValsaTia.FileBoard.ActionCollection m_actionCollection;

		private int m_currentSortingColumn;

		private SortOrder m_currentSortOrder;

		private IContextMenu2 m_lpFileContextMenu;

		/// <summary>
		/// Native menu handle; the setter destroys the old handle before storing a new one.
		/// </summary>
		private IntPtr m_contextMenu;

		private ContextMenu m_defaultAdditionalContextMenu;

		/// <summary>
		/// Set by the host while it lays out, so that AdjustBounds and SizeBackgroundToFit skip
		/// their work.
		/// </summary>
		private bool m_parentInitializing;

		private bool m_initializing;

		private bool m_limited;

		private bool m_editing;

		private bool m_dragging;

		private bool m_resizing;

		/// <summary>
		/// Set by Undo and Redo around PerformAction to route the records; both flags stay false in
		/// normal use.
		/// </summary>
		private bool m_undoing;

		private bool m_redoing;

		/// <summary>
		/// The form size at the start of a resize, compared again when the resize ends.
		/// </summary>
		private Size m_previousSize;

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool DestroyMenu(IntPtr hMenu);

		/// <summary>
		/// Defaults go through the property setters, so the image lists and the action collection
		/// have to exist before ResetColumns, ItemFont and the sort setters run. m_initializing
		/// keeps AdjustBounds and SizeBackgroundToFit idle until every default is in.
		/// </summary>
		public FileBoardListView()
		{
			bool succeeded = false;
			try
			{
				m_initializing = true;
				m_nameColumnHeader = new ColumnHeader();
				m_nameColumnHeader.Text = "名前";
				m_nameColumnHeader.Width = 180;
				m_sizeColumnHeader = new ColumnHeader();
				m_sizeColumnHeader.Text = "サイズ";
				m_sizeColumnHeader.Width = 96;
				m_sizeColumnHeader.TextAlign = HorizontalAlignment.Right;
				m_typeColumnHeader = new ColumnHeader();
				m_typeColumnHeader.Text = "種類";
				m_typeColumnHeader.Width = 120;
				m_modificationDateColumnHeader = new ColumnHeader();
				m_modificationDateColumnHeader.Text = "更新日時";
				m_modificationDateColumnHeader.Width = 135;
				m_locationColumnHeader = new ColumnHeader();
				m_locationColumnHeader.Text = "場所";
				m_locationColumnHeader.Width = 180;
				m_creationDateColumnHeader = new ColumnHeader();
				m_creationDateColumnHeader.Text = "作成日時";
				m_creationDateColumnHeader.Width = 135;
				m_accessDateColumnHeader = new ColumnHeader();
				m_accessDateColumnHeader.Text = "アクセス日時";
				m_accessDateColumnHeader.Width = 135;
				LargeImageList = new ImageList();
				LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
				LargeImageList.ImageSize = new Size(32, 32);
				LargeImageList.TransparentColor = Color.Transparent;
				SmallImageList = new ImageList();
				SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
				SmallImageList.ImageSize = new Size(16, 16);
				SmallImageList.TransparentColor = Color.Transparent;
				m_actionCollection = new ValsaTia.FileBoard.ActionCollection();
				m_undoing = false;
				m_redoing = false;
				ResetColumns();
				AllowColumnReorder = true;
				DoubleBuffered = true;
				Sorting = SortOrder.None;
				LastFileID = uint.MaxValue;
				BackgroundImageMagnification = 100u;
				BackgroundImageOpacity = 100u;
				BackgroundImageScaling = BackgroundImageScaling.FitScaling;
				HideBlankSpace = true;
				ShowIconPreview = false;
				ItemFont = SystemFonts.IconTitleFont;
				ItemForeColor = SystemColors.ControlText;
				IconCleaningUpGridSize = IconCleaningUpGridSize.LargeGridSize;
				View = System.Windows.Forms.View.LargeIcon;
				CurrentSortingColumn = 0;
				CurrentSortOrder = SortOrder.Ascending;
				IsLimited = false;
				m_lpFileContextMenu = null;
				IsEditing = false;
				IsDragging = false;
				IsResizing = false;
				m_initializing = false;
				succeeded = true;
			}
			finally
			{
				if (!succeeded)
				{
					// If anything throws, the half-built control is released through base.Dispose
					// before the exception propagates.
					base.Dispose(true);
				}
			}
		}

		public event ItemEventHandler ItemAdded;

		public event EventHandler ItemsFinishedAdding;

		public event ItemEventHandler ItemPropertyChanged;

		public event ItemEventHandler ItemRemoving;

		public event EventHandler ItemsFinishedRemoving;

		public event EventHandler ContextMenuHandleChanged;

		private void DisposeManagedResources()
		{
			IDisposable image = m_plainBackgroundImage;
			if (image != null)
			{
				image.Dispose();
			}
		}

		/// <summary>
		/// The background picture is disposed with the control, so an image given to
		/// PlainBackgroundImage belongs to it from then on. Base disposal runs even if that first
		/// step throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeManagedResources();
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

		public uint LastFileID
		{
			get
			{
				return m_lastFileID;
			}
			set
			{
				m_lastFileID = value;
			}
		}

		/// <summary>
		/// Counts items that are not directories; NumberOfDirectories counts the rest.
		/// </summary>
		public uint NumberOfFiles
		{
			get
			{
				uint count = 0u;
				foreach (FileBoardListViewItem fileBoardListViewItem in Items)
				{
					if (!fileBoardListViewItem.IsDirectory)
					{
						count++;
					}
				}
				return count;
			}
		}

		public uint NumberOfDirectories
		{
			get
			{
				uint count = 0u;
				foreach (FileBoardListViewItem fileBoardListViewItem in Items)
				{
					if (fileBoardListViewItem.IsDirectory)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Adds a prebuilt item with no duplicate check, no ID and no undo record. It only hooks
		/// the rename handler, names sub-items 1 and 2 after the size and type columns, and raises
		/// ItemAdded.
		/// </summary>
		public FileBoardListViewItem AddItem(FileBoardListViewItem item)
		{
			FileBoardListViewItem result = (FileBoardListViewItem)Items.Add(item);
			result.TextChangedInternally += OnItemTextChangedInternally;
			if (result.SubItems.Count > 1)
			{
				result.SubItems[1].Name = "サイズ";
			}
			if (result.SubItems.Count > 2)
			{
				result.SubItems[2].Name = "種類";
			}
			raise_ItemAdded(this, new ItemEventArgs(result.Index));
			return result;
		}

		/// <summary>
		/// Works out the control's rectangle inside its parent from the scaling mode, the view and
		/// the background picture, then applies it with anchoring suspended. FitScaling fills the
		/// parent, or with HideBlankSpace takes the picture's aspect ratio and is centred.
		/// StretchToFillScaling fills the parent. The remaining mode is handled by the nested
		/// branches below.
		/// </summary>
		protected void AdjustBounds()
		{
			if (m_initializing || IsParentInitializing)
			{
				return;
			}
			Control parent = Parent;
			if (parent == null)
			{
				return;
			}
			Size size = parent.Size;
			bool fillHeight = false;
			bool fillWidth = false;
			Rectangle rect = default(Rectangle);
			BackgroundImageScaling backgroundImageScaling = BackgroundImageScaling;
			if (backgroundImageScaling != BackgroundImageScaling.FitScaling)
			{
				if (backgroundImageScaling != BackgroundImageScaling.StretchToFillScaling)
				{
					rect.Location = new Point(0, 0);
					if (base.View == System.Windows.Forms.View.LargeIcon)
					{
						if (PlainBackgroundImage == null)
						{
							// With no picture, the size is the screen's working area corrected by
							// the difference between parent and form, times the magnification.
							// Example: working area 1920×1040, form 800×600 and parent 780×560
							// give 1900×1000 at 100%.
							Size workingAreaSize = Screen.PrimaryScreen.WorkingArea.Size;
							Form form = FindForm();
							if (form != null)
							{
								Size formSize = form.Size;
								workingAreaSize.Width = size.Width + (workingAreaSize.Width - formSize.Width);
								workingAreaSize.Height = size.Height + (workingAreaSize.Height - formSize.Height);
							}
							// The magnification is a percentage: 150 on a width of 1000 gives
							// 1500.
							rect.Width = (int)((uint)((int)BackgroundImageMagnification * workingAreaSize.Width) / 100u);
							rect.Height = (int)((uint)((int)BackgroundImageMagnification * workingAreaSize.Height) / 100u);
							if (rect.Width < size.Width)
							{
								rect.X = (size.Width - rect.Width) / 2;
							}
							if (rect.Height < size.Height)
							{
								rect.Y = (size.Height - rect.Height) / 2;
							}
						}
						else
						{
							rect.Width = (int)((uint)(PlainBackgroundImage.Width * (int)BackgroundImageMagnification) / 100u);
							rect.Height = (int)((uint)(PlainBackgroundImage.Height * (int)BackgroundImageMagnification) / 100u);
							bool narrower = false;
							bool shorter = false;
							bool narrowerWithScrollBar = false;
							bool shorterWithScrollBar = false;
							Size scrollBarSize = default(Size);
							// Scroll bar thickness is taken from newly created scroll bar
							// controls.
							scrollBarSize.Width = new VScrollBar().Width;
							scrollBarSize.Height = new HScrollBar().Height;
							if (rect.Width < size.Width)
							{
								narrower = true;
							}
							if (rect.Height < size.Height)
							{
								shorter = true;
							}
							if (parent.GetType() == typeof(Panel))
							{
								if (rect.Width < size.Width - scrollBarSize.Width)
								{
									narrowerWithScrollBar = true;
								}
								if (rect.Height < size.Height - scrollBarSize.Height)
								{
									shorterWithScrollBar = true;
								}
								// For a Panel parent, the height is filled when the picture is
								// narrower than the panel and is either also narrower than the
								// panel minus a vertical bar, or also shorter. fillWidth is the
								// mirror case. Both flags also start the AutoScroll toggle below.
								if (narrower && (narrowerWithScrollBar || shorter))
								{
									fillHeight = true;
								}
								if (shorter && (shorterWithScrollBar || narrower))
								{
									fillWidth = true;
								}
							}
							// HideBlankSpace keeps the magnified size and centres it in the
							// parent. Otherwise a short side is stretched, either to the full
							// parent or to the parent minus a scroll bar when the other side will
							// scroll.
							if (HideBlankSpace)
							{
								if (rect.Width < size.Width)
								{
									rect.X = (size.Width - rect.Width) / 2;
								}
								if (rect.Height < size.Height)
								{
									rect.Y = (size.Height - rect.Height) / 2;
								}
							}
							else if (parent.GetType() == typeof(Panel))
							{
								if (!fillHeight)
								{
									if (shorterWithScrollBar)
									{
										rect.Height = size.Height - scrollBarSize.Height;
									}
								}
								else if (shorter)
								{
									rect.Height = size.Height;
								}
								if (!fillWidth)
								{
									if (narrowerWithScrollBar)
									{
										rect.Width = size.Width - scrollBarSize.Width;
									}
								}
								else if (narrower)
								{
									rect.Width = size.Width;
								}
							}
							else
							{
								if (narrower)
								{
									rect.Width = size.Width;
								}
								if (shorter)
								{
									rect.Height = size.Height;
								}
							}
						}
					}
					else if (PlainBackgroundImage != null && HideBlankSpace)
					{
						// Outside LargeIcon view the magnified size is used only up to the
						// parent's size, and a smaller side is centred.
						rect.Width = (int)((uint)(PlainBackgroundImage.Width * (int)BackgroundImageMagnification) / 100u);
						rect.Height = (int)((uint)(PlainBackgroundImage.Height * (int)BackgroundImageMagnification) / 100u);
						if (rect.Width < size.Width)
						{
							rect.X = (size.Width - rect.Width) / 2;
						}
						else
						{
							rect.Width = size.Width;
						}
						if (rect.Height < size.Height)
						{
							rect.Y = (size.Height - rect.Height) / 2;
						}
						else
						{
							rect.Height = size.Height;
						}
					}
					else
					{
						rect.Location = new Point(0, 0);
						rect.Size = size;
					}
				}
				else
				{
					rect.Location = new Point(0, 0);
					rect.Size = size;
				}
			}
			else
			{
				rect.Location = new Point(0, 0);
				rect.Size = size;
				if (HideBlankSpace && PlainBackgroundImage != null)
				{
					// Matches the picture's aspect ratio. Example: a parent of 800×400 (ratio 2.0)
					// and a picture of 600×400 (ratio 1.5) give scale 1, width 600 and x = 100.
					float viewAspect = (float)size.Width / (float)size.Height;
					float imageAspect = (float)PlainBackgroundImage.Width / (float)PlainBackgroundImage.Height;
					if (viewAspect > imageAspect)
					{
						float scale = (float)size.Height / (float)PlainBackgroundImage.Height;
						rect.Width = (int)((double)PlainBackgroundImage.Width * scale);
						rect.X = (size.Width - rect.Width) / 2;
					}
					else
					{
						float scale = (float)size.Width / (float)PlainBackgroundImage.Width;
						rect.Height = (int)((double)PlainBackgroundImage.Height * scale);
						rect.Y = (size.Height - rect.Height) / 2;
					}
				}
			}
			// The anchor is set to top-left while Bounds changes, and IsResizing keeps OnResize
			// from running AdjustBounds again. Both are restored afterwards.
			AnchorStyles anchor = Anchor;
			IsResizing = true;
			Anchor = AnchorStyles.Top | AnchorStyles.Left;
			base.Bounds = rect;
			if (parent.GetType() == typeof(Panel))
			{
				// Switching AutoScroll off and on makes the Panel recompute its scroll range for
				// the new bounds.
				if (fillHeight || fillWidth)
				{
					((Panel)parent).AutoScroll = false;
					((Panel)parent).AutoScroll = true;
				}
			}
			IsResizing = false;
			Anchor = anchor;
			// Each item is given the new size; null entries are skipped.
			foreach (object current in Items)
			{
				if (current != null)
				{
					((FileBoardListViewItem)current).ListViewSize = Bounds.Size;
				}
			}
		}

		/// <summary>
		/// Renders BackColor plus PlainBackgroundImage, scaled and faded by the opacity, into a new
		/// bitmap and installs it as BackgroundImage. Without a picture it installs a plain bitmap
		/// of the back colour. In SetMagnificationScaling the bitmap is the magnified size but at
		/// least the client size; in the other modes it is the client size.
		/// </summary>
		protected void SizeBackgroundToFit()
		{
			GC.Collect();
			if (m_initializing || IsParentInitializing)
			{
				return;
			}
			Size clientSize = ClientSize;
			// A Bitmap cannot be created with zero width or height, so a client area of that size
			// leaves the background as it is.
			if (clientSize.Width <= 0 || clientSize.Height <= 0)
			{
				return;
			}
			Brush solidBrush = new SolidBrush(BackColor);
			if (PlainBackgroundImage == null)
			{
				Image image = new Bitmap(clientSize.Width, clientSize.Height);
				Graphics plainGraphics = Graphics.FromImage(image);
				Rectangle plainRect = new Rectangle(0, 0, image.Width, image.Height);
				plainGraphics.FillRectangle(solidBrush, plainRect);
				plainGraphics.Dispose();
				solidBrush.Dispose();
				// The old image is disposed only after the new one has been assigned.
				Image oldImage = BackgroundImage;
				BackgroundImage = image;
				if (oldImage != null)
				{
					oldImage.Dispose();
				}
				return;
			}
			int scaledWidth = (int)((double)PlainBackgroundImage.Width * BackgroundImageMagnification / 100.0);
			int scaledHeight = (int)((double)PlainBackgroundImage.Height * BackgroundImageMagnification / 100.0);
			Image backgroundImage;
			if (BackgroundImageScaling != BackgroundImageScaling.SetMagnificationScaling)
			{
				backgroundImage = new Bitmap(clientSize.Width, clientSize.Height);
			}
			else
			{
				Size size = default(Size);
				size.Width = scaledWidth;
				size.Height = scaledHeight;
				size.Width = (size.Width < clientSize.Width) ? clientSize.Width : size.Width;
				size.Height = (size.Height < clientSize.Height) ? clientSize.Height : size.Height;
				backgroundImage = new Bitmap(size.Width, size.Height);
			}
			Graphics graphics = Graphics.FromImage(backgroundImage);
			Rectangle rect = new Rectangle(0, 0, backgroundImage.Width, backgroundImage.Height);
			graphics.FillRectangle(solidBrush, rect);
			Rectangle imageRect = default(Rectangle);
			BackgroundImageScaling backgroundImageScaling = BackgroundImageScaling;
			if (backgroundImageScaling != BackgroundImageScaling.FitScaling)
			{
				if (backgroundImageScaling == BackgroundImageScaling.StretchToFillScaling)
				{
					imageRect = new Rectangle(0, 0, clientSize.Width, clientSize.Height);
				}
				else
				{
					// The remaining mode draws at the magnified size, centred on any side where it
					// is smaller than the client and otherwise from the top-left.
					if (clientSize.Width > scaledWidth)
					{
						imageRect.X = (clientSize.Width - scaledWidth) / 2;
					}
					if (clientSize.Height > scaledHeight)
					{
						imageRect.Y = (clientSize.Height - scaledHeight) / 2;
					}
					imageRect.Width = scaledWidth;
					imageRect.Height = scaledHeight;
				}
			}
			else if (!HideBlankSpace)
			{
				// Without HideBlankSpace the picture is letterboxed inside the client with its
				// aspect ratio kept. With HideBlankSpace, AdjustBounds has already given the
				// control the picture's aspect ratio, so the picture fills the client.
				float viewAspect = (float)clientSize.Width / (float)clientSize.Height;
				float imageAspect = (float)PlainBackgroundImage.Width / (float)PlainBackgroundImage.Height;
				imageRect.Location = new Point(0, 0);
				imageRect.Size = clientSize;
				if (viewAspect > imageAspect)
				{
					float scale = (float)clientSize.Height / (float)PlainBackgroundImage.Height;
					imageRect.Width = (int)((double)PlainBackgroundImage.Width * scale);
					imageRect.X = (clientSize.Width - imageRect.Width) / 2;
				}
				else
				{
					float scale = (float)clientSize.Width / (float)PlainBackgroundImage.Width;
					imageRect.Height = (int)((double)PlainBackgroundImage.Height * scale);
					imageRect.Y = (clientSize.Height - imageRect.Height) / 2;
				}
			}
			else
			{
				imageRect = new Rectangle(0, 0, clientSize.Width, clientSize.Height);
			}
			float opacity;
			if (m_halfTransparentBackground && (base.View == System.Windows.Forms.View.List || base.View == System.Windows.Forms.View.Details))
			{
				opacity = Math.Min((float)((double)BackgroundImageOpacity / 100.0), 0.5f);
			}
			else
			{
				opacity = (float)((double)BackgroundImageOpacity / 100.0);
			}
			// An identity colour matrix apart from alpha: an opacity of 60 multiplies alpha by
			// 0.6.
			ColorMatrix colorMatrix = new ColorMatrix();
			colorMatrix.Matrix00 = 1f;
			colorMatrix.Matrix11 = 1f;
			colorMatrix.Matrix22 = 1f;
			colorMatrix.Matrix33 = opacity;
			colorMatrix.Matrix44 = 1f;
			ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(colorMatrix);
			graphics.DrawImage(PlainBackgroundImage, imageRect, 0, 0, PlainBackgroundImage.Width, PlainBackgroundImage.Height, GraphicsUnit.Pixel, imageAttributes);
			graphics.Dispose();
			solidBrush.Dispose();
			imageAttributes.Dispose();
			Image oldBackgroundImage = BackgroundImage;
			BackgroundImage = backgroundImage;
			if (oldBackgroundImage != null)
			{
				oldBackgroundImage.Dispose();
			}
			GC.Collect();
		}

		public void SetDefaultBackgroundImage()
		{
			// The setter rebuilds only when an image was set before, and the explicit call
			// installs the plain back-colour bitmap in either case.
			PlainBackgroundImage = null;
			SizeBackgroundToFit();
		}

		protected void ResetTileSize()
		{
			Size tileSize = TileSize;
			// Tile height is the larger of IconSize + 8 (at least 54) and 4/5 of (font size + 3 ×
			// (font size + font height)). Example: IconSize 48 gives a minimum of 56, and a 9pt
			// font with Height 15 gives (9 + 72) × 0.8 = 64.8, so the tile is 248×64.
			int minHeight = (IconSize + 8 < 54) ? 54 : (IconSize + 8);
			Font font = ItemFont;
			double fontHeight = font.Height;
			double lineHeight = (font.Size + fontHeight) * 3.0;
			float textHeight = (float)((float)(font.Size + lineHeight) * 4.0 / 5.0);
			float height = (textHeight < minHeight) ? minHeight : textHeight;
			int tileHeight = (int)height;
			int extra;
			// The extra width by icon size: under 50 adds 200, under 100 adds 250, under 150 adds
			// 300, 150..199 adds 350, and 200 or more adds 400.
			if (IconSize < 50)
			{
				extra = 200;
			}
			else if (IconSize < 100)
			{
				extra = 250;
			}
			else if (IconSize < 150)
			{
				extra = 300;
			}
			else if (IconSize >= 200)
			{
				extra = 400;
			}
			else
			{
				extra = 350;
			}
			int width = IconSize + extra;
			Size size = new Size(width, tileHeight);
			if (!tileSize.Equals(size))
			{
				int clientHeight = ClientSize.Height;
				TileSize = new Size(width, tileHeight);
				if (base.View == System.Windows.Forms.View.Tile)
				{
					// Switching AutoArrange, Scrollable and the view off and back forces the tiles
					// to be laid out again at the new size. Scrollable is only toggled when the
					// client area got shorter.
					AutoArrange = !AutoArrange;
					AutoArrange = !AutoArrange;
					if (clientHeight > ClientSize.Height)
					{
						Scrollable = false;
						Scrollable = true;
					}
					View = System.Windows.Forms.View.List;
					View = System.Windows.Forms.View.Tile;
				}
			}
		}

		protected void ResetFontOfItems()
		{
			foreach (FileBoardListViewItem fileBoardListViewItem in Items)
			{
				fileBoardListViewItem.Font = m_itemFont;
				fileBoardListViewItem.ForeColor = m_itemForeColor;
			}
		}

		public bool IsEditing
		{
			get
			{
				return m_editing;
			}
			private set
			{
				m_editing = value;
			}
		}

		public Image PlainBackgroundImage
		{
			get
			{
				return m_plainBackgroundImage;
			}
			set
			{
				// A reference comparison, so assigning the same object does nothing. Only the
				// current picture is disposed with the control.
				if (m_plainBackgroundImage != value)
				{
					m_plainBackgroundImage = value;
					BeginUpdate();
					AdjustBounds();
					SizeBackgroundToFit();
					EndUpdate();
				}
			}
		}

		public uint BackgroundImageMagnification
		{
			get
			{
				return m_backgroundImageMagnification;
			}
			set
			{
				// Clamped to 10..1000, so 5 becomes 10. Layout is redone only when the clamped
				// value changes.
				uint magnification = Math.Max(10u, value);
				magnification = Math.Min(1000u, magnification);
				if (m_backgroundImageMagnification != magnification)
				{
					m_backgroundImageMagnification = magnification;
					BeginUpdate();
					AdjustBounds();
					SizeBackgroundToFit();
					EndUpdate();
				}
			}
		}

		public uint BackgroundImageOpacity
		{
			get
			{
				return m_backgroundImageOpacity;
			}
			set
			{
				// Clamped to 0..100. Only the background is redrawn, since the bounds do not
				// depend on opacity.
				uint opacity = Math.Max(0u, value);
				opacity = Math.Min(100u, opacity);
				if (m_backgroundImageOpacity != opacity)
				{
					m_backgroundImageOpacity = opacity;
					BeginUpdate();
					SizeBackgroundToFit();
					EndUpdate();
				}
			}
		}

		public BackgroundImageScaling BackgroundImageScaling
		{
			get
			{
				return m_backgroundImageScaling;
			}
			set
			{
				if (m_backgroundImageScaling != value)
				{
					m_backgroundImageScaling = value;
					Control parent = Parent;
					// A Panel parent scrolls only in LargeIcon view with SetMagnificationScaling,
					// the combination in which AdjustBounds may make the control larger than its
					// parent.
					if (parent != null && parent.GetType() == typeof(Panel))
					{
						if (base.View == System.Windows.Forms.View.LargeIcon && BackgroundImageScaling == BackgroundImageScaling.SetMagnificationScaling)
						{
							((Panel)parent).AutoScroll = true;
						}
						else
						{
							((Panel)parent).AutoScroll = false;
						}
					}
					BeginUpdate();
					AdjustBounds();
					SizeBackgroundToFit();
					EndUpdate();
				}
			}
		}

		public bool HideBlankSpace
		{
			get
			{
				return m_hideBlankSpace;
			}
			set
			{
				if (m_hideBlankSpace != value)
				{
					m_hideBlankSpace = value;
					BeginUpdate();
					AdjustBounds();
					SizeBackgroundToFit();
					EndUpdate();
				}
			}
		}

		public int IconSize
		{
			get
			{
				return LargeImageList.ImageSize.Width;
			}
			set
			{
				// Stored as the large image list's width. It is clamped to 16..256, and on a
				// change every item's icon size, the images and the tile size are rebuilt.
				int iconSize = Math.Max(16, value);
				iconSize = Math.Min(256, iconSize);
				Size size = new Size(iconSize, iconSize);
				if (!LargeImageList.ImageSize.Equals(size))
				{
					LargeImageList.ImageSize = new Size(iconSize, iconSize);
					foreach (FileBoardListViewItem fileBoardListViewItem in Items)
					{
						fileBoardListViewItem.IconSize = new Size(iconSize, iconSize);
					}
					ResetImageList();
					ResetTileSize();
				}
			}
		}

		public bool ShowIconPreview
		{
			get
			{
				return m_showIconPreview;
			}
			set
			{
				if (m_showIconPreview != value)
				{
					m_showIconPreview = value;
					foreach (FileBoardListViewItem fileBoardListViewItem in Items)
					{
						fileBoardListViewItem.ShowPreview = value;
					}
					ResetImageList();
				}
			}
		}

		public Font ItemFont
		{
			get
			{
				return m_itemFont;
			}
			set
			{
				Font font;
				// null falls back to the system icon title font. The small image list's height
				// follows the font: 16 for up to 9pt, otherwise twice the point size, so 12pt
				// gives 24. The control font follows ItemFont except in Details view. List and
				// Details are left through LargeIcon and re-entered to lay them out again.
				if (value != null)
				{
					font = value;
				}
				else
				{
					font = SystemFonts.IconTitleFont;
				}
				if (!font.Equals(m_itemFont))
				{
					m_itemFont = font;
					double smallIconHeight;
					if (font.Size <= 9f)
					{
						smallIconHeight = 16.0;
					}
					else
					{
						smallIconHeight = font.Size * 2.0;
					}
					Size imageSize = SmallImageList.ImageSize;
					SmallImageList.ImageSize = new Size(imageSize.Width, (int)smallIconHeight);
					ResetImageList();
					ResetTileSize();
					ResetFontOfItems();
					if (base.View != System.Windows.Forms.View.Details)
					{
						this.Font = m_itemFont;
					}
					if (base.View == System.Windows.Forms.View.List)
					{
						View = System.Windows.Forms.View.LargeIcon;
						View = System.Windows.Forms.View.List;
					}
					else if (base.View == System.Windows.Forms.View.Details)
					{
						View = System.Windows.Forms.View.LargeIcon;
						View = System.Windows.Forms.View.Details;
					}
				}
			}
		}

		public Color ItemForeColor
		{
			get
			{
				return m_itemForeColor;
			}
			set
			{
				if (m_itemForeColor != value)
				{
					m_itemForeColor = value;
					ResetFontOfItems();
				}
			}
		}

		public IconCleaningUpGridSize IconCleaningUpGridSize
		{
			get
			{
				return m_iconCleaningUpGridSize;
			}
			set
			{
				m_iconCleaningUpGridSize = value;
			}
		}

		public int CurrentSortingColumn
		{
			get
			{
				return m_currentSortingColumn;
			}
			set
			{
				// Each set replaces the comparer and sorts at once.
				m_currentSortingColumn = value;
				ListViewItemSorter = new FileBoardListViewItemComparer(value, m_currentSortOrder);
				Sort();
			}
		}

		public SortOrder CurrentSortOrder
		{
			get
			{
				return m_currentSortOrder;
			}
			set
			{
				m_currentSortOrder = value;
				ListViewItemSorter = new FileBoardListViewItemComparer(m_currentSortingColumn, value);
				Sort();
			}
		}

		public ColumnAttributes[] ColumnsAttributes
		{
			get
			{
				int count = Columns.Count;
				ColumnAttributes[] attributes = new ColumnAttributes[count];
				for (int i = 0; i < count; i++)
				{
					attributes[i] = new ColumnAttributes(Columns[i].DisplayIndex, Columns[i].Width);
				}
				return attributes;
			}
			set
			{
				// Applied by index up to the shorter of the two lengths; extra entries on either
				// side are ignored.
				int count = Math.Min(value.Length, Columns.Count);
				for (int i = 0; i < count; i++)
				{
					Columns[i].DisplayIndex = value[i].DisplayIndex;
					Columns[i].Width = value[i].Width;
				}
			}
		}

		public bool CanUndo
		{
			get
			{
				return ActionCollection.CanUndo;
			}
		}

		public bool CanRedo
		{
			get
			{
				return ActionCollection.CanRedo;
			}
		}

		public ContextMenu DefaultAdditionalContextMenu
		{
			get
			{
				return m_defaultAdditionalContextMenu;
			}
			set
			{
				m_defaultAdditionalContextMenu = value;
			}
		}

		public bool IsParentInitializing
		{
			get
			{
				return m_parentInitializing;
			}
			set
			{
				m_parentInitializing = value;
			}
		}

		public bool IsLimited
		{
			get
			{
				return m_limited;
			}
			set
			{
				m_limited = value;
			}
		}

		public override Color BackColor
		{
			set
			{
				// The back colour is painted into the background bitmap, so that bitmap is
				// rebuilt.
				if (base.BackColor != value)
				{
					base.BackColor = value;
					SizeBackgroundToFit();
				}
			}
		}

		public new System.Windows.Forms.View View
		{
			get
			{
				return base.View;
			}
			// LargeIcon turns off auto-arrange, scrolling and background tiling; the other views
			// tile the background and scroll themselves. Columns are swapped around the base.View
			// change: the full set after leaving Tile, and the tile set before entering it.
			// Details uses the system icon title font and the other views use ItemFont. The
			// focused item keeps its focus.
			set
			{
				if (base.View == value)
				{
					return;
				}
				BeginUpdate();
				ListViewItem focusedItem = FocusedItem;
				if (value == System.Windows.Forms.View.LargeIcon)
				{
					AutoArrange = false;
					Scrollable = false;
					BackgroundImageTiled = false;
				}
				else if (value == System.Windows.Forms.View.Tile)
				{
					AutoArrange = true;
					BackgroundImageTiled = true;
				}
				else
				{
					BackgroundImageTiled = true;
				}
				System.Windows.Forms.View previousView = base.View;
				if (base.View == System.Windows.Forms.View.Tile && value != System.Windows.Forms.View.Tile)
				{
					base.View = value;
					ResetColumnsForOther();
				}
				else if (base.View != System.Windows.Forms.View.Tile && value == System.Windows.Forms.View.Tile)
				{
					ResetColumnsForTile();
					base.View = System.Windows.Forms.View.Tile;
				}
				else
				{
					base.View = value;
				}
				if (previousView == System.Windows.Forms.View.Details)
				{
					if (value != System.Windows.Forms.View.Details)
					{
						this.Font = ItemFont;
					}
				}
				else if (value == System.Windows.Forms.View.Details)
				{
					this.Font = SystemFonts.IconTitleFont;
				}
				// Returning to LargeIcon applies each item's stored position again.
				if (base.View == System.Windows.Forms.View.LargeIcon)
				{
					foreach (FileBoardListViewItem fileBoardListViewItem in Items)
					{
						fileBoardListViewItem.RefreshPosition();
					}
				}
				else if (base.View == System.Windows.Forms.View.Tile)
				{
					Scrollable = true;
				}
				else
				{
					Scrollable = true;
				}
				if (focusedItem != null)
				{
					focusedItem.Focused = true;
				}
				Control parent = Parent;
				if (parent != null && parent.GetType() == typeof(Panel))
				{
					if (base.View == System.Windows.Forms.View.LargeIcon && BackgroundImageScaling == BackgroundImageScaling.SetMagnificationScaling)
					{
						((Panel)parent).AutoScroll = true;
						BeginUpdate();
						AdjustBounds();
						EndUpdate();
					}
					else
					{
						((Panel)parent).AutoScroll = false;
					}
				}
				EndUpdate();
			}
		}

		private Point MouseDownPosition
		{
			get
			{
				return m_mouseDownPosition;
			}
			set
			{
				m_mouseDownPosition = value;
			}
		}

		private ValsaTia.FileBoard.ActionCollection ActionCollection
		{
			get
			{
				return m_actionCollection;
			}
		}

		private IContextMenu2 FileContextMenu
		{
			get
			{
				return m_lpFileContextMenu;
			}
		}

		private IntPtr ContextMenuHandle
		{
			get
			{
				return m_contextMenu;
			}
			set
			{
				// Destroys the previous native menu before storing the new value, and raises
				// ContextMenuHandleChanged on every set.
				IntPtr previous = m_contextMenu;
				if (previous != IntPtr.Zero)
				{
					DestroyMenu(previous);
				}
				m_contextMenu = value;
				raise_ContextMenuHandleChanged(this, new EventArgs());
			}
		}

		private bool IsDragging
		{
			get
			{
				return m_dragging;
			}
			set
			{
				m_dragging = value;
			}
		}

		private bool IsResizing
		{
			get
			{
				return m_resizing;
			}
			set
			{
				m_resizing = value;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Stores the press point for drag offsets and refreshes the clicked item's attributes.
			// A right-click on empty space clears the selection and shows the default menu; a
			// right-click on an item removes the control's menu.
			base.OnMouseDown(e);
			MouseDownPosition = e.Location;
			FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)GetItemAt(e.X, e.Y);
			if (fileBoardListViewItem != null)
			{
				fileBoardListViewItem.RefreshFileAttributes();
			}
			if (e.Button == MouseButtons.Right)
			{
				if (fileBoardListViewItem == null)
				{
					DeselectAll();
					ContextMenu = DefaultContextMenu();
				}
				else
				{
					ContextMenu = null;
				}
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// Applies only when the control does not scroll itself and sits in a Panel. The wheel
			// then scrolls the panel vertically if it shows a vertical bar, otherwise
			// horizontally. AutoScrollPosition reads back negative but is set with positive
			// values, which is why the signs flip. Example: a reading of (0,-200) and a delta of
			// -120 give (0,320), capped at control size minus panel size.
			if (Scrollable)
			{
				return;
			}
			Control parent = Parent;
			if (parent != null && parent.GetType() == typeof(Panel))
			{
				Point point = ((Panel)parent).AutoScrollPosition;
				if (((Panel)parent).VerticalScroll.Visible)
				{
					point.X = -point.X;
					point.Y = -(e.Delta + point.Y);
				}
				else
				{
					point.X = -(e.Delta + point.X);
					point.Y = -point.Y;
				}
				Size size = Size;
				Size parentSize = parent.Size;
				point.X = Math.Min(point.X, size.Width - parentSize.Width);
				point.Y = Math.Min(point.Y, size.Height - parentSize.Height);
				((Panel)parent).AutoScrollPosition = point;
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			OpenSelectedItems();
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			// Only non-right-button drags start here.
			if (e.Button == MouseButtons.Right)
			{
				return;
			}
			// The data carries the press point for moves within this control, the file list of
			// existing items for other programs, and their IconViewPositions for drops that add
			// files. IsDragging marks a drag that began here so that dropping it back becomes a
			// move.
			DataObject dataObject = new DataObject();
			dataObject.SetData(FileBoardListViewDraggedPosition, MouseDownPosition);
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
			if (stringCollection.Count != 0)
			{
				dataObject.SetFileDropList(stringCollection);
			}
			dataObject.SetData(FileBoardListViewDraggedItemPositions, positions);
			IsDragging = true;
			DoDragDrop(dataObject, DragDropEffects.Copy);
			IsDragging = false;
		}

		protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
		{
			base.OnGiveFeedback(gfbevent);
		}

		// ほかのプログラムのドロップは FileDrop を string[] で運ぶ。Mono の GetFileDropList は StringCollection しか読めない
		private static StringCollection FileDropList(IDataObject data)
		{
			string[] files = data.GetData(DataFormats.FileDrop) as string[];
			if (files == null)
			{
				return ((DataObject)data).GetFileDropList();
			}
			StringCollection stringCollection = new StringCollection();
			stringCollection.AddRange(files);
			return stringCollection;
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			// Drags started here are always accepted; outside data only when it carries at least
			// one path.
			if (IsDragging)
			{
				drgevent.Effect = DragDropEffects.Copy;
			}
			else
			{
				StringCollection stringCollection = FileDropList(drgevent.Data);
				if (stringCollection != null && stringCollection.Count != 0)
				{
					drgevent.Effect = DragDropEffects.Copy;
				}
				else
				{
					drgevent.Effect = DragDropEffects.None;
				}
			}
			base.OnDragEnter(drgevent);
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (IsDragging)
			{
				// A drop from this control moves every selected item by the offset from press
				// point to drop point. Example: press (100,100) and drop (160,90) give (60,-10).
				Point draggedPosition = (Point)drgevent.Data.GetData(FileBoardListViewDraggedPosition);
				Point dropPosition = PointToClient(new Point(drgevent.X, drgevent.Y));
				Point vector = new Point(dropPosition.X - draggedPosition.X, dropPosition.Y - draggedPosition.Y);
				FileBoardListViewItem[] items = new FileBoardListViewItem[SelectedItems.Count];
				SelectedItems.CopyTo(items, 0);
				MoveItems(items, vector);
			}
			else
			{
				// Outside files are placed around the drop point, using carried positions only in
				// LargeIcon view.
				StringCollection stringCollection = FileDropList(drgevent.Data);
				if (stringCollection != null && stringCollection.Count != 0)
				{
					string[] files = new string[stringCollection.Count];
					stringCollection.CopyTo(files, 0);
					Point[] positions = null;
					if (base.View == System.Windows.Forms.View.LargeIcon)
					{
						positions = (Point[])drgevent.Data.GetData(FileBoardListViewDraggedItemPositions);
					}
					if (positions == null)
					{
						AddFiles(files, false);
					}
					else
					{
						AddFiles(files, positions, false);
					}
				}
			}
			base.OnDragDrop(drgevent);
		}

		protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
		{
			// Items that cannot be edited are refused, and an item already prepared starts the
			// real edit. Otherwise this edit is cancelled, the item prepares itself, and a
			// one-shot zero-delay timer calls BeginEditItem on a pool thread. Invoke there brings
			// BeginEditAfterEndEdit back to the UI thread after the cancelled edit has ended.
			FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)Items[e.Item];
			if (!fileBoardListViewItem.CanEdit)
			{
				e.CancelEdit = true;
				return;
			}
			if (fileBoardListViewItem.IsReadyToEdit)
			{
				IsEditing = true;
				return;
			}
			fileBoardListViewItem.PrepareEdit();
			e.CancelEdit = true;
			base.OnBeforeLabelEdit(e);
			if (fileBoardListViewItem.IsReadyToEdit)
			{
				new System.Threading.Timer(new System.Threading.TimerCallback(BeginEditItem), fileBoardListViewItem, 0, System.Threading.Timeout.Infinite);
			}
		}

		protected void BeginEditItem(object item)
		{
			Invoke(new BeginEditItemDelegate(((FileBoardListViewItem)item).BeginEditAfterEndEdit));
		}

		protected override void OnAfterLabelEdit(LabelEditEventArgs e)
		{
			// Only edits that passed the ready check set IsEditing, so cancelled preparation edits
			// are ignored here.
			if (IsEditing)
			{
				IsEditing = false;
				((FileBoardListViewItem)Items[e.Item]).ConcludeEdit(e);
				base.OnAfterLabelEdit(e);
				raise_ItemPropertyChanged(this, new ItemEventArgs(e.Item));
			}
		}

		protected void OnItemTextChangedInternally(object sender, TextChangedEventArgs e)
		{
			// Records a one-item Rename action holding the old text, which PerformAction's Rename
			// case restores. It is routed by the undo and redo flags like the other records.
			ArrayList actionItems = new ArrayList(1);
			ValsaTia.FileBoard.ActionItemInfo item = new ValsaTia.FileBoard.ActionItemInfo(((FileBoardListViewItem)sender).Path, ((FileBoardListViewItem)sender).ID, e.OldValue, Point.Empty);
			actionItems.Add(item);
			raise_ItemPropertyChanged(this, new ItemEventArgs(((FileBoardListViewItem)sender).Index));
			ValsaTia.FileBoard.ActionInfo info = new ValsaTia.FileBoard.ActionInfo(ValsaTia.FileBoard.ActionType.Rename, actionItems);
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

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
			{
				Rename();
			}
			base.OnKeyDown(e);
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			// Clicking the current sort column flips the order; any other column starts ascending.
			if (CurrentSortingColumn == e.Column)
			{
				if (CurrentSortOrder == SortOrder.Ascending)
				{
					CurrentSortOrder = SortOrder.Descending;
				}
				else
				{
					CurrentSortOrder = SortOrder.Ascending;
				}
			}
			else
			{
				CurrentSortOrder = SortOrder.Ascending;
			}
			CurrentSortingColumn = e.Column;
			ListViewItemSorter = new FileBoardListViewItemComparer(e.Column, CurrentSortOrder);
			base.OnColumnClick(e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Skipped while IsResizing is set by AdjustBounds or by a form drag-resize, which
			// avoids re-entering AdjustBounds and repeated rebuilds.
			if (!IsResizing)
			{
				BeginUpdate();
				AdjustBounds();
				SizeBackgroundToFit();
				EndUpdate();
			}
			base.OnResize(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// When the control becomes visible, item positions are applied again and the bounds
			// and background are rebuilt.
			if (Visible)
			{
				foreach (FileBoardListViewItem fileBoardListViewItem in Items)
				{
					fileBoardListViewItem.RefreshPosition();
				}
				BeginUpdate();
				AdjustBounds();
				SizeBackgroundToFit();
				EndUpdate();
			}
			base.OnVisibleChanged(e);
		}

		protected ContextMenu DefaultContextMenu()
		{
			// Paste appears only when the clipboard holds a file list. Items of
			// DefaultAdditionalContextMenu are cloned so the template keeps its own, and a
			// separator goes between the groups. Returns null when the menu would be empty.
			ContextMenu contextMenu = new ContextMenu();
			if (Clipboard.ContainsFileDropList())
			{
				MenuItem menuItem = new MenuItem("貼り付け(&P)");
				menuItem.Click += OnPasteMenuItemClicked;
				contextMenu.MenuItems.Add(menuItem);
			}
			if (DefaultAdditionalContextMenu != null)
			{
				if (contextMenu.MenuItems.Count != 0)
				{
					MenuItem separator = new MenuItem("-");
					contextMenu.MenuItems.Add(separator);
				}
				int count = DefaultAdditionalContextMenu.MenuItems.Count;
				MenuItem[] menuItems = new MenuItem[count];
				for (int i = 0; i < count; i++)
				{
					menuItems[i] = DefaultAdditionalContextMenu.MenuItems[i].CloneMenu();
				}
				contextMenu.MenuItems.AddRange(menuItems);
			}
			if (contextMenu.MenuItems.Count == 0)
			{
				return null;
			}
			return contextMenu;
		}

		protected void PrepareContextMenuForFocusedFile()
		{
			// The shell menu and native handle are cleared unless the focused item is also
			// selected. In that case the item supplies the shell menu and the handle is set again.
			m_lpFileContextMenu = null;
			FileBoardListViewItem fileBoardListViewItem = (FileBoardListViewItem)FocusedItem;
			if (fileBoardListViewItem == null)
			{
				ContextMenuHandle = IntPtr.Zero;
				return;
			}
			if (!fileBoardListViewItem.Selected)
			{
				ContextMenuHandle = IntPtr.Zero;
				return;
			}
			m_lpFileContextMenu = fileBoardListViewItem.ContextMenu();
			ContextMenuHandle = ContextMenuHandleFromFileContextMenu();
		}

		protected IntPtr ContextMenuHandleFromFileContextMenu()
		{
			// ネイティブのメニュー ハンドルは使わない (user32 の DestroyMenu に渡さないため)
			return IntPtr.Zero;
		}

		protected void OnRenameMenuItemClicked(object sender, EventArgs e)
		{
			Rename();
		}

		protected void OnShowInExploreMenuItemClicked(object sender, EventArgs e)
		{
			ShowInExplore();
		}

		protected void OnCutMenuItemClicked(object sender, EventArgs e)
		{
		}

		protected void OnCopyMenuItemClicked(object sender, EventArgs e)
		{
			Copy();
		}

		protected void OnPasteMenuItemClicked(object sender, EventArgs e)
		{
			Paste();
		}

		protected void OnRemoveMenuItemClicked(object sender, EventArgs e)
		{
			Remove();
		}
	}
}
