/*
 * Provides a modal dialog that edits one projector's connection and schedule settings. The Load
 * handler copies the projector's ProjectorData into the controls. OK runs SaveData, which builds a
 * fresh CProjectorData and assigns it only when the IP address and port pass validation. Cancel
 * closes the dialog through its DialogResult without touching the projector, and the form shows no
 * control box.
 */
using System;
using System.Windows.Forms;

namespace プロジェクタ自動OFF
{
    public class CDataSetDlg : Form
    {
        public CProjector Projector;

        private System.ComponentModel.IContainer components = null;

        public CDataSetDlg(CProjector _Projector)
        {
            InitializeComponent();
            // A null argument gives the dialog a new CProjector, so Projector is never null in the
            // handlers.
            if (_Projector != null)
            {
                Projector = _Projector;
            }
            else
            {
                Projector = new CProjector();
            }
            return;
        }

        private void CDataSetDlg_Load(object sender, EventArgs e)
        {
            TB_表示名称.Text = Projector.ProjectorData.Name;
            TB_IPアドレス.Text = Projector.ProjectorData.IpAddress;
            TB_ポート番号.Text = Projector.ProjectorData.PortNo.ToString();
            TB_パスワード.Text = Projector.ProjectorData.Password;
            CB_PowerAutoOn.Checked = Projector.ProjectorData.PowerAutoOn;
            DTP_ON時刻.Value = Projector.ProjectorData.PowerOnTime;
            CB_PowerAutoOff.Checked = Projector.ProjectorData.PowerAutoOff;
            DTP_OFF時刻.Value = Projector.ProjectorData.PowerOffTime;
            TB_LampWarnTime.Text = Projector.ProjectorData.LampWarnTime.ToString();

            // ButtonSet runs once after loading because assigning Checked the value it already has
            // raises no CheckedChanged event.
            ButtonSet();
        }

        private void B_OK_Click(object sender, EventArgs e)
        {
            // When validation fails, DialogResult stays unset, so the dialog stays open for
            // correction.
            if (SaveData())
            {
                DialogResult = DialogResult.OK;
            }
            return;
        }

        private bool SaveData()
        {
            bool ret = true;
            // The new object is built and then assigned as a whole, so a rejected entry leaves the
            // existing ProjectorData unchanged.
            CProjectorData workProj = new CProjectorData();

            // An empty name is skipped, which keeps whatever Name a new CProjectorData starts
            // with.
            if (!string.IsNullOrEmpty(TB_表示名称.Text))
            {
                workProj.Name = TB_表示名称.Text;
            }

            workProj.IpAddress = TB_IPアドレス.Text;
            workProj.PortNo = DllShare.CFunction.ObjectToInt(TB_ポート番号.Text);
            // At most one error is shown. The port is checked only after an IP address is present,
            // and a port that converts to 0 is rejected.
            if (string.IsNullOrEmpty(workProj.IpAddress))
            {
                ret = false;
                MessageBox.Show("IPアドレスが設定されていません。");
            }
            else
            {
                if (workProj.PortNo == 0)
                {
                    ret = false;
                    MessageBox.Show("ポート番号が設定されていません。");
                }
            }

            workProj.Password = TB_パスワード.Text;

            workProj.PowerAutoOn = CB_PowerAutoOn.Checked;
            workProj.PowerOnTime = DTP_ON時刻.Value;
            workProj.PowerAutoOff = CB_PowerAutoOff.Checked;
            workProj.PowerOffTime = DTP_OFF時刻.Value;

            // The lamp warning time is converted but not validated, so any result of ObjectToInt
            // is accepted.
            workProj.LampWarnTime = DllShare.CFunction.ObjectToInt(TB_LampWarnTime.Text);

            if (ret)
            {
                Projector.ProjectorData = workProj;
            }
            return ret;
        }

        /// <summary>
        /// Each time picker can be edited only while its automatic power checkbox is checked. The
        /// times are still saved from the pickers either way.
        /// </summary>
        private void ButtonSet()
        {
            DTP_ON時刻.Enabled = CB_PowerAutoOn.Checked;
            DTP_OFF時刻.Enabled = CB_PowerAutoOff.Checked;
            return;
        }

        private void CB_PowerAutoOn_CheckedChanged(object sender, EventArgs e)
        {
            ButtonSet();
            return;
        }

        private void CB_PowerAutoOff_CheckedChanged(object sender, EventArgs e)
        {
            ButtonSet();
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                Projector.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label2 = new System.Windows.Forms.Label();
            TB_IPアドレス = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            TB_ポート番号 = new System.Windows.Forms.TextBox();
            TB_パスワード = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            TB_表示名称 = new System.Windows.Forms.TextBox();
            label15 = new System.Windows.Forms.Label();
            B_OK = new System.Windows.Forms.Button();
            B_Cancel = new System.Windows.Forms.Button();
            label5 = new System.Windows.Forms.Label();
            DTP_ON時刻 = new System.Windows.Forms.DateTimePicker();
            label1 = new System.Windows.Forms.Label();
            TB_LampWarnTime = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            CB_PowerAutoOn = new System.Windows.Forms.CheckBox();
            label7 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            DTP_OFF時刻 = new System.Windows.Forms.DateTimePicker();
            CB_PowerAutoOff = new System.Windows.Forms.CheckBox();
            SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(14, 34);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(51, 12);
            label2.TabIndex = 1;
            label2.Text = "IPアドレス";
            // 
            // TB_IPアドレス
            // 
            TB_IPアドレス.Location = new System.Drawing.Point(105, 31);
            TB_IPアドレス.Name = "TB_IPアドレス";
            TB_IPアドレス.Size = new System.Drawing.Size(100, 19);
            TB_IPアドレス.TabIndex = 2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(14, 59);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(57, 12);
            label3.TabIndex = 3;
            label3.Text = "ポート番号";
            // 
            // TB_ポート番号
            // 
            TB_ポート番号.Location = new System.Drawing.Point(105, 56);
            TB_ポート番号.Name = "TB_ポート番号";
            TB_ポート番号.Size = new System.Drawing.Size(100, 19);
            TB_ポート番号.TabIndex = 4;
            // 
            // TB_パスワード
            // 
            TB_パスワード.Location = new System.Drawing.Point(105, 81);
            TB_パスワード.Name = "TB_パスワード";
            TB_パスワード.Size = new System.Drawing.Size(254, 19);
            TB_パスワード.TabIndex = 4;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(14, 84);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(52, 12);
            label4.TabIndex = 3;
            label4.Text = "パスワード";
            // 
            // TB_表示名称
            // 
            TB_表示名称.Location = new System.Drawing.Point(105, 6);
            TB_表示名称.Name = "TB_表示名称";
            TB_表示名称.Size = new System.Drawing.Size(100, 19);
            TB_表示名称.TabIndex = 2;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(12, 9);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(53, 12);
            label15.TabIndex = 0;
            label15.Text = "表示名称";
            // 
            // B_OK
            // 
            B_OK.Location = new System.Drawing.Point(284, 4);
            B_OK.Name = "B_OK";
            B_OK.Size = new System.Drawing.Size(75, 23);
            B_OK.TabIndex = 6;
            B_OK.Text = "OK";
            B_OK.UseVisualStyleBackColor = true;
            B_OK.Click += B_OK_Click;
            // 
            // B_Cancel
            // 
            B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            B_Cancel.Location = new System.Drawing.Point(284, 34);
            B_Cancel.Name = "B_Cancel";
            B_Cancel.Size = new System.Drawing.Size(75, 23);
            B_Cancel.TabIndex = 10;
            B_Cancel.Text = "キャンセル";
            B_Cancel.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(14, 147);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(69, 12);
            label5.TabIndex = 3;
            label5.Text = "電源ON時刻";
            // 
            // DTP_ON時刻
            // 
            DTP_ON時刻.CustomFormat = "H : mm";
            DTP_ON時刻.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            DTP_ON時刻.Location = new System.Drawing.Point(105, 142);
            DTP_ON時刻.Name = "DTP_ON時刻";
            DTP_ON時刻.ShowUpDown = true;
            DTP_ON時刻.Size = new System.Drawing.Size(100, 19);
            DTP_ON時刻.TabIndex = 12;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(14, 257);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(79, 12);
            label1.TabIndex = 3;
            label1.Text = "ランプ警告時間";
            // 
            // TB_LampWarnTime
            // 
            TB_LampWarnTime.Location = new System.Drawing.Point(107, 254);
            TB_LampWarnTime.Name = "TB_LampWarnTime";
            TB_LampWarnTime.Size = new System.Drawing.Size(100, 19);
            TB_LampWarnTime.TabIndex = 4;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(16, 121);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(69, 12);
            label6.TabIndex = 3;
            label6.Text = "自動電源ON";
            // 
            // CB_PowerAutoOn
            // 
            CB_PowerAutoOn.AutoSize = true;
            CB_PowerAutoOn.Location = new System.Drawing.Point(105, 120);
            CB_PowerAutoOn.Name = "CB_PowerAutoOn";
            CB_PowerAutoOn.Size = new System.Drawing.Size(67, 16);
            CB_PowerAutoOn.TabIndex = 13;
            CB_PowerAutoOn.Text = "使用する";
            CB_PowerAutoOn.UseVisualStyleBackColor = true;
            CB_PowerAutoOn.CheckedChanged += CB_PowerAutoOn_CheckedChanged;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(14, 217);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(75, 12);
            label7.TabIndex = 3;
            label7.Text = "電源OFF時刻";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(16, 191);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(75, 12);
            label8.TabIndex = 3;
            label8.Text = "自動電源OFF";
            // 
            // DTP_OFF時刻
            // 
            DTP_OFF時刻.CustomFormat = "H : mm";
            DTP_OFF時刻.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            DTP_OFF時刻.Location = new System.Drawing.Point(105, 212);
            DTP_OFF時刻.Name = "DTP_OFF時刻";
            DTP_OFF時刻.ShowUpDown = true;
            DTP_OFF時刻.Size = new System.Drawing.Size(100, 19);
            DTP_OFF時刻.TabIndex = 12;
            // 
            // CB_PowerAutoOff
            // 
            CB_PowerAutoOff.AutoSize = true;
            CB_PowerAutoOff.Location = new System.Drawing.Point(105, 190);
            CB_PowerAutoOff.Name = "CB_PowerAutoOff";
            CB_PowerAutoOff.Size = new System.Drawing.Size(67, 16);
            CB_PowerAutoOff.TabIndex = 13;
            CB_PowerAutoOff.Text = "使用する";
            CB_PowerAutoOff.UseVisualStyleBackColor = true;
            CB_PowerAutoOff.CheckedChanged += CB_PowerAutoOff_CheckedChanged;
            // 
            // CDataSetDlg
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(367, 283);
            ControlBox = false;
            Controls.Add(CB_PowerAutoOff);
            Controls.Add(CB_PowerAutoOn);
            Controls.Add(DTP_OFF時刻);
            Controls.Add(DTP_ON時刻);
            Controls.Add(B_Cancel);
            Controls.Add(B_OK);
            Controls.Add(TB_パスワード);
            Controls.Add(TB_LampWarnTime);
            Controls.Add(TB_ポート番号);
            Controls.Add(label1);
            Controls.Add(label8);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(TB_表示名称);
            Controls.Add(TB_IPアドレス);
            Controls.Add(label2);
            Controls.Add(label15);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "CDataSetDlg";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "プロジェクタの設定";
            Load += CDataSetDlg_Load;
            ResumeLayout(false);
            PerformLayout();
        }
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TB_IPアドレス;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TB_ポート番号;
        private System.Windows.Forms.TextBox TB_パスワード;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TB_表示名称;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button B_OK;
        private System.Windows.Forms.Button B_Cancel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker DTP_ON時刻;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TB_LampWarnTime;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox CB_PowerAutoOn;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DateTimePicker DTP_OFF時刻;
        private System.Windows.Forms.CheckBox CB_PowerAutoOff;
    }
}
