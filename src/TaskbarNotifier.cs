using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// A small top-most popup drawn from a skin bitmap in the bottom-right corner of the working
	/// area. Show fades it in, keeps it up for a while (longer while the mouse is over it) and
	/// fades it out; clicks on the title, the content and the close bitmap raise their events.
	/// Under Mono without a compositor the fade and the key colour have no effect: the popup just
	/// appears and disappears, and the skin is drawn as it is.
	/// </summary>
	public class TaskbarNotifier : Form
	{
		private enum Phase { Hidden, Showing, Staying, Hiding }

		private IContainer components;
		private Timer timer;
		private Bitmap skin;
		private Bitmap closeBitmap;
		private Point closeLocation;
		private Font titleFont;
		private string title = "";
		private string content = "";
		private Phase phase = Phase.Hidden;
		private int phaseStart;
		private int timeToShow, timeToStay, timeToHide;
		public Rectangle TitleRectangle;
		public Rectangle ContentRectangle;
		public bool TitleClickable;
		public event EventHandler TitleClick;
		public event EventHandler ContentClick;
		public event EventHandler CloseClick;

		public TaskbarNotifier()
		{
			this.InitializeComponent();
			this.titleFont = new Font(this.Font, FontStyle.Bold);
		}

		// The popup must not take the focus from the main window.
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE: a click on it does not activate it either
				return cp;
			}
		}

		/// <summary>The skin; pixels of keyColor are see-through where the platform allows.</summary>
		public void SetBackgroundBitmap(string file, Color keyColor)
		{
			this.skin = new Bitmap(file);
			this.ClientSize = this.skin.Size;
			this.BackColor = keyColor;
			this.TransparencyKey = keyColor;
		}

		/// <summary>The close button, drawn at location with keyColor transparent.</summary>
		public void SetCloseBitmap(string file, Color keyColor, Point location)
		{
			this.closeBitmap = new Bitmap(file);
			this.closeBitmap.MakeTransparent(keyColor);
			this.closeLocation = location;
		}

		/// <summary>
		/// Shows the popup, or, when it is already up, replaces its text and starts the stay again.
		/// The times are in milliseconds.
		/// </summary>
		public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
		{
			this.title = title ?? "";
			this.content = content ?? "";
			this.timeToShow = timeToShow;
			this.timeToStay = timeToStay;
			this.timeToHide = timeToHide;
			this.LayOut();
			if (this.phase == Phase.Hidden)
			{
				this.Opacity = timeToShow > 0 ? 0.0 : 1.0;
				this.SetPhase(Phase.Showing);
				// Mono focuses a form it shows whatever ShowWithoutActivation says, so the focus is
				// handed back to the control that had it.
				Control focused = FocusedControl();
				base.Show();
				if (focused != null && !focused.Focused)
				{
					focused.Focus();
				}
			}
			else
			{
				this.Opacity = 1.0;
				this.SetPhase(Phase.Staying);
			}
			this.timer.Start();
			this.Invalidate();
		}

		// The popup keeps the skin's size.
		private void LayOut()
		{
			Size size = this.skin != null ? this.skin.Size : new Size(200, 120);
			Rectangle wa = Screen.PrimaryScreen.WorkingArea;
			this.Bounds = new Rectangle(wa.Right - size.Width, wa.Bottom - size.Height, size.Width, size.Height);
		}

		// The innermost active control of the program's form that has the focus, or null.
		private static Control FocusedControl()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.ContainsFocus)
				{
					Control c = form;
					while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null)
					{
						c = ((ContainerControl)c).ActiveControl;
					}
					return c;
				}
			}
			return null;
		}

		private void SetPhase(Phase phase)
		{
			this.phase = phase;
			this.phaseStart = Environment.TickCount;
		}

		private void HideNow()
		{
			this.timer.Stop();
			this.phase = Phase.Hidden;
			base.Hide();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			int elapsed = Environment.TickCount - this.phaseStart;
			bool mouseOver = this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
			switch (this.phase)
			{
				case Phase.Showing:
					if (elapsed >= this.timeToShow)
					{
						this.Opacity = 1.0;
						this.SetPhase(Phase.Staying);
					}
					else
					{
						this.Opacity = (double)elapsed / this.timeToShow;
					}
					break;
				case Phase.Staying:
					if (mouseOver)
					{
						this.SetPhase(Phase.Staying);
					}
					else if (elapsed >= this.timeToStay)
					{
						this.SetPhase(Phase.Hiding);
					}
					break;
				case Phase.Hiding:
					if (mouseOver)
					{
						this.Opacity = 1.0;
						this.SetPhase(Phase.Staying);
					}
					else if (elapsed >= this.timeToHide)
					{
						this.HideNow();
					}
					else
					{
						this.Opacity = 1.0 - (double)elapsed / this.timeToHide;
					}
					break;
			}
		}

		private Rectangle CloseRectangle
		{
			get { return this.closeBitmap == null ? Rectangle.Empty : new Rectangle(this.closeLocation, this.closeBitmap.Size); }
		}

		// The close button lies over the title, so it is tested first.
		private void TaskbarNotifier_MouseClick(object sender, MouseEventArgs e)
		{
			EventHandler handler = null;
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			if (this.CloseRectangle.Contains(e.Location))
			{
				this.HideNow();
				handler = this.CloseClick;
			}
			else if (this.TitleClickable && this.TitleRectangle.Contains(e.Location))
			{
				handler = this.TitleClick;
			}
			else if (this.ContentRectangle.Contains(e.Location))
			{
				handler = this.ContentClick;
			}
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void TaskbarNotifier_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if (this.skin != null)
			{
				g.DrawImage(this.skin, this.ClientRectangle);
			}
			using (StringFormat format = new StringFormat())
			{
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.FormatFlags = StringFormatFlags.LineLimit;
				// The title stops short of the close button.
				Rectangle titleArea = this.TitleRectangle;
				if (this.closeBitmap != null && titleArea.IntersectsWith(this.CloseRectangle))
				{
					titleArea.Width = this.closeLocation.X - titleArea.X;
				}
				g.DrawString(this.title, this.titleFont, SystemBrushes.ControlText, titleArea, format);
				format.Trimming = StringTrimming.EllipsisWord;
				format.FormatFlags = 0;
				g.DrawString(this.content, this.Font, SystemBrushes.ControlText, this.ContentRectangle, format);
			}
			if (this.closeBitmap != null)
			{
				g.DrawImage(this.closeBitmap, this.CloseRectangle);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
				if (this.skin != null)
				{
					this.skin.Dispose();
				}
				if (this.closeBitmap != null)
				{
					this.closeBitmap.Dispose();
				}
				this.titleFont.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.timer = new Timer(this.components);
			base.SuspendLayout();
			this.timer.Interval = 20;
			this.timer.Tick += new EventHandler(this.timer_Tick);
			base.ClientSize = new Size(200, 120);
			base.ControlBox = false;
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "TaskbarNotifier";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.Manual;
			base.TopMost = true;
			base.MouseClick += new MouseEventHandler(this.TaskbarNotifier_MouseClick);
			base.Paint += new PaintEventHandler(this.TaskbarNotifier_Paint);
			base.ResumeLayout(false);
		}
	}
}
