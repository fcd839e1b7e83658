/*
 * Version dialog built on CVersionDlg: the constructor builds its controls and passes the given
 * shared data to InitSet. GetShareData returns that data from fixed values.
 */
using System.ComponentModel;
using DllShare;
using プロジェクタ自動OFF.Properties;

namespace プロジェクタ自動OFF
{
    public class Cバージョン情報 : CVersionDlg
    {
        IContainer components = null;
        public Cバージョン情報(CShareData _ShareData)
        {
            InitializeComponent();
            InitSet(_ShareData);
        }

        internal static  CShareData GetShareData()
        {
            return  new CShareData("プロジェクタ自動OFF", "1.1.1", "2020/12/29", 2015, "PX8598435", "SR382000",30,10100,10000);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cバージョン情報)); ((System.ComponentModel.ISupportInitialize)(this.PB_Icon)).BeginInit();
            this.SuspendLayout();
            this.PB_Icon.Image = プロジェクタ自動OFF.Properties.Resources.ProjectorAutoOff;
            this.ClientSize = new System.Drawing.Size(358, 127);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Cバージョン情報";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.PB_Icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
