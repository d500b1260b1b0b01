/*
 * Runs a fifteen-hole triangular peg-jumping game in a Windows Forms window, gated by a trial
 * registration check. Main consults Registeration before showing the form, and the constructor
 * builds a graph of Node objects over the fifteen round buttons, then disables the board if the
 * trial has run out. Every board click goes to EvalButton, which steps through three stages held
 * in Begin and Jumping: remove the first tee, pick a jumper, pick a landing hole. Board state
 * lives only in the buttons' BackColor: Cyan is a peg, DarkBlue a peg sitting in the starting
 * hole, Black and Brown are empty holes, and Brown also marks the selected jumper. CanJump and
 * ValidJump locate the clicked button's node with PreorderTraversal, which reports back through
 * the shared item field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TeeGame
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private AdvButton.RoundButton btnA1;
		private AdvButton.RoundButton btnB1;
		private AdvButton.RoundButton btnB2;
		private AdvButton.RoundButton btnC2;
		private AdvButton.RoundButton btnC1;
		private AdvButton.RoundButton btnC3;
		private AdvButton.RoundButton btnD1;
		private AdvButton.RoundButton btnD2;
		private AdvButton.RoundButton btnE3;
		private AdvButton.RoundButton btnD3;
		private AdvButton.RoundButton btnD4;
		private AdvButton.RoundButton btnE2;
		private AdvButton.RoundButton btnE1;
		private AdvButton.RoundButton btnE4;
		private AdvButton.RoundButton btnE5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Apex node of the board graph; every other node is reached from it through BottomLeft and
		/// BottomRight links.
		/// </summary>
		private Node root;
		/// <summary>
		/// Scratch result of PreorderTraversal; cleared before each search and read straight
		/// afterwards by CanJump or ValidJump.
		/// </summary>
		private Node item;	
		/// <summary>
		/// True between choosing a jumper and choosing its landing hole.
		/// </summary>
		private bool Jumping = false;
		/// <summary>
		/// The hole emptied by the opening click; EvalButton keeps it Black while empty and
		/// DarkBlue while a peg sits in it.
		/// </summary>
		private Button StartingButton;
		/// <summary>
		/// The peg chosen to jump; ValidJump searches from it rather than from the clicked landing
		/// hole.
		/// </summary>
		private Button firstButton;
		/// <summary>
		/// Colour of the jumper before it turned Brown, written back if the landing is refused.
		/// </summary>
		private Color firstColor;
		/// <summary>
		/// True until the first tee is removed; btnReset_Click sets it back.
		/// </summary>
		private bool Begin = true;
		private int numMoves = 0;
		/// <summary>
		/// Starts at the full board; the opening removal and each jump take one off, so after the
		/// first jump it reads 13.
		/// </summary>
		private int pegs = 15;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.Button btnUnReg;
		private byte[] key;
		private byte[] iv;
		private System.Windows.Forms.Button button1;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//			
			InitializeComponent();
			key = lorreza.CryptEx.StringToByteArray("KEY_HERE");
			iv = lorreza.CryptEx.StringToByteArray("IV_PLACEHOLDER16");	
						
			//Build the tree to use with the program
			BuildTree();
			label2.Text = "Select a tee to be removed...";

			// An expired, unregistered copy gets a dead board: every peg disabled and grey, Reset
			// off, and only the registration button left to click.
			if(Registeration.IsRegistered() == false &&  Registeration.IsExpired() == true)
				{
				DisableAll(root);

				btnUnReg.Text = "Unregistered...";
				btnUnReg.Enabled = true;	
				btnReset.Enabled = false;		
				label2.Text = "Please register this product!";
			}
			else if(Registeration.IsRegistered() == false &&  Registeration.IsExpired() == false)
			{		
				// Replaces the designer's default caption with the live count from
				// Registeration.DaysLeft.
				btnUnReg.Text =  "&UnRegistered-" + Registeration.DaysLeft() + " days left...";
			}

			// The registration button stays visible in both unregistered cases and is hidden only
			// for registered copies.
			if(Registeration.IsRegistered() == true)
			{
				btnUnReg.Visible = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal frees the designer's component container; base.Dispose runs in
			// both cases.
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
			this.btnA1 = new AdvButton.RoundButton();
			this.btnB1 = new AdvButton.RoundButton();
			this.btnB2 = new AdvButton.RoundButton();
			this.btnC2 = new AdvButton.RoundButton();
			this.btnC1 = new AdvButton.RoundButton();
			this.btnC3 = new AdvButton.RoundButton();
			this.btnD1 = new AdvButton.RoundButton();
			this.btnD2 = new AdvButton.RoundButton();
			this.btnE3 = new AdvButton.RoundButton();
			this.btnD3 = new AdvButton.RoundButton();
			this.btnD4 = new AdvButton.RoundButton();
			this.btnE2 = new AdvButton.RoundButton();
			this.btnE1 = new AdvButton.RoundButton();
			this.btnE4 = new AdvButton.RoundButton();
			this.btnE5 = new AdvButton.RoundButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnUnReg = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnA1
			// 
			this.btnA1.BackColor = System.Drawing.Color.Cyan;
			this.btnA1.ColorGradient = ((System.Byte)(2));
			this.btnA1.ColorStepGradient = ((System.Byte)(2));
			this.btnA1.FadeOut = false;
			this.btnA1.ForeColor = System.Drawing.Color.Red;
			this.btnA1.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnA1.Location = new System.Drawing.Point(160, 16);
			this.btnA1.Name = "btnA1";
			this.btnA1.Size = new System.Drawing.Size(40, 40);
			this.btnA1.TabIndex = 0;
			this.btnA1.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnA1.Click += new System.EventHandler(this.btnA1_Click);
			// 
			// btnB1
			// 
			this.btnB1.BackColor = System.Drawing.Color.Cyan;
			this.btnB1.ColorGradient = ((System.Byte)(2));
			this.btnB1.ColorStepGradient = ((System.Byte)(2));
			this.btnB1.FadeOut = false;
			this.btnB1.ForeColor = System.Drawing.Color.Red;
			this.btnB1.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnB1.Location = new System.Drawing.Point(120, 64);
			this.btnB1.Name = "btnB1";
			this.btnB1.Size = new System.Drawing.Size(40, 40);
			this.btnB1.TabIndex = 1;
			this.btnB1.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnB1.Click += new System.EventHandler(this.btnB1_Click);
			// 
			// btnB2
			// 
			this.btnB2.BackColor = System.Drawing.Color.Cyan;
			this.btnB2.ColorGradient = ((System.Byte)(2));
			this.btnB2.ColorStepGradient = ((System.Byte)(2));
			this.btnB2.FadeOut = false;
			this.btnB2.ForeColor = System.Drawing.Color.Red;
			this.btnB2.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnB2.Location = new System.Drawing.Point(200, 64);
			this.btnB2.Name = "btnB2";
			this.btnB2.Size = new System.Drawing.Size(40, 40);
			this.btnB2.TabIndex = 2;
			this.btnB2.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnB2.Click += new System.EventHandler(this.btnB2_Click);
			// 
			// btnC2
			// 
			this.btnC2.BackColor = System.Drawing.Color.Cyan;
			this.btnC2.ColorGradient = ((System.Byte)(2));
			this.btnC2.ColorStepGradient = ((System.Byte)(2));
			this.btnC2.FadeOut = false;
			this.btnC2.ForeColor = System.Drawing.Color.Red;
			this.btnC2.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnC2.Location = new System.Drawing.Point(160, 112);
			this.btnC2.Name = "btnC2";
			this.btnC2.Size = new System.Drawing.Size(40, 40);
			this.btnC2.TabIndex = 3;
			this.btnC2.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnC2.Click += new System.EventHandler(this.btnC2_Click);
			// 
			// btnC1
			// 
			this.btnC1.BackColor = System.Drawing.Color.Cyan;
			this.btnC1.ColorGradient = ((System.Byte)(2));
			this.btnC1.ColorStepGradient = ((System.Byte)(2));
			this.btnC1.FadeOut = false;
			this.btnC1.ForeColor = System.Drawing.Color.Red;
			this.btnC1.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnC1.Location = new System.Drawing.Point(88, 112);
			this.btnC1.Name = "btnC1";
			this.btnC1.Size = new System.Drawing.Size(40, 40);
			this.btnC1.TabIndex = 4;
			this.btnC1.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnC1.Click += new System.EventHandler(this.btnC1_Click);
			// 
			// btnC3
			// 
			this.btnC3.BackColor = System.Drawing.Color.Cyan;
			this.btnC3.ColorGradient = ((System.Byte)(2));
			this.btnC3.ColorStepGradient = ((System.Byte)(2));
			this.btnC3.FadeOut = false;
			this.btnC3.ForeColor = System.Drawing.Color.Red;
			this.btnC3.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnC3.Location = new System.Drawing.Point(232, 112);
			this.btnC3.Name = "btnC3";
			this.btnC3.Size = new System.Drawing.Size(40, 40);
			this.btnC3.TabIndex = 5;
			this.btnC3.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnC3.Click += new System.EventHandler(this.btnC3_Click);
			// 
			// btnD1
			// 
			this.btnD1.BackColor = System.Drawing.Color.Cyan;
			this.btnD1.ColorGradient = ((System.Byte)(2));
			this.btnD1.ColorStepGradient = ((System.Byte)(2));
			this.btnD1.FadeOut = false;
			this.btnD1.ForeColor = System.Drawing.Color.Red;
			this.btnD1.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnD1.Location = new System.Drawing.Point(49, 168);
			this.btnD1.Name = "btnD1";
			this.btnD1.Size = new System.Drawing.Size(40, 40);
			this.btnD1.TabIndex = 6;
			this.btnD1.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnD1.Click += new System.EventHandler(this.btnD1_Click);
			// 
			// btnD2
			// 
			this.btnD2.BackColor = System.Drawing.Color.Cyan;
			this.btnD2.ColorGradient = ((System.Byte)(2));
			this.btnD2.ColorStepGradient = ((System.Byte)(2));
			this.btnD2.FadeOut = false;
			this.btnD2.ForeColor = System.Drawing.Color.Red;
			this.btnD2.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnD2.Location = new System.Drawing.Point(123, 168);
			this.btnD2.Name = "btnD2";
			this.btnD2.Size = new System.Drawing.Size(40, 40);
			this.btnD2.TabIndex = 7;
			this.btnD2.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnD2.Click += new System.EventHandler(this.btnD2_Click);
			// 
			// btnE3
			// 
			this.btnE3.BackColor = System.Drawing.Color.Cyan;
			this.btnE3.ColorGradient = ((System.Byte)(2));
			this.btnE3.ColorStepGradient = ((System.Byte)(2));
			this.btnE3.FadeOut = false;
			this.btnE3.ForeColor = System.Drawing.Color.Red;
			this.btnE3.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnE3.Location = new System.Drawing.Point(160, 216);
			this.btnE3.Name = "btnE3";
			this.btnE3.Size = new System.Drawing.Size(40, 40);
			this.btnE3.TabIndex = 8;
			this.btnE3.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnE3.Click += new System.EventHandler(this.btnE3_Click);
			// 
			// btnD3
			// 
			this.btnD3.BackColor = System.Drawing.Color.Cyan;
			this.btnD3.ColorGradient = ((System.Byte)(2));
			this.btnD3.ColorStepGradient = ((System.Byte)(2));
			this.btnD3.FadeOut = false;
			this.btnD3.ForeColor = System.Drawing.Color.Red;
			this.btnD3.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnD3.Location = new System.Drawing.Point(197, 168);
			this.btnD3.Name = "btnD3";
			this.btnD3.Size = new System.Drawing.Size(40, 40);
			this.btnD3.TabIndex = 9;
			this.btnD3.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnD3.Click += new System.EventHandler(this.btnD3_Click);
			// 
			// btnD4
			// 
			this.btnD4.BackColor = System.Drawing.Color.Cyan;
			this.btnD4.ColorGradient = ((System.Byte)(2));
			this.btnD4.ColorStepGradient = ((System.Byte)(2));
			this.btnD4.FadeOut = false;
			this.btnD4.ForeColor = System.Drawing.Color.Red;
			this.btnD4.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnD4.Location = new System.Drawing.Point(271, 168);
			this.btnD4.Name = "btnD4";
			this.btnD4.Size = new System.Drawing.Size(40, 40);
			this.btnD4.TabIndex = 10;
			this.btnD4.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnD4.Click += new System.EventHandler(this.btnD4_Click);
			// 
			// btnE2
			// 
			this.btnE2.BackColor = System.Drawing.Color.Cyan;
			this.btnE2.ColorGradient = ((System.Byte)(2));
			this.btnE2.ColorStepGradient = ((System.Byte)(2));
			this.btnE2.FadeOut = false;
			this.btnE2.ForeColor = System.Drawing.Color.Red;
			this.btnE2.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnE2.Location = new System.Drawing.Point(86, 216);
			this.btnE2.Name = "btnE2";
			this.btnE2.Size = new System.Drawing.Size(40, 40);
			this.btnE2.TabIndex = 11;
			this.btnE2.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnE2.Click += new System.EventHandler(this.btnE2_Click);
			// 
			// btnE1
			// 
			this.btnE1.BackColor = System.Drawing.Color.Cyan;
			this.btnE1.ColorGradient = ((System.Byte)(2));
			this.btnE1.ColorStepGradient = ((System.Byte)(2));
			this.btnE1.FadeOut = false;
			this.btnE1.ForeColor = System.Drawing.Color.Red;
			this.btnE1.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnE1.Location = new System.Drawing.Point(12, 216);
			this.btnE1.Name = "btnE1";
			this.btnE1.Size = new System.Drawing.Size(40, 40);
			this.btnE1.TabIndex = 12;
			this.btnE1.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnE1.Click += new System.EventHandler(this.btnE1_Click);
			// 
			// btnE4
			// 
			this.btnE4.BackColor = System.Drawing.Color.Cyan;
			this.btnE4.ColorGradient = ((System.Byte)(2));
			this.btnE4.ColorStepGradient = ((System.Byte)(2));
			this.btnE4.FadeOut = false;
			this.btnE4.ForeColor = System.Drawing.Color.Red;
			this.btnE4.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnE4.Location = new System.Drawing.Point(234, 216);
			this.btnE4.Name = "btnE4";
			this.btnE4.Size = new System.Drawing.Size(40, 40);
			this.btnE4.TabIndex = 13;
			this.btnE4.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnE4.Click += new System.EventHandler(this.btnE4_Click);
			// 
			// btnE5
			// 
			this.btnE5.BackColor = System.Drawing.Color.Cyan;
			this.btnE5.ColorGradient = ((System.Byte)(2));
			this.btnE5.ColorStepGradient = ((System.Byte)(2));
			this.btnE5.FadeOut = false;
			this.btnE5.ForeColor = System.Drawing.Color.Red;
			this.btnE5.HoverColor = System.Drawing.SystemColors.ControlDark;
			this.btnE5.Location = new System.Drawing.Point(308, 216);
			this.btnE5.Name = "btnE5";
			this.btnE5.Size = new System.Drawing.Size(40, 40);
			this.btnE5.TabIndex = 14;
			this.btnE5.TextStartPoint = new System.Drawing.Point(0, 0);
			this.btnE5.Click += new System.EventHandler(this.btnE5_Click);
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(16, 272);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 15;
			this.label1.Text = "Moves: 0";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(16, 296);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(328, 16);
			this.label2.TabIndex = 16;
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Location = new System.Drawing.Point(144, 272);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 17;
			this.label3.Text = "Pegs: 15";
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(16, 320);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 18;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(269, 320);
			this.btnReset.Name = "btnReset";
			this.btnReset.TabIndex = 19;
			this.btnReset.Text = "&Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnUnReg
			// 
			this.btnUnReg.ForeColor = System.Drawing.Color.Red;
			this.btnUnReg.Location = new System.Drawing.Point(104, 320);
			this.btnUnReg.Name = "btnUnReg";
			this.btnUnReg.Size = new System.Drawing.Size(152, 23);
			this.btnUnReg.TabIndex = 20;
			this.btnUnReg.Text = "&UnRegistered-14 days left...";
			this.btnUnReg.Click += new System.EventHandler(this.btnUnReg_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(64, 352);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(232, 23);
			this.button1.TabIndex = 21;
			this.button1.Text = "How To Play...";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 387);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.btnUnReg);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnE5);
			this.Controls.Add(this.btnE4);
			this.Controls.Add(this.btnE1);
			this.Controls.Add(this.btnE2);
			this.Controls.Add(this.btnD4);
			this.Controls.Add(this.btnD3);
			this.Controls.Add(this.btnE3);
			this.Controls.Add(this.btnD2);
			this.Controls.Add(this.btnD1);
			this.Controls.Add(this.btnC3);
			this.Controls.Add(this.btnC1);
			this.Controls.Add(this.btnC2);
			this.Controls.Add(this.btnB2);
			this.Controls.Add(this.btnB1);
			this.Controls.Add(this.btnA1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "The Tee Game!";
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() 
		{					
			// Only unregistered copies call CanTry, before the form is built; the constructor then
			// queries the trial state again.
			if(Registeration.IsRegistered() == false)
			{
				Registeration.CanTry();	
			}			
			
			Application.Run(new Form1());
		
		}

		/// <summary>
		/// Builds all the nodes for our tree
		/// </summary>
		private void BuildTree ()
		{
			//Build the root node
			root = new Node(btnA1);
			// Each node links to up to six neighbours: Left and Right in its own row, TopLeft and
			// TopRight in the row above, BottomLeft and BottomRight in the row below; null marks
			// the board edge, so the apex has only its two bottom links.
			root.TopLeft = null;
			root.TopRight = null;
			root.Left = null;
			root.Right = null;			

			//Build the second level nodes
			Node b1 = root.BottomLeft = new Node(btnB1);
			Node b2 = root.BottomRight = new Node(btnB2);

			//Build the third level nodes
			Node c1 = new Node(btnC1);
			Node c2 = new Node(btnC2);			
			
			// Links are kept symmetric (b1.Right is b2 and b2.Left is b1), and following one
			// direction twice stays on a straight line, which the jump checks rely on; for example
			// e3.TopLeft.TopLeft is c1.
			b1.TopLeft = null;
			b1.TopRight = root;
			b1.Left = null;
			b1.Right = b2;
			b1.BottomLeft = c1;
			b1.BottomRight = c2;

			Node c3 = new Node(btnC3);

			b2.TopLeft = root;
			b2.TopRight = null;
			b2.Left = b1;
			b2.Right = null;
			b2.BottomLeft = c2;
			b2.BottomRight = c3;

			Node d1 = new Node(btnD1);
			Node d2 = new Node(btnD2);

			c1.TopLeft = null;
			c1.TopRight = b1;
			c1.Left = null;
			c1.Right = c2;
			c1.BottomLeft = d1;
			c1.BottomRight = d2;

			Node d3 = new Node(btnD3);
			c2.TopLeft = b1;
			c2.TopRight = b2;
			c2.Left = c1;
			c2.Right = c3;
			c2.BottomLeft = d2;
			c2.BottomRight = d3;

			Node d4 = new Node(btnD4);
			c3.TopLeft = b2;
			c3.TopRight = null;
			c3.Left = c2;
			c3.Right = null;
			c3.BottomLeft = d3;
			c3.BottomRight = d4;

			// The bottom row has no bottom links, so jumps from it can only go up or sideways.
			Node e1 = new Node(btnE1);
			Node e2 = new Node(btnE2);
			Node e3 = new Node(btnE3);
			Node e4 = new Node(btnE4);
			Node e5 = new Node(btnE5);

			d1.TopLeft = null;
			d1.TopRight = c1;
			d1.Left = null;
			d1.Right = d2;
			d1.BottomLeft = e1;
			d1.BottomRight = e2;

			d2.TopLeft = c1;
			d2.TopRight = c2;
			d2.Left = d1;
			d2.Right = d3;
			d2.BottomLeft = e2;
			d2.BottomRight = e3;

			d3.TopLeft = c2;
			d3.TopRight = c3;
			d3.Left = d2;
			d3.Right = d4;
			d3.BottomLeft = e3;
			d3.BottomRight = e4;

			d4.TopLeft = c3;
			d4.TopRight = null;
			d4.Left = d3;
			d4.Right = null;
			d4.BottomLeft = e4;
			d4.BottomRight = e5;

			e1.TopLeft = null;
			e1.TopRight = d1;
			e1.Left = null;
			e1.Right = e2;
			e1.BottomLeft = null;
			e1.BottomRight = null;

			e2.TopLeft = d1;
			e2.TopRight = d2;
			e2.Left = e1;
			e2.Right = e3;
			e2.BottomLeft = null;
			e2.BottomRight = null;

			e3.TopLeft = d2;
			e3.TopRight = d3;
			e3.Left = e2;
			e3.Right = e4;
			e3.BottomLeft = null;
			e3.BottomRight = null;

			e4.TopLeft = d3;
			e4.TopRight = d4;
			e4.Left = e3;
			e4.Right = e5;
			e4.BottomLeft = null;
			e4.BottomRight = null;

			e5.TopLeft = d4;
			e5.TopRight = null;
			e5.Left = e4;
			e5.Right = null;
			e5.BottomLeft = null;
			e5.BottomRight = null;			
		}

		/// <summary>
		/// Evaluate the button selected and preform the appropriate next step.
		/// Since a jump requires two buttons to be clicked, we use a boolean variable
		/// to determine where in the process we are, and act accordingly.
		/// </summary>
		/// <param name="toEval"></param>
		private void EvalButton(Button toEval)
		{
			if(Begin == true) //If we haven't selected a tee to be removed in this loop...
			{				
				toEval.BackColor = Color.Black; //Set the color to black to indicate removal
				StartingButton = toEval; //Set this as the starting point
				Begin = false; //turn off begin
				pegs--;			//decrement the number of pegs
				label3.Text = "Pegs: " + pegs; //Update the number of pegs written to screen
				label2.Text = "Now jump a peg into the newly opened space...";
			}
			else if(Jumping == false) //If we are just starting to jump...
			{
				firstColor = toEval.BackColor; //Set this to the color of peg selected first

				// Only a peg (Cyan, or DarkBlue in the starting hole) may jump: an empty hole has
				// nothing to move.
				if((firstColor == Color.Cyan || firstColor == Color.DarkBlue) && CanJump(toEval) == true) //If we CAN jump this peg...
				{
					toEval.BackColor = Color.Brown; //Set the color of this peg to Brown (that means it is selected for jumping)
					Jumping = true; //Flip jumping to true
					firstButton = toEval; //Set the peg that jumps to this one

					// This pair is repeated in every branch to keep the starting hole's colour
					// consistent: if the jumper just selected is the starting hole, its Brown
					// turns straight back to Black, and a peg that has landed there turns
					// DarkBlue.
					if(StartingButton.BackColor == Color.Brown) //If we are changing from the 
						StartingButton.BackColor = Color.Black; //starting button, change it back to black

					if(StartingButton.BackColor == Color.Cyan)	//If we selected the starting button AGAIN
						StartingButton.BackColor = Color.DarkBlue; //Set it to Darkblue so it is seen as empty
				}
				else
				{
					// Also reached when the clicked hole is empty, since only Cyan and DarkBlue
					// pass the colour test; nothing was recoloured in this branch, so toEval
					// simply keeps its colour.
					MessageBox.Show("Illegal move!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					toEval.BackColor = firstColor;
					Jumping = false;
					firstButton = null;

					if(StartingButton.BackColor == Color.Brown) //If we are changing from the 
						StartingButton.BackColor = Color.Black; //starting button, change it back to black

					if(StartingButton.BackColor == Color.Cyan)	//If we selected the starting button AGAIN
						StartingButton.BackColor = Color.DarkBlue; //Set it to Darkblue so it is seen as empty
				}
			}
			else //Otherwise, evaluate jumping...
			{
				// Saved before ValidJump, which may recolour the jumped peg but never the clicked
				// landing hole.
				Color temp = toEval.BackColor;

				// On success ValidJump has already turned the jumped peg Brown; the jumper also
				// stays Brown, so both holes now read as empty and only toEval becomes a peg.
				if(ValidJump(toEval) == true) //If we are jumping into an open space...
				{
					firstButton = null; //Indicate we aren't jumping
					Jumping = false;
					toEval.BackColor = Color.Cyan; //Set this cell to pop

					if(StartingButton.BackColor == Color.Brown) //If we are changing from the 
						StartingButton.BackColor = Color.Black; //starting button, change it back to black

					if(StartingButton.BackColor == Color.Cyan)	//If we selected the starting button AGAIN
						StartingButton.BackColor = Color.DarkBlue; //Set it to Darkblue so it is seen as empty

					// A move is counted only for a completed jump, not for the opening removal.
					numMoves++;
					label1.Text = "Moves: " + numMoves; //Update label to new moves

					pegs--; //decrement number of pegs
					label3.Text = "Pegs: " + pegs; //Update label
				}
				else
				{
					MessageBox.Show("Can't jump there!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					toEval.BackColor = temp;
					// The jumper returns to its colour from before selection, so a refused landing
					// leaves the board as it was and the player must pick a jumper again.
					firstButton.BackColor = firstColor;

					if(StartingButton.BackColor == Color.Brown) //If we are changing from the 
						StartingButton.BackColor = Color.Black; //starting button, change it back to black

					if(StartingButton.BackColor == Color.Cyan)	//If we selected the starting button AGAIN
						StartingButton.BackColor = Color.DarkBlue; //Set it to Darkblue so it is seen as empty

					firstButton = null;
					Jumping = false;
				}
			}
		}
		
		/// <summary>
		/// Determines if a peg can jump a specified peg
		/// </summary>
		/// <param name="toEval"></param>
		/// <returns></returns>
		private bool CanJump (Button toEval)
		{
			// Cleared first so the result comes only from this search.
			item = null;
			PreorderTraversal(root, toEval); //Use preorder traversal to find the peg we are evaluating
			
			// Only the hole two steps away in each direction is tested, and it must be empty
			// (Black or Brown); the peg in between is checked later by ValidJump. Example: for E1,
			// TopRight is D1 and D1.TopRight is C1, so an empty C1 makes E1 a legal jumper.
			if(item.TopLeft != null && item.TopLeft.TopLeft != null)
			{
				if(item.TopLeft.TopLeft.Value.BackColor == Color.Black || 
					item.TopLeft.TopLeft.Value.BackColor == Color.Brown)
				{
					return true;
				}
			}

			if(item.TopRight != null && item.TopRight.TopRight != null)
			{
				if(item.TopRight.TopRight.Value.BackColor == Color.Black || 
					item.TopRight.TopRight.Value.BackColor == Color.Brown)
				{
					return true;
				}
			}

			if(item.Left != null && item.Left.Left != null)
			{
				if(item.Left.Left.Value.BackColor == Color.Black || 
					item.Left.Left.Value.BackColor == Color.Brown)
				{
					return true;
				}
			}

			if(item.Right != null && item.Right.Right != null)
			{
				if(item.Right.Right.Value.BackColor == Color.Black || 
					item.Right.Right.Value.BackColor == Color.Brown)
				{
					return true;
				}
			}

			if(item.BottomLeft != null && item.BottomLeft.BottomLeft != null)
			{
				if(item.BottomLeft.BottomLeft.Value.BackColor == Color.Black || 
					item.BottomLeft.BottomLeft.Value.BackColor == Color.Brown)
				{
					return true;
				}
			}

			if(item.BottomRight != null && item.BottomRight.BottomRight != null)
			{
				if(item.BottomRight.BottomRight.Value.BackColor == Color.Black || 
					item.BottomRight.BottomRight.Value.BackColor == Color.Brown)
				{
					return true;
				}
			}			

			// Reached when every straight line of three from this hole runs off the board or ends
			// on a peg.
			return false;
		}
		
		/// <summary>
		/// Determines if a peg can successfully jump another peg and land on a specified free space
		/// </summary>
		/// <param name="toEval"></param>
		/// <returns></returns>
		private bool ValidJump(Button toEval)
		{
			item = null;
			// The search starts from the jumper; the six direction blocks below are then tried in
			// a fixed order and the first match wins.
			PreorderTraversal(root, firstButton);	//Use preorder traversal to find the peg we are evaluating
		
			//The following code says that if we find the peg touching the potential empty space,
			//that we are sucessful!
			if(item.TopLeft != null)
			{
				// Each block requires the adjacent hole to hold a peg (Cyan or DarkBlue), the hole
				// beyond it to be the clicked button, and that button to be empty (Brown or
				// Black). Example: jumper C1, click E1; C1.BottomLeft is D1 and D1.BottomLeft is
				// E1, so with D1 Cyan and E1 Black, D1 turns Brown and true is returned.
				if(item.TopLeft.Value.BackColor == Color.Cyan ||
					item.TopLeft.Value.BackColor == Color.DarkBlue)
				{
					if(item.TopLeft.TopLeft != null && item.TopLeft.TopLeft.Value == toEval)
					{
						if(item.TopLeft.TopLeft.Value.BackColor == Color.Brown ||
							item.TopLeft.TopLeft.Value.BackColor == Color.Black)
						{
							// Turning the jumped peg Brown is the removal itself; EvalButton only
							// fills the landing hole.
							item.TopLeft.Value.BackColor = Color.Brown;
							return true;
						}
					}
				}
			}

			if(item.TopRight != null)
			{
				if(item.TopRight.Value.BackColor == Color.Cyan ||
					item.TopRight.Value.BackColor == Color.DarkBlue)
				{
					if(item.TopRight.TopRight != null && item.TopRight.TopRight.Value == toEval)
					{
						if(item.TopRight.TopRight.Value.BackColor == Color.Brown ||
							item.TopRight.TopRight.Value.BackColor == Color.Black)
						{
							item.TopRight.Value.BackColor = Color.Brown;
							return true;
						}
					}
				}
			}

			if(item.Left != null)
			{
				if(item.Left.Value.BackColor == Color.Cyan ||
					item.Left.Value.BackColor == Color.DarkBlue)
				{
					if(item.Left.Left != null && item.Left.Left.Value == toEval)
					{
						if(item.Left.Left.Value.BackColor == Color.Brown ||
							item.Left.Left.Value.BackColor == Color.Black)
						{
							item.Left.Value.BackColor = Color.Brown;
							return true;
						}
					}
				}
			}

			if(item.Right != null)
			{
				if(item.Right.Value.BackColor == Color.Cyan ||
					item.Right.Value.BackColor == Color.DarkBlue)
				{
					if(item.Right.Right != null && item.Right.Right.Value == toEval)
					{
						if(item.Right.Right.Value.BackColor == Color.Brown ||
							item.Right.Right.Value.BackColor == Color.Black)
						{
							item.Right.Value.BackColor = Color.Brown;
							return true;
						}
					}
				}
			}

			if(item.BottomLeft != null)
			{
				if(item.BottomLeft.Value.BackColor == Color.Cyan ||
					item.BottomLeft.Value.BackColor == Color.DarkBlue)
				{
					if(item.BottomLeft.BottomLeft != null && item.BottomLeft.BottomLeft.Value == toEval)
					{
						if(item.BottomLeft.BottomLeft.Value.BackColor == Color.Brown ||
							item.BottomLeft.BottomLeft.Value.BackColor == Color.Black)
						{
							item.BottomLeft.Value.BackColor = Color.Brown;
							return true;
						}
					}
				}
			}

			if(item.BottomRight != null)
			{
				if(item.BottomRight.Value.BackColor == Color.Cyan ||
					item.BottomRight.Value.BackColor == Color.DarkBlue)
				{
					if(item.BottomRight.BottomRight != null && item.BottomRight.BottomRight.Value == toEval)
					{
						if(item.BottomRight.BottomRight.Value.BackColor == Color.Brown ||
							item.BottomRight.BottomRight.Value.BackColor == Color.Black)
						{
							item.BottomRight.Value.BackColor = Color.Brown;
							return true;
						}
					}
				}
			}

			// Nothing is recoloured when no direction matches.
			return false;
		}
		
		/// <summary>
		/// A simple preorder traversal to find the node holding the button passed in
		/// </summary>
		/// <param name="current"></param>
		/// <param name="toEval"></param>		
		protected virtual void PreorderTraversal(Node current, Button toEval)
		{
			// Only bottom links are followed; every hole below the apex is a bottom child of some
			// node, so all fifteen are reached, and holes with two parents such as C2 are visited
			// twice, which sets item to the same node again.
			if(current != null)
			{
				// If no node holds toEval, item stays null.
				if(current.Value.Equals(toEval))
					item = current;

				PreorderTraversal(current.BottomLeft, toEval);
				PreorderTraversal(current.BottomRight, toEval);
			}
		}

		/// <summary>
		/// Walks the graph the same way as PreorderTraversal, so shared nodes are simply disabled
		/// twice.
		/// </summary>
		protected virtual void DisableAll(Node current)
		{
			if(current != null)
			{
				current.Value.Enabled = false;
				// Disabling stops clicks until EnableAll turns the buttons back on.
				// DarkGray matches none of the colours the move rules use.
				current.Value.BackColor = Color.DarkGray;
				DisableAll(current.BottomLeft);
				DisableAll(current.BottomRight);
			}
		}

		#region OnClick Events
		/// <summary>
		/// Each of the fifteen board buttons forwards to EvalButton with its own field; all game
		/// logic lives there.
		/// </summary>
		private void btnA1_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnA1);			
		}

		private void btnB1_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnB1);
		}

		private void btnB2_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnB2);
		}

		private void btnC1_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnC1);
		}
		private void btnC2_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnC2);
		}

		private void btnC3_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnC3);
		}
		private void btnD1_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnD1);
		}

		private void btnD2_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnD2);
		}

		private void btnD3_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnD3);
		}

		private void btnD4_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnD4);
		}
		private void btnE1_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnE1);
		}

		private void btnE2_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnE2);
		}

		private void btnE3_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnE3);
		}

		private void btnE4_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnE4);
		}

		private void btnE5_Click(object sender, System.EventArgs e)
		{
			EvalButton(btnE5);
		}
		#endregion

		#region Reset
		/// <summary>
		/// Refills the board, undoing DisableAll: every hole becomes an enabled Cyan peg.
		/// </summary>
		protected virtual void EnableAll(Node current)
		{
			// Leaves Begin, Jumping and the counters alone; btnReset_Click resets those itself.
			if(current != null)
			{
				current.Value.Enabled = true;
				current.Value.BackColor = Color.Cyan;
				EnableAll(current.BottomLeft);
				EnableAll(current.BottomRight);				
			}
		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			// Restores the starting state without checking registration: a full board of enabled
			// Cyan pegs, 0 moves, 15 pegs, and the next click again removes a tee.
			EnableAll(root);
			label2.Text = "Select a tee to be removed...";
			Jumping = false;
			Begin = true;
			numMoves = 0;
			pegs = 15;
			label1.Text = "Moves: " + numMoves;
			label3.Text = "Pegs: " + pegs;
		}

		private void btnUnReg_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the Register dialog closes, so the registration check just
			// below sees whatever that dialog changed.
			Register reg = new Register();
			reg.ShowDialog();

			if(Registeration.IsRegistered() == true)
			{
				btnUnReg.Visible = false;
				// Re-enables the board greyed out by DisableAll; the counters and the Begin stage
				// are not touched here.
				EnableAll(root);
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The help dialog is modal and disposed as soon as it closes.
			How2Play h = new How2Play();
			h.ShowDialog();
			h.Dispose();
		}
	}
}
