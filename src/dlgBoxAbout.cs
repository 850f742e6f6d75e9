/*
 * Fixed-size modal About box whose public label and radio button fields the caller fills and
 * reads. The OK button closes it with DialogResult.OK whichever radio button is checked, so the
 * consent choice must be read from rbtnEinverstanden afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELLELOR {
	/// <summary>
	/// About- und Lizenzdialog: zeigt Programmname, Version und Copyright. Nur wer
	/// "Einverstanden" wählt, arbeitet weiter (geprüft in Hauptform.AboutZeigen).
	/// </summary>
	public class dlgBoxAbout : System.Windows.Forms.Form {
		private System.Windows.Forms.Label lblProgramm;
		public System.Windows.Forms.Label lblVersion;
		public System.Windows.Forms.Label lblCopyright;
		public System.Windows.Forms.CheckBox chkPrgStart;
		public System.Windows.Forms.RadioButton rbtnEinverstanden;
		private System.Windows.Forms.RadioButton rbtnNichtEinverstanden;
		private System.Windows.Forms.Button btnOK;

		public dlgBoxAbout() {
			InitializeComponent();
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent() {
			this.lblProgramm = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.chkPrgStart = new System.Windows.Forms.CheckBox();
			this.rbtnEinverstanden = new System.Windows.Forms.RadioButton();
			this.rbtnNichtEinverstanden = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProgramm
			// 
			this.lblProgramm.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProgramm.Location = new System.Drawing.Point(16, 16);
			this.lblProgramm.Name = "lblProgramm";
			this.lblProgramm.Size = new System.Drawing.Size(368, 32);
			this.lblProgramm.Text = "TELLELOR";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(16, 56);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(368, 20);
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(16, 80);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(368, 20);
			// 
			// rbtnEinverstanden
			// 
			this.rbtnEinverstanden.Location = new System.Drawing.Point(16, 112);
			this.rbtnEinverstanden.Name = "rbtnEinverstanden";
			this.rbtnEinverstanden.Size = new System.Drawing.Size(368, 24);
			this.rbtnEinverstanden.TabIndex = 0;
			this.rbtnEinverstanden.Text = "Einverstanden";
			// 
			// rbtnNichtEinverstanden
			// 
			this.rbtnNichtEinverstanden.Location = new System.Drawing.Point(16, 136);
			this.rbtnNichtEinverstanden.Name = "rbtnNichtEinverstanden";
			this.rbtnNichtEinverstanden.Size = new System.Drawing.Size(368, 24);
			this.rbtnNichtEinverstanden.TabIndex = 1;
			this.rbtnNichtEinverstanden.Text = "Nicht einverstanden";
			// 
			// chkPrgStart
			// 
			this.chkPrgStart.Location = new System.Drawing.Point(16, 168);
			this.chkPrgStart.Name = "chkPrgStart";
			this.chkPrgStart.Size = new System.Drawing.Size(368, 24);
			this.chkPrgStart.TabIndex = 2;
			this.chkPrgStart.Text = "Beim Programmstart nicht mehr zeigen";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(296, 200);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 27);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			// 
			// dlgBoxAbout
			// 
			this.AcceptButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(400, 240);
			this.Controls.Add(this.lblProgramm);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.rbtnEinverstanden);
			this.Controls.Add(this.rbtnNichtEinverstanden);
			this.Controls.Add(this.chkPrgStart);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgBoxAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Über TELLELOR";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
