namespace WinFormsExtension
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>Represents a luminance gradient pie piece shape and an arrow to adjust the luminance level.</summary>
    public class LuminanceControl : UserControl
    {
        /// <summary>A container for the control's components.</summary>
        private IContainer components = null;

        /// <summary>The box on which the luminance gradient is painted.</summary>
        private StaticControl _gradientBox;

        /// <summary>Gradient color blend for drawing gradient brush.</summary>
        private readonly ColorBlend _colorBlend;

        /// <summary>The triangle is an array of three points representing the triangle used for this luminance control.</summary>
        private readonly Point[] _triangle;

        /// <summary>The top most position the luminance slider can be positioned.</summary>
        private readonly int _minPos;

        /// <summary>The gradient height (bottom position of the gradient color blend).</summary>
        private readonly int _height;

        /// <summary>The factor of luminance pixel to screen with: height / 240.</summary>
        private readonly float _factor;

        /// <summary>Flag which indicates whether mouse left button is pressed down.</summary>
        private bool _leftButtonDown;

        /// <summary>Keeps track of the previous y position.</summary>
        private int _curY;

        public event EventHandler LuminanceChanged;

        /// <summary>Initializes a new instance of the LuminanceControl class.</summary>
        public LuminanceControl()
        {
            // This must run first because it creates _gradientBox, whose bounds are read below.
            InitializeComponent();

            _colorBlend = new ColorBlend(30);
            float[] pos = _colorBlend.Positions;
            float sectionWidth = 1f / pos.Length;
            float position = 0f;

            // The loop stops one short of the last index, so the final position is set to exactly
            // 1 below. Summed float steps could fall short of 1, and GDI+ requires interpolation
            // positions to start at 0 and end at 1.
            for (int i = 0; i < pos.GetUpperBound(0); i++)
            {
                pos[i] = position;
                position += sectionWidth;
            }
            pos[pos.GetUpperBound(0)] = 1f;

            _triangle = new Point[3];
            var rect = _gradientBox.Bounds;
            _minPos = rect.Top;
            // With the designer values (top 12, bottom 198), the height is 185, so the slider tip
            // ranges over y 12..197.
            _height = rect.Bottom - _minPos - 1;
            _triangle[0] = new Point(rect.Right + 1, _height);
            _triangle[1] = new Point(_triangle[0].X + 12, _triangle[0].Y - 12);
            _triangle[2] = new Point(_triangle[1].X, _triangle[0].Y + 12);
            // Pixels per luminance unit: 185 / 240 ≈ 0.771.
            _factor = _height / 240f;
        }

        /// <summary>Sets the hue and saturation levels.</summary>
        public Point HueSaturation
        {
            set
            {
                int hue = value.X;
                int saturation = value.Y;
                Color[] colors = _colorBlend.Colors;
                // With 30 colors the step is 8, so luminance goes 240, 232, ..., 16 from the top
                // down.
                int step = 240 / colors.Length;
                int luminance = 240;
                for (int i = 0; i < colors.GetUpperBound(0); i++)
                {
                    colors[i] = ColorModelConverter.FromHSL(hue, saturation, luminance);
                    luminance -= step;
                }
                // The last color is pinned to luminance 0 so the bottom of the gradient is fully
                // dark.
                colors[colors.GetUpperBound(0)] = ColorModelConverter.FromHSL(hue, saturation, 0);
                _gradientBox.Refresh();
            }
        }

        /// <summary>Gets the rectangle enclosing the slider triangle.</summary>
        private Rectangle SliderRectangle
        {
            get { return new Rectangle(_triangle[0].X, _triangle[1].Y, _triangle[1].X - _triangle[0].X, _triangle[2].Y - _triangle[1].Y); }
        }

        /// <summary>Updates the luminance slider to the specified y position.</summary>
        /// <param name="y">The new y position of the luminance slider to draw.</param>
        private void DrawSlider(int y)
        {
            // The old bounds are taken before the points move, so both the old and new triangle
            // areas are repainted.
            Rectangle rect = SliderRectangle;
            _triangle[0].Y = y;
            _triangle[1].Y = _triangle[0].Y - 12;
            _triangle[2].Y = _triangle[0].Y + 12;
            Invalidate(rect);
            Invalidate(SliderRectangle);
        }

        /// <summary>Gets or sets the luminance level.</summary>
        public int Luminance
        {
            // The int casts truncate in both directions, so a value may not read back unchanged.
            // For example, 120 sets y to 104, which reads back as 121.
            get { return 240 - (int)((_triangle[0].Y - _minPos) / _factor); }
            set { DrawSlider(_minPos + (int)((240 - value) * _factor)); }
        }

        /// <summary>Paints the gradient using linear gradient brush and color blend.</summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The PaintEventArgs which contains event data.</param>
        private void OnPaintGradient(object sender, PaintEventArgs e)
        {
            Color[] colors = _colorBlend.Colors;
            // InterpolationColors replaces the two end colors. In vertical mode, index 0
            // (lightest) is at the top.
            using var brush = new LinearGradientBrush(_gradientBox.ClientRectangle, colors[0], colors[colors.GetUpperBound(0)], LinearGradientMode.Vertical) { InterpolationColors = _colorBlend };
            e.Graphics.FillRectangle(brush, _gradientBox.ClientRectangle);
        }

        /// <summary>Override for OnPaint. Paints the slider.</summary>
        /// <param name="e">The PaintEventArgs which contains event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillPolygon(SystemBrushes.ControlDarkDark, _triangle, FillMode.Winding);
        }

        /// <summary>Override for OnMouseDown. Determines if the point is within the slider triangle to drag.</summary>
        /// <param name="e">The MouseEventArgs which contains event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Geometry.PointInTriangle(e.Location, _triangle[0], _triangle[1], _triangle[2]))
            {
                // Capturing the mouse keeps moves and the release coming here while the cursor is
                // outside the control.
                Capture = true;
                _leftButtonDown = true;
                _curY = e.Y;
            }
            base.OnMouseDown(e);
        }

        /// <summary>Updates the luminance level to the event handle.</summary>
        /// <param name="y">The y position of the mouse.</param>
        private void OnLuminanceChanged(int y)
        {
            // This shifts the mouse y by the gap between the tip and _curY, the last mouse y; that
            // gap is the offset between the grab point and the tip.
            int tipY = y + _triangle[0].Y - _curY;
            // Positions outside the gradient are dropped rather than clamped, so the slider stays
            // put and no event is raised.
            if ((_minPos > tipY) || (tipY > _minPos + _height))
            {
                return;
            }

            _curY = y;
            DrawSlider(tipY);

            if (LuminanceChanged != null)
            {
                LuminanceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Override for OnMouseMove. Updates the luminance level if the left mouse button is held down.</summary>
        /// <param name="e">The MouseEventArgs which contains event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_leftButtonDown)
            {
                OnLuminanceChanged(e.Y);
            }
            base.OnMouseMove(e);
        }

        /// <summary>Override for OnMouseUp.</summary>
        /// <param name="e">The MouseEventArgs which contains event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A release counts only if the press started inside the triangle.
            if (_leftButtonDown)
            {
                _leftButtonDown = false;
                Capture = false;
                OnLuminanceChanged(e.Y);
            }
            base.OnMouseUp(e);
        }

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            _gradientBox = new WinFormsExtension.StaticControl();
            SuspendLayout();
            //
            // _gradientBox
            //
            _gradientBox.BorderStyle = BorderStyle.FixedSingle;
            _gradientBox.Location = new Point(3, 12);
            _gradientBox.Name = "_gradientBox";
            _gradientBox.Size = new Size(12, 186);
            _gradientBox.TabIndex = 0;
            _gradientBox.TabStop = false;
            _gradientBox.Paint += OnPaintGradient;
            //
            // LuminanceControl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_gradientBox);
            MaximumSize = new Size(32, 210);
            MinimumSize = new Size(28, 210);
            Name = "LuminanceControl";
            Size = new Size(28, 210);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
