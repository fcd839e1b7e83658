/*
 * Main window that lists the registered projectors in a grid and drives them through the shared
 * CAction instance. On Load it ensures the DATA folder exists and fills Action.ProjectorList from
 * the data file; on Shown it draws the grid, starts Action and locks the edit buttons. Button
 * handlers edit the list or queue POWR/LAMP commands on the selected projectors and set SaveReq.
 * On closing, the list is written back only if SaveReq was set. StateView refreshes one
 * projector's row from its ProjectorData.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;


namespace プロジェクタ自動OFF
{
	public partial class CMainForm : Form
	{
		/// <summary>
		/// Holds the most recently constructed form, assigned in the constructor, so code outside
		/// the form can reach it.
		/// </summary>
		internal static CMainForm MainForm = null;
		public CMainForm()
		{
			InitializeComponent();
			MainForm = this;
		}

		/// <summary>
		/// Null until CMainForm_Load fills it, so handlers that pass ShareData must not run before
		/// Load.
		/// </summary>
		internal DllShare.CShareData ShareData = null;
		internal CAction Action = new CAction();

		//--------------------------------------------------
		//データファイル保存要求
		//--------------------------------------------------
		bool SaveReq = false;

		//--------------------------------------------------
		//FormLoad
		//--------------------------------------------------
		private void CMainForm_Load(object sender, EventArgs e)
		{
			ShareData = Cバージョン情報.GetShareData();
			ShareData.OpenCheck();

			//--------------------------------------------------
			//データファイル格納ディレクトリの作成
			//--------------------------------------------------
			string Path = DllShare.CApp.GetUserAppDataPath()+"\\DATA";
			// CreateDirectory does nothing if the folder already exists; it must run before
			// LoadFile and any later SaveFile.
			Directory.CreateDirectory(Path);

			//--------------------------------------------------
			//データファイルの読み込み
			//--------------------------------------------------
			CDataBackup.LoadFile(Action.ProjectorList);
		}

		//--------------------------------------------------
		//FormShown
		//--------------------------------------------------
		private void CMainForm_Shown(object sender, EventArgs e)
		{
			// The grid is built before Action starts. The lock checkbox set next starts unchecked
			// from the designer, so setting it to true raises CheckedChanged and disables the edit
			// and power buttons through BottomView.
			ViewProjectorLIst();
			Action.StartAction();

			//--------------------------------------------------
			//プロジェクタリストロック
			//--------------------------------------------------
			CB_キーロック.Checked = true; //↑で一応更新はできるため
			//--------------------------------------------------
			//起動時バージョンチェック
			//--------------------------------------------------
			DllShare.CAutoVersionCheck.Check(ShareData);

		}

		//--------------------------------------------------
		//ファイル－アプリケーションの終了
		//--------------------------------------------------
		private void アプリケーションの終了ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		//--------------------------------------------------
		//FormClose
		//--------------------------------------------------
		private void CMainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			//--------------------------------------------------
			//データファイルへの書き込み処理
			//--------------------------------------------------
			if (SaveReq)
			{
				// Without SaveReq, nothing is written, so changes made elsewhere to the list are
				// saved only if a handler here set the flag.
				CDataBackup.SaveFile(Action.ProjectorList);
			}
		}

		//--------------------------------------------------
		//プロジェクタリストの表示
		//--------------------------------------------------
		private void ViewProjectorLIst()
		{
			// Every call rebuilds all rows; No is a 1-based display counter, so the first
			// projector shows 1 regardless of its position after deletions.
			int No = 0;
			DGV_ProjectorList.Rows.Clear();
			foreach (CProjector Projector in Action.ProjectorList)
			{
				No += 1;
				string PowerAutoOnTime = "-";
				if (Projector.ProjectorData.PowerAutoOn)
				{
					PowerAutoOnTime = Projector.ProjectorData.PowerOnTime.ToShortTimeString();
				}

				string PowerAutoOffTime = "-";
				if (Projector.ProjectorData.PowerAutoOff)
				{
					PowerAutoOffTime = Projector.ProjectorData.PowerOffTime.ToShortTimeString();
				}

				// The hidden first column stores the CProjector object itself, which StateView and
				// the handlers use to map a row back to its projector. Lamp warning example:
				// LampWarnTime 2000, lamps 1500 and 2100 gives max 2100, and 2000 < 2100 passes
				// true to Getマル.
				DGV_ProjectorList.Rows.Add(
					Projector,
					No,
					Projector.ProjectorData.Name,
					PowerAutoOnTime,
					PowerAutoOffTime,
					DllShare.CFunction.Getマル(Projector.ProjectorData.Power),
					DllShare.CFunction.Getマル(Projector.ProjectorData.LampWarnTime < Math.Max(Projector.ProjectorData.LampTime1, Projector.ProjectorData.LampTime2)),
					Projector.ProjectorData.LampTime1,
					Projector.ProjectorData.LampTime2
				);
			}

		}

		/// <summary>
		/// Does nothing unless Update is set, and clears the flag before searching, so one change
		/// is drawn at most once. It matches the row by reference identity and rewrites only the
		/// power, warning and lamp cells.
		/// </summary>
		internal void StateView(CProjector Projector)
		{
			if (Projector.ProjectorData.Update)
			{
				Projector.ProjectorData.Update = false;
				foreach (DataGridViewRow Row in DGV_ProjectorList.Rows)
				{
					if (Object.ReferenceEquals(Projector, Row.Cells["C_Projector"].Value) == true)
					{
						Row.Cells["C_電源"].Value = DllShare.CFunction.Getマル(Projector.ProjectorData.Power);
						Row.Cells["C_LampWarn"].Value = DllShare.CFunction.Getマル(Projector.ProjectorData.LampWarnTime < Math.Max(Projector.ProjectorData.LampTime1, Projector.ProjectorData.LampTime2));
						Row.Cells["C_ランプ1"].Value = Projector.ProjectorData.LampTime1;
						Row.Cells["C_ランプ2"].Value = Projector.ProjectorData.LampTime2;
						break;
					}
				}
			}
		}

		//--------------------------------------------------
		//キーロック
		//--------------------------------------------------
		private void CB_キーロック_CheckedChanged(object sender, EventArgs e)
		{
			BottomView();
		}

		private void BottomView()
		{
			// Checked means locked: every edit and power button is enabled only while the box is
			// clear, while the survey buttons stay usable.
			bool Enable = (CB_キーロック.Checked == false);
			B_登録.Enabled = Enable;
			B_変更.Enabled = Enable;
			B_削除.Enabled = Enable;

			B_電源ON.Enabled = Enable;
			B_電源OFF.Enabled = Enable;
		}

		//--------------------------------------------------
		//登録
		//--------------------------------------------------
		private void B_登録_Click(object sender, EventArgs e)
		{
			// Passing null opens the dialog for a new projector; the new object is taken from
			// Dlg.Projector only on OK, then power and lamp state are requested at once.
			using (CDataSetDlg Dlg = new CDataSetDlg(null))
			{
				if (Dlg.ShowDialog() == DialogResult.OK)
				{
					Action.ProjectorList.Add(Dlg.Projector);
					SaveReq = true;
					ViewProjectorLIst();
					Dlg.Projector.AddCommand("POWR", " ", "?", false);	//POWER状態取得
					Dlg.Projector.SendCommand("LAMP", " ", "?", false);	//LAMP状態取得
				}
			}
		}

		//--------------------------------------------------
		//変更
		//--------------------------------------------------
		private void B_変更_Click(object sender, EventArgs e)
		{
			// Editing needs exactly one selected row; with none or several a message is shown
			// instead.
			if (DGV_ProjectorList.SelectedRows.Count == 1)
			{
				CProjector Projector = (CProjector)DGV_ProjectorList.SelectedRows[0].Cells["C_Projector"].Value;
				using (CDataSetDlg Dlg = new CDataSetDlg(Projector))
				{
					if (Dlg.ShowDialog() == DialogResult.OK)
					{
						SaveReq = true;
						ViewProjectorLIst();
						Projector.AddCommand("POWR", " ", "?", false);
						Projector.SendCommand("LAMP", " ", "?", false);
					}
				}
			}
			else
			{
				MessageBox.Show("プロジェクタが選択されていません。");
			}
		}

		//--------------------------------------------------
		//削除
		//--------------------------------------------------
		private void B_削除_Click(object sender, EventArgs e)
		{
			// Removes each selected projector from the list, then rebuilds the grid; SaveReq is
			// set even when nothing was selected.
			foreach (DataGridViewRow Row in DGV_ProjectorList.SelectedRows)
			{
				CProjector Projector = (CProjector)Row.Cells["C_Projector"].Value;
				Action.ProjectorList.Remove(Projector);

			}
			SaveReq = true;
			ViewProjectorLIst();
		}

		//--------------------------------------------------
		//電源ON
		//--------------------------------------------------
		private void B_電源ON_Click(object sender, EventArgs e)
		{
			// SaveReq is set inside the loop, so with no selection the flag is left unchanged.
			foreach (DataGridViewRow Row in DGV_ProjectorList.SelectedRows)
			{
				CProjector Projector = (CProjector)Row.Cells["C_Projector"].Value;
				Projector.SendCommand("POWR", " ", "1", false);
				SaveReq = true;
			}

		}

		//--------------------------------------------------
		//電源OFF
		//--------------------------------------------------
		private void B_電源OFF_Click(object sender, EventArgs e)
		{
			// The power-off command is queued with AddCommand first and a LAMP query follows via
			// SendCommand, for each selected row.
			foreach (DataGridViewRow Row in DGV_ProjectorList.SelectedRows)
			{
				CProjector Projector = (CProjector)Row.Cells["C_Projector"].Value;
				Projector.AddCommand("POWR", " ", "0", false);
				Projector.SendCommand("LAMP", " ", "?", false);
				SaveReq = true;
			}
		}

		//--------------------------------------------------
		//個別調査
		//--------------------------------------------------
		private void B_個別調査_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow Row in DGV_ProjectorList.SelectedRows)
			{
				CProjector Projector = (CProjector)Row.Cells["C_Projector"].Value;
				Projector.AddCommand("POWR", " ", "?", false);	//POWER状態取得
				Projector.SendCommand("LAMP", " ", "?", false); //LAMP状態取得
				SaveReq = true;
			}
		}

		//--------------------------------------------------
		//全数調査
		//--------------------------------------------------
		private void B_全数調査_Click(object sender, EventArgs e)
		{
			// Queries every registered projector, not just selected rows; SaveReq is set even when
			// the list is empty.
			foreach (CProjector Projector in Action.ProjectorList)
			{
				Projector.AddCommand("POWR", " ", "?", false);	//POWER状態取得
				Projector.SendCommand("LAMP", " ", "?", false);	//LAMP状態取得
			}
			SaveReq = true;
		}

		//--------------------------------------------------
		//ヘルプ－バージョン情報
		//--------------------------------------------------
		private void バージョン情報ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (Cバージョン情報 Dlg = new Cバージョン情報(ShareData))
			{
				Dlg.ShowDialog();
			}
		}

		//--------------------------------------------------
		//ヘルプ－取扱説明書
		//--------------------------------------------------
		private void 取扱説明書ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DllShare.CVersionDlg.ViewManual();
		}

		//--------------------------------------------------
		//ヘルプ－サポートページ
		//--------------------------------------------------
		private void サポートページToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens the support address with the shell's default handler for it.
			System.Diagnostics.Process.Start(DllShare.CShareData.SupportWebAddress);
		}

		//--------------------------------------------------
		//ヘルプ－バージョンアップチェック
		//--------------------------------------------------
		private void バージョンアップチェックToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DllShare.CVersionCheckDlg.Check(ShareData);
		}

		//--------------------------------------------------
		//ヘルプ－不具合報告
		//--------------------------------------------------
		private void 不具合報告ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DllShare.CVersionDlg.ErrorReportReq(ShareData);
		}


		//--------------------------------------------------
		//Dispose
		//--------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// Action is disposed inside the same check as the designer components, before the base
			// form is disposed.
			if (disposing && (components != null))
			{
				components.Dispose();
				Action.Dispose();
			}
			base.Dispose(disposing);
		}

	}
}
