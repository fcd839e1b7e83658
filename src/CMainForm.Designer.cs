using System;
using System.Windows.Forms;

namespace プロジェクタ自動OFF
{
	public partial class CMainForm : Form
	{
		#region  コードはデザイナで生成された 
		
		/// <summary>
		/// Column order here must match the value order in ViewProjectorLIst's Rows.Add.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMainForm));
			this.MainMenu = new System.Windows.Forms.MenuStrip();
			this.ファイルEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.アプリケーションの終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.取扱説明書ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.サポートページToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バージョンアップチェックToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.不具合報告ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DGV_ProjectorList = new System.Windows.Forms.DataGridView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.B_削除 = new System.Windows.Forms.Button();
			this.B_電源OFF = new System.Windows.Forms.Button();
			this.B_変更 = new System.Windows.Forms.Button();
			this.B_登録 = new System.Windows.Forms.Button();
			this.B_個別調査 = new System.Windows.Forms.Button();
			this.B_全数調査 = new System.Windows.Forms.Button();
			this.CB_キーロック = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.C_Projector = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_No = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_自動ON時刻 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_自動OFF時刻 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_電源 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_LampWarn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_ランプ1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.C_ランプ2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.B_電源ON = new System.Windows.Forms.Button();
			this.MainMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DGV_ProjectorList)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			//
			//MainMenu
			//
			this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ファイルEToolStripMenuItem,
			this.ヘルプHToolStripMenuItem});
			this.MainMenu.Location = new System.Drawing.Point(0, 0);
			this.MainMenu.Name = "MainMenu";
			this.MainMenu.Size = new System.Drawing.Size(853, 24);
			this.MainMenu.TabIndex = 2;
			this.MainMenu.Text = "MENU";
			//
			//ファイルＥToolStripMenuItem
			//
			this.ファイルEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.アプリケーションの終了ToolStripMenuItem});
			this.ファイルEToolStripMenuItem.Name = "ファイルEToolStripMenuItem";
			this.ファイルEToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
			this.ファイルEToolStripMenuItem.Text = "ファイル(&E)";
			//
			//アプリケーションの終了ToolStripMenuItem
			//
			this.アプリケーションの終了ToolStripMenuItem.Name = "アプリケーションの終了ToolStripMenuItem";
			this.アプリケーションの終了ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.アプリケーションの終了ToolStripMenuItem.Text = "アプリケーションの終了";
			this.アプリケーションの終了ToolStripMenuItem.Click += new System.EventHandler(this.アプリケーションの終了ToolStripMenuItem_Click);
			//
			//toolStripMenuItem1
			//
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(174, 6);
			//
			//サポートページToolStripMenuItem
			//
			this.サポートページToolStripMenuItem.Name = "サポートページToolStripMenuItem";
			this.サポートページToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.サポートページToolStripMenuItem.Text = "サポートページ";
			this.サポートページToolStripMenuItem.Click += new System.EventHandler(this.サポートページToolStripMenuItem_Click);
			//
			//ヘルプＨToolStripMenuItem
			//
			this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.バージョン情報ToolStripMenuItem,
			this.取扱説明書ToolStripMenuItem,
			this.toolStripMenuItem1,
			this.サポートページToolStripMenuItem,
			this.バージョンアップチェックToolStripMenuItem,
			this.不具合報告ToolStripMenuItem});
			this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
			this.ヘルプHToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
			this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
			//
			//バージョン情報ToolStripMenuItem
			//
			this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
			this.バージョン情報ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
			this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報ToolStripMenuItem_Click);
			//
			//取扱説明書ToolStripMenuItem
			//
			this.取扱説明書ToolStripMenuItem.Name = "取扱説明書ToolStripMenuItem";
			this.取扱説明書ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.取扱説明書ToolStripMenuItem.Text = "取扱説明書";
			this.取扱説明書ToolStripMenuItem.Click += new System.EventHandler(this.取扱説明書ToolStripMenuItem_Click);
			//
			//バージョンアップチェックToolStripMenuItem
			//
			this.バージョンアップチェックToolStripMenuItem.Name = "バージョンアップチェックToolStripMenuItem";
			this.バージョンアップチェックToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.バージョンアップチェックToolStripMenuItem.Text = "バージョンアップチェック";
			this.バージョンアップチェックToolStripMenuItem.Click += new System.EventHandler(this.バージョンアップチェックToolStripMenuItem_Click);
			//
			//不具合報告ToolStripMenuItem
			//
			this.不具合報告ToolStripMenuItem.Name = "不具合報告ToolStripMenuItem";
			this.不具合報告ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.不具合報告ToolStripMenuItem.Text = "不具合報告";
			this.不具合報告ToolStripMenuItem.Click += new System.EventHandler(this.不具合報告ToolStripMenuItem_Click);
			//
			//DGV_ProjectorList
			//
			this.DGV_ProjectorList.AllowUserToAddRows = false;
			this.DGV_ProjectorList.AllowUserToDeleteRows = false;
			this.DGV_ProjectorList.BackgroundColor = System.Drawing.SystemColors.Control;
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DGV_ProjectorList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.DGV_ProjectorList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.C_Projector,
			this.C_No,
			this.C_名称,
			this.C_自動ON時刻,
			this.C_自動OFF時刻,
			this.C_電源,
			this.C_LampWarn,
			this.C_ランプ1,
			this.C_ランプ2});
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.DGV_ProjectorList.DefaultCellStyle = dataGridViewCellStyle2;
			this.DGV_ProjectorList.Location = new System.Drawing.Point(12, 29);
			this.DGV_ProjectorList.Name = "DGV_ProjectorList";
			this.DGV_ProjectorList.ReadOnly = true;
			this.DGV_ProjectorList.RowHeadersVisible = false;
			this.DGV_ProjectorList.RowTemplate.Height = 21;
			this.DGV_ProjectorList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DGV_ProjectorList.Size = new System.Drawing.Size(738, 521);
			this.DGV_ProjectorList.TabIndex = 3;
			//
			//groupBox1
			//
			this.groupBox1.Controls.Add(this.B_電源ON);
			this.groupBox1.Controls.Add(this.B_削除);
			this.groupBox1.Controls.Add(this.B_電源OFF);
			this.groupBox1.Controls.Add(this.B_変更);
			this.groupBox1.Controls.Add(this.B_登録);
			this.groupBox1.Location = new System.Drawing.Point(756, 72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(88, 182);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "プロジェクタ";
			//
			//B_削除
			//
			this.B_削除.Location = new System.Drawing.Point(6, 76);
			this.B_削除.Name = "B_削除";
			this.B_削除.Size = new System.Drawing.Size(75, 23);
			this.B_削除.TabIndex = 0;
			this.B_削除.Text = "削除";
			this.B_削除.UseVisualStyleBackColor = true;
			this.B_削除.Click += new System.EventHandler(this.B_削除_Click);
			//
			//B_電源OFF
			//
			this.B_電源OFF.Location = new System.Drawing.Point(6, 151);
			this.B_電源OFF.Name = "B_電源OFF";
			this.B_電源OFF.Size = new System.Drawing.Size(75, 23);
			this.B_電源OFF.TabIndex = 7;
			this.B_電源OFF.Text = "電源OFF";
			this.B_電源OFF.UseVisualStyleBackColor = true;
			this.B_電源OFF.Click += new System.EventHandler(this.B_電源OFF_Click);
			//
			//B_変更
			//
			this.B_変更.Location = new System.Drawing.Point(6, 47);
			this.B_変更.Name = "B_変更";
			this.B_変更.Size = new System.Drawing.Size(75, 23);
			this.B_変更.TabIndex = 0;
			this.B_変更.Text = "変更";
			this.B_変更.UseVisualStyleBackColor = true;
			this.B_変更.Click += new System.EventHandler(this.B_変更_Click);
			//
			//B_登録
			//
			this.B_登録.Location = new System.Drawing.Point(6, 18);
			this.B_登録.Name = "B_登録";
			this.B_登録.Size = new System.Drawing.Size(75, 23);
			this.B_登録.TabIndex = 0;
			this.B_登録.Text = "登録";
			this.B_登録.UseVisualStyleBackColor = true;
			this.B_登録.Click += new System.EventHandler(this.B_登録_Click);
			//
			//B_個別調査
			//
			this.B_個別調査.Location = new System.Drawing.Point(6, 18);
			this.B_個別調査.Name = "B_個別調査";
			this.B_個別調査.Size = new System.Drawing.Size(75, 23);
			this.B_個別調査.TabIndex = 5;
			this.B_個別調査.Text = "個別";
			this.B_個別調査.UseVisualStyleBackColor = true;
			this.B_個別調査.Click += new System.EventHandler(this.B_個別調査_Click);
			//
			//B_全数調査
			//
			this.B_全数調査.Location = new System.Drawing.Point(6, 47);
			this.B_全数調査.Name = "B_全数調査";
			this.B_全数調査.Size = new System.Drawing.Size(75, 23);
			this.B_全数調査.TabIndex = 6;
			this.B_全数調査.Text = "全数";
			this.B_全数調査.UseVisualStyleBackColor = true;
			this.B_全数調査.Click += new System.EventHandler(this.B_全数調査_Click);
			//
			//CB_キーロック
			//
			this.CB_キーロック.AutoSize = true;
			this.CB_キーロック.Location = new System.Drawing.Point(762, 33);
			this.CB_キーロック.Name = "CB_キーロック";
			this.CB_キーロック.Size = new System.Drawing.Size(68, 16);
			this.CB_キーロック.TabIndex = 8;
			this.CB_キーロック.Text = "キーロック";
			this.CB_キーロック.UseVisualStyleBackColor = true;
			this.CB_キーロック.CheckedChanged += new System.EventHandler(this.CB_キーロック_CheckedChanged);
			//
			//groupBox2
			//
			this.groupBox2.Controls.Add(this.B_個別調査);
			this.groupBox2.Controls.Add(this.B_全数調査);
			this.groupBox2.Location = new System.Drawing.Point(756, 274);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(88, 79);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "調査";
			//
			//C_Projector
			//
			this.C_Projector.HeaderText = "";
			this.C_Projector.Name = "C_Projector";
			this.C_Projector.ReadOnly = true;
			this.C_Projector.Visible = false;
			//
			//C_No
			//
			this.C_No.HeaderText = "No.";
			this.C_No.Name = "C_No";
			this.C_No.ReadOnly = true;
			this.C_No.Width = 40;
			//
			//C_名称
			//
			this.C_名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.C_名称.HeaderText = "名称";
			this.C_名称.Name = "C_名称";
			this.C_名称.ReadOnly = true;
			//
			//C_自動ON時刻
			//
			this.C_自動ON時刻.HeaderText = "自動ON時刻";
			this.C_自動ON時刻.Name = "C_自動ON時刻";
			this.C_自動ON時刻.ReadOnly = true;
			//
			//C_自動OFF時刻
			//
			this.C_自動OFF時刻.HeaderText = "自動OFF時刻";
			this.C_自動OFF時刻.Name = "C_自動OFF時刻";
			this.C_自動OFF時刻.ReadOnly = true;
			//
			//C_電源
			//
			this.C_電源.HeaderText = "電源";
			this.C_電源.Name = "C_電源";
			this.C_電源.ReadOnly = true;
			this.C_電源.Width = 40;
			//
			//C_LampWarn
			//
			this.C_LampWarn.HeaderText = "ランプ警告";
			this.C_LampWarn.Name = "C_LampWarn";
			this.C_LampWarn.ReadOnly = true;
			//
			//C_ランプ1
			//
			this.C_ランプ1.HeaderText = "ランプ1使用時間";
			this.C_ランプ1.Name = "C_ランプ1";
			this.C_ランプ1.ReadOnly = true;
			//
			//C_ランプ2
			//
			this.C_ランプ2.HeaderText = "ランプ2使用時間";
			this.C_ランプ2.Name = "C_ランプ2";
			this.C_ランプ2.ReadOnly = true;
			//
			//B_電源ON
			//
			this.B_電源ON.Location = new System.Drawing.Point(7, 122);
			this.B_電源ON.Name = "B_電源ON";
			this.B_電源ON.Size = new System.Drawing.Size(75, 23);
			this.B_電源ON.TabIndex = 8;
			this.B_電源ON.Text = "電源ON";
			this.B_電源ON.UseVisualStyleBackColor = true;
			this.B_電源ON.Click += new System.EventHandler(this.B_電源ON_Click);
			//
			//CMainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(853, 560);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.CB_キーロック);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.DGV_ProjectorList);
			this.Controls.Add(this.MainMenu);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.MainMenu;
			this.MaximizeBox = false;
			this.Name = "CMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "プロジェクタ自動OFF";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CMainForm_FormClosing);
			this.Load += new System.EventHandler(this.CMainForm_Load);
			this.Shown += new System.EventHandler(this.CMainForm_Shown);
			this.MainMenu.ResumeLayout(false);
			this.MainMenu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DGV_ProjectorList)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#endregion
		
		private System.ComponentModel.IContainer components = null;
		private MenuStrip MainMenu;
		private ToolStripMenuItem ファイルEToolStripMenuItem;
		private ToolStripMenuItem アプリケーションの終了ToolStripMenuItem;
		private ToolStripMenuItem ヘルプHToolStripMenuItem;
		private ToolStripMenuItem サポートページToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem バージョン情報ToolStripMenuItem;
		private ToolStripMenuItem 取扱説明書ToolStripMenuItem;
		/// <summary>
		/// The grid is read-only with full-row select and no user-added rows. SelectedRows
		/// therefore holds whole rows, each with a projector in C_Projector.
		/// </summary>
		private DataGridView DGV_ProjectorList;
		private GroupBox groupBox1;
		private Button B_削除;
		private Button B_変更;
		private Button B_登録;
		private Button B_個別調査;
		private Button B_全数調査;
		private Button B_電源OFF;
		/// <summary>
		/// Defaults to unchecked here. CMainForm_Shown checks it, which fires the handler.
		/// </summary>
		private CheckBox CB_キーロック;
		private GroupBox groupBox2;
		private ToolStripMenuItem 不具合報告ToolStripMenuItem;
		private ToolStripMenuItem バージョンアップチェックToolStripMenuItem;
		/// <summary>
		/// Hidden column that carries the CProjector object for each row.
		/// </summary>
		private DataGridViewTextBoxColumn C_Projector;
		private DataGridViewTextBoxColumn C_No;
		private DataGridViewTextBoxColumn C_名称;
		private DataGridViewTextBoxColumn C_自動ON時刻;
		private DataGridViewTextBoxColumn C_自動OFF時刻;
		private DataGridViewTextBoxColumn C_電源;
		private DataGridViewTextBoxColumn C_LampWarn;
		private DataGridViewTextBoxColumn C_ランプ1;
		private DataGridViewTextBoxColumn C_ランプ2;
		private Button B_電源ON;
	}
}
