// Stand-in for the outside AdvButton control library: a small replacement of its RoundButton with
// only the members the board sets. It paints a round hole filled with BackColor; painting never
// changes BackColor, which holds the hole's state. Clicks are Button's own.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AdvButton
{
	public class RoundButton : System.Windows.Forms.Button
	{
		private byte colorGradient;
		private byte colorStepGradient;
		private bool fadeOut;
		private Color hoverColor;
		private Point textStartPoint;
		private bool hovering = false;

		/// <summary>
		/// How many steps the fill lightens from the rim up to its top-left.
		/// </summary>
		public byte ColorGradient
		{
			get { return colorGradient; }
			set { colorGradient = value; Invalidate(); }
		}

		/// <summary>
		/// How far each step of the gradient lightens the fill.
		/// </summary>
		public byte ColorStepGradient
		{
			get { return colorStepGradient; }
			set { colorStepGradient = value; Invalidate(); }
		}

		/// <summary>
		/// Only kept: the board sets it false.
		/// </summary>
		public bool FadeOut
		{
			get { return fadeOut; }
			set { fadeOut = value; }
		}

		public Color HoverColor
		{
			get { return hoverColor; }
			set { hoverColor = value; Invalidate(); }
		}

		public Point TextStartPoint
		{
			get { return textStartPoint; }
			set { textStartPoint = value; Invalidate(); }
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			hovering = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			hovering = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.Clear(Parent != null ? Parent.BackColor : SystemColors.Control);

			Rectangle circle = new Rectangle(1, 1, Width - 3, Height - 3);
			int lighten = Math.Min(255, colorGradient * colorStepGradient * 16);
			Color light = Color.FromArgb(Math.Min(255, BackColor.R + lighten),
				Math.Min(255, BackColor.G + lighten), Math.Min(255, BackColor.B + lighten));
			using(LinearGradientBrush fill = new LinearGradientBrush(circle, light, BackColor, 45f))
				g.FillEllipse(fill, circle);

			using(Pen rim = new Pen(hovering && Enabled ? hoverColor : SystemColors.ControlDarkDark, 2))
				g.DrawEllipse(rim, circle);

			if(Text.Length > 0)
			{
				using(SolidBrush brush = new SolidBrush(ForeColor))
					g.DrawString(Text, Font, brush, textStartPoint);
			}
		}
	}
}
