/*
 * Fixed-size picture box that paints a hue–saturation field once and lets the user pick a point
 * with the left mouse button, marking it with a cross image. The mouse handlers store the point in
 * client pixels in _curPoint and raise HueSaturationChanged. HueSaturation converts between that
 * point and a 0–240 scale through _factorX and _factorY, with saturation growing upwards. While
 * dragging, the cross is hidden and a cursor loaded from an embedded resource is shown; releasing
 * the button restores the default cursor and draws the cross again.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace WinFormsExtension
{
	internal class HueSaturationBox: PictureBox
	{
		private bool _imageCreated;
		private Point _curPoint;
		private readonly Size _bitmapSize;
		private bool _drawCross;
		private bool _lButtonDown;

		/// <summary>
		/// Client pixels per unit of the 0–240 scale, fixed from the client size at construction.
		/// </summary>
		private readonly float _factorX;
		private readonly float _factorY;

		public event EventHandler HueSaturationChanged;

		public HueSaturationBox()
		{
			this.InitializeComponent();
			this._bitmapSize = Properties.Resource.Cross.Size;
			this._factorX = this.ClientSize.Width / 240f;
			this._factorY = this.ClientSize.Height / 240f;
		}

		/// <summary>
		/// The area covered by the cross image, centred on _curPoint; it is used both to draw the
		/// cross and to invalidate it.
		/// </summary>
		private Rectangle BitmapRectangle
		{
			get
			{
				return new Rectangle(
					this._curPoint.X - this._bitmapSize.Width / 2,
					this._curPoint.Y - this._bitmapSize.Height / 2,
					this._bitmapSize.Width, this._bitmapSize.Height);
			}
		}

		public Point HueSaturation
		{
			get
			{
				// Y is flipped, so a point on the bottom edge (Y = ClientSize.Height) gives 0.
				return new Point
				{
					X = (int)(this._curPoint.X / this._factorX),
					Y = (int)((this.ClientSize.Height - this._curPoint.Y) / this._factorY)
				};
			}
			set
			{
				// The old area is taken before _curPoint moves, so both the old and the new cross
				// areas are repainted.
				Rectangle rectangle = this.BitmapRectangle;
				this._curPoint.X = (int)(value.X * this._factorX);
				this._curPoint.Y = this.ClientSize.Height - (int)(value.Y * this._factorY);
				this.Invalidate(rectangle);
				this._drawCross = true;
				this.Invalidate(this.BitmapRectangle);
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (!this._imageCreated)
			{
				int h = this.ClientSize.Height;
				int w = this.ClientSize.Width;

				this._imageCreated = true;
				// _imageCreated is set first, so the bitmap is built only on the first paint.
				Bitmap bitmap = new Bitmap(w, h, pe.Graphics);

				for (int y = 0; y < h; y++)
				{
					// s runs from 240 on the top row (y = 0) down toward 0 on the bottom row; the
					// hue x * 239 / w stays below 239, for example 236 when w = 100 and x = 99.
					int s = (h - y) * 240 / h;
					for (int x = 0; x < w; x++)
					{
						Color color = ColorModelConverter.FromHSL(x * 239 / w, s, 120);
						bitmap.SetPixel(x, y, color);
					}
				}

				this.Image = bitmap;
			}

			base.OnPaint(pe);

			if (this._drawCross)
			{
				// ReSharper disable once PossibleNullReferenceException
				pe.Graphics.DrawImage(Properties.Resource.Cross, this.BitmapRectangle);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this._drawCross = false;
				this._lButtonDown = true;
				this.Invalidate(this.BitmapRectangle);
				// Capturing the mouse means moves and the release still arrive when the pointer
				// leaves the box.
				this.Capture = true;
				this._curPoint = e.Location;
				this.HueSaturationChanged?.Invoke(this, EventArgs.Empty);

				System.Reflection.Assembly assembly = this.GetType().Module.Assembly;
				using (System.IO.Stream stream = assembly.GetManifestResourceStream("WinFormsExtension.res.CursorCross.cur"))
					this.Cursor = new Cursor(stream);
			}

			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Points outside the client area are ignored, so _curPoint keeps the last point that
			// was inside.
			if (this._lButtonDown &&
			    (0 <= e.Location.X && e.Location.X <= this.ClientSize.Width &&
			     0 <= e.Location.Y && e.Location.Y <= this.ClientSize.Height))
			{
				this._curPoint = e.Location;
				this.HueSaturationChanged?.Invoke(this, EventArgs.Empty);
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this._lButtonDown)
			{
				this._lButtonDown = false;
				this._drawCross = true;
				// As in OnMouseMove, a release outside the client area keeps the last point inside it.
				if (0 <= e.Location.X && e.Location.X <= this.ClientSize.Width &&
				    0 <= e.Location.Y && e.Location.Y <= this.ClientSize.Height)
					this._curPoint = e.Location;
				this.Invalidate(this.BitmapRectangle);
				// Disposes the cursor created in OnMouseDown before going back to the default
				// cursor.
				this.Cursor.Dispose();
				this.Cursor = Cursors.Default;
				this.Capture = false;
				this.HueSaturationChanged?.Invoke(this, EventArgs.Empty);
			}

			base.OnMouseUp(e);
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// HueSaturationBox
			// 
			this.BorderStyle = BorderStyle.FixedSingle;
			this.MaximumSize = new Size(176, 186);
			this.MinimumSize = new Size(176, 186);
			this.Size = new Size(176, 186);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
