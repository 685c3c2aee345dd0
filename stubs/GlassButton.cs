// Stand-in for Glass.GlassButton, an outside glass-look button component that no package
// registry serves. Only what tvM uses: a Button painted with its four border, shine and
// glow colours, drawing its own centred Text. Clicks are the Button's own.
using System.Drawing;
using System.Windows.Forms;

namespace Glass {
	public class GlassButton : Button {
		private bool hot=false;//鼠标在按钮上

		public GlassButton() {
			BackColor=Color.Black;
			ForeColor=Color.White;
			InnerBorderColor=Color.Black;
			OuterBorderColor=Color.White;
			ShineColor=Color.White;
			GlowColor=Color.FromArgb(141,189,255);
		}

		public Color InnerBorderColor { get; set; }
		public Color OuterBorderColor { get; set; }
		public Color ShineColor { get; set; }
		public Color GlowColor { get; set; }

		protected override void OnMouseEnter(System.EventArgs e) {
			hot=true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(System.EventArgs e) {
			hot=false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e) {
			Graphics g=e.Graphics;
			Rectangle r=ClientRectangle;
			using(Brush back=new SolidBrush(BackColor))
				g.FillRectangle(back,r);
			if(hot&&Enabled)
				using(Brush glow=new SolidBrush(Color.FromArgb(GlowColor.A*3/4,GlowColor)))
					g.FillRectangle(glow,r);
			using(Brush shine=new SolidBrush(Color.FromArgb(ShineColor.A/3,ShineColor)))
				g.FillRectangle(shine,0,0,r.Width,r.Height/2);
			using(Pen outer=new Pen(OuterBorderColor))
				g.DrawRectangle(outer,0,0,r.Width-1,r.Height-1);
			using(Pen inner=new Pen(InnerBorderColor))
				g.DrawRectangle(inner,1,1,r.Width-3,r.Height-3);
			TextRenderer.DrawText(g,Text,Font,r,Enabled?ForeColor:Color.Gray,
				TextFormatFlags.HorizontalCenter|TextFormatFlags.VerticalCenter|TextFormatFlags.SingleLine);
		}
	}
}
