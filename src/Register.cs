/*
 * A fixed-size dialog that reads one registration code from a text box and passes it to
 * Registeration.Register. OK closes the form only when that call returns true. An empty box or a
 * refused code shows a warning and leaves the dialog open so the user can try again. Cancel, or
 * Escape through CancelButton, closes it without calling Register.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TeeGame
{
	/// <summary>
	/// Takes the registration code and hands it to Registeration to be checked and stored.
	/// </summary>
	public class Register : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Register()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtCode = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Registration code:";
			// 
			// txtCode
			// 
			this.txtCode.Location = new System.Drawing.Point(16, 40);
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(328, 20);
			this.txtCode.TabIndex = 1;
			this.txtCode.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(188, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(269, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Register
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 107);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtCode);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Register";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The empty check comes first, so Register is never called with an empty string.
			if(txtCode.Text.Length == 0)
			{
				MessageBox.Show("Please enter the registration code!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if(Registeration.Register(txtCode.Text) == false)
			{
				// The box stays open with the rejected text still in it, and the user can edit the
				// code and press OK again.
				MessageBox.Show("Invalid registration code!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				// The form closes only after Register has accepted the code, so its closing means
				// the registration succeeded unless Cancel was used.
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
