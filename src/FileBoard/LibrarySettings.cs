/*
 * Presents a modal dialog for board auto-deletion and library display options, loading current
 * values from FileBoardSetting in the constructor and writing them back when OK is clicked. Each
 * expiration combo box index equals an ExpirationUnit value, so the selection and the enum convert
 * by plain casts in both directions. Choosing the NONE entry disables the number and message
 * controls, and the number box rejects edits that are not 1 to 3 digits with a value of at least
 * 1. The view, icon and splash controls start hidden but are still loaded and saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FileBoard {
	public class LibrarySettings : System.Windows.Forms.Form {
		/// <summary>
		/// Each value is also the combo box index of its entry, as inserted in the constructor, so
		/// changing a value breaks the casts in both directions.
		/// </summary>
		public enum ExpirationUnit {
			YEARS = 4,
			MONTHS = 3,
			WEEKS = 2,
			DAYS = 1,
			NONE = 0
		}
		/// <summary>
		/// Last text accepted by numericUpDownNum_TextChanged, written back when an edit fails its
		/// check.
		/// </summary>
		private string m_strStorage;
		
		private System.Windows.Forms.GroupBox m_groupBox;
		private System.Windows.Forms.Label m_labelExplanation;
		private System.Windows.Forms.NumericUpDown m_numericUpDownNum;
		private System.Windows.Forms.ComboBox m_comboBoxExpirationType;
		private System.Windows.Forms.CheckBox m_checkBoxShowMessage;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.GroupBox m_groupBoxShow;
		private System.Windows.Forms.CheckBox m_checkBoxShowIcon;
		private System.Windows.Forms.CheckBox m_checkBoxNumFiles;
		private System.Windows.Forms.CheckBox m_checkBoxLastAccessed;
		private System.Windows.Forms.RadioButton m_rBtnSmallIcon;
		private System.Windows.Forms.RadioButton m_rBtnList;
		private System.Windows.Forms.RadioButton m_rBtnLargeIcon;
		private System.Windows.Forms.RadioButton m_rBtnTile;
		private System.Windows.Forms.RadioButton m_rBtnDetails;
		private System.Windows.Forms.GroupBox m_groupBoxStart;
		private System.Windows.Forms.CheckBox m_checkBoxShowSplash;
		private System.ComponentModel.Container components;

		public LibrarySettings() {
			InitializeComponent();
			// Hooked after InitializeComponent, so the handler first runs when the loaded number
			// is written below.
			m_numericUpDownNum.TextChanged += 
				new EventHandler(this.numericUpDownNum_TextChanged);
			

			this.Text = "ボードの自動削除";

			m_btnCancel.Text = "キャンセル";
			m_groupBox.Text = "有効期間(&P)";
			m_labelExplanation.Text = "指定した期間使用されなかったボードを\n" + 
				"自動的に削除します。";
			m_checkBoxShowMessage.Text = "削除前にメッセージを表示する(&M)";

			m_groupBoxShow.Text = "表示(&V)";
			m_rBtnLargeIcon.Text = "アイコン(&N)";
			m_rBtnTile.Text = "並べて表示(&S)";
			m_rBtnList.Text = "一覧(&L)";
			m_rBtnDetails.Text = "詳細(&D)";
			m_checkBoxShowIcon.Text = "ボードの背景をアイコン表示する(&I)";


			m_groupBoxStart.Text = "起動(&T)";
			m_checkBoxShowSplash.Text = "スプラッシュ画面を表示する(&P)";

			// Inserted in ascending index order 0 to 4, so each Insert appends and every entry's
			// index matches its enum value.
			m_comboBoxExpirationType.Items.Insert((int)ExpirationUnit.NONE, "削除しない");
			m_comboBoxExpirationType.Items.Insert((int)ExpirationUnit.DAYS, "日");
			m_comboBoxExpirationType.Items.Insert((int)ExpirationUnit.WEEKS, "週間");
			m_comboBoxExpirationType.Items.Insert((int)ExpirationUnit.MONTHS, "ヶ月");
			m_comboBoxExpirationType.Items.Insert((int)ExpirationUnit.YEARS, "年");

			FileBoardSetting setting = FileBoardSetting.LoadSetting();

			// Setting the index raises SelectedValueChanged, which runs selsectedItemChanged to
			// set the enabled state. For NONE, the saved number and message flag are not shown,
			// and the designer defaults stay.
			m_comboBoxExpirationType.SelectedIndex = (int)setting.ExpirationUnit;
			if(setting.ExpirationUnit == ExpirationUnit.NONE) {
				m_numericUpDownNum.Enabled = false;
				m_checkBoxShowMessage.Enabled = false;				
			} else {
				int num = setting.ExpirationNum;
				m_numericUpDownNum.Text = num.ToString();

				m_checkBoxShowMessage.Checked = setting.ShowMessageAutoDel;

			}

			m_checkBoxShowIcon.Checked = setting.LibShowIcon;
			m_checkBoxLastAccessed.Checked = setting.LibShowLastAccessed;
			m_checkBoxNumFiles.Checked = setting.LibShowNumFiles;

			// Any view other than these five leaves Details checked, which is its designer
			// default.
			if(setting.LibView == View.Details) {
				m_rBtnDetails.Checked = true;
			} else if(setting.LibView == View.LargeIcon) {
				m_rBtnLargeIcon.Checked = true;
			} else if (setting.LibView == View.List) {
				m_rBtnList.Checked = true;
			} else if (setting.LibView == View.SmallIcon) {
				m_rBtnSmallIcon.Checked = true;
			} else if (setting.LibView == View.Tile) {
				m_rBtnTile.Checked = true;
			}

			m_checkBoxShowSplash.Checked = setting.LibShowSplashWindow;

		}

		private void InitializeComponent() {
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_numericUpDownNum = new System.Windows.Forms.NumericUpDown();
			this.m_labelExplanation = new System.Windows.Forms.Label();
			this.m_checkBoxShowMessage = new System.Windows.Forms.CheckBox();
			this.m_comboBoxExpirationType = new System.Windows.Forms.ComboBox();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_groupBoxShow = new System.Windows.Forms.GroupBox();
			this.m_rBtnDetails = new System.Windows.Forms.RadioButton();
			this.m_rBtnTile = new System.Windows.Forms.RadioButton();
			this.m_rBtnSmallIcon = new System.Windows.Forms.RadioButton();
			this.m_rBtnList = new System.Windows.Forms.RadioButton();
			this.m_rBtnLargeIcon = new System.Windows.Forms.RadioButton();
			this.m_checkBoxNumFiles = new System.Windows.Forms.CheckBox();
			this.m_checkBoxLastAccessed = new System.Windows.Forms.CheckBox();
			this.m_checkBoxShowIcon = new System.Windows.Forms.CheckBox();
			this.m_groupBoxStart = new System.Windows.Forms.GroupBox();
			this.m_checkBoxShowSplash = new System.Windows.Forms.CheckBox();
			this.m_groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownNum)).BeginInit();
			this.m_groupBoxShow.SuspendLayout();
			this.m_groupBoxStart.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBox
			// 
			this.m_groupBox.Controls.Add(this.m_numericUpDownNum);
			this.m_groupBox.Controls.Add(this.m_labelExplanation);
			this.m_groupBox.Controls.Add(this.m_checkBoxShowMessage);
			this.m_groupBox.Controls.Add(this.m_comboBoxExpirationType);
			this.m_groupBox.Location = new System.Drawing.Point(22, 12);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(247, 125);
			this.m_groupBox.TabIndex = 0;
			this.m_groupBox.TabStop = false;
			this.m_groupBox.Text = "EXPIRATION";
			// 
			// m_numericUpDownNum
			// 
			this.m_numericUpDownNum.Location = new System.Drawing.Point(26, 56);
			this.m_numericUpDownNum.Maximum = new System.Decimal(new int[] {
																			   999,
																			   0,
																			   0,
																			   0});
			this.m_numericUpDownNum.Minimum = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.m_numericUpDownNum.Name = "m_numericUpDownNum";
			this.m_numericUpDownNum.Size = new System.Drawing.Size(42, 19);
			this.m_numericUpDownNum.TabIndex = 1;
			this.m_numericUpDownNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_numericUpDownNum.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.m_numericUpDownNum.Value = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			// 
			// m_labelExplanation
			// 
			this.m_labelExplanation.AutoSize = true;
			this.m_labelExplanation.Location = new System.Drawing.Point(24, 19);
			this.m_labelExplanation.Name = "m_labelExplanation";
			this.m_labelExplanation.Size = new System.Drawing.Size(35, 12);
			this.m_labelExplanation.TabIndex = 8;
			this.m_labelExplanation.Text = "label1";
			// 
			// m_checkBoxShowMessage
			// 
			this.m_checkBoxShowMessage.AutoSize = true;
			this.m_checkBoxShowMessage.Checked = true;
			this.m_checkBoxShowMessage.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxShowMessage.Location = new System.Drawing.Point(26, 92);
			this.m_checkBoxShowMessage.Name = "m_checkBoxShowMessage";
			this.m_checkBoxShowMessage.Size = new System.Drawing.Size(109, 16);
			this.m_checkBoxShowMessage.TabIndex = 3;
			this.m_checkBoxShowMessage.Text = "SHOWMESSAGE";
			this.m_checkBoxShowMessage.UseVisualStyleBackColor = true;
			// 
			// m_comboBoxExpirationType
			// 
			this.m_comboBoxExpirationType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_comboBoxExpirationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxExpirationType.FormattingEnabled = true;
			this.m_comboBoxExpirationType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_comboBoxExpirationType.Location = new System.Drawing.Point(74, 55);
			this.m_comboBoxExpirationType.Name = "m_comboBoxExpirationType";
			this.m_comboBoxExpirationType.Size = new System.Drawing.Size(145, 20);
			this.m_comboBoxExpirationType.TabIndex = 2;
			this.m_comboBoxExpirationType.SelectedValueChanged += new System.EventHandler(this.selsectedItemChanged);
			// 
			// m_btnOk
			// 
			this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOk.Location = new System.Drawing.Point(106, 148);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.TabIndex = 9;
			this.m_btnOk.Text = "OK";
			this.m_btnOk.UseVisualStyleBackColor = true;
			this.m_btnOk.Click += new System.EventHandler(this.ok_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(194, 148);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 10;
			this.m_btnCancel.Text = "CANCEL";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// m_groupBoxShow
			// 
			this.m_groupBoxShow.Controls.Add(this.m_rBtnDetails);
			this.m_groupBoxShow.Controls.Add(this.m_rBtnTile);
			this.m_groupBoxShow.Controls.Add(this.m_rBtnSmallIcon);
			this.m_groupBoxShow.Controls.Add(this.m_rBtnList);
			this.m_groupBoxShow.Controls.Add(this.m_rBtnLargeIcon);
			this.m_groupBoxShow.Controls.Add(this.m_checkBoxNumFiles);
			this.m_groupBoxShow.Controls.Add(this.m_checkBoxLastAccessed);
			this.m_groupBoxShow.Controls.Add(this.m_checkBoxShowIcon);
			this.m_groupBoxShow.Location = new System.Drawing.Point(22, 154);
			this.m_groupBoxShow.Name = "m_groupBoxShow";
			this.m_groupBoxShow.Size = new System.Drawing.Size(247, 138);
			this.m_groupBoxShow.TabIndex = 6;
			this.m_groupBoxShow.TabStop = false;
			this.m_groupBoxShow.Text = "SHOW";
			this.m_groupBoxShow.Visible = false;
			// 
			// m_rBtnDetails
			// 
			this.m_rBtnDetails.AutoSize = true;
			this.m_rBtnDetails.Checked = true;
			this.m_rBtnDetails.Location = new System.Drawing.Point(26, 83);
			this.m_rBtnDetails.Name = "m_rBtnDetails";
			this.m_rBtnDetails.Size = new System.Drawing.Size(69, 16);
			this.m_rBtnDetails.TabIndex = 7;
			this.m_rBtnDetails.TabStop = true;
			this.m_rBtnDetails.Text = "DETAILS";
			this.m_rBtnDetails.UseVisualStyleBackColor = true;
			this.m_rBtnDetails.Visible = false;
			this.m_rBtnDetails.CheckedChanged += new System.EventHandler(this.rBtnDetails_CheckedChanged);
			// 
			// m_rBtnTile
			// 
			this.m_rBtnTile.AutoSize = true;
			this.m_rBtnTile.Location = new System.Drawing.Point(26, 42);
			this.m_rBtnTile.Name = "m_rBtnTile";
			this.m_rBtnTile.Size = new System.Drawing.Size(46, 16);
			this.m_rBtnTile.TabIndex = 5;
			this.m_rBtnTile.Text = "TILE";
			this.m_rBtnTile.UseVisualStyleBackColor = true;
			this.m_rBtnTile.Visible = false;
			// 
			// m_rBtnSmallIcon
			// 
			this.m_rBtnSmallIcon.AutoSize = true;
			this.m_rBtnSmallIcon.Location = new System.Drawing.Point(145, 43);
			this.m_rBtnSmallIcon.Name = "m_rBtnSmallIcon";
			this.m_rBtnSmallIcon.Size = new System.Drawing.Size(86, 16);
			this.m_rBtnSmallIcon.TabIndex = 5;
			this.m_rBtnSmallIcon.Text = "SMALLICON";
			this.m_rBtnSmallIcon.UseVisualStyleBackColor = true;
			this.m_rBtnSmallIcon.Visible = false;
			// 
			// m_rBtnList
			// 
			this.m_rBtnList.AutoSize = true;
			this.m_rBtnList.Location = new System.Drawing.Point(26, 63);
			this.m_rBtnList.Name = "m_rBtnList";
			this.m_rBtnList.Size = new System.Drawing.Size(46, 16);
			this.m_rBtnList.TabIndex = 6;
			this.m_rBtnList.Text = "LIST";
			this.m_rBtnList.UseVisualStyleBackColor = true;
			this.m_rBtnList.Visible = false;
			this.m_rBtnList.CheckedChanged += new System.EventHandler(this.rBtnList_CheckedChanged);
			// 
			// m_rBtnLargeIcon
			// 
			this.m_rBtnLargeIcon.AutoSize = true;
			this.m_rBtnLargeIcon.Location = new System.Drawing.Point(26, 22);
			this.m_rBtnLargeIcon.Name = "m_rBtnLargeIcon";
			this.m_rBtnLargeIcon.Size = new System.Drawing.Size(87, 16);
			this.m_rBtnLargeIcon.TabIndex = 4;
			this.m_rBtnLargeIcon.Text = "LARGEICON";
			this.m_rBtnLargeIcon.UseVisualStyleBackColor = true;
			this.m_rBtnLargeIcon.Visible = false;
			// 
			// m_checkBoxNumFiles
			//
			this.m_checkBoxNumFiles.AutoSize = true;
			this.m_checkBoxNumFiles.Checked = true;
			this.m_checkBoxNumFiles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxNumFiles.Location = new System.Drawing.Point(127, 85);
			this.m_checkBoxNumFiles.Name = "m_checkBoxNumFiles";
			this.m_checkBoxNumFiles.Size = new System.Drawing.Size(79, 16);
			this.m_checkBoxNumFiles.TabIndex = 2;
			this.m_checkBoxNumFiles.Text = "NUMFILES";
			this.m_checkBoxNumFiles.UseVisualStyleBackColor = true;
			this.m_checkBoxNumFiles.Visible = false;
			// 
			// m_checkBoxLastAccessed
			//
			this.m_checkBoxLastAccessed.AutoSize = true;
			this.m_checkBoxLastAccessed.Checked = true;
			this.m_checkBoxLastAccessed.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxLastAccessed.Location = new System.Drawing.Point(127, 63);
			this.m_checkBoxLastAccessed.Name = "m_checkBoxLastAccessed";
			this.m_checkBoxLastAccessed.Size = new System.Drawing.Size(112, 16);
			this.m_checkBoxLastAccessed.TabIndex = 1;
			this.m_checkBoxLastAccessed.Text = "LASTACCESSED";
			this.m_checkBoxLastAccessed.UseVisualStyleBackColor = true;
			this.m_checkBoxLastAccessed.Visible = false;
			// 
			// m_checkBoxShowIcon
			// 
			this.m_checkBoxShowIcon.AutoSize = true;
			this.m_checkBoxShowIcon.Checked = true;
			this.m_checkBoxShowIcon.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxShowIcon.Location = new System.Drawing.Point(44, 107);
			this.m_checkBoxShowIcon.Name = "m_checkBoxShowIcon";
			this.m_checkBoxShowIcon.Size = new System.Drawing.Size(51, 16);
			this.m_checkBoxShowIcon.TabIndex = 8;
			this.m_checkBoxShowIcon.Text = "ICON\r\n";
			this.m_checkBoxShowIcon.UseVisualStyleBackColor = true;
			this.m_checkBoxShowIcon.Visible = false;
			// 
			// m_groupBoxStart
			// 
			this.m_groupBoxStart.Controls.Add(this.m_checkBoxShowSplash);
			this.m_groupBoxStart.Location = new System.Drawing.Point(22, 305);
			this.m_groupBoxStart.Name = "m_groupBoxStart";
			this.m_groupBoxStart.Size = new System.Drawing.Size(247, 50);
			this.m_groupBoxStart.TabIndex = 11;
			this.m_groupBoxStart.TabStop = false;
			this.m_groupBoxStart.Text = "START";
			this.m_groupBoxStart.Visible = false;
			// 
			// m_checkBoxShowSplash
			// 
			this.m_checkBoxShowSplash.AutoSize = true;
			this.m_checkBoxShowSplash.Checked = true;
			this.m_checkBoxShowSplash.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxShowSplash.Location = new System.Drawing.Point(26, 20);
			this.m_checkBoxShowSplash.Name = "m_checkBoxShowSplash";
			this.m_checkBoxShowSplash.Size = new System.Drawing.Size(103, 16);
			this.m_checkBoxShowSplash.TabIndex = 11;
			this.m_checkBoxShowSplash.Text = "SHOW_SPLASH";
			this.m_checkBoxShowSplash.UseVisualStyleBackColor = true;
			this.m_checkBoxShowSplash.Visible = false;
			// 
			// LibrarySettings
			// 
			this.AcceptButton = this.m_btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 183);
			this.Controls.Add(this.m_groupBoxStart);
			this.Controls.Add(this.m_groupBoxShow);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LibrarySettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "LibrarySettings";
			this.Shown += new System.EventHandler(this.LibrarySettings_Shown);
			this.m_groupBox.ResumeLayout(false);
			this.m_groupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownNum)).EndInit();
			this.m_groupBoxShow.ResumeLayout(false);
			this.m_groupBoxShow.PerformLayout();
			this.m_groupBoxStart.ResumeLayout(false);
			this.m_groupBoxStart.PerformLayout();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Index 0 is ExpirationUnit.NONE. With no expiration, the count and the warning flag do
		/// not apply, so they are disabled.
		/// </summary>
		private void selsectedItemChanged(object sender, System.EventArgs e) {
			if(m_comboBoxExpirationType.SelectedIndex == 0) {
				m_numericUpDownNum.Enabled = false;
				m_checkBoxShowMessage.Enabled = false;
			} else {
				m_numericUpDownNum.Enabled = true;
				m_checkBoxShowMessage.Enabled = true;

			}
		}

		/// <summary>
		/// The button's DialogResult is Cancel, so ShowDialog reports Cancel and nothing is saved.
		/// </summary>
		private void cancel_Click(object sender, System.EventArgs e) {
			Close();
		}

		/// <summary>
		/// Reloads the settings instead of reusing the constructor's copy, overwrites every field
		/// the dialog shows, and saves. The OK button's DialogResult closes the dialog unless it is
		/// reset to None.
		/// </summary>
		private void ok_Click(object sender, System.EventArgs e) {
			FileBoardSetting setting = FileBoardSetting.LoadSetting();

			setting.ExpirationUnit = (ExpirationUnit)m_comboBoxExpirationType.SelectedIndex;
			String tmpstr = m_numericUpDownNum.Text;
			tmpstr.Trim();

			// With NONE, the stored count is 0 and the message flag is reset to true, whatever the
			// controls show.
			if(setting.ExpirationUnit == ExpirationUnit.NONE) {
				setting.ExpirationNum = 0;
				setting.ShowMessageAutoDel = true;
			} else {
				if(tmpstr == "" || Convert.ToUInt32(tmpstr) == 0) {
					MessageBox.Show("Error: Enter a number other than zero.");
					// Setting None keeps the dialog open after the OK click, so the user can
					// correct the count.
					this.DialogResult = DialogResult.None;
					m_numericUpDownNum.Focus(); 
					if (setting != null && setting is IDisposable) ((IDisposable)setting).Dispose();
					return;
				}

				setting.ExpirationNum = (int)Convert.ToUInt32(m_numericUpDownNum.Text);
				setting.ShowMessageAutoDel = m_checkBoxShowMessage.Checked;
			}

			setting.LibShowIcon = m_checkBoxShowIcon.Checked;
			setting.LibShowLastAccessed = m_checkBoxLastAccessed.Checked;
			setting.LibShowNumFiles = m_checkBoxNumFiles.Checked;
			setting.LibShowSplashWindow = m_checkBoxShowSplash.Checked;
			

			// The first checked button in this order wins. If none is checked, LibView keeps its
			// loaded value.
			if(m_rBtnDetails.Checked) {
				setting.LibView = View.Details;
			} else if(m_rBtnLargeIcon.Checked) {
				setting.LibView = View.LargeIcon;
			} else if (m_rBtnList.Checked) {
				setting.LibView = View.List;
			} else if (m_rBtnSmallIcon.Checked) {
				setting.LibView = View.SmallIcon;
			} else if (m_rBtnTile.Checked) {
				setting.LibView = View.Tile;
			}

			setting.SaveSetting();
		}

		private void numericUpDownNum_TextChanged(object sender, EventArgs e) {

			if(m_numericUpDownNum.Text.Length != 0) {
				int num;
				// Example: typing "12" stores it, while "1000" (four characters) or "0" restores
				// the previous text. Empty text is left alone so the field can be cleared while
				// editing; ok_Click rejects it.
				if(m_numericUpDownNum.Text.Length <= 3 && int.TryParse(m_numericUpDownNum.Text, out num) && num >= 1) {
					m_strStorage = m_numericUpDownNum.Text;	
				} else {
					m_numericUpDownNum.Text = m_strStorage;
				}
			}
		}

		/// <summary>
		/// Moves focus to the expiration group once the dialog is first shown.
		/// </summary>
		private void LibrarySettings_Shown(object sender, EventArgs e) {
			m_groupBox.Focus();
		}

		/// <summary>
		/// The icon, file-count and last-accessed options apply only to the Details and List views,
		/// and other views disable them. Only Details and List raise this handler, and it still
		/// sees a switch to another view because unchecking either one fires it.
		/// </summary>
		private void rBtnDetails_CheckedChanged(object sender, EventArgs e) {
			if(m_rBtnDetails.Checked || m_rBtnList.Checked) {
				m_checkBoxShowIcon.Enabled = true;
				m_checkBoxNumFiles.Enabled = true;
				m_checkBoxLastAccessed.Enabled = true;
			} else {
				m_checkBoxShowIcon.Enabled = false;
				m_checkBoxNumFiles.Enabled = false;
				m_checkBoxLastAccessed.Enabled = false;
			}
		}

		private void rBtnList_CheckedChanged(object sender, EventArgs e) {
			this.rBtnDetails_CheckedChanged(sender, e);
		}


		/// <summary>
		/// The base Dispose runs in the finally block, so it still runs if disposing components
		/// throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				try {
					if (components != null) {
						components.Dispose();
					}
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}

	}
}
