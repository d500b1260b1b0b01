/*
 * A fixed-size dialog that shows the game's rules in one label and closes from its OK button,
 * which is also the AcceptButton, so Enter closes it too.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TeeGame
{
	/// <summary>
	/// Shows the rules of the game as Form1 plays them.
	/// </summary>
	public class How2Play : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRules;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public How2Play()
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
			this.lblRules = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRules
			// 
			this.lblRules.Location = new System.Drawing.Point(16, 16);
			this.lblRules.Name = "lblRules";
			this.lblRules.Size = new System.Drawing.Size(328, 256);
			this.lblRules.TabIndex = 0;
			this.lblRules.Text = "The board is a triangle of 15 holes in five rows, and every hole holds a peg.\r\n\r\n" +
				"First click the hole to empty.\r\n\r\n" +
				"Then click a peg, then the empty hole two steps away from it in a straight line, " +
				"along a row or a diagonal: the peg in between is removed. A peg that cannot jump, " +
				"or a hole it cannot land in, is refused with a warning.\r\n\r\n" +
				"The aim is to leave one peg (13 jumps). Moves and Pegs count as you go; Reset " +
				"refills the board.\r\n\r\n" +
				"Colours: Cyan is a peg, Black or Brown an empty hole, Brown the picked peg, and " +
				"DarkBlue the starting hole once a peg lands in it.";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(142, 280);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// How2Play
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 315);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblRules);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "How2Play";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "How To Play";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Closing a form opened with ShowDialog ends that call. The rules test checks that the
			// result is not Abort, because its helper sets Abort only on a dialog that is still
			// open after the test has acted on it.
			this.Close();
		}
	}
}
