/*
 * Hosts the grid below the relative-path checkbox and hands that checkbox to the grid so the two
 * stay in sync. Because the grid's docking is turned off, its bounds are set by hand whenever the
 * size changes.
 */
using System;
using System.Windows.Forms;

namespace DataLib
{
    public class DynamicForceViewControl : SingleViewControl<DynamicForceView>
    {
        private CheckBox _checkBoxRelativePaths;
        private System.ComponentModel.IContainer components = null;

        public DynamicForceViewControl()
        {
            InitializeComponent();
            view.Dock = DockStyle.None;
            view.CheckBoxRelativePath = _checkBoxRelativePaths;
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            // Size changes can arrive before the checkbox or the grid exist, so layout waits until
            // both are set.
            if (_checkBoxRelativePaths == null || view == null) return;
            var area = ClientRectangle;
            // Leaves the checkbox height plus 4 pixels at the top, e.g. 17 + 4 = 21 for a 17-pixel
            // checkbox, and ends the grid at the bottom edge.
            area.Y = _checkBoxRelativePaths.Bounds.Height + 4;
            area.Height -= area.Y;
            view.Bounds = area;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicForceViewControl));
            _checkBoxRelativePaths = new CheckBox();
            SuspendLayout();
            resources.ApplyResources(this._checkBoxRelativePaths, "_checkBoxRelativePaths");
            this._checkBoxRelativePaths.Name = "_checkBoxRelativePaths";
            this._checkBoxRelativePaths.ThreeState = false;
            this._checkBoxRelativePaths.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._checkBoxRelativePaths);
            this.Name = "DynamicForceViewControl";
            this.Controls.SetChildIndex(this._checkBoxRelativePaths, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
