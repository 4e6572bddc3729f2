/*
 * Builds an options dialog for one Board. The constructor copies the board's background image,
 * scaling, opacity, magnification, view, icon size, colours and item font into the controls, and
 * the read-only properties read the chosen values back from those controls and fields. Two
 * trackbars use non-linear scales, so the inverse formulas in the constructor must stay matched
 * with CalculateMagnification and CalculateIconSize. Enable/disable handlers keep dependent
 * controls in step with the radio buttons, and the constructor also calls them once. On OK with a
 * new file chosen, btnOk_Click copies the file to a temp folder and loads it; on any failure it
 * sets DialogResult to None so the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ValsaTia.Windows.Forms;

namespace FileBoard
{
	#region Using Directives

	#endregion

	/// <summary>
	/// FileBoard の表示設定ダイアログです。
	/// </summary>
	public class BoardSettings : System.Windows.Forms.Form
	{
		#region フィールド

		// 表示オプションの対象とするボードオブジェクトへの参照。
		private Board m_board;
		// 現在の背景画像。
		private Image m_image = null;
		// ボードの背景色、またはフォントの色を設定する色ダイアログオブジェクト。
		private ColorDialog m_colorDialog = null;
		// フォントの設定を行うためのフォントダイアログオブジェクト。
		private FontDialog m_fontDialog = null;
		// リストビューに表示する項目のフォント。
		private Font m_itemFont = null;
		/// <summary>
		/// Holds the image-source radios (inside panel1) and the file name, opacity, scaling and
		/// magnification controls; radioBtnNotDisplay_CheckedChanged disables most of them
		/// together.
		/// </summary>
		private System.Windows.Forms.GroupBox m_groupBoxBackground;
		private System.Windows.Forms.RadioButton m_radioBtnStretchToFill;
		private System.Windows.Forms.RadioButton m_radioBtnFit;
		private System.Windows.Forms.RadioButton m_radioBtnSetMagnification;
		/// <summary>
		/// Range 0–80 and non-linear: CalculateMagnification maps a position to 10–500 percent, and
		/// the constructor maps the board's percentage back to a position.
		/// </summary>
		private System.Windows.Forms.TrackBar m_trackBarImgMagnification;
		private System.Windows.Forms.CheckBox m_checkBoxHideBlank;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Label m_labelPercentage;
		private System.Windows.Forms.Label m_labelPercentageStatic;
		private System.Windows.Forms.Button m_btnOpenFileDialog;
		private System.Windows.Forms.TextBox m_textBoxImgFileName;
		private System.Windows.Forms.Label m_labelImgFile;
		private System.Windows.Forms.Label m_labelOpacityPercentage;
		private System.Windows.Forms.Label m_labelOpacityPercentageStatic;
		/// <summary>
		/// Range 0–100; its position is used directly as the opacity percentage, with no
		/// conversion.
		/// </summary>
		private System.Windows.Forms.TrackBar m_trackBarOpacity;
		private System.Windows.Forms.Label m_labelScale;
		private System.Windows.Forms.Label m_labelOpacity;
		private System.Windows.Forms.Label m_labelBGColor;
		/// <summary>
		/// Its BackColor is where the chosen background colour is kept; BackgroundColor returns it.
		/// </summary>
		private System.Windows.Forms.PictureBox m_pictureBoxBGColor;
		private System.Windows.Forms.GroupBox m_groupBoxShow;
		/// <summary>
		/// The designer hides these four view radios and their group box, so the user cannot change
		/// the view here; BoardView still reports whichever one the constructor checked.
		/// </summary>
		private System.Windows.Forms.RadioButton m_rBtnDetails;
		private System.Windows.Forms.RadioButton m_rBtnTile;
		private System.Windows.Forms.RadioButton m_rBtnList;
		private System.Windows.Forms.RadioButton m_rBtnLargeIcon;
		private System.Windows.Forms.GroupBox m_groupBoxFileDisplay;
		private System.Windows.Forms.Label m_labelIconSizeLabel;
		private System.Windows.Forms.Label m_labelIconSizeValue;
		/// <summary>
		/// Range 0–96; CalculateIconSize maps a position to 16–256 pixels.
		/// </summary>
		private System.Windows.Forms.TrackBar m_trackBarIconSize;
		/// <summary>
		/// Gives the three image-source radio buttons their own container, so they toggle only
		/// among themselves and not with the three scaling radios in the same group box.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton m_radioBtnDisplayCurrent;
		private System.Windows.Forms.RadioButton m_radioBtnChange;
		private System.Windows.Forms.RadioButton m_radioBtnNotDisplay;
		private System.Windows.Forms.CheckBox m_checkBoxPreview;
		private System.Windows.Forms.GroupBox m_groupBoxBackColor;
		private System.Windows.Forms.Button m_btnFont;
		private System.Windows.Forms.Label m_labelFontColor;
		private System.Windows.Forms.Label m_labelFont;
		/// <summary>
		/// Its BackColor is where the chosen item font colour is kept; BoardItemFontColor returns
		/// it.
		/// </summary>
		private System.Windows.Forms.PictureBox m_pictureBoxFontColor;
		private System.Windows.Forms.GroupBox m_groupBoxFont;
		private System.Windows.Forms.Label m_labelFontSize;
		private System.Windows.Forms.Label m_labelFontStyle;
		private System.Windows.Forms.Label m_labelFontName;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region 公開メソッド

		/// <summary>
		/// BoardSettings クラスのインスタンスを初期化します。
		/// </summary>
		public BoardSettings(Board board)
		{
			// InitializeComponent must run first, because every later step writes to controls it
			// creates. Any exception during setup, such as a board value outside a trackbar's
			// range, disposes the half-built form and is rethrown to the caller.
			try
			{
				//
				// デザイナ サポートに必要です。
				//
				InitializeComponent();

				// Kept so the colour, font and OK handlers can read the board's current values
				// later.
				m_board = board;

				// 設定値の初期化
				m_image = board.ListViewBackgroundImage;
				m_colorDialog = null;
				m_fontDialog = null;
				// Must be set before DisplayFontDetails below, which reads m_itemFont without a
				// null check.
				m_itemFont = m_board.ListViewItemFont;

				// フォームの各要素をセットアップ
				Icon = m_board.Icon;
				// The title is the board's name followed by the dialog label. All designer
				// placeholder texts are replaced below, and an ampersand marks the Alt-key
				// mnemonic letter.
				this.Text = m_board.Name + " - " + "表示オプション";
				m_btnCancel.Text = "キャンセル";
				m_groupBoxBackground.Text = "背景画像";
				m_labelImgFile.Text = "画像";
				m_radioBtnNotDisplay.Text = "設定しない(&U)";
				m_radioBtnDisplayCurrent.Text = "現在の画像を引き続き使用する(&C)";
				m_radioBtnChange.Text = "画像ファイルを読み込む(&R)";
				m_btnOpenFileDialog.Text = "選択(&O)...";
				m_labelOpacity.Text = "不透明度";
				m_labelScale.Text = "倍率";
				m_groupBoxBackColor.Text = "背景色";
				m_labelBGColor.Text = "背景画像を設定しない場合や、不透明度を低くした場合に表示されます。";
				m_radioBtnFit.Text = "ウィンドウ内に収める(&I)";
				m_radioBtnStretchToFill.Text = "ウィンドウ全体に伸縮させる(&T)";
				m_radioBtnSetMagnification.Text = "指定する(&E)";
				m_checkBoxHideBlank.Text = "空白を表示しない(&H)";
				m_groupBoxShow.Text = "リスト";
				m_rBtnLargeIcon.Text = "アイコン(&N)";
				m_rBtnTile.Text = "並べて表示(&S)";
				m_rBtnList.Text = "一覧(&L)";
				m_rBtnDetails.Text = "詳細(&D)";
				m_groupBoxFileDisplay.Text = "アイコン（並べて表示、アイコン表示時に有効）";
				m_labelIconSizeLabel.Text = "サイズ";
				m_checkBoxPreview.Text = "ファイルのプレビューを表示する(&P)";
				m_labelFont.Text = "フォント";
				m_btnFont.Text = "変更(&F)...";
				m_labelFontColor.Text = "フォント色：  ";
				m_groupBoxFont.Text = "フォント";

				// フォント設定をラベルに表示
				DisplayFontDetails();	


				// 現在設定されている値を各フォームに設定
				if (m_board.ListViewBackgroundImage == null)
				{
					// With no current image, keeping the current image means nothing, so that
					// option is disabled and "none" is checked instead.
					m_radioBtnNotDisplay.Checked = true;
					m_radioBtnDisplayCurrent.Enabled = false;
				}
				else
				{
					m_radioBtnDisplayCurrent.Checked = true;
				}

				// A scaling value other than these three leaves no scaling radio checked, and
				// BackImageScale then reports SetMagnificationScaling.
				if (m_board.ListViewBackgroundImageScaling == BackgroundImageScaling.StretchToFillScaling)
				{
					m_radioBtnStretchToFill.Checked = true;
				}
				else if (m_board.ListViewBackgroundImageScaling == BackgroundImageScaling.FitScaling)
				{
					m_radioBtnFit.Checked = true;
				}
				else if (m_board.ListViewBackgroundImageScaling == BackgroundImageScaling.SetMagnificationScaling)
				{
					m_radioBtnSetMagnification.Checked = true;
				}

				// The board's opacity must lie within the trackbar's 0–100, or the setter throws
				// and control passes to the catch below.
				m_trackBarOpacity.Value = (int)m_board.ListViewBackgroundImageOpaque;
				Color upperColor = m_board.ListViewBackColor;
				m_pictureBoxBGColor.BackColor = upperColor;
				uint magnification = m_board.ListViewBackgroundImageMagnification;

				// 倍率を表示 (ここで得る倍率はトラックバーから得ていい。)
				if (magnification <= 20)
				{
					// Positions 0–10 are 1% steps from 10% to 20%, so position = percentage − 10.
					m_trackBarImgMagnification.Value = (int)magnification - 10;
				}
				else if (magnification <= 100)
				{
					// 2% steps: 22% gives (22 − 20) / 2 + 10 = 11. An odd value such as 21%
					// truncates to position 10, which reads back as 20%.
					m_trackBarImgMagnification.Value = ((int)magnification - 20) / 2 + 10;
				}
				else if (magnification <= 300)
				{
					// 10% steps: 150% gives (150 − 100) / 10 + 50 = 55, and
					// CalculateMagnification(55) = (55 − 40) × 10 = 150 again.
					m_trackBarImgMagnification.Value = (int)(magnification - 100) / 10 + 50;
				}
				else if (magnification <= 500)
				{
					// 20% steps: 500% gives 200 / 20 + 70 = 80, the trackbar maximum.
					m_trackBarImgMagnification.Value = (int)(magnification - 300) / 20 + 70;
				}
				else
				{
					// Anything above 500% is clamped to the top position, which reads back as
					// 500%.
					m_trackBarImgMagnification.Value = 80;
				}


				// 表示形式
				View boardView = m_board.ListViewView;

				// View.SmallIcon matches no branch, so the designer's default LargeIcon radio
				// stays checked and BoardView then reports LargeIcon.
				if (boardView == View.Details)
				{
					m_rBtnDetails.Checked = true;
				}
				else if (boardView == View.LargeIcon)
				{
					m_rBtnLargeIcon.Checked = true;
				}
				else if (boardView == View.List)
				{
					m_rBtnList.Checked = true;
				}
				else if (boardView == View.Tile)
				{
					m_rBtnTile.Checked = true;
				}

				// アイコンのサイズ
				int iconSize = m_board.ListViewIconSize;

				if (iconSize <= 32)
				{
					// 1-pixel steps: 16–32 px maps to positions 0–16.
					m_trackBarIconSize.Value = iconSize - 16;
				}
				else if (iconSize <= 128)
				{
					// 2-pixel steps: 48 px gives (48 − 32) / 2 + 16 = 24, and
					// CalculateIconSize(24) = 48.
					m_trackBarIconSize.Value = (iconSize - 32) / 2 + 16;
				}
				else if (iconSize <= 256)
				{
					// 4-pixel steps: 256 px gives 128 / 4 + 64 = 96, the trackbar maximum. Larger
					// sizes fall to the else branch, which only shows an error and leaves the
					// trackbar where it was.
					m_trackBarIconSize.Value = (iconSize - 128) / 4 + 64;
				}
				else
				{
					// ここにくるのはおかしいですよ
					MessageBox.Show(this, "Icon Size : illegal value", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}


				// 空白を非表示
				m_checkBoxHideBlank.Checked = m_board.ListViewHideBlankSpace;
				// ファイルのプレビューを表示
				m_checkBoxPreview.Checked =  m_board.ListViewShowIconPreview;
				
				// フォント色を表示
				Color itemForeColor = m_board.ListViewItemForeColor;
				// This colour is the stored value that BoardItemFontColor returns later.
				m_pictureBoxFontColor.BackColor = itemForeColor;	
			
				// フォントを設定
				m_itemFont = m_board.ListViewItemFont;
				
				
				// いくつかのイベントハンドラの初期化。
				radioBtnStretchToFill_CheckedChanged(null, null);
				// Setting Checked above fires handlers only for radios whose state actually
				// changed, and Fit has no handler. The enable states are therefore synchronised by
				// calling the handlers directly; none of them reads its arguments, so null is
				// passed.
				radioBtnSetMagnification_CheckedChanged(null, null);
				trackBarImgMagnification_ValueChanged(null, null);
				trackBarIconSize_ValueChanged(null, null);
				// Runs after the two scaling handlers, so that when no image is used its disabling
				// of the hide-blank box and magnification trackbar is the final state.
				radioBtnNotDisplay_CheckedChanged(null, null);
				// Enables the file name box and browse button only when loading a file is
				// selected; the NotDisplay handler never re-enables them.
				radioBtnChange_CheckedChanged(null, null);

				// The drag-and-drop handlers are attached here rather than in the designer code;
				// AllowDrop on the text box is set there.
				m_textBoxImgFileName.DragEnter += new DragEventHandler(OnFileNameDragEnter);
				m_textBoxImgFileName.DragDrop += new DragEventHandler(OnFileNameDragDrop);
			}
			catch
			{
				Dispose();
				throw;
			}
		}


		/// <summary>
		/// BoardSettings クラスのインスタンスを初期化します。
		/// </summary>
		public BoardSettings()
		{
		}


		/// <summary>
		/// 指定された背景画像ファイル名を取得します。
		/// </summary>
		/// <value>指定された背景画像ファイル名。</value>
		public string ImageFileName 
		{
			// Returns the text as typed, without the trimming that btnOk_Click applies; it may
			// name a file that failed to load.
			get {return this.m_textBoxImgFileName.Text;}
		}

		/// <summary>
		/// 背景画像の不透明度を取得します。
		/// </summary>
		/// <value>背景画像の不透明度。</value>
		public uint ImageOpacity
		{
			// The trackbar runs 0–100, so the cast to uint never sees a negative value.
			get {return (uint)this.m_trackBarOpacity.Value;}
		}

		/// <summary>
		/// 背景色を取得します。
		/// </summary>
		/// <value>背景色。</value>
		public Color BackgroundColor
		{
			// Holds the colour from the last OK in the colour dialog, or the board's colour if
			// none was chosen.
			get {return m_pictureBoxBGColor.BackColor;}
		}

		/// <summary>
		/// 背景画像のスケーリングの種類を取得します。
		/// </summary>
		/// <value>背景画像のスケーリングの種類。</value>
		public BackgroundImageScaling BackImageScale
		{
			get 
			{
				// Checks in this order. When neither of the first two is checked, including when
				// no scaling radio is checked at all, SetMagnificationScaling is returned.
				if (m_radioBtnStretchToFill.Checked)
				{
					return BackgroundImageScaling.StretchToFillScaling;
				}
				else if (m_radioBtnFit.Checked)
				{
					return BackgroundImageScaling.FitScaling;
				}
				else
				{
					return BackgroundImageScaling.SetMagnificationScaling;
				}

			}
		}

		/// <summary>
		/// 空白を表示しないかどうかを取得します。
		/// </summary>
		/// <value>空白を表示しないかどうか。</value>
		public bool HideBlank
		{
			get {return m_checkBoxHideBlank.Checked;}
		}
		
		/// <summary>
		/// 背景画像の倍率を取得します。
		/// </summary>
		/// <value>背景画像の倍率。</value>
		public uint BackImageMagnification
		{
			get
			{
				// Recomputed from the trackbar on each read, so it reflects the position even when
				// the magnification mode is not selected.
				return this.CalculateMagnification();				
			}
		}

		/// <summary>
		/// フォームの表示モードを取得します。
		/// </summary>
		/// <value>表示モード、大アイコン、並べて表示、一覧、または詳細。</value>
		public View BoardView
		{
			get
			{
				// Tile is the fallback when none of the other three is checked.
				if (m_rBtnDetails.Checked)
					return (View.Details);

				if (m_rBtnLargeIcon.Checked)
					return (View.LargeIcon);

				if (m_rBtnList.Checked)
					return (View.List);
			
				return (View.Tile);
			}
		}

		/// <summary>
		/// フォームの項目アイコンのサイズを取得します。
		/// </summary>
		/// <value>サイズ。</value>
		public uint IconSize
		{
			get
			{
				// Recomputed from the trackbar position on each read; the result is 16–256 pixels.
				return CalculateIconSize();
			}
		}

		/// <summary>
		/// 背景画像 を取得します。
		/// </summary>
		/// <value>背景画像。</value>
		public System.Drawing.Image BackImage
		{
			// After OK this is the image to apply: the board's image, a newly loaded Bitmap, or
			// null for no background. After Cancel it still holds the board's image taken in the
			// constructor.
			get {return m_image;}
		}


		/// <summary>
		/// ファイルのプレビューを表示するかどうかを取得します。
		/// </summary>
		/// <value>表示する場合は true、それ以外の場合は false。</value>
		public bool ShowPreviewAsIcon
		{
			get {return m_checkBoxPreview.Checked;}
		}


		/// <summary>
		/// ボードの項目フォントを取得します。
		/// </summary>
		/// <value>項目フォント。</value>
		public Font BoardItemFont
		{
			// After a change in the font dialog this is a clone; otherwise it is the board's own
			// font object.
			get {return m_itemFont;}
		}


		/// <summary>
		/// ボードの項目のフォント色を取得します。
		/// </summary>
		/// <value>フォント色。</value>
		public Color BoardItemFontColor
		{
			get {return m_pictureBoxFontColor.BackColor;}
		}
		#endregion

		#region 非公開メソッド


		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		private void DisposeComponents()
		{
			// Disposes only when a component container exists.
			if( components != null )
				components.Dispose();
		}


		/// <summary>
		/// トラックバーに表示されている値に対応する倍率を求めます。
		/// </summary>
		/// <returns>求めた倍率。単位は % です。</returns>
		/// <remarks>
		/// トラックバーはこのように表示されます。\n
		/// 	 0 ～  10  -> 1% 刻み
		/// 	10 ～  50  -> 2% 刻み
		///		50 ～  70  -> 10% 刻み
		///		70 ～  80  -> 20% 刻み
		/// </remarks>
		protected uint CalculateMagnification()
		{
			int labelValue;				// トラックバーに表示されている値。正規化する前。
			int magnification;			// 正規化された値

			// Reads the raw position; the constructor holds the inverse mapping.
			labelValue = m_trackBarImgMagnification.Value;

			if (labelValue <= 10)
			{
				// Position 0 gives 10%, and 10 gives 20%.
				magnification = (labelValue + 10);
			}
			else if (labelValue <= 50)
			{
				// Position 11 gives 22%, and 50 gives 100%.
				magnification = labelValue * 2;
			}
			else if (labelValue <= 70)
			{
				// Position 51 gives 110%, and 70 gives 300%.
				magnification = (labelValue - 40) * 10;
			}
			else if (labelValue <= 80)
			{
				// Position 71 gives 320%, and 80 gives 500%.
				magnification = (labelValue - 55) * 20;
			}
			else 
			{
				// Any position above 80 returns 500%.
				magnification = 500;
			}

			return (uint)magnification;
		}


		/// <summary>
		/// トラックバーに表示されている値に対応するアイコンサイズを求めます。
		/// </summary>
		/// <returns>求めたアイコンサイズ。単位は pixel です。</returns>
		/// <remarks>
		/// CalculateMagnification() とほとんど同じです。\n
		///	このように表示されます。\n
		///		16 ~  32  -> x1
		///		32 ~ 128  -> x2
		///		128 ~ 256 -> x4\n
		///		(256px 以上は正直使い物にならないと思われ 笑)
		/// </remarks>
		protected uint CalculateIconSize()
		{
			int labelValue;				// トラックバーに表示されている値。正規化する前。
			int iconSize;				// アイコンサイズ

			labelValue = m_trackBarIconSize.Value;

			if (labelValue <= 16)
			{
				// Position 0 gives 16 px, and 16 gives 32 px.
				iconSize = labelValue + 16;
			}
			else if (labelValue <= 64)
			{
				// Position 17 gives 34 px, and 64 gives 128 px.
				iconSize = labelValue * 2;
			}
			else
			{
				// Subtracting 128 joins this band to the previous one: position 65 gives 260 − 128
				// = 132 px, and 96 (the maximum) gives 256 px.
				iconSize = labelValue * 4 - 4 * 16 * 2;
			}

			return (uint)iconSize;
		}


		/// <summary>
		/// フォント情報をフォームに表示します。
		/// </summary>
		protected void DisplayFontDetails()
		{
			string fontStyleString = null;

			m_labelFontName.Text = "フォント名：  " + m_itemFont.Name;
			

			// Bold+Italic matches whatever other flags are set. Regular, Bold alone and Italic
			// alone get their own names. Other combinations, such as Bold with Underline, match no
			// branch and leave fontStyleString null, which concatenates as an empty string.
			if (m_itemFont.Style == FontStyle.Regular)
			{
				fontStyleString = "標準";
			}
			else if (m_itemFont.Bold && m_itemFont.Italic)
			{
				fontStyleString = "太字　斜体";
			}	
			else if (m_itemFont.Style == FontStyle.Bold)
			{
				fontStyleString = "太字";
			}
			else if (m_itemFont.Style == FontStyle.Italic)
			{
				fontStyleString = "斜体";
			}
			
			m_labelFontStyle.Text = "スタイル  ：  " + fontStyleString;
			// Rounds half away from zero, so 10.5 pt shows as 11 and 9.75 pt as 10.
			m_labelFontSize.Text = "サイズ    ：  " + System.Math.Round(m_itemFont.Size, MidpointRounding.AwayFromZero);
		}

		
		/// <summary>
		/// 背景画像ファイル名テキストボックスでのドラックアンドドロップ操作開始時に呼び出されます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="drgevent">イベントのデータ。</param>
		protected void OnFileNameDragEnter(Object sender, DragEventArgs drgevent)  
		{
			// Accepts any drag as a copy without checking its format; OnFileNameDragDrop ignores
			// data that is not a file list.
			drgevent.Effect = DragDropEffects.Copy;
		}
		

		/// <summary>
		/// 背景画像ファイル名テキストボックスでのドラックアンドドロップ操作終了時に呼び出されます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="drgevent">イベントのデータ。</param>
		protected void OnFileNameDragDrop(Object sender, DragEventArgs drgevent)  
		{
			// 複数ファイルがドロップされた場合は、最初のファイルだけを使う。
			string[] files = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
			// A drop that is not a file list gives null from the as-cast and changes nothing.
			if (files != null && files.Length > 0)
			{
				m_textBoxImgFileName.Text = files[0];
			}
		}

		#endregion

		#region デザイナで生成されたコード

		
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.m_groupBoxBackground = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_radioBtnDisplayCurrent = new System.Windows.Forms.RadioButton();
			this.m_radioBtnChange = new System.Windows.Forms.RadioButton();
			this.m_radioBtnNotDisplay = new System.Windows.Forms.RadioButton();
			this.m_labelScale = new System.Windows.Forms.Label();
			this.m_labelOpacity = new System.Windows.Forms.Label();
			this.m_labelOpacityPercentage = new System.Windows.Forms.Label();
			this.m_labelOpacityPercentageStatic = new System.Windows.Forms.Label();
			this.m_trackBarOpacity = new System.Windows.Forms.TrackBar();
			this.m_labelImgFile = new System.Windows.Forms.Label();
			this.m_btnOpenFileDialog = new System.Windows.Forms.Button();
			this.m_textBoxImgFileName = new System.Windows.Forms.TextBox();
			this.m_labelPercentage = new System.Windows.Forms.Label();
			this.m_labelPercentageStatic = new System.Windows.Forms.Label();
			this.m_checkBoxHideBlank = new System.Windows.Forms.CheckBox();
			this.m_trackBarImgMagnification = new System.Windows.Forms.TrackBar();
			this.m_radioBtnSetMagnification = new System.Windows.Forms.RadioButton();
			this.m_radioBtnStretchToFill = new System.Windows.Forms.RadioButton();
			this.m_radioBtnFit = new System.Windows.Forms.RadioButton();
			this.m_pictureBoxBGColor = new System.Windows.Forms.PictureBox();
			this.m_labelBGColor = new System.Windows.Forms.Label();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_groupBoxShow = new System.Windows.Forms.GroupBox();
			this.m_rBtnDetails = new System.Windows.Forms.RadioButton();
			this.m_rBtnTile = new System.Windows.Forms.RadioButton();
			this.m_rBtnList = new System.Windows.Forms.RadioButton();
			this.m_rBtnLargeIcon = new System.Windows.Forms.RadioButton();
			this.m_groupBoxFileDisplay = new System.Windows.Forms.GroupBox();
			this.m_checkBoxPreview = new System.Windows.Forms.CheckBox();
			this.m_labelIconSizeValue = new System.Windows.Forms.Label();
			this.m_labelIconSizeLabel = new System.Windows.Forms.Label();
			this.m_trackBarIconSize = new System.Windows.Forms.TrackBar();
			this.m_labelFontColor = new System.Windows.Forms.Label();
			this.m_labelFont = new System.Windows.Forms.Label();
			this.m_pictureBoxFontColor = new System.Windows.Forms.PictureBox();
			this.m_btnFont = new System.Windows.Forms.Button();
			this.m_groupBoxBackColor = new System.Windows.Forms.GroupBox();
			this.m_groupBoxFont = new System.Windows.Forms.GroupBox();
			this.m_labelFontSize = new System.Windows.Forms.Label();
			this.m_labelFontStyle = new System.Windows.Forms.Label();
			this.m_labelFontName = new System.Windows.Forms.Label();
			this.m_groupBoxBackground.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarOpacity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarImgMagnification)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxBGColor)).BeginInit();
			this.m_groupBoxShow.SuspendLayout();
			this.m_groupBoxFileDisplay.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarIconSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFontColor)).BeginInit();
			this.m_groupBoxBackColor.SuspendLayout();
			this.m_groupBoxFont.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxBackground
			// 
			this.m_groupBoxBackground.Controls.Add(this.panel1);
			this.m_groupBoxBackground.Controls.Add(this.m_labelScale);
			this.m_groupBoxBackground.Controls.Add(this.m_labelOpacity);
			this.m_groupBoxBackground.Controls.Add(this.m_labelOpacityPercentage);
			this.m_groupBoxBackground.Controls.Add(this.m_labelOpacityPercentageStatic);
			this.m_groupBoxBackground.Controls.Add(this.m_trackBarOpacity);
			this.m_groupBoxBackground.Controls.Add(this.m_labelImgFile);
			this.m_groupBoxBackground.Controls.Add(this.m_btnOpenFileDialog);
			this.m_groupBoxBackground.Controls.Add(this.m_textBoxImgFileName);
			this.m_groupBoxBackground.Controls.Add(this.m_labelPercentage);
			this.m_groupBoxBackground.Controls.Add(this.m_labelPercentageStatic);
			this.m_groupBoxBackground.Controls.Add(this.m_checkBoxHideBlank);
			this.m_groupBoxBackground.Controls.Add(this.m_trackBarImgMagnification);
			this.m_groupBoxBackground.Controls.Add(this.m_radioBtnSetMagnification);
			this.m_groupBoxBackground.Controls.Add(this.m_radioBtnStretchToFill);
			this.m_groupBoxBackground.Controls.Add(this.m_radioBtnFit);
			this.m_groupBoxBackground.Location = new System.Drawing.Point(12, 13);
			this.m_groupBoxBackground.Name = "m_groupBoxBackground";
			this.m_groupBoxBackground.Size = new System.Drawing.Size(306, 346);
			this.m_groupBoxBackground.TabIndex = 0;
			this.m_groupBoxBackground.TabStop = false;
			this.m_groupBoxBackground.Text = "BACKGROUND";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_radioBtnDisplayCurrent);
			this.panel1.Controls.Add(this.m_radioBtnChange);
			this.panel1.Controls.Add(this.m_radioBtnNotDisplay);
			this.panel1.Location = new System.Drawing.Point(22, 43);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(266, 55);
			this.panel1.TabIndex = 1;
			// 
			// m_radioBtnDisplayCurrent
			// 
			this.m_radioBtnDisplayCurrent.AutoSize = true;
			this.m_radioBtnDisplayCurrent.Location = new System.Drawing.Point(8, 19);
			this.m_radioBtnDisplayCurrent.Name = "m_radioBtnDisplayCurrent";
			this.m_radioBtnDisplayCurrent.Size = new System.Drawing.Size(127, 16);
			this.m_radioBtnDisplayCurrent.TabIndex = 24;
			this.m_radioBtnDisplayCurrent.Text = "DISPLAY_CURRENT";
			this.m_radioBtnDisplayCurrent.UseVisualStyleBackColor = true;
			// 
			// m_radioBtnChange
			// 
			this.m_radioBtnChange.AutoSize = true;
			this.m_radioBtnChange.Location = new System.Drawing.Point(8, 40);
			this.m_radioBtnChange.Name = "m_radioBtnChange";
			this.m_radioBtnChange.Size = new System.Drawing.Size(70, 16);
			this.m_radioBtnChange.TabIndex = 25;
			this.m_radioBtnChange.Text = "CHANGE";
			this.m_radioBtnChange.UseVisualStyleBackColor = true;
			this.m_radioBtnChange.CheckedChanged += new System.EventHandler(this.radioBtnChange_CheckedChanged);
			// 
			// m_radioBtnNotDisplay
			// 
			this.m_radioBtnNotDisplay.AutoSize = true;
			this.m_radioBtnNotDisplay.Location = new System.Drawing.Point(8, 1);
			this.m_radioBtnNotDisplay.Name = "m_radioBtnNotDisplay";
			this.m_radioBtnNotDisplay.Size = new System.Drawing.Size(96, 16);
			this.m_radioBtnNotDisplay.TabIndex = 23;
			this.m_radioBtnNotDisplay.Text = "NOT_DISPLAY";
			this.m_radioBtnNotDisplay.UseVisualStyleBackColor = true;
			this.m_radioBtnNotDisplay.CheckedChanged += new System.EventHandler(this.radioBtnNotDisplay_CheckedChanged);
			// 
			// m_labelScale
			// 
			this.m_labelScale.AutoSize = true;
			this.m_labelScale.Location = new System.Drawing.Point(15, 190);
			this.m_labelScale.Name = "m_labelScale";
			this.m_labelScale.Size = new System.Drawing.Size(41, 12);
			this.m_labelScale.TabIndex = 14;
			this.m_labelScale.Text = "SCALE";
			// 
			// m_labelOpacity
			// 
			this.m_labelOpacity.AutoSize = true;
			this.m_labelOpacity.Location = new System.Drawing.Point(15, 137);
			this.m_labelOpacity.Name = "m_labelOpacity";
			this.m_labelOpacity.Size = new System.Drawing.Size(53, 12);
			this.m_labelOpacity.TabIndex = 13;
			this.m_labelOpacity.Text = "OPACITY";
			// 
			// m_labelOpacityPercentage
			// 
			this.m_labelOpacityPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_labelOpacityPercentage.Location = new System.Drawing.Point(39, 159);
			this.m_labelOpacityPercentage.MaximumSize = new System.Drawing.Size(30, 12);
			this.m_labelOpacityPercentage.MinimumSize = new System.Drawing.Size(30, 12);
			this.m_labelOpacityPercentage.Name = "m_labelOpacityPercentage";
			this.m_labelOpacityPercentage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_labelOpacityPercentage.Size = new System.Drawing.Size(30, 12);
			this.m_labelOpacityPercentage.TabIndex = 12;
			this.m_labelOpacityPercentage.Text = "100";
			this.m_labelOpacityPercentage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelOpacityPercentageStatic
			// 
			this.m_labelOpacityPercentageStatic.AutoSize = true;
			this.m_labelOpacityPercentageStatic.Location = new System.Drawing.Point(67, 159);
			this.m_labelOpacityPercentageStatic.Name = "m_labelOpacityPercentageStatic";
			this.m_labelOpacityPercentageStatic.Size = new System.Drawing.Size(11, 12);
			this.m_labelOpacityPercentageStatic.TabIndex = 11;
			this.m_labelOpacityPercentageStatic.Text = "%";
			// 
			// m_trackBarOpacity
			// 
			this.m_trackBarOpacity.Location = new System.Drawing.Point(79, 152);
			this.m_trackBarOpacity.Maximum = 100;
			this.m_trackBarOpacity.Name = "m_trackBarOpacity";
			this.m_trackBarOpacity.Size = new System.Drawing.Size(219, 45);
			this.m_trackBarOpacity.TabIndex = 3;
			this.m_trackBarOpacity.ValueChanged += new System.EventHandler(this.trackBarOpacity_ValueChanged);
			// 
			// m_labelImgFile
			// 
			this.m_labelImgFile.AutoSize = true;
			this.m_labelImgFile.Location = new System.Drawing.Point(16, 25);
			this.m_labelImgFile.Name = "m_labelImgFile";
			this.m_labelImgFile.Size = new System.Drawing.Size(52, 12);
			this.m_labelImgFile.TabIndex = 18;
			this.m_labelImgFile.Text = "IMG_FILE";
			// 
			// m_btnOpenFileDialog
			// 
			this.m_btnOpenFileDialog.Location = new System.Drawing.Point(220, 101);
			this.m_btnOpenFileDialog.Name = "m_btnOpenFileDialog";
			this.m_btnOpenFileDialog.Size = new System.Drawing.Size(70, 23);
			this.m_btnOpenFileDialog.TabIndex = 2;
			this.m_btnOpenFileDialog.Text = "OPEN";
			this.m_btnOpenFileDialog.UseVisualStyleBackColor = true;
			this.m_btnOpenFileDialog.Click += new System.EventHandler(this.btnOpenFileDialog_Click);
			// 
			// m_textBoxImgFileName
			// 
			this.m_textBoxImgFileName.AllowDrop = true;
			this.m_textBoxImgFileName.Location = new System.Drawing.Point(30, 103);
			this.m_textBoxImgFileName.Name = "m_textBoxImgFileName";
			this.m_textBoxImgFileName.Size = new System.Drawing.Size(190, 19);
			this.m_textBoxImgFileName.TabIndex = 19;
			this.m_textBoxImgFileName.TabStop = false;
			// 
			// m_labelPercentage
			// 
			this.m_labelPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_labelPercentage.Location = new System.Drawing.Point(39, 280);
			this.m_labelPercentage.MaximumSize = new System.Drawing.Size(30, 12);
			this.m_labelPercentage.MinimumSize = new System.Drawing.Size(30, 12);
			this.m_labelPercentage.Name = "m_labelPercentage";
			this.m_labelPercentage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_labelPercentage.Size = new System.Drawing.Size(30, 12);
			this.m_labelPercentage.TabIndex = 6;
			this.m_labelPercentage.Text = "100";
			this.m_labelPercentage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_labelPercentageStatic
			// 
			this.m_labelPercentageStatic.AutoSize = true;
			this.m_labelPercentageStatic.Location = new System.Drawing.Point(67, 280);
			this.m_labelPercentageStatic.Name = "m_labelPercentageStatic";
			this.m_labelPercentageStatic.Size = new System.Drawing.Size(11, 12);
			this.m_labelPercentageStatic.TabIndex = 5;
			this.m_labelPercentageStatic.Text = "%";
			// 
			// m_checkBoxHideBlank
			// 
			this.m_checkBoxHideBlank.AutoSize = true;
			this.m_checkBoxHideBlank.Checked = true;
			this.m_checkBoxHideBlank.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxHideBlank.Location = new System.Drawing.Point(30, 311);
			this.m_checkBoxHideBlank.Name = "m_checkBoxHideBlank";
			this.m_checkBoxHideBlank.Size = new System.Drawing.Size(91, 16);
			this.m_checkBoxHideBlank.TabIndex = 8;
			this.m_checkBoxHideBlank.Text = "HIDE_BLANK";
			this.m_checkBoxHideBlank.UseVisualStyleBackColor = true;
			// 
			// m_trackBarImgMagnification
			// 
			this.m_trackBarImgMagnification.Location = new System.Drawing.Point(79, 273);
			this.m_trackBarImgMagnification.Maximum = 80;
			this.m_trackBarImgMagnification.Name = "m_trackBarImgMagnification";
			this.m_trackBarImgMagnification.Size = new System.Drawing.Size(219, 45);
			this.m_trackBarImgMagnification.TabIndex = 7;
			this.m_trackBarImgMagnification.ValueChanged += new System.EventHandler(this.trackBarImgMagnification_ValueChanged);
			// 
			// m_radioBtnSetMagnification
			// 
			this.m_radioBtnSetMagnification.AutoSize = true;
			this.m_radioBtnSetMagnification.Location = new System.Drawing.Point(30, 253);
			this.m_radioBtnSetMagnification.Name = "m_radioBtnSetMagnification";
			this.m_radioBtnSetMagnification.Size = new System.Drawing.Size(136, 16);
			this.m_radioBtnSetMagnification.TabIndex = 6;
			this.m_radioBtnSetMagnification.Text = "SET_MAGNIFICATION";
			this.m_radioBtnSetMagnification.UseVisualStyleBackColor = true;
			this.m_radioBtnSetMagnification.CheckedChanged += new System.EventHandler(this.radioBtnSetMagnification_CheckedChanged);
			// 
			// m_radioBtnStretchToFill
			// 
			this.m_radioBtnStretchToFill.AutoSize = true;
			this.m_radioBtnStretchToFill.Location = new System.Drawing.Point(30, 231);
			this.m_radioBtnStretchToFill.Name = "m_radioBtnStretchToFill";
			this.m_radioBtnStretchToFill.Size = new System.Drawing.Size(120, 16);
			this.m_radioBtnStretchToFill.TabIndex = 5;
			this.m_radioBtnStretchToFill.Text = "STRETCH_TO_FILL";
			this.m_radioBtnStretchToFill.UseVisualStyleBackColor = true;
			this.m_radioBtnStretchToFill.CheckedChanged += new System.EventHandler(this.radioBtnStretchToFill_CheckedChanged);
			// 
			// m_radioBtnFit
			// 
			this.m_radioBtnFit.AutoSize = true;
			this.m_radioBtnFit.Location = new System.Drawing.Point(30, 209);
			this.m_radioBtnFit.Name = "m_radioBtnFit";
			this.m_radioBtnFit.Size = new System.Drawing.Size(40, 16);
			this.m_radioBtnFit.TabIndex = 4;
			this.m_radioBtnFit.Text = "FIT";
			this.m_radioBtnFit.UseVisualStyleBackColor = true;
			// 
			// m_pictureBoxBGColor
			// 
			this.m_pictureBoxBGColor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.m_pictureBoxBGColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pictureBoxBGColor.Location = new System.Drawing.Point(23, 20);
			this.m_pictureBoxBGColor.Name = "m_pictureBoxBGColor";
			this.m_pictureBoxBGColor.Size = new System.Drawing.Size(61, 20);
			this.m_pictureBoxBGColor.TabIndex = 16;
			this.m_pictureBoxBGColor.TabStop = false;
			this.m_pictureBoxBGColor.DoubleClick += new System.EventHandler(this.pictureBoxBGColor_DoubleClick);
			// 
			// m_labelBGColor
			// 
			this.m_labelBGColor.Location = new System.Drawing.Point(90, 17);
			this.m_labelBGColor.Name = "m_labelBGColor";
			this.m_labelBGColor.Size = new System.Drawing.Size(206, 34);
			this.m_labelBGColor.TabIndex = 15;
			this.m_labelBGColor.Text = "BG_COLOR";
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(560, 369);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 17;
			this.m_btnCancel.Text = "CANCEL";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// m_btnOk
			// 
			this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOk.Location = new System.Drawing.Point(480, 369);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.TabIndex = 16;
			this.m_btnOk.Text = "OK";
			this.m_btnOk.UseVisualStyleBackColor = true;
			this.m_btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// m_groupBoxShow
			// 
			this.m_groupBoxShow.Controls.Add(this.m_rBtnDetails);
			this.m_groupBoxShow.Controls.Add(this.m_rBtnTile);
			this.m_groupBoxShow.Controls.Add(this.m_rBtnList);
			this.m_groupBoxShow.Controls.Add(this.m_rBtnLargeIcon);
			this.m_groupBoxShow.Location = new System.Drawing.Point(12, 365);
			this.m_groupBoxShow.Name = "m_groupBoxShow";
			this.m_groupBoxShow.Size = new System.Drawing.Size(306, 108);
			this.m_groupBoxShow.TabIndex = 8;
			this.m_groupBoxShow.TabStop = false;
			this.m_groupBoxShow.Text = "SHOW";
			this.m_groupBoxShow.Visible = false;
			// 
			// m_rBtnDetails
			// 
			this.m_rBtnDetails.AutoSize = true;
			this.m_rBtnDetails.Location = new System.Drawing.Point(23, 78);
			this.m_rBtnDetails.Name = "m_rBtnDetails";
			this.m_rBtnDetails.Size = new System.Drawing.Size(69, 16);
			this.m_rBtnDetails.TabIndex = 12;
			this.m_rBtnDetails.Text = "DETAILS";
			this.m_rBtnDetails.UseVisualStyleBackColor = true;
			this.m_rBtnDetails.Visible = false;
			// 
			// m_rBtnTile
			// 
			this.m_rBtnTile.AutoSize = true;
			this.m_rBtnTile.Location = new System.Drawing.Point(23, 37);
			this.m_rBtnTile.Name = "m_rBtnTile";
			this.m_rBtnTile.Size = new System.Drawing.Size(46, 16);
			this.m_rBtnTile.TabIndex = 10;
			this.m_rBtnTile.Text = "TILE";
			this.m_rBtnTile.UseVisualStyleBackColor = true;
			this.m_rBtnTile.Visible = false;
			this.m_rBtnTile.CheckedChanged += new System.EventHandler(this.rBtnTile_CheckedChanged);
			// 
			// m_rBtnList
			// 
			this.m_rBtnList.AutoSize = true;
			this.m_rBtnList.Location = new System.Drawing.Point(23, 58);
			this.m_rBtnList.Name = "m_rBtnList";
			this.m_rBtnList.Size = new System.Drawing.Size(46, 16);
			this.m_rBtnList.TabIndex = 11;
			this.m_rBtnList.Text = "LIST";
			this.m_rBtnList.UseVisualStyleBackColor = true;
			this.m_rBtnList.Visible = false;
			// 
			// m_rBtnLargeIcon
			// 
			this.m_rBtnLargeIcon.AutoSize = true;
			this.m_rBtnLargeIcon.Checked = true;
			this.m_rBtnLargeIcon.Location = new System.Drawing.Point(23, 17);
			this.m_rBtnLargeIcon.Name = "m_rBtnLargeIcon";
			this.m_rBtnLargeIcon.Size = new System.Drawing.Size(87, 16);
			this.m_rBtnLargeIcon.TabIndex = 9;
			this.m_rBtnLargeIcon.TabStop = true;
			this.m_rBtnLargeIcon.Text = "LARGEICON";
			this.m_rBtnLargeIcon.UseVisualStyleBackColor = true;
			this.m_rBtnLargeIcon.Visible = false;
			this.m_rBtnLargeIcon.CheckedChanged += new System.EventHandler(this.rBtnLargeIcon_CheckedChanged);
			// 
			// m_groupBoxFileDisplay
			// 
			this.m_groupBoxFileDisplay.Controls.Add(this.m_checkBoxPreview);
			this.m_groupBoxFileDisplay.Controls.Add(this.m_labelIconSizeValue);
			this.m_groupBoxFileDisplay.Controls.Add(this.m_labelIconSizeLabel);
			this.m_groupBoxFileDisplay.Controls.Add(this.m_trackBarIconSize);
			this.m_groupBoxFileDisplay.Location = new System.Drawing.Point(329, 76);
			this.m_groupBoxFileDisplay.Name = "m_groupBoxFileDisplay";
			this.m_groupBoxFileDisplay.Size = new System.Drawing.Size(306, 119);
			this.m_groupBoxFileDisplay.TabIndex = 9;
			this.m_groupBoxFileDisplay.TabStop = false;
			this.m_groupBoxFileDisplay.Text = "FILE_DISPLAY";
			// 
			// m_checkBoxPreview
			// 
			this.m_checkBoxPreview.AutoSize = true;
			this.m_checkBoxPreview.Location = new System.Drawing.Point(23, 86);
			this.m_checkBoxPreview.Name = "m_checkBoxPreview";
			this.m_checkBoxPreview.Size = new System.Drawing.Size(73, 16);
			this.m_checkBoxPreview.TabIndex = 14;
			this.m_checkBoxPreview.Text = "PREVIEW";
			this.m_checkBoxPreview.UseVisualStyleBackColor = true;
			// 
			// m_labelIconSizeValue
			// 
			this.m_labelIconSizeValue.Location = new System.Drawing.Point(25, 46);
			this.m_labelIconSizeValue.Name = "m_labelIconSizeValue";
			this.m_labelIconSizeValue.Size = new System.Drawing.Size(55, 23);
			this.m_labelIconSizeValue.TabIndex = 15;
			this.m_labelIconSizeValue.Text = "252 x 252";
			this.m_labelIconSizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_labelIconSizeLabel
			// 
			this.m_labelIconSizeLabel.AutoSize = true;
			this.m_labelIconSizeLabel.Location = new System.Drawing.Point(21, 27);
			this.m_labelIconSizeLabel.Name = "m_labelIconSizeLabel";
			this.m_labelIconSizeLabel.Size = new System.Drawing.Size(60, 12);
			this.m_labelIconSizeLabel.TabIndex = 14;
			this.m_labelIconSizeLabel.Text = "ICON_SIZE";
			// 
			// m_trackBarIconSize
			// 
			this.m_trackBarIconSize.Location = new System.Drawing.Point(81, 44);
			this.m_trackBarIconSize.Maximum = 96;
			this.m_trackBarIconSize.Name = "m_trackBarIconSize";
			this.m_trackBarIconSize.Size = new System.Drawing.Size(219, 45);
			this.m_trackBarIconSize.TabIndex = 13;
			this.m_trackBarIconSize.ValueChanged += new System.EventHandler(this.trackBarIconSize_ValueChanged);
			// 
			// m_labelFontColor
			// 
			this.m_labelFontColor.AutoSize = true;
			this.m_labelFontColor.Location = new System.Drawing.Point(21, 92);
			this.m_labelFontColor.Name = "m_labelFontColor";
			this.m_labelFontColor.Size = new System.Drawing.Size(43, 12);
			this.m_labelFontColor.TabIndex = 20;
			this.m_labelFontColor.Text = "COLOR";
			// 
			// m_labelFont
			// 
			this.m_labelFont.AutoSize = true;
			this.m_labelFont.Location = new System.Drawing.Point(207, 141);
			this.m_labelFont.Name = "m_labelFont";
			this.m_labelFont.Size = new System.Drawing.Size(35, 12);
			this.m_labelFont.TabIndex = 19;
			this.m_labelFont.Text = "FONT";
			this.m_labelFont.Visible = false;
			// 
			// m_pictureBoxFontColor
			// 
			this.m_pictureBoxFontColor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.m_pictureBoxFontColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pictureBoxFontColor.Location = new System.Drawing.Point(91, 88);
			this.m_pictureBoxFontColor.Name = "m_pictureBoxFontColor";
			this.m_pictureBoxFontColor.Size = new System.Drawing.Size(61, 21);
			this.m_pictureBoxFontColor.TabIndex = 18;
			this.m_pictureBoxFontColor.TabStop = false;
			this.m_pictureBoxFontColor.DoubleClick += new System.EventHandler(this.pictureBoxFontColor_DoubleClick);
			// 
			// m_btnFont
			// 
			this.m_btnFont.Location = new System.Drawing.Point(21, 117);
			this.m_btnFont.Name = "m_btnFont";
			this.m_btnFont.Size = new System.Drawing.Size(90, 23);
			this.m_btnFont.TabIndex = 15;
			this.m_btnFont.Text = "FONT";
			this.m_btnFont.UseVisualStyleBackColor = true;
			this.m_btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// m_groupBoxBackColor
			// 
			this.m_groupBoxBackColor.Controls.Add(this.m_pictureBoxBGColor);
			this.m_groupBoxBackColor.Controls.Add(this.m_labelBGColor);
			this.m_groupBoxBackColor.Location = new System.Drawing.Point(329, 13);
			this.m_groupBoxBackColor.Name = "m_groupBoxBackColor";
			this.m_groupBoxBackColor.Size = new System.Drawing.Size(306, 57);
			this.m_groupBoxBackColor.TabIndex = 10;
			this.m_groupBoxBackColor.TabStop = false;
			this.m_groupBoxBackColor.Text = "BACK_COLOR";
			// 
			// m_groupBoxFont
			// 
			this.m_groupBoxFont.Controls.Add(this.m_labelFontSize);
			this.m_groupBoxFont.Controls.Add(this.m_labelFontStyle);
			this.m_groupBoxFont.Controls.Add(this.m_labelFontName);
			this.m_groupBoxFont.Controls.Add(this.m_labelFontColor);
			this.m_groupBoxFont.Controls.Add(this.m_btnFont);
			this.m_groupBoxFont.Controls.Add(this.m_pictureBoxFontColor);
			this.m_groupBoxFont.Controls.Add(this.m_labelFont);
			this.m_groupBoxFont.Location = new System.Drawing.Point(329, 203);
			this.m_groupBoxFont.Name = "m_groupBoxFont";
			this.m_groupBoxFont.Size = new System.Drawing.Size(306, 156);
			this.m_groupBoxFont.TabIndex = 18;
			this.m_groupBoxFont.TabStop = false;
			this.m_groupBoxFont.Text = "FONT";
			// 
			// m_labelFontSize
			// 
			this.m_labelFontSize.AutoSize = true;
			this.m_labelFontSize.Location = new System.Drawing.Point(21, 69);
			this.m_labelFontSize.Name = "m_labelFontSize";
			this.m_labelFontSize.Size = new System.Drawing.Size(63, 12);
			this.m_labelFontSize.TabIndex = 23;
			this.m_labelFontSize.Text = "FONT_SIZE";
			// 
			// m_labelFontStyle
			// 
			this.m_labelFontStyle.AutoSize = true;
			this.m_labelFontStyle.Location = new System.Drawing.Point(21, 47);
			this.m_labelFontStyle.Name = "m_labelFontStyle";
			this.m_labelFontStyle.Size = new System.Drawing.Size(73, 12);
			this.m_labelFontStyle.TabIndex = 22;
			this.m_labelFontStyle.Text = "FONT_STYLE";
			// 
			// m_labelFontName
			// 
			this.m_labelFontName.AutoSize = true;
			this.m_labelFontName.Location = new System.Drawing.Point(21, 25);
			this.m_labelFontName.Name = "m_labelFontName";
			this.m_labelFontName.Size = new System.Drawing.Size(71, 12);
			this.m_labelFontName.TabIndex = 21;
			this.m_labelFontName.Text = "FONT_NAME";
			// 
			// BoardSettings
			// 
			this.AcceptButton = this.m_btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(648, 401);
			this.Controls.Add(this.m_groupBoxFont);
			this.Controls.Add(this.m_groupBoxBackColor);
			this.Controls.Add(this.m_groupBoxFileDisplay);
			this.Controls.Add(this.m_groupBoxShow);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_groupBoxBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BoardSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BoardSettings";
			this.m_groupBoxBackground.ResumeLayout(false);
			this.m_groupBoxBackground.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarOpacity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarImgMagnification)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxBGColor)).EndInit();
			this.m_groupBoxShow.ResumeLayout(false);
			this.m_groupBoxShow.PerformLayout();
			this.m_groupBoxFileDisplay.ResumeLayout(false);
			this.m_groupBoxFileDisplay.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBarIconSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFontColor)).EndInit();
			this.m_groupBoxBackColor.ResumeLayout(false);
			this.m_groupBoxFont.ResumeLayout(false);
			this.m_groupBoxFont.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region イベントハンドラ

		/// <summary>
		/// 背景画像のスケーリング方式で「ウィンドウ全体に伸縮させる(T)」がチェックされた、
		/// またはチェックが外れた際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void radioBtnStretchToFill_CheckedChanged(object sender, System.EventArgs e)
		{
			// The hide-blank box is enabled only while the image is not stretched.
			// radioBtnNotDisplay_CheckedChanged calls this handler so the box returns to the right
			// state when an image mode is selected again.
			if (m_radioBtnStretchToFill.Checked)
			{
				// ウィンドウに伸縮させると空白はできないので。
				m_checkBoxHideBlank.Enabled = false;
			}
			else
			{
				m_checkBoxHideBlank.Enabled = true;
			}
		}


		/// <summary>
		/// 背景画像のスケーリング方式で「指定する(E)」がチェックされた、
		/// またはチェックが外れた際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void radioBtnSetMagnification_CheckedChanged(object sender, System.EventArgs e)
		{
			// The trackbar and its labels follow this radio only; when no image is used,
			// radioBtnNotDisplay_CheckedChanged disables them regardless.
			if (m_radioBtnSetMagnification.Checked)
			{
				// 「指定する」がチェックされている場合のみ有効。
				m_trackBarImgMagnification.Enabled = true;
				m_labelPercentage.Enabled = true;
				m_labelPercentageStatic.Enabled = true;
			}
			else
			{
				m_trackBarImgMagnification.Enabled = false;
				m_labelPercentage.Enabled = false;
				m_labelPercentageStatic.Enabled = false;
			}
		}


		/// <summary>
		/// 「ＯＫ」が押された際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		/// <remarks>
		/// 背景に「現在の画像を引き続き使用する」が選ばれたならば、Board オブジェクト から得られる背景画像は変更されない。\n
		/// 背景に「ファイルを」が選ばれたならば、新規読み込み画像を得る。
		/// 背景に「設定しない」が選ばれたならば、背景画像は null となる。
		/// </remarks>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The OK button's DialogResult is OK, so the dialog closes after this handler unless a
			// branch sets DialogResult to None, which keeps it open for the user to correct the
			// input.
			if (m_radioBtnChange.Checked)
			{
				// 「特定ファイルからの背景画像設定」モードで、既存の背景画像 image を一時変数に保持する(例外発生時にバックアップが必要)。
				Image image = m_image;

				// ファイル名に空白文字以外の文字が含まれているかを確認する。
				string fileName = m_textBoxImgFileName.Text;
				// After trimming, a name made only of whitespace counts as empty.
				fileName = fileName.Trim();	// 念のため
				if ((fileName != null) & (fileName != ""))
				{
					// Existence is checked before copying, but the file can still vanish before
					// the copy; the IOException catch below handles that case.
					if (System.IO.File.Exists(fileName))
					{
						// m_image で表示されているファイルを削除するとき、「使用中だからセキュリティエラー」になるので、
						// いったんコピーして、そちらをフォームで開く。開いていたファイルは、アクセス禁止が外れて且つ利用していない
						// ならば削除して良い。
						try
						{
							// FileBoard の一時保管場所。
							uint id = m_board.ID;
							// Builds <temp>\FileBoard_Temp\<board ID>\<yyyyMMddHHmmss>.dat.
							// CreateDirectory does nothing when the folder already exists.
							string strPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FileBoard_Temp");
							strPath = System.IO.Path.Combine(strPath, id.ToString());
							System.IO.Directory.CreateDirectory(strPath);
							strPath = System.IO.Path.Combine(strPath, DateTime.Now.ToString("yyyyMMddHHmmss") + ".dat");

							// 上記一時保管場所にファイル コピー を行い、コピー先ファイル名((strPath))を所持しておく。
							bool copied = true;
							try
							{
								// Overwriting is allowed. Setting Normal attributes clears a
								// read-only flag carried over from the source, so the copy can
								// later be deleted.
								System.IO.File.Copy(fileName, strPath, true);
								System.IO.File.SetAttributes(strPath, System.IO.FileAttributes.Normal);
							}
							catch (ArgumentException)
							{
								// src の指定が適切ではない。たまに出る。
								MessageBox.Show(this, "ファイル処理中にエラーが起きました。\n恐れ入りますが、もう一度やり直してください。", "表示オプション", MessageBoxButtons.OK, MessageBoxIcon.Error);
								this.DialogResult = DialogResult.None;
								// The copy failed, so no Bitmap is created and m_image keeps its
								// value.
								copied = false;
							}

							if (copied)
							{
								// The second argument turns on colour correction from any embedded
								// colour profile in the file.
								m_image = new Bitmap(strPath, true);

								// m_image で表示されていた画像を解放
								if (image != null)
								{
									// The replaced image is disposed only after the new one has
									// loaded. On the first load, it is the board's own
									// ListViewBackgroundImage object, taken in the constructor.
									image.Dispose(); 
								}
							}
						}
						catch (ArgumentException)
						{
							// 画像として読み込めなかった場合。
							MessageBox.Show(this, "指定されたファイルは画像ファイルでない可能性があります。\n画像ファイルを指定してください。", "表示オプション", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							this.DialogResult = DialogResult.None;
							// Restores the previous image. An ArgumentException here comes from
							// the Bitmap constructor or from path building, because the inner
							// handler catches Copy's ArgumentException.
							m_image = image;
							m_textBoxImgFileName.Focus();
						}
						catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
						{
							// ファイルが使用中の場合や、一時保管場所に書き込めない場合。
							MessageBox.Show(this, "ファイル処理中にエラーが起きました。\n恐れ入りますが、もう一度やり直してください。", "表示オプション", MessageBoxButtons.OK, MessageBoxIcon.Error);
							// Unlike the ArgumentException path, this one does not move focus back
							// to the file name box.
							this.DialogResult = DialogResult.None;
						}
					}
					else
					{
						// 指定したファイルが存在しない場合
						MessageBox.Show(this, "指定されたファイルは存在しません。", "表示オプション", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						this.DialogResult = DialogResult.None;
						m_textBoxImgFileName.Focus();
					}
				}
				else
				{
					// ファイル名が指定されていなかった場合
					MessageBox.Show(this, "背景画像用ファイルを指定してください。", "表示オプション", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.DialogResult = DialogResult.None;
					m_textBoxImgFileName.Focus();
				}
			}
			else if (m_radioBtnDisplayCurrent.Checked)
			{
				// 「現在のボードに設定されている背景画像を使用」モードで、無条件に受付可能
				m_image = m_board.ListViewBackgroundImage;
			}
			else if (m_radioBtnNotDisplay.Checked)
			{
				// 「背景を設定しない」モードで、無条件に受付可能
				m_image = null;
			}
		}


		/// <summary>
		/// 「取消」が押された際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			//
			// 現在は、無条件でフォームを閉じる
			//
			this.Close();
		}


		/// <summary>
		/// 「参照(O)...」が押された際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void btnOpenFileDialog_Click(object sender, System.EventArgs e)
		{
			// ファイルを開くダイアログ オブジェクトを生成
			using (OpenFileDialog openFileDlg = new OpenFileDialog())
			{
				// ダイアログのフィルタを設定する
				openFileDlg.Filter = "ビットマップファイル (*.bmp)|*.bmp|" +
					"JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif|" +
					"GIF (*.gif)|*.gif|" +
					"TIFF (*.tif;*.tiff)|*.tif;*.tiff|" +
					"PNG (*.png)|*.png|" +
					"すべてのファイル|*.*";

				// ダイアログを表示して、結果が OK の時
				if (openFileDlg.ShowDialog(this) == DialogResult.OK)
				{
					// Only the path is stored here; the file is opened when OK is pressed.
					m_textBoxImgFileName.Text = openFileDlg.FileName;
				}
			}
		}

		
		/// <summary>
		/// 倍率のトラックバーに表示されている値が変わった際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void trackBarImgMagnification_ValueChanged(object sender, System.EventArgs e)
		{
			// The label shows the computed percentage, not the raw position. The constructor calls
			// this handler once so the label matches the initial position.
			uint magnification = CalculateMagnification();

			// 表示
			m_labelPercentage.Text = magnification.ToString();
		}


		/// <summary>
		/// 不透明度のトラックバーの値が変わった際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void trackBarOpacity_ValueChanged(object sender, System.EventArgs e)
		{
			// The opacity trackbar is linear, so the label shows the position itself.
			int magnification = m_trackBarOpacity.Value;

			// 表示
			m_labelOpacityPercentage.Text = magnification.ToString();
		}


		/// <summary>
		/// ボードの背景色を表示するパネルをダブルクリックされた際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void pictureBoxBGColor_DoubleClick(object sender, System.EventArgs e)
		{
			// 色選択ダイアログが未生成ならば生成
			if (m_colorDialog == null)
			{
				// Created once and shared with pictureBoxFontColor_DoubleClick.
				m_colorDialog = new ColorDialog();

				// カスタムカラーのセットを拡大表示
				m_colorDialog.FullOpen = true;
			}

			// 現在ボードに設定されている背景色を色選択ダイアログに表示
			Color backColor = m_board.ListViewBackColor;
			// Starts from the board's stored colour, not the colour already picked in this dialog,
			// so reopening after a change shows the original colour again.
			m_colorDialog.Color = backColor;

			// OKが押されたら、背景色表示ウィンドウに選択された色を設定
			if (m_colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				Color selectedColor = m_colorDialog.Color;

				// Cancel leaves the previous choice in place.
				m_pictureBoxBGColor.BackColor = selectedColor;
			}
		}


		/// <summary>
		/// アイコンサイズのトラックバーの値が変わった際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void trackBarIconSize_ValueChanged(object sender, System.EventArgs e)
		{
			// CalculateIconSize を複数回呼んで縦横比を変えぬよう。
			uint magY = CalculateIconSize();
			// Both values come from the same trackbar position, so the label reads, for example,
			// "48 x 48".
			uint magX = CalculateIconSize();
			m_labelIconSizeValue.Text = magX.ToString() + " x " + magY.ToString();
		}


		/// <summary>
		/// 背景画像の表示設定が「背景画像を設定しない」に変わった際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void radioBtnNotDisplay_CheckedChanged(object sender, System.EventArgs e)
		{
			// Disables every image-related control. The else branch re-enables only the opacity
			// and scaling controls and lets the two scaling handlers decide the hide-blank box and
			// magnification trackbar; the file box and browse button are left to
			// radioBtnChange_CheckedChanged.
			if (m_radioBtnNotDisplay.Checked)
			{
				// 画像ファイル名帯を無効に。
				m_btnOpenFileDialog.Enabled = false;
				m_textBoxImgFileName.Enabled = false;
				m_trackBarOpacity.Enabled = false;
				m_labelOpacityPercentage.Enabled = false;
				m_labelOpacityPercentageStatic.Enabled = false;
				m_radioBtnStretchToFill.Enabled = false;
				m_radioBtnFit.Enabled = false;
				m_radioBtnSetMagnification.Enabled = false;
				m_trackBarImgMagnification.Enabled = false;
				m_checkBoxHideBlank.Enabled = false;
			}
			else
			{
				// 背景画像の使用。
				m_trackBarOpacity.Enabled = true;
				m_labelOpacityPercentage.Enabled = true;
				m_labelOpacityPercentageStatic.Enabled = true;
				m_radioBtnStretchToFill.Enabled = true;
				m_radioBtnFit.Enabled = true;
				m_radioBtnSetMagnification.Enabled = true;

				radioBtnStretchToFill_CheckedChanged(null, null);
				radioBtnSetMagnification_CheckedChanged(null, null);
			}
		}


		/// <summary>
		/// 背景画像の表示設定が中立への変更、中立からの変更した際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void radioBtnChange_CheckedChanged(object sender, System.EventArgs e)
		{
			// Fires on both checking and unchecking, so the file controls are enabled only while
			// this radio is the selected image source.
			if (m_radioBtnChange.Checked)
			{
				// 「中立」へ以降、かつ、特定ファイル指定
				m_btnOpenFileDialog.Enabled = true;
				m_textBoxImgFileName.Enabled = true;
			}
			else
			{
				// 中立から以降
				m_btnOpenFileDialog.Enabled = false;
				m_textBoxImgFileName.Enabled = false;
			}
		}
		
		
		/// <summary>
		/// ファイルの表示設定が大アイコンに変更された際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void rBtnLargeIcon_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only enables; nothing in this form disables the icon-size controls when another view
			// is chosen.
			if (m_rBtnLargeIcon.Checked)
			{
				m_labelIconSizeLabel.Enabled = true;
				m_labelIconSizeValue.Enabled = true;
				m_trackBarIconSize.Enabled = true;
				m_checkBoxPreview.Enabled = true;
			}
		}


		/// <summary>
		/// ファイルの表示設定が並べて表示に変更された際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void rBtnTile_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same enabling as rBtnLargeIcon_CheckedChanged, for the tile view.
			if (m_rBtnTile.Checked)
			{
				m_labelIconSizeLabel.Enabled = true;
				m_labelIconSizeValue.Enabled = true;
				m_trackBarIconSize.Enabled = true;
				m_checkBoxPreview.Enabled = true;
			}
		}


		/// <summary>
		/// フォント変更ボタンが押された際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void btnFont_Click(object sender, System.EventArgs e)
		{
			// フォントダイアログが未生成ならば生成
			if (m_fontDialog == null)
			{
				// Created once. It limits point sizes to 6–20 and hides the effects options; font
				// colour is chosen through pictureBoxFontColor instead.
				m_fontDialog = new FontDialog();
				m_fontDialog.ShowEffects = false;
				m_fontDialog.MinSize = 6;
				m_fontDialog.MaxSize = 20;
			}

			// 現在フォームに設定されているフォントを、フォントダイアログに表示
			Font itemFont = m_itemFont;
			// Falls back to the board's font when no item font is held.
			if (itemFont == null)
			{
				m_fontDialog.Font = m_board.ListViewItemFont;
			}
			else
			{
				m_fontDialog.Font = itemFont;
			}

			// OK なら、選択されたフォントをフォームに設定
			if (m_fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				// フォームには、新しいフォント オブジェクトが作られる
				m_itemFont = m_fontDialog.Font.Clone() as Font;

				// The clone keeps the stored font independent of the dialog's Font, which later
				// ShowDialog calls change; the labels are then refreshed from it.
				DisplayFontDetails();					
			}
		}
		
		
		/// <summary>
		/// フォントの色を表示するパネルをダブルクリックされた際に呼びだされます。
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト。</param>
		/// <param name="e">イベントのデータ。</param>
		private void pictureBoxFontColor_DoubleClick(object sender, System.EventArgs e)
		{
			// 色選択ダイアログが未生成ならば生成
			if (m_colorDialog == null)
			{
				// Same lazily created, shared dialog as the background colour picker.
				m_colorDialog = new ColorDialog();

				// カスタムカラーのセットを拡大表示
				m_colorDialog.FullOpen = true;
			}

			// 現在ボードに設定されているフォント色を色選択ダイアログに表示
			Color itemFontColor = m_board.ListViewItemForeColor;
			// Preset from the board's stored font colour, not from a colour picked earlier in this
			// dialog.
			m_colorDialog.Color = itemFontColor;

			// OKが押されたら、フォント色表示ウィンドウに選択された色を設定
			if (m_colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				Color selectedColor = m_colorDialog.Color;

				m_pictureBoxFontColor.BackColor = selectedColor;
			}
		}


		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on a call from Dispose(). base.Dispose still runs,
			// through the finally block, even if component disposal throws.
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}

		#endregion		
	}
}
